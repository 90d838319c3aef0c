/// <summary>
/// What the parental gate (PopupKidsLock) guards.
/// </summary>
public enum KidsLockType
{
    PARENT,
    HEART,
    PASS,
    PRODUCT,
    MOREAPPS_DEA,
    MOREAPPS_SOLVEREL_S1,
    MOREAPPS_SOLVEREL_S2,
    MOREAPPS_SOLVEREL_S3,
    EVENT_PROMO_DEA,
    EVENT_PROMO_SOLVEREL_S1,
    EVENT_PROMO_SOLVEREL_S2,
    EVENT_PROMO_SOLVEREL_S3
}

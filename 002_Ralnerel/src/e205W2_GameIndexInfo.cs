/// <summary>
/// What each character of the e205/W2 game answered, kept across the select and the rhythm scenes:
/// 0 while not chosen yet, then YES_I_CAN, and NO_I_CANT for the last one chosen.
/// </summary>
public static class e205W2_GameIndexInfo
{
	public const int YES_I_CAN = 1;
	public const int NO_I_CANT = 2;

	// One slot per character. GetGameStep gives NO_I_CANT when the YES_I_CAN slots add up to
	// Length - 1, i.e. to the last character left.
	public static int[] gameIndex = new int[4];
}

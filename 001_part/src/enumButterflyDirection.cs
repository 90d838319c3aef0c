/// <summary>
/// Which way a butterfly of ButterflyMoving_106C3 drifts.
/// </summary>
public enum enumButterflyDirection
{
	left, right
}

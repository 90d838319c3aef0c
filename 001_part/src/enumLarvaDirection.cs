/// <summary>
/// Which way a larva (LarvaMoving_106C3) or a snail (SnailMoving_106C3) crawls.
/// </summary>
public enum enumLarvaDirection
{
	left, right
}

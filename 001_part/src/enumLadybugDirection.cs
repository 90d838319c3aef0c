/// <summary>
/// Which way a ladybug of LadybugMoving_106C3 crawls.
/// </summary>
public enum enumLadybugDirection
{
	up, down
}

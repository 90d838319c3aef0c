/// <summary>
/// Which way a car or truck of CarAndTruckMoving_106C3 drives.
/// </summary>
public enum enumCarDirection
{
	left, right
}

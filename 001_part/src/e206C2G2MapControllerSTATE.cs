/// <summary>
/// States of LoopMap_206C2G2: setup, easing the scroll speed up or down, and idle.
/// </summary>
public enum e206C2G2MapControllerSTATE
{
	eNothing, eSetup, eSmoothStart, eSmoothStop
}

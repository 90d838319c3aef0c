/// <summary>
/// States of Game_Controller_206C2G2's Update machine: setup, intro, picking the next round, listening for taps, the end, and idle.
/// </summary>
public enum e206C2G2GameControllerSTATE
{
	eNothing, eSetup, eIntro, ePickGame, eTouchListner, eEnd
}

/// <summary>
/// States of GameController_206C2's Update machine: setup, intro, listening for drags, the end, and idle.
/// </summary>
public enum e206C2GameControllerSTATE
{
	eNothing, eSetup, eIntro, eTouchListner, eEnd
}

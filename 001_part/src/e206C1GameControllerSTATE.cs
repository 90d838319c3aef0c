/// <summary>
/// States of GameController_206C1's Update machine: setup, intro, the ordered and free drawing stages, the end, and idle.
/// </summary>
public enum e206C1GameControllerSTATE
{
	eNothing, eSetup, eIntro, eOrderStage, eFreeStage, eEnd
}

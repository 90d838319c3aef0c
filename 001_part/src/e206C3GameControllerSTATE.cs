/// <summary>
/// States of game_controller_206C3's Update machine: setup, picking the next stage, listening for drags, the end, and idle.
/// </summary>
public enum e206C3GameControllerSTATE
{
	eNothing, eSetup, ePickGame, eTouchListner, eEnd
}

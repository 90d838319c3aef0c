/// <summary>
/// States of game_controller_208C1's Update machine: setup, the guide hand, dragging the engine, dragging the asked carriage, the end, and idle.
/// </summary>
public enum e208C1GameControllerSTATE
{
	eNothing, eSetup, eGuideHand, eTouchListner, eQuestion_TouchListner, eEnd
}

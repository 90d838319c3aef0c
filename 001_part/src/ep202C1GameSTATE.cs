using System;

/// <summary>
/// The states of ep202C2_Game_Controller's Update state machine.
/// </summary>
[Serializable]
public enum ep202C1GameSTATE
{
	eStart,
	eNothing,
	eQuestion,
	eTouchListner,
	eSuccessStep1
}

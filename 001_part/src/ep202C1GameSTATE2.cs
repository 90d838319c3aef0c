using System;

/// <summary>
/// The states of ep202C2_Game_Controller2's Update state machine.
/// </summary>
[Serializable]
public enum ep202C1GameSTATE2
{
	eStart,
	eNothing,
	eQuestion,
	eTouchListner,
	eSuccessStep1
}

using System;

/// <summary>
/// The states of e202w1_GameManager's Update state machine.
/// </summary>
[Serializable]
public enum e202w1GameSTATE
{
	eSetup,
	eNothing,
	eTouchListner,
	eInputTouched,
	eEnd
}

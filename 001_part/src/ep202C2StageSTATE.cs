using System;

/// <summary>
/// The states of ep202C2_Stage's Update state machine.
/// </summary>
[Serializable]
public enum ep202C2StageSTATE
{
	eStart,
	eNothing,
	eOnTriggerEnter,
	eOnTriggerExit
}

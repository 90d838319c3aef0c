using System;

/// <summary>
/// The states of e201w4_match_SubGame01_Manager's Update state machine.
/// </summary>
[Serializable]
public enum e201w4_match_sub_GameSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eTouchListner,
	eEnd
}

using System;

/// <summary>
/// The states of e201w4_match_SubGame02_Manager's Update state machine.
/// </summary>
[Serializable]
public enum e201w4_match_sub02_GameSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eTouchListner,
	eGuide,
	eStandLockAndAnimation,
	eImsi_StandBy,
	eEnd
}

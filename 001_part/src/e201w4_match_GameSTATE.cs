using System;

/// <summary>
/// The states of e201w4_match_Game_Manager's Update state machine.
/// </summary>
[Serializable]
public enum e201w4_match_GameSTATE
{
	eSetup,
	eStandBy,
	eStart,
	eReStart,
	eOpen_Treasure,
	eTouchListner,
	eEnd
}

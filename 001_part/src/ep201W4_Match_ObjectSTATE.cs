using System;

/// <summary>
/// The states of e201w4_match_Key's Update state machine.
/// </summary>
[Serializable]
public enum ep201W4_Match_ObjectSTATE
{
	eSetup,
	eStandBy,
	eStart,
	eMouseDown,
	eMouseUp,
	eMouseDrag
}

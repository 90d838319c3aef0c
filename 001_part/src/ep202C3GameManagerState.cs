using System;

/// <summary>
/// The states of ep202C3_Game_Manager's Update state machine.
/// </summary>
[Serializable]
public enum ep202C3GameManagerState
{
	eStart,
	eStandBy,
	eStartInvokeRepeating,
	eReStartInvokeRepeating
}

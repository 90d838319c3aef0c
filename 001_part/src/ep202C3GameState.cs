using System;

/// <summary>
/// The states of ep202C3_Move_Map's Update state machine.
/// </summary>
[Serializable]
public enum ep202C3GameState
{
	eStart,
	eSetMoveTween,
	eStandBy
}

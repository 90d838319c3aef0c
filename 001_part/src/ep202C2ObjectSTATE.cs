using System;

/// <summary>
/// The states of ep202C2_Object_Behavior's Update state machine.
/// </summary>
[Serializable]
public enum ep202C2ObjectSTATE
{
	eStart,
	eNothing,
	eMouseDown,
	eMouseUp,
	eMouseDrag
}

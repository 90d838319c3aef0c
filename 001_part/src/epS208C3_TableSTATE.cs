// States of one s208C3_Object (a draggable item of the party scenes).
public enum epS208C3_TableSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eMouseDown,
	eMouseDrag,
	eMouseUp,
}

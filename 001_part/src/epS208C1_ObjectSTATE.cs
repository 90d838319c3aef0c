// States of one s208C1_Shell (a draggable shell).
public enum epS208C1_ObjectSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eMouseDown,
	eMouseDrag,
	eMouseUp,
}

// States of one s208_C2_CakeObject (a draggable cake part).
public enum epS208C2_ObjectSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eMouseDown,
	eMouseDrag,
	eMouseUp,
}

// States of s208_C2_GameManager's Update (the cake-decorating game).
public enum epS208C2_Game_GameSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eTouchListner,
	eCream,
	eSyrup,
	eFruit,
	eEnd,
}

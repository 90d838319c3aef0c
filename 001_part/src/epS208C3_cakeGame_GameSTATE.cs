// States of s208C3_05_cake_Scene_Manager's Update (the cake scene).
public enum epS208C3_cakeGame_GameSTATE
{
	eStandBy,
	eSetup,
	eCameraMove,
	eStart,
	eTouchListner,
	eEnd,
}

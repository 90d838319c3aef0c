// States of s208C3_01_table_Scene_Manager's Update (the tablecloth scene).
public enum epS208C3_tableGame_GameSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eTouchListner,
	eEnd,
}

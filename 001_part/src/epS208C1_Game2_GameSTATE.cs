// States of s208C1_Game2_Manager's Update (the shell-necklace game).
public enum epS208C1_Game2_GameSTATE
{
	eStandBy,
	eSetup,
	eStart,
	eTouchListner,
	eEnd,
}

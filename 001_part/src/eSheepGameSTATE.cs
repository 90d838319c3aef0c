using System;

/// <summary>
/// The states of e202w2_ispy_sheep_GameManager's Update state machine.
/// </summary>
[Serializable]
public enum eSheepGameSTATE
{
	eSetup,
	eNothing,
	eStart,
	eStandBy,
	eInputTouched,
	eGoDoraBoots,
	eEndDoraBoots,
	eGoCamera,
	eEndCamera,
	eGood,
	eBad,
	eEnd,
	eBackCamera,
	eEndBackCamera
}

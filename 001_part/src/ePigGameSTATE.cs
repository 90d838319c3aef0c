using System;

/// <summary>
/// The states of e202w2_ispy_pig_GameManager's Update state machine.
/// </summary>
[Serializable]
public enum ePigGameSTATE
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

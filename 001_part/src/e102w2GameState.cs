/// <summary>
/// The rounds of e102w2_GameManager: eStart sets up the first round, ePlaying drops the acorn,
/// eStandBy waits for the acorn to land, reStart sets up the next round.
/// </summary>
public enum e102w2GameState {
	eStart, ePlaying, eStandBy, reStart
}

/// <summary>
/// The colour of a line point on the spider web of 222C2; none until the scene sets it.
/// </summary>
public enum ep222C2_LinePoint {
	none, Blue, Pink, Red, Yellow
}

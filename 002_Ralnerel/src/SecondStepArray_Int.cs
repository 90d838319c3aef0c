/// <summary>
/// One row of a two-level table of numbers set in the inspector (for example the answers of each
/// quiz step).
/// </summary>
[System.Serializable]
public class SecondStepArray_Int
{
	public int[] no;
}

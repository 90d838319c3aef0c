namespace Ralnerel.Util
{
	/// <summary>
	/// Marks a promotion ("lead download") popup of the platform.
	/// </summary>
	public interface RALNERELLeadDownload
	{
	}
}

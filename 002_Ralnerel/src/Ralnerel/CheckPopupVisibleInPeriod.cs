using UnityEngine;

namespace Ralnerel.Util
{
	/// <summary>
	/// "Don't show again": keeps, under the popup's key, the platform day on which the player asked not to
	/// see the popup any more.
	/// </summary>
	public class CheckPopupVisibleInPeriod
	{
		public void SavePropertyForCheckVisible(string key)
		{
			PlayerPrefs.SetString(key, DoraPlatform.GetAppManager().GetPlatformDateTime().GetDateTime().ToString("yyyy-MM-dd"));
			PlayerPrefs.Save();
		}
	}
}

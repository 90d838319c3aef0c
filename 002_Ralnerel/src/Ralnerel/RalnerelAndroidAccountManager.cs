using UnityEngine;

namespace Ralnerel.API
{
	/// <summary>
	/// Account manager on Android: a device without an account gets a guest id made from the device id.
	/// </summary>
	public class RalnerelAndroidAccountManager : RalnerelAccountManager
	{
		public override void Init()
		{
			if (GetMemberId() != "")
				return;
			PlayerPrefs.SetString(KEY_MEMBER_ID, "guest_" + SystemInfo.deviceUniqueIdentifier);
			PlayerPrefs.SetString(KEY_MEMBER_TYPE, MEMBER_TYPE_GUEST);
			PlayerPrefs.Save();
		}
	}
}

using UnityEngine;

namespace Ralnerel
{
	/// <summary>
	/// The player's platform account: a guest id made on the device, or a signed-in member. The id and
	/// its kind are kept in PlayerPrefs, so they survive a restart.
	/// </summary>
	public abstract class RalnerelAccountManager
	{
		protected const string KEY_MEMBER_ID = "ralnerel_member_id";
		protected const string KEY_MEMBER_TYPE = "ralnerel_member_type";
		protected const string MEMBER_TYPE_GUEST = "guest";

		public abstract void Init();

		public string GetMemberId()
		{
			return PlayerPrefs.GetString(KEY_MEMBER_ID, "");
		}

		public bool IsGuestIdMember()
		{
			return PlayerPrefs.GetString(KEY_MEMBER_TYPE, "") == MEMBER_TYPE_GUEST;
		}

		/// <summary>
		/// Forgets the account on this device.
		/// </summary>
		public void LogoutAccount()
		{
			PlayerPrefs.DeleteKey(KEY_MEMBER_ID);
			PlayerPrefs.DeleteKey(KEY_MEMBER_TYPE);
			PlayerPrefs.Save();
		}
	}
}

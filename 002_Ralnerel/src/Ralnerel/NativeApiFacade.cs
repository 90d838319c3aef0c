using UnityEngine;

namespace Ralnerel.API
{
	/// <summary>
	/// The device services the platform needs: network state and the app store.
	/// </summary>
	public class NativeApiFacade
	{
		public bool IsNetworkAccess()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// Opens a store page (a market:// or http link) in the device's store app.
		/// </summary>
		public void OpenAppStore(string url)
		{
			Application.OpenURL(url);
		}
	}
}

/*
 * Builds the native-side services in its constructor: an API facade, a webview plugin, a Google
 * login binding, and an Android account manager that is initialized before GetAccountManager can
 * return it.
 */
using UnityEngine;
using Ralnerel.API;

namespace Ralnerel{
	public class RalnerelNative
	{
		private RalnerelAccountManager accountManager;

		private NativeApiFacade apiFacade;
		
		public RalnerelNative()
		{
			apiFacade = new NativeApiFacade();

			new WebviewPlugin();
			GoogleLoginHelper.BindingNativeGoogleLoginApi(new NativeGoogleLoginApi());

			accountManager = new RalnerelAndroidAccountManager();
			accountManager.Init();
		}

		public RalnerelAccountManager GetAccountManager()
		{
			return accountManager;
		}
		
		public NativeApiFacade api{
			get{
				return apiFacade;
			}
		}
	}

}

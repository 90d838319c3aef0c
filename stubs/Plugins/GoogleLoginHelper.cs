// Stand-in for the project's Google sign-in wrapper (GoogleLoginHelper and the native bridge
// NativeGoogleLoginApi): no Google services here; the helper only keeps the bridge it is given.
using UnityEngine;

public class NativeGoogleLoginApi
{
}

public static class GoogleLoginHelper
{
	static NativeGoogleLoginApi api;

	public static void BindingNativeGoogleLoginApi(NativeGoogleLoginApi nativeApi)
	{
		api = nativeApi;
		Debug.Log("GoogleLoginHelper bound (stand-in: no Google sign-in)");
	}
}

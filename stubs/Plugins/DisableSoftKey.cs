// Stand-in for the Android plugin that hides the navigation bar (soft keys): no navigation bar here; notes the call.
using UnityEngine;

public static class DisableSoftKey
{
	public static void DisableNavUI() { Debug.Log("DisableSoftKey.DisableNavUI (stand-in)"); }
}

// Stand-in for the project's Tapjoy wrapper (ads / install tracking SDK): no SDK here, Init only notes the call.
using UnityEngine;

public static class TapjoyLog
{
	public static void Init() { Debug.Log("TapjoyLog.Init (stand-in: no Tapjoy SDK)"); }
}

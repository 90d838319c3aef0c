// Stand-in for the project's Facebook wrapper (app-event logging SDK): no SDK here, Init only notes the call.
using UnityEngine;

public static class FBLog
{
	public static void Init() { Debug.Log("FBLog.Init (stand-in: no Facebook SDK)"); }
}

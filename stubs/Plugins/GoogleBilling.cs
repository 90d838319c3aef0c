// Stand-in for the project's Google Play billing wrapper: no store here, so nothing is ever bought;
// every purchase check answers unpaid.
using UnityEngine;

namespace Ralnerel.Billing
{
	public static class GoogleBilling
	{
		public static void Init() { Debug.Log("GoogleBilling.Init (stand-in: no store, nothing purchased)"); }
	}
}

// Stand-in for the project's Google Play billing wrapper (Init is the only call the scripts make): no store
// here, so nothing is ever bought and the player stays unpaid.
using UnityEngine;

namespace Ralnerel.Billing
{
	public static class GoogleBilling
	{
		public static void Init() { Debug.Log("GoogleBilling.Init (stand-in: no store, nothing purchased)"); }
	}
}

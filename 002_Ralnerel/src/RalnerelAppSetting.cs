/*
 * Compile-time constants for the billing public key and the application package name.
 */
using UnityEngine;

public class RalnerelAppSetting {

	public class Billing{
		public const string BASE64_KEY = "YOUR_BILLING_BASE64_PUBLIC_KEY";
	}

	public class AppIdentifier{
		public const string packageName = "com.syratec.solverel.s2"; 
	}

}

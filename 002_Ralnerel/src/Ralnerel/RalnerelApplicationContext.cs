/*
 * Holds one shared context, created on the first Init call, that owns the native bridge and
 * service environments and starts the log tools and Google billing. Field initializers run before
 * the constructor body, so the native bridge and its account manager exist before logging and
 * billing are set up. GetConext returns null until Init has run.
 */
using UnityEngine;

namespace Ralnerel
{	
	public class RalnerelApplicationContext
	{
		private static RalnerelApplicationContext instance = null;
		private bool isInit = false;
		private RalnerelNative _native = new RalnerelNative();

		private RalnerelServiceEnvironments environments = new RalnerelServiceEnvironments();

		private RalnerelApplicationContext()
		{
			Debug.Log("create RalnerelApplicationContext instance");
			instance = this;

			instance.InitLogTool();

			Ralnerel.Billing.GoogleBilling.Init();



		}

		public static void Init()
		{
			// Later calls return early, so the setup above runs once.
			if(instance != null)
				return;

			instance = new RalnerelApplicationContext();
		}

		private void InitLogTool(){
			TapjoyLog.Init();
			FBLog.Init();
		}

		public static RalnerelApplicationContext GetConext()
		{
			return instance;
		}

		public RalnerelNative native
		{
			get{
				return _native;
			}
		}
		
		public RalnerelAccountManager GetAccountManager()
		{
			return native.GetAccountManager();
		}

		public RalnerelServiceEnvironments GetServiceEnvironments()
		{
			return environments;
		}

		public static void AppQuit()
		{
			DisableSoftKey.DisableNavUI();
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			bool b = jo.Call<bool>("moveTaskToBack", true);
			
			
			Application.Quit ();

		}
		
	}

}

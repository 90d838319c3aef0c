// Stand-in for the project's native web-view plugin: there is no web view here; creating it only notes the call.
using UnityEngine;

public class WebviewPlugin
{
	public WebviewPlugin() { Debug.Log("WebviewPlugin created (stand-in: no web view)"); }
}

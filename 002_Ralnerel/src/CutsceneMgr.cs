using UnityEngine;

/// <summary>
/// A cutscene object: its steps, in play order, as set in the inspector.
/// </summary>
public class CutsceneMgr : MonoBehaviour
{
	public CutsceneStep[] steps;
}

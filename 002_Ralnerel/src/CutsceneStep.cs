using UnityEngine;

/// <summary>
/// One step of a cutscene: what the actor does. A MoveTo step moves the actor to pos, which is
/// taken from target's position when the scene is set up, over time seconds.
/// </summary>
[System.Serializable]
public class CutsceneStep
{
	public enum Action
	{
		MoveTo,
	}

	public Action action;
	public GameObject actor;
	public Transform target;
	public Vector3 pos;
	public float time;
}

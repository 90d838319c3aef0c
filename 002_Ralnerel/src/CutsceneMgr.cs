using System.Collections;
using UnityEngine;

/// <summary>
/// A cutscene object: its steps, in play order, as set in the inspector. Switched on, it plays them one
/// after another; EndCutscene stops it and switches it off.
/// </summary>
public class CutsceneMgr : MonoBehaviour
{
	public CutsceneStep[] steps;

	void OnEnable()
	{
		StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		foreach (CutsceneStep step in steps)
		{
			if (step.action == CutsceneStep.Action.MoveTo && step.actor)
				iTween.MoveTo(step.actor, step.pos, step.time);
			yield return new WaitForSeconds(step.time);
		}
	}

	void EndCutscene()
	{
		foreach (CutsceneStep step in steps)
			if (step.actor)
				iTween.Stop(step.actor);
		gameObject.SetActive(false);
	}
}

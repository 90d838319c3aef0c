/*
 * Swaps this object's material to animate a talking face. After StartTalk, FixedUpdate gives each
 * physics step a one-in-ten chance to show face[1] for 0.1 seconds and then face[0]. StopTalk ends
 * the cycle.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FaceAnimation_223C1 : MonoBehaviour
{
	public Material[] face;

	private bool isTalk;

	private int materialNumber;

	private bool isStopped;

	public virtual void Start()
	{
		base.transform.renderer.material = face[materialNumber];
	}

	public virtual void FixedUpdate()
	{
		if (isTalk)
		{
			TalkAction();
		}
	}

	public virtual void TalkAction()
	{
		if (UnityEngine.Random.Range(0, 10) == 0)
		{
			StartCoroutine_Auto(TalkOne());
		}
	}

	public virtual IEnumerator TalkOne()
	{
		// Clearing isTalk first keeps FixedUpdate from starting a second overlapping coroutine.
		// The loop resumes only if StopTalk was not called during the wait.
		isTalk = false;
		base.transform.renderer.material = face[1];
		yield return new WaitForSeconds(0.1f);
		base.transform.renderer.material = face[0];
		if (!isStopped)
		{
			StartTalk();
		}
	}

	public virtual void StartTalk()
	{
		isTalk = true;
		isStopped = false;
	}

	public virtual void StopTalk()
	{
		isTalk = false;
		isStopped = true;
	}

	public virtual void Main()
	{
	}
}

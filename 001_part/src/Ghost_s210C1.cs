using UnityEngine;
using System.Collections;

/// <summary>
/// The ghost of the s210C1 pumpkin quiz. SetTargetObject turns it to face the target. Most senders
/// tween the ghost themselves right after; where none does (the Move* arrivals), the ghost flies to
/// the target on its own.
/// </summary>
[System.Serializable]
public class Ghost_s210C1 : MonoBehaviour
{
	public float moveTime = 2.0f;

	private Transform target;

	public virtual void SetTargetObject(Transform t)
	{
		target = t;
		transform.LookAt(target);
		StartCoroutine(MoveToTarget());
	}

	IEnumerator MoveToTarget()
	{
		// By the next frame a sender's own move is on the ghost.
		yield return null;
		if (iTween.Count(gameObject) == 0)
			iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", moveTime, "easetype", iTween.EaseType.easeOutQuad));
	}
}

using UnityEngine;

/// <summary>
/// Action item that slides its object to posTarget. The caller sets posTarget (or sends SetTarget or
/// SetTransform), then sends ActionStart; the object is shown first, since a hidden panel is what it
/// brings in. On a camera, it flies the camera to the target.
/// </summary>
[System.Serializable]
public class CbActionItem_MoveObject : MonoBehaviour
{
	public Transform posTarget;
	public float moveTime = 0.5f;

	public virtual void SetTarget(GameObject target)
	{
		posTarget = target.transform;
	}

	public virtual void SetTransform(Transform target)
	{
		posTarget = target;
	}

	public virtual void ActionStart()
	{
		if (posTarget == null)
			return;

		gameObject.SetActive(true);

		iTween.MoveTo(gameObject, iTween.Hash("position", posTarget.position, "time", moveTime, "easetype", iTween.EaseType.linear));
	}
}

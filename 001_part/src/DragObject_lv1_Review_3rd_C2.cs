/*
 * Moves this object with iTween, either linearly back to its base transform or, with its collider
 * disabled, to a given target. When the target move finishes, the object hides itself, tells any
 * success point to show its success object and hide its guide, then asks the game controller to
 * advance the stage.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DragObject_lv1_Review_3rd_C2 : MonoBehaviour
{
	public float moveSpeed;

	public Transform basePosition;

	public GameObject gameController;

	private GameObject successPoint;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void SetPosition(Vector3 v)
	{
		transform.position = v;
	}

	public virtual void SetSuccessPoint(GameObject go)
	{
		successPoint = go;
	}

	public virtual void GotoBasePosition()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", basePosition.position, "time", moveSpeed, "easeType", iTween.EaseType.linear));
	}

	public virtual void GotoTargetPosition(Vector3 v)
	{
		// Disabled before the move starts; nothing in this class enables it again.
		SetCollider(false);
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed, "easeType", iTween.EaseType.easeInOutSine, "oncomplete", "CompleteGotoPosition", "oncompletetarget", gameObject));
	}

	public virtual void CompleteGotoPosition()
	{
		gameObject.SetActive(false);
		// With no success point set, only the controller is notified.
		if (successPoint != null)
		{
			successPoint.SendMessage("SetEnableSuccessObject");
			successPoint.SendMessage("SetDisableGuideObject");
		}
		gameController.SendMessage("NextStage");
	}

	public virtual void SetCollider(bool b)
	{
		// Only the first collider found, checked in sphere, box, mesh order, is toggled.
		if ((bool)((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))))
		{
			((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
		}
		else if ((bool)((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))))
		{
			((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
		}
		else if ((bool)((MeshCollider)gameObject.GetComponent(typeof(MeshCollider))))
		{
			((MeshCollider)gameObject.GetComponent(typeof(MeshCollider))).enabled = b;
		}
	}

	public virtual void Main()
	{
	}
}

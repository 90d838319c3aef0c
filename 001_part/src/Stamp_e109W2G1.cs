/*
 * Sends a stamp to a target's position and rotation over moveSpeed seconds, then back to
 * baseTransform after a 0.25 second pause; both values come from ItemBase_e109W2G1.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Stamp_e109W2G1 : ItemBase_e109W2G1
{
	public override void Start()
	{}

	public override void Update()
	{}

	public virtual void GotoTargetPositionRotation(Transform t)
	{
		// When this move ends, iTween calls GotoReturn on this object.
		iTween.MoveTo(gameObject, iTween.Hash("position", t, "time", moveSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "GotoReturn", "oncompletetarget", gameObject));
		iTween.RotateTo (gameObject, iTween.Hash("rotation", t.transform.rotation.eulerAngles, "time", moveSpeed));
	}

	public virtual void GotoReturn()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", baseTransform.position, "time", moveSpeed, "easeType", iTween.EaseType.linear, "delay", 0.25f));
		iTween.RotateTo (gameObject, iTween.Hash("rotation", baseTransform.transform.rotation.eulerAngles, "time", moveSpeed, "delay", 0.25f));
	}
}

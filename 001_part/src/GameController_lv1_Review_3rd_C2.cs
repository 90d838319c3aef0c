using System;
using UnityEngine;

/// <summary>
/// Game controller of lv1_Review_3rd_C2, driven by a Touch_Controller_Multi that drags the pieces, as
/// GameController_lv1_Review_4th_C3 is. A piece dropped within DISTANCEVALUE of its own goal glides
/// there; any other drop sends it home. Once every piece has reached its goal the end dialog shows.
/// </summary>
[Serializable]
public class GameController_lv1_Review_3rd_C2 : MonoBehaviour
{
	public float DISTANCEVALUE;

	public GameObject[] dragObject;

	// The goal of each dragObject, in the same order.
	public GameObject[] successPoint;

	public GameObject endDialog;

	private int completeCount;

	public virtual void HitObject(Transform t)
	{
	}

	public virtual void NULLHitObject()
	{
	}

	public virtual void ActionObject(Transform t)
	{
		int n = Array.IndexOf(dragObject, t.gameObject);
		if (n >= 0 && Vector3.Distance(t.position, successPoint[n].transform.position) <= DISTANCEVALUE)
		{
			t.gameObject.SendMessage("SetSuccessPoint", successPoint[n]);
			t.gameObject.SendMessage("GotoTargetPosition", successPoint[n].transform.position);
		}
		else
		{
			t.gameObject.SendMessage("GotoBasePosition");
		}
	}

	public virtual void NextStage()
	{
		if (++completeCount == dragObject.Length)
		{
			endDialog.SetActive(true);
		}
	}
}

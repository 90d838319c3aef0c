/*
 * After WaitActionStart, activates obj_WaitActionItem every delayTime seconds and broadcasts
 * ActionStart to it; this repeats because TimeCheck restarts itself until WaitActionStop.
 */
using UnityEngine;
using System.Collections;

public class WaitingActionItemObject : MonoBehaviour
{
	public GameObject obj_WaitActionItem = null;

	public float delayTime =5f;

	void Start ()
	{
	
	}

	void WaitActionStart()
	{
		StartCoroutine("TimeCheck");
	}
	
	void WaitActionStop()
	{
		StopCoroutine("TimeCheck");
	}

	IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(delayTime);

		obj_WaitActionItem.SetActive(true);

		obj_WaitActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

		StartCoroutine("TimeCheck");
	}
}

/*
 * Waits for a tap on SelectDress to hand over to the next cut scene. While the idle wait is on, it
 * replays a waiting cut scene after every 10 s without a tap.
 */
using System;
using UnityEngine;

[Serializable]
public class ep201C0_Dress : MonoBehaviour
{
	public Camera targetCamera;

	public GameObject nextCutScene;

	public GameObject waitCutScene;

	public GameObject touchEffect;

	private bool waitCheck;

	private float oldTime;

	private float _waitTimeV = 10f;

	public virtual void Start()
	{
		waitCheck = false;
	}

	public virtual void Update()
	{
		RaycastHit raycastHit = default(RaycastHit);
		GameObject gameObject = null;
		Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out raycastHit, 20f))
		{
			if (Time.timeScale == 0)
			{
				return;
			}
			gameObject = raycastHit.transform.gameObject;
			string name = gameObject.name;
			if (name == "SelectDress")
			{
				nextCutScene.SetActive(true);
				base.gameObject.SetActive(false);
				// Waiting ends here, so the idle check below cannot fire in the same frame.
				EndWaitTouch();
				touchEffect.SetActive(false);
				base.gameObject.SetActive(false);
			}
		}
		// StartWaitTouch at time 3 shows the waiting scene at 13, and the reset moves the next one
		// to 23.
		if (waitCheck && !(oldTime + _waitTimeV > Time.time))
		{
			waitCutScene.SetActive(true);
			ReSetTimer();
		}
	}

	public virtual void ReSetTimer()
	{
		oldTime = Time.time;
	}

	public virtual void StartWaitTouch()
	{
		waitCheck = true;
		ReSetTimer();
	}

	public virtual void EndWaitTouch()
	{
		waitCheck = false;
	}

	public virtual void Main()
	{
	}
}

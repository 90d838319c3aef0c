/*
 * Runs a timed rocket round. StartGame starts the map scroll, enables drag input, starts the
 * meteorite loop after one second and schedules ShowMoon for playTime minus 5 seconds.
 * CreateMeteorite activates createMeteorite and reschedules itself every 1 to 2 seconds until
 * StopCreateMeteorite cancels it. ShowMoon stops that loop 1.5 seconds later and slides the moon
 * in over 5 seconds, and the slide's completion calls End. ShakeRocket and EndShake bracket a hit:
 * input is off for the 0.6 second shake and the drag resumes afterwards.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GameController_223C3 : MonoBehaviour
{
	public TouchInput_223C3 touchInputManager;
	public GameObject startScrollMap;
	public GameObject stopScrollMap;
	public GameObject createMeteorite;
	public GameObject[] successDialog;
	public GameObject[] failDialog;
	public GameObject completeDialog;
	public GameObject moon;
	public GameObject rocket;
	public Transform moonPosition;
	public float playTime = 60;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void  StartGame()
	{
		// With playTime 60 the moon starts moving at 55 seconds and arrives, ending the round, at
		// 60.
		Invoke("ShowMoon", (playTime - 5));
		startScrollMap.SetActive(true);
		touchInputManager.EnableInput();
		Invoke("CreateMeteorite", 1);
	}

	public virtual void  CreateMeteorite()
	{
		createMeteorite.SetActive(true);
		Invoke("CreateMeteorite", UnityEngine.Random.Range(1.0f, 2.0f));
	}

	public virtual void  StopCreateMeteorite()
	{
		if (IsInvoking("CreateMeteorite"))
		{
			CancelInvoke("CreateMeteorite");
		}
	}

	public virtual void  PlaySuccessDialog()
	{
		successDialog[UnityEngine.Random.Range(0, successDialog.Length)].SetActive(true);
	}

	public virtual void  PlayFailDialog()
	{
		failDialog[UnityEngine.Random.Range(0, failDialog.Length)].SetActive(true);
	}

	public virtual void  ShowMoon()
	{
		Invoke("StopCreateMeteorite", 1.5f);
		iTween.MoveTo(moon.gameObject, iTween.Hash("position", new Vector3(12, -8, -7), "easeType", iTween.EaseType.linear, "delay", 0f, "time", 5f, "oncomplete", "End", "oncompletetarget", gameObject));
	}

	public virtual void  GoMoon()
	{
		iTween.MoveTo(rocket.gameObject, iTween.Hash("position", moonPosition.position, "easeType", iTween.EaseType.linear, "delay", 0f, "time", 1.5f));
	}

	public virtual void  ShakeRocket()
	{
		touchInputManager.DisableInput();
		iTween.ShakeRotation(rocket.gameObject, iTween.Hash("amount", new Vector3(5, 5, 5), "easeType", iTween.EaseType.linear, "delay", 0f, "time", 0.6f, "oncomplete", "EndShake", "oncompletetarget", gameObject));
		// Knocks the rocket out to x -50 in 0.15 s, then a second tween delayed by 0.15 s returns
		// it to -46, the x that TouchInput_223C3 pins it to while dragging.
		iTween.MoveTo(rocket.gameObject, iTween.Hash("x", -50, "easeType", iTween.EaseType.easeOutCirc, "delay", 0f, "time", 0.15f));
		iTween.MoveTo(rocket.gameObject, iTween.Hash("x", -46, "easeType", iTween.EaseType.linear, "delay", 0.15f, "time", 0.15f));
	}

	public virtual void  EndShake()
	{
		touchInputManager.ReEnableInput();
		// Resets the rocket's orientation after the shake to angles x 0, y 180 and z 90, each axis
		// written back on its own.
		Vector3 rocketAngles = rocket.transform.eulerAngles;
		rocketAngles.x = 0;
		rocket.transform.eulerAngles = rocketAngles;
		rocketAngles = rocket.transform.eulerAngles;
		rocketAngles.y = 180;
		rocket.transform.eulerAngles = rocketAngles;
		rocketAngles = rocket.transform.eulerAngles;
		rocketAngles.z = 90;
		rocket.transform.eulerAngles = rocketAngles;
	}

	public virtual void  End()
	{
		// Replaces the sideways gravity that Meteorite_223C3 sets with a weak downward pull.
		Physics.gravity = new Vector3(0, -1, 0);
		touchInputManager.DisableInput();
		completeDialog.SetActive(true);
	}

	public virtual void  Main()
	{
	}
}

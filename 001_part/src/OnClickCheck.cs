/*
 * Raycasts each mouse or first-touch release up to 100 units and, when it hits myCollider while
 * the game is unpaused, broadcasts ActionStart to successActionItem; autoPlay fires the same
 * action once after delayTime. Unless replayMode is set, the first action stops all later Update
 * work. Each frame also starts timeCHK, which shows dialog after idle time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnClickCheck : MonoBehaviour
{

	Ray ray;
	RaycastHit hit;
	bool bActionStart = true;
	float limitTime = 30;

	public Camera cam;
	public GameObject successActionItem;
	public GameObject myCollider;

	public bool autoPlay;
	public float delayTime;

	public bool replayMode;
	
	public float time;

	public float oldTime;

	public GameObject dialog;

	void Start()
	{
		oldTime = Time.time;
	}

	void Update()
	{		
		if( bActionStart == false)  return;

		if( autoPlay == true)
		{
			// Once delayTime drops below zero, ActionPlay starts once and autoPlay turns off.
			delayTime -= Time.deltaTime;
			
			if( delayTime < 0)
			{
				autoPlay = false;
				StartCoroutine(ActionPlay());
			}
		}	

		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0)
				if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) 
				{
					oldTime = Time.time;
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit, 100)) {
						// A paused game ignores the hit, and this return also skips starting
						// timeCHK for the frame.
						if( Time.timeScale == 0 ) return;
						CheckProcess(hit);
					}
				}
		}
		else if(Input.GetMouseButtonUp(0)){
			// A release, of the mouse or of a touch, resets the idle clock.
			oldTime = Time.time;
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100)){
				if( Time.timeScale == 0 ) return;
				CheckProcess(hit);
			}
		}

		StartCoroutine(timeCHK());
	}

	public virtual void CheckProcess(RaycastHit hit)
	{
		Debug.Log("input : " + Input.mousePosition + ", hit object : " + hit.transform.gameObject);	
		
		if( hit.transform.gameObject == myCollider)
		{
			StartCoroutine(ActionPlay());		
		}
	}

	public virtual IEnumerator ActionPlay()
	{
		if( replayMode == false)
			bActionStart = false;

		successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);	

		yield return null;					
	}

	public virtual IEnumerator timeCHK()
	{
		// Proceeds only once oldTime is 10 seconds old, e.g. oldTime 5 at time 15.2; resetting
		// oldTime blocks later frames for another 10 seconds.
		if( oldTime + 10 > Time.time) yield break;

		oldTime = Time.time;

		yield return new WaitForSeconds(time);		
		
		dialog.SetActive(true);
	}
}

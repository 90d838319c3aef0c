/*
 * Runs a stamp-selection screen. Each frame, a left click whose ray hits, within 20 units, a stamp
 * named circle, square or triangle turns touch off and shows that stamp's dialogue and touch
 * effect. It also enlarges the stamp, plays a sound and counts the pick. Two seconds later
 * goStampScene opens the scene tied to that stamp and hides the stamp. Touch stays off until
 * EnableTouch is called from elsewhere. isEndSelect then either shows the end scene or brings the
 * selection back.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Touch_106C3 : MonoBehaviour
{
	public Camera viewTouchPointCamera;
	public float oldTime;
	public bool TouchEnable=true;
	public uint TOTALSELECTSTEPS=3;
	public uint endSelectCounter=0;
	public GameObject ActiveNextScene;
	public GameObject ActiveEndScene;
	public GameObject SelectTouchObj;
	public GameObject ButterflyAndFlower_Scene;
	public GameObject LadybugAndLarva_Scene;
	public GameObject TruckAndCar_Scene;
	public GameObject selectCircleDialogue;
	public GameObject selectSquareDialogue;
	public GameObject selectTriangleDialogue;
	public GameObject TouchEffCircle;
	public GameObject TouchEffSquare;
	public GameObject TouchEffTriangle;
	public GameObject TouchEffCircle2;
	public GameObject TouchEffSquare2;
	public GameObject TouchEffTriangle2;
	public AudioClip TouchEffSE;
	public Camera uiCamera;
	public GameObject selectDialogue1;
	public GameObject selectDialogue2;

	// Use this for initialization
	void Start ()
	{
		oldTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit = new RaycastHit();
		GameObject posObj = null;
		Ray ray = viewTouchPointCamera.ScreenPointToRay(Input.mousePosition);
		
		// The && chain raycasts only on a click, and GetTouch blocks input while a pick is in
		// progress.
		if (Input.GetMouseButtonDown (0) && Physics.Raycast(ray, out hit, 20.0f) && GetTouch())
		{
			// A paused game ignores the click. WaitForSeconds in goStampScene uses scaled time, so
			// it would not advance anyway.
			if(Time.timeScale == 0) return;
			
			oldTime = Time.time;
			
			posObj = hit.transform.gameObject;
			// Any other collider hit by the ray falls through the switch and leaves touch enabled.
			switch(posObj.name){
				case "stamp_circle":
				
					DisableTouch();
					selectCircleDialogue.active = true;
					
					StartCoroutine(goStampScene(2, posObj));
					
					// Grows the stamp to 1.35 times its current scale over 0.2 s; for example, a
					// scale of 2 becomes 2.7.
					iTween.ScaleTo(posObj, iTween.Hash("x", posObj.transform.localScale.x * 1.35f, "y", posObj.transform.localScale.y * 1.35f, "z", posObj.transform.localScale.z * 1.35f, "easeType", "linear", "time", 0.2f));
					
					TouchEffCircle.active = false;
					uiCamera.active = false;
					TouchEffCircle2.gameObject.transform.position = posObj.gameObject.transform.position;
					TouchEffCircle2.active = true;
					audio.PlayOneShot(TouchEffSE);
					// Each pick adds one here. The stamp is deactivated afterwards, so the raycast
					// cannot hit the same stamp again while it stays hidden.
					endSelectCounter++;
					
					break;
				case "stamp_square":
				
					DisableTouch();
					selectSquareDialogue.active = true;
					
					StartCoroutine(goStampScene(2, posObj));
					
					iTween.ScaleTo(posObj, iTween.Hash("x", posObj.transform.localScale.x * 1.35f, "y", posObj.transform.localScale.y * 1.35f, "z", posObj.transform.localScale.z * 1.35f, "easeType", "linear", "time", 0.2f));
					
					TouchEffSquare.active = false;
					uiCamera.active = false;
					TouchEffSquare2.gameObject.transform.position = posObj.gameObject.transform.position;
					TouchEffSquare2.active = true;
					audio.PlayOneShot(TouchEffSE);
					endSelectCounter++;
					
					break;
				case "stamp_triangle":
					
					DisableTouch();
					selectTriangleDialogue.active = true;
					
					StartCoroutine(goStampScene(2, posObj));
					
					iTween.ScaleTo(posObj, iTween.Hash("x", posObj.transform.localScale.x * 1.35f, "y", posObj.transform.localScale.y * 1.35f, "z", posObj.transform.localScale.z * 1.35f, "easeType", "linear", "time", 0.2f));
					
					TouchEffTriangle.active = false;
					uiCamera.active = false;
					TouchEffTriangle2.gameObject.transform.position = posObj.gameObject.transform.position;
					TouchEffTriangle2.active = true;
					audio.PlayOneShot(TouchEffSE);
					endSelectCounter++;
					
					break;
			}
			
		}
	}

    /// <summary>
    /// Waits time seconds, then activates the scene matched to the stamp's name. It hides the stamp
    /// last.
    /// </summary>
    IEnumerator goStampScene(float time, GameObject stampType){
		yield return new WaitForSeconds(time);
		
		switch(stampType.name){
			case "stamp_circle":
				LadybugAndLarva_Scene.active = true;
				break;
			case "stamp_square":
				TruckAndCar_Scene.active = true;
				break;
			case "stamp_triangle":
				ButterflyAndFlower_Scene.active = true;
				break;
		}
		
		stampType.active = false;
    }

	/// <summary>
	/// Resets oldTime only once at least 10 seconds have passed. With oldTime 3 and Time.time 13,
	/// oldTime becomes 13; at 12.9 it stays 3.
	/// </summary>
	public void timeCHK(){
		if(oldTime + 10 <= Time.time)
			oldTime = Time.time;
	}

	public void EnableTouch(){
		Debug.Log("==== EnableTouch");
		TouchEnable = true;
	}
	
	public void DisableTouch(){
		Debug.Log("==== DisableTouch");
		TouchEnable = false;
	}
	public bool  GetTouch(){
       return   TouchEnable;
	}
	
	/// <summary>
	/// With TOTALSELECTSTEPS 3, the third pick hides the selection and shows the end scene. After
	/// one or two picks, the selection returns and selectDialogue2 is shown as well.
	/// </summary>
	public void  isEndSelect() {
		Debug.Log("==== isEndSelect()");
		
		if(endSelectCounter >= TOTALSELECTSTEPS){
			
			SelectTouchObj.active = false;
			ActiveEndScene.active = true;
			
		}else{
			SelectTouchObj.active = true;
			if(endSelectCounter >= 1)
				selectDialogue2.SetActive(true);
		}
	}
}

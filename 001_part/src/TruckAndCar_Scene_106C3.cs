/*
 * Runs a stamping scene. Each left click, while touch is on and fewer than TOTALSELECTSCOUNT
 * stamps are placed, turns touch off and picks a random object from arrObject. That object is
 * cloned near the click point, and stampObject drops onto the point with iTween. setStampObject
 * then plays the stamp sound and lifts the stamp away. setDialogue shows a random car or truck
 * dialogue chosen by the picked index. Touch returns only through EnableTouch. Once the count
 * reaches the total, isEnding shows the end scene after 3 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TruckAndCar_Scene_106C3 : MonoBehaviour
{
	public GameObject[] arrObject;
	public Camera effect2DCamera;
	public Camera TouchEffectCamera;
	public uint TOTALSELECTSCOUNT=8;
	public uint nowSelectCounter=0;
	public bool TouchEnable=true;
	public GameObject ActiveEndScene;
	public GameObject[] CarDialogue;
	public GameObject[] TruckDialogue;
	public GameObject[] TouchEffect01;
	public GameObject stampObject;
	public AudioClip stampSound;
	private Ray ray;
	private Ray ray3D;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		//  一マウスの左ボタン
		if (Input.GetMouseButtonDown (0) && GetTouch()) {			
			// Clicks after the limit place nothing but still start isEnding below.
			if(nowSelectCounter < TOTALSELECTSCOUNT){
				DisableTouch();
				ray = effect2DCamera.ScreenPointToRay (Input.mousePosition);
				ray3D = TouchEffectCamera.ScreenPointToRay (Input.mousePosition);
				// Range with int bounds excludes the upper bound, so the result is a valid index
				// into arrObject.
				int rndIdx = UnityEngine.Random.Range(0,arrObject.Length);
				// The scale is set on the source object before cloning, so the clone starts at 15
				// on each axis.
				arrObject[rndIdx].gameObject.transform.localScale = new Vector3(15f, 15f, 15f);
				switch(rndIdx){
					case 0:
						// Indices 0 to 2 are placed 0.1 to the right of and 0.65 below the click.
						// Indices 3 to 5 are placed 0.9 to the left and 0.1 above. Depth is always
						// z = 10.
						Instantiate(arrObject[rndIdx], new Vector3(ray.origin.x + 0.1f, ray.origin.y - 0.65f, 10), Quaternion.identity );
						stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10);
						break;
					case 1:
						Instantiate(arrObject[rndIdx], new Vector3(ray.origin.x + 0.1f, ray.origin.y - 0.65f, 10), Quaternion.identity );
						stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10);
						break;
					case 2:
						Instantiate(arrObject[rndIdx], new Vector3(ray.origin.x + 0.1f, ray.origin.y - 0.65f, 10), Quaternion.identity );
						stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10);
						break;
					case 3:
						Instantiate(arrObject[rndIdx], new Vector3(ray.origin.x - 0.9f, ray.origin.y + 0.1f, 10), Quaternion.identity );
						stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10);
						break;
					case 4:
						Instantiate(arrObject[rndIdx], new Vector3(ray.origin.x - 0.9f, ray.origin.y + 0.1f, 10), Quaternion.identity );
						stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10);
						break;
					case 5:
						Instantiate(arrObject[rndIdx], new Vector3(ray.origin.x - 0.9f, ray.origin.y + 0.1f, 10), Quaternion.identity );
						stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10);
						break;
				}		
				
				// SetTouchEffect01 reads this counter minus one. It must therefore be incremented
				// before that method runs, or index 0 would wrap below zero.
				nowSelectCounter++;		
				stampObject.active = true;		
				// Animates the stamp from y = -10 to its set position over 0.3 s, then calls
				// setStampObject on this GameObject.
				iTween.MoveFrom(stampObject, iTween.Hash("y", -10f, "time", 0.3f, "delay", 0, "easeType", "easeOutCubic", "oncomplete", "setStampObject", "oncompletetarget", this.gameObject));
				
				setDialogue(rndIdx);
			}
			// This starts on every accepted click. It acts only once the count has reached the
			// total, so the click placing the last stamp schedules the end scene.
			StartCoroutine(isEnding());
		}
	}

	/// <summary>
	/// The nth placement uses TouchEffect01[n-1]; for example, the third stamp moves element 2 to
	/// the 3D click point at z = 5.
	/// </summary>
	public void SetTouchEffect01() {
		TouchEffect01[nowSelectCounter-1].gameObject.transform.position = new Vector3(ray3D.origin.x, ray3D.origin.y, 5);
		TouchEffect01[nowSelectCounter-1].active = true;
	}

	IEnumerator setStampObject(){
		audio.PlayOneShot(stampSound);
		// After 0.5 s, the stamp rises 20 units above its current y over 0.3 s.
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(stampObject, iTween.Hash("y", stampObject.gameObject.transform.position.y + 20f, "time", 0.3f, "delay", 0, "easeType", "linear"));
	}

	/// <summary>
	/// Indices 3 to 5 show a random truck dialogue and 0 to 2 a random car dialogue. Any other
	/// value shows nothing.
	/// </summary>
	public void setDialogue(int tmp){
		switch(tmp){
			case 3:
				int rndDlogIdx2 = UnityEngine.Random.Range(0,TruckDialogue.Length);
				TruckDialogue[rndDlogIdx2].active = true;
				break;
			case 4:
				int rndDlogIdx3 = UnityEngine.Random.Range(0,TruckDialogue.Length);
				TruckDialogue[rndDlogIdx3].active = true;
				break;
			case 5:
				int rndDlogIdx4 = UnityEngine.Random.Range(0,TruckDialogue.Length);
				TruckDialogue[rndDlogIdx4].active = true;
				break;
			case 0:
				int rndDlogIdx5 = UnityEngine.Random.Range(0,CarDialogue.Length);
				CarDialogue[rndDlogIdx5].active = true;
				break;
			case 1:
				int rndDlogIdx6 = UnityEngine.Random.Range(0,CarDialogue.Length);
				CarDialogue[rndDlogIdx6].active = true;
				break;
			case 2:
				int rndDlogIdx7 = UnityEngine.Random.Range(0,CarDialogue.Length);
				CarDialogue[rndDlogIdx7].active = true;
				break;
		}		
	}
	
	/// <summary>
	/// Waits 3 seconds before showing the end scene, and only when the stamp count is at or past
	/// the total.
	/// </summary>
	IEnumerator isEnding(){
		if(nowSelectCounter >= TOTALSELECTSCOUNT){
			yield return new WaitForSeconds(3);
			ActiveEndScene.active = true;
		}
	}

	public void EnableTouch(){
		Debug.Log("==== EnableTouch");
		TouchEnable = true;
	}
	
	public void DisableTouch(){
		Debug.Log("==== DisableTouch");
		TouchEnable = false;
	}
	public bool GetTouch(){
       return TouchEnable;
	}
}

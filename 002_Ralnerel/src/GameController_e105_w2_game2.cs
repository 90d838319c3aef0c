/*
 * Runs a drag-and-drop round in which the player carries the requested fruit into a blender.
 * StartKiwi, StartApple and StartOrange set the required fruit and a Wait scene, and they enable
 * input. Pressing the mouse on a TargetPoint fruit picks it up, opens the blender and stops the
 * fruits pulsing; MoveObject then keeps the fruit under the cursor. Releasing over a CollisionBox
 * compares the fruit picked up (kept in hit) with the required one. The right fruit shows an Input
 * dialog, hides that fruit and later deactivates this object; a wrong fruit shows a Fail dialog
 * and puts the fruit back. FixedUpdate shows the Wait dialog again every ten seconds while a Wait
 * scene is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController_e105_w2_game2 : MonoBehaviour {


	private const float NEXT_WAITTIME = 10f;

	/// <summary>
	/// The enum values are DialogData indices and are also computed: Input is 0 + fruitIndex, Fail
	/// is 6 + selectIndex, and Wait is Wait01 + fruitIndex. Each group must keep the order kiwi,
	/// apple, orange (0, 1, 2).
	/// </summary>
	public enum SCENE_TYPE {
		Input01,
		Input02,
		Input03,
		Shake01,
		Shake02,
		Shake03,
		Fail01,
		Fail02,
		Fail03,
		Wait01,
		Wait02,
		Wait03,
		GameEnd,
		Non
	}
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;
	
	public Camera cam;
	public GameObject[] fruits;
	public GameObject blender = null;
	public GameObject[] DialogData = null;

	public AudioSource sndFail = null;
	public AudioSource sndClick = null;
	public AudioSource sndOpen = null;


	/// <summary>
	/// Controls whether Update reads input at all; a Start method turns it on and a correct drop
	/// turns it off.
	/// </summary>
	private bool isUserInput = false;
	/// <summary>
	/// True from picking up a fruit until a release is handled; while true, a new pickup is blocked
	/// and MoveObject drags the fruit.
	/// </summary>
	private bool isMove = false;
	
	/// <summary>
	/// The raycast hit from the pickup, kept until release to tell which fruit was dragged.
	/// </summary>
	private RaycastHit hit;

	private RaycastHit hit2;

	/// <summary>
	/// fruitIndex is the fruit the round requires and selectIndex is the fruit being held; both
	/// stay -1 until they are set.
	/// </summary>
	private int fruitIndex = -1;
	private int selectIndex = -1;

	/// <summary>
	/// Home positions that a fruit returns to after a failed drop; fruits that are inactive at
	/// Start are given Vector3.zero.
	/// </summary>
	private Vector3[] posFruits = null;

	private float waitTime = 0f;
	private bool isStart_WaitTime = false;
	private bool isActiveStart = false;


	void Start () 
	{
		isActiveStart = true;
		isStart_WaitTime = true;
		isUserInput = false;

		fruitIndex = -1;
		selectIndex = -1;

		posFruits = new Vector3[fruits.Length];
		for(int i=0; i < fruits.Length; i++) {
			if(fruits[i].activeSelf){
				posFruits[i] = fruits[i].transform.position;
			}
			else{
				posFruits[i] = Vector3.zero;
			}
		}
	}

	void Update () 
	{
		if (isUserInput) {
			// CheckInput runs first, so a fruit follows the cursor in the same frame it is picked
			// up.
			CheckInput ();
			MoveObject();
		}
	}
	
	void FixedUpdate() 
	{
		if (sceneType == GameController_e105_w2_game2.SCENE_TYPE.GameEnd) {
			isStart_WaitTime = false;
			return;
		}

		if (isStart_WaitTime) {
			waitTime += Time.fixedDeltaTime;
			if(waitTime >= NEXT_WAITTIME) { 
				// Only Wait scenes repeat their dialog. A Fail sets the scene back to Wait, so
				// reminders continue after a wrong drop.
				switch(sceneType) {
				case GameController_e105_w2_game2.SCENE_TYPE.Wait01:
				case GameController_e105_w2_game2.SCENE_TYPE.Wait02:
				case GameController_e105_w2_game2.SCENE_TYPE.Wait03:
					ActiveDialog (sceneType);
					break;
				}
				waitTime = 0f;
			}
		}
	}

	private void CheckInput() 
	{
		if (isMove == false && Input.GetMouseButtonDown (0)) {
			// Clicks are ignored while the blender is opening or closing, so a pickup cannot start
			// in the middle of an animation.
			if(blender.animation.IsPlaying("01_blender_open") 
			   || blender.animation.IsPlaying("01_blender_close")) {
				Debug.Log ("CheckInput :: Opening...........GetMouseButtonDown NonPlay......");
				return;
			}

			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) {
				if(Time.timeScale == 0f)
					return;
				if(hit.transform.gameObject.CompareTag("TargetPoint")) {
					Debug.Log("ButtonDown Fruit :: hit GameObject = " + hit.transform.gameObject);

					sndClick.Play();

					// Only these three names set selectIndex; any other name leaves the previous
					// value in place.
					switch(hit.transform.gameObject.name) {
					case "kiwi":
						selectIndex = 0;
						break;
					case "apple":
						selectIndex = 1;
						break;
					case "orange":
						selectIndex = 2;
						break;
					}

					// With its collider off, the fruit under the cursor cannot block the drag and
					// release raycasts from reaching what lies beneath it.
					hit.transform.gameObject.GetComponent<BoxCollider>().enabled = false;

					ActiveScale(false);
					StartCoroutine(ActiveBlender (0f, true));

					isMove = true;
				}
			}
		}
		if (isMove && Input.GetMouseButtonUp (0)) {

			// A release during the close animation is skipped and isMove stays true, so the fruit
			// keeps following the cursor until the next release.
			if(blender.animation.IsPlaying("01_blender_close")) {
				Debug.Log ("CheckInput :: Closeing...........GetMouseButtonUp NonPlay......");
				return;
			}

			Ray ray2 = cam.ScreenPointToRay(Input.mousePosition);
			Debug.Log("ButtonUp Fruit 11111111");
			if(Physics.Raycast(ray2, out hit2)) {
				Debug.Log("ButtonUp Fruit :: hit2 GameObject = " + hit2.transform.gameObject);
				if(hit2.transform.gameObject.CompareTag("CollisionBox")) {
					
					string[] arr2 = hit2.transform.gameObject.name.Split('_');

					// The decision rests only on which fruit was picked up; the name of the drop
					// box is split but never used.
					if(hit.transform.gameObject == fruits[fruitIndex])
					{
						isUserInput = false;
						// For example, fruitIndex 2 (orange) shows Input03 after 0.1 s and ends
						// the round.
						ActiveDialog((GameController_e105_w2_game2.SCENE_TYPE)(0 + fruitIndex), 0.1f);
						fruits [fruitIndex].SetActive (false);
						ActiveScale(false);
					}
					else
					{
						// For example, dropping the apple (selectIndex 1) shows Fail02.
						// ActiveDialog then sets the scene back to the Wait scene for the required
						// fruit.
						ActiveDialog((GameController_e105_w2_game2.SCENE_TYPE)(6 + selectIndex), 0.1f);
						ResetPosition();
					}
				} else {
					ResetPosition();
					sndFail.Play();
				}
				
			}
			else {
				ResetPosition ();
				sndFail.Play ();
			}

			isMove = false;
		}
	}


	private void MoveObject() {
		if (isMove) {
			Vector3 screenPos = Input.mousePosition;
			// ScreenToWorldPoint needs the distance from the camera, so the fruit is placed at the
			// same depth as its home position.
			Vector3 worldPos = cam.ScreenToWorldPoint (new Vector3 (screenPos.x, screenPos.y, posFruits[selectIndex].z - cam.transform.position.z));
			
			switch(selectIndex) {
			// Small z adjustments for each fruit; the orange gets none.
			case 0: // kiwi
				worldPos.z -= 0.1f;
				break;
			case 1: // apple
				worldPos.z -= 0.03f;
				break;
			}		
			
			fruits [selectIndex].transform.position = worldPos;

			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit2)) {
				if(hit2.transform.gameObject.CompareTag("CollisionBox")) {
					
					string[] arr2 = hit2.transform.gameObject.name.Split('_');

				}

			}
		}
	}



	/// <summary>
	/// If the opposite blender animation is playing, waits 0.3 s before starting. Opening then
	/// switches to the looping plane animation after 0.3 s; closing stops that animation after 0.3
	/// s.
	/// </summary>
	private IEnumerator ActiveBlender(float delay, bool isActive) {
		yield return new WaitForSeconds (delay);
		
		if (isActive) {

			if(blender.animation.IsPlaying("01_blender_close")) {
				Debug.Log ("ActiveBlender :: Closeing...........");
				yield return new WaitForSeconds (0.3f);
			}

			Debug.Log ("ActiveBlender :: Open Start...........");
			blender.animation.Play("01_blender_open");
			yield return new WaitForSeconds (0.3f);
			
			blender.animation.Play("01_blender_plane");

			sndOpen.Play();
		} 
		else {

			if(blender.animation.IsPlaying("01_blender_open")) {
				Debug.Log ("ActiveBlender :: Opening...........");
				yield return new WaitForSeconds (0.3f);
			}

			Debug.Log ("ActiveBlender :: Close Start...........");
			blender.animation.Play("01_blender_close");
			yield return new WaitForSeconds (0.3f);
			blender.animation.Stop("01_blender_plane");
		}
	}

	/// <summary>
	/// Undoes a failed drop: puts the fruit back home, turns its collider on again so it can be
	/// picked up, closes the blender and restarts the pulsing.
	/// </summary>
	private void ResetPosition() {
		fruits [selectIndex].transform.position = posFruits [selectIndex];
		fruits [selectIndex].GetComponent<BoxCollider> ().enabled = true;
		
		StartCoroutine (ActiveBlender (0f, false));
		
		ActiveScale (true);
	}

	private void ActiveScale(bool isAcitve) {
		// Only active fruits are affected, so a fruit hidden after a correct drop stays still.
		for (int i=0; i < fruits.Length; i++) {
			if(fruits[i].activeSelf) {
				if(isAcitve) {
					fruits [i].animation.Play("fruit_scale_03");
				}
				else {
					fruits [i].animation.Stop("fruit_scale_03");
				}
			}
		}
	}

	private void StartKiwi()
	{
		isUserInput = true;
		fruitIndex = 0;
		sceneType = GameController_e105_w2_game2.SCENE_TYPE.Wait01;
		ActiveScale (true);
	}
	private void StartOrange()
	{
		isUserInput = true;
		fruitIndex =  2;
		sceneType = GameController_e105_w2_game2.SCENE_TYPE.Wait03;
		ActiveScale (true);
	}
	
	private void StartApple()
	{
		isUserInput = true;
		fruitIndex = 1;
		sceneType = GameController_e105_w2_game2.SCENE_TYPE.Wait02;
		ActiveScale (true);
	}

	private void ActiveDialog(GameController_e105_w2_game2.SCENE_TYPE type, float delayTime) {
		StartCoroutine(ActiveWaitingDialog(type, delayTime));
	}
	
	IEnumerator ActiveWaitingDialog(GameController_e105_w2_game2.SCENE_TYPE type, float delayTime) {
		yield return new WaitForSeconds (delayTime);
		
		ActiveDialog (type);
	}
	/// <summary>
	/// Deactivating this GameObject also stops its Update and its running coroutines.
	/// </summary>
	IEnumerator DisableObject(float delay) {
		yield return new WaitForSeconds (delay);
		this.gameObject.SetActive (false);
	}
	public void ActiveDialog(GameController_e105_w2_game2.SCENE_TYPE type) 
	{
		Debug.Log ("ActiveDialog type=" + type);
		
		isStart_WaitTime = false;
		waitTime = 0f;

		switch (type) 
		{
		case GameController_e105_w2_game2.SCENE_TYPE.Input01:
		case GameController_e105_w2_game2.SCENE_TYPE.Input02:
		case GameController_e105_w2_game2.SCENE_TYPE.Input03:
			DialogData[(int)type].SetActive (true);
			isActiveStart = false;
			sceneType = type;
			// An Input scene finishes the round: this controller's object is deactivated one
			// second later.
			StartCoroutine(DisableObject(1f));
			break;
		case GameController_e105_w2_game2.SCENE_TYPE.Shake01:
		case GameController_e105_w2_game2.SCENE_TYPE.Shake02:
		case GameController_e105_w2_game2.SCENE_TYPE.Shake03:
			DialogData[(int)type].SetActive (true);
			break;
		case GameController_e105_w2_game2.SCENE_TYPE.Wait01:
		case GameController_e105_w2_game2.SCENE_TYPE.Wait02:
		case GameController_e105_w2_game2.SCENE_TYPE.Wait03:
			DialogData [(int)type].SetActive (true);
			break;
		case GameController_e105_w2_game2.SCENE_TYPE.Fail01:
		case GameController_e105_w2_game2.SCENE_TYPE.Fail02:
		case GameController_e105_w2_game2.SCENE_TYPE.Fail03:
			DialogData[(int)type].SetActive (true);
			// Sends the scene back to the required fruit's Wait scene; for example, fruitIndex 1
			// gives Wait02.
			sceneType = GameController_e105_w2_game2.SCENE_TYPE.Wait01 + fruitIndex;
			break;
		case GameController_e105_w2_game2.SCENE_TYPE.Non:
			break;
		}
		isStart_WaitTime = true;
	}
	
	
}

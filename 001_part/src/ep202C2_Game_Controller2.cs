/*
 * Runs a three-question drag-and-drop round in which a grass object must be dropped into a fixed
 * drop window while the matching hippo and stage are on screen. Update starts a new GameState
 * coroutine every frame, and the gameSTATE field decides what that frame does: setup, asking a
 * question, drag handling, or showing the final dialog. Drag_Listener reads the mouse, moves the
 * picked object, and judges the drop against goodAnsure[questionNumber]. Move_Objects tweens the
 * hippo and stage between the two points in position_Data. The grass and stage objects are driven
 * through SendMessage calls (SaveBasePosition, SizeUp, SizeDown, gotoBackPosition).
 */
using System;

using UnityEngine;
using Boo.Lang;

[Serializable]

public class ep202C2_Game_Controller2 : MonoBehaviour
{
	private ep202C1GameSTATE2 gameSTATE;
	private RaycastHit hit;
	private GameObject hitGameObject;
	private Ray ray;
	private GameObject nowSelectObject;
	private String[] goodAnsure;
	private Vector3 scaleVector;
	private int questionNumber;
	private Vector3 targetScreenPos;
	private Vector3 targetOffset;
	public UnityScript.Lang.Array grass_Position;
	private bool onMouseDrag;

	public GameObject[] hippo;
	public GameObject[] stage;
	public GameObject[] grass;
	public GameObject[] eat_Animation;
	public GameObject[] question_Scene;
	public GameObject success_Step2_Dialog;

	public UnityScript.Lang.Array position_Data;

	public 	Camera 	targetCamera;
	public GameObject selectFail;

	public GameObject effect01;
	public GameObject successSound;

	public GameObject moveSound;

	public AudioClip move_SE;
	private bool isPlay_Sound;
	public ep202C2_Game_Controller2 ()
	{
		gameSTATE = ep202C1GameSTATE2.eStart;
		// Three expected names, indexed by questionNumber, so the round ends once questionNumber
		// reaches 3.
		goodAnsure = new String[3];
		grass_Position = new UnityScript.Lang.Array ();

		position_Data = new UnityScript.Lang.Array ();
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		// Because a new coroutine starts every frame, each state case runs again on the next frame
		// unless it moves gameSTATE on.
		StartCoroutine_Auto(GameState());
	}
	
	public virtual System.Collections.IEnumerator  GameState()
	{
		switch (gameSTATE) {
		case ep202C1GameSTATE2.eNothing:
			break;
		// Setup runs once because it ends by switching to eQuestion.
		case ep202C1GameSTATE2.eStart:
			Input.multiTouchEnabled = false;
			questionNumber = 0;
			goodAnsure [0] = "grass_Big";
			goodAnsure [1] = "grass_Medium";
			goodAnsure [2] = "grass_Small";

			// Index 0 is where a hippo is brought in when its question is asked. Index 1 is where
			// it is sent after a correct answer.
			position_Data.Push(new Vector3(-2.545f, 0.1f, -15.3f));
			position_Data.Push(new Vector3(-11.0f, 0.3f, -15.3f));	
	
			grass_Position.Push(new Vector3(-2.0f, -100.7f, 2.3f));	
			grass_Position.Push(new Vector3(0.0f, -100.7f, 2.3f));	
			grass_Position.Push(new Vector3(2.0f, -100.7f, 2.3f));	

			nowSelectObject = null;
			isPlay_Sound = false;
			gameSTATE = ep202C1GameSTATE2.eQuestion;
			break;
		case ep202C1GameSTATE2.eQuestion:
			// The state is parked before the one-second wait below, so Move_Objects is called
			// once; isPlay_Sound keeps the move sound from stacking.
			Move_Objects(hippo [questionNumber].gameObject, stage [questionNumber].gameObject, (Vector3)position_Data [0]);
			gameSTATE = ep202C1GameSTATE2.eNothing;

			yield return new WaitForSeconds(1.0f);		// ask at delay time
			question_Scene [questionNumber].SetActive(true);
			// Showing question_Scene is the last step here; drag handling only starts once
			// something calls Set_eTouchListner.
			gameSTATE = ep202C1GameSTATE2.eNothing;

			break;
		case ep202C1GameSTATE2.eTouchListner:
			// Each frame in this state starts a new Drag_Listener, which handles that frame's
			// mouse input.
			StartCoroutine_Auto(Drag_Listener());
			break;
		case ep202C1GameSTATE2.eSuccessStep1:
			// The state is cleared right after, so the dialog is activated only once.
			success_Step2_Dialog.SetActive(true);
			gameSTATE = ep202C1GameSTATE2.eNothing;
			break;
		}
	}
	/// <summary>
	/// Switches the per-frame coroutine to drag handling.
	/// </summary>
	public virtual void  Set_eTouchListner()
	{
		gameSTATE = ep202C1GameSTATE2.eTouchListner;
	}
	public virtual void  Set_eQuestion()
	{
		gameSTATE = ep202C1GameSTATE2.eQuestion;
	}
	
	/// <summary>
	/// Gives each grass a different slot by drawing a random index and then removing that entry.
	/// With three slots, the draws come from 0..2, then 0..1, then 0..0. The grass count must not
	/// exceed the number of remaining slots. SaveBasePosition makes the new slot the point that
	/// gotoBackPosition returns to.
	/// </summary>
	public virtual void  Random_Grass_Position()
	{
		int num = 0;

		for (num = 0; num < grass.Length; num++) {
			int len = UnityEngine.Random.Range (0, grass_Position.length);

			grass [num].gameObject.transform.position = (Vector3)grass_Position [len];
			grass [num].gameObject.SendMessage("SaveBasePosition");
			
			grass_Position.RemoveAt (len);
		}
	}
	public virtual void  Touch_Listener()
	{	
		// Casts a ray from the click up to 100 units. Clicks are ignored while timeScale is 0, and
		// none of the cases changes the game state.
		if (Input.GetMouseButtonDown(0)) 
		{		
			ray = 	targetCamera.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit, 100.0f)) {
				if(Time.timeScale == 0){
					return ;	
				}
				hitGameObject = (hit.transform).gameObject;
				
				switch (hitGameObject.name) {
				case "grass_Big":
					return;		
				case "grass_Medium":
					return;		
				case "grass_Small":
					break;
				}
			}
		} 
	}
	public virtual System.Collections.IEnumerator  Drag_Listener()
	{
		// A new drag starts only when nothing is held. onMouseDrag is set even if the ray misses,
		// but without a selection the move step below does nothing.
		if (Input.GetMouseButtonDown(0) && nowSelectObject == null) {
			ray = 	targetCamera.ScreenPointToRay(Input.mousePosition);
			onMouseDrag = true;
		
			if (Physics.Raycast(ray, out hit, 50.0f)) {
				if(Time.timeScale == 0){
					yield break;	
				}
				nowSelectObject = (hit.transform).gameObject;
				
				// Stores the object's screen depth and the gap between the object and the cursor,
				// so the object keeps its grab point instead of snapping its centre to the cursor.
				targetScreenPos = targetCamera.WorldToScreenPoint(nowSelectObject.gameObject.transform.position);
				targetOffset = nowSelectObject.gameObject.transform.position - 
				targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
				
				Debug.Log("===== " + nowSelectObject.gameObject.transform.position );
			}
		}else if (Input.GetMouseButtonUp(0) && nowSelectObject)
		{		
			onMouseDrag = false;
			stage[questionNumber].gameObject.SendMessage("SizeDown");

			
			// A drop counts only inside x -0.2..0.2 and y -100.1..-99.8, and only if the name
			// matches. For example, on question 0 only "grass_Big" is accepted.
			if (nowSelectObject.gameObject.transform.position.x >= -0.20f &&  nowSelectObject.gameObject.transform.position.x <= 0.2f &&
				nowSelectObject.gameObject.transform.position.y >= -100.10f &&  nowSelectObject.gameObject.transform.position.y <= -99.80f &&
                nowSelectObject.gameObject.name.ToString() == goodAnsure[questionNumber].ToString() ) {
				// Parking the state stops new Drag_Listener coroutines from starting during the
				// waits that follow.
				gameSTATE = ep202C1GameSTATE2.eNothing;
				Success_Effect();
				yield return new WaitForSeconds(0.3f);
				eat_Animation[questionNumber].SetActive(true);
				iTween.MoveTo(nowSelectObject.gameObject, iTween.Hash("x", 0.1f, "y",-99.95f,"time", 0.5f, "easetype", "easeOutSine"));
				iTween.ScaleTo(nowSelectObject.gameObject, iTween.Hash("x",0.0f, "y",0.0f, "z",0.0f, "time",0.5f, "delay",0,"easetype", "easeOutBounce"));
				
				yield return new WaitForSeconds(2);
				
				Move_Objects(hippo[questionNumber].gameObject, stage[questionNumber].gameObject, (Vector3)position_Data[1]);
				questionNumber ++;
				
				yield return new WaitForSeconds(0.5f);
				
				
				// After the third correct drop, questionNumber is 3 and the round ends. Otherwise
				// the next hippo is asked.
				if(questionNumber >= 3){
					gameSTATE =ep202C1GameSTATE2.eSuccessStep1;
				}else{
					gameSTATE =ep202C1GameSTATE2.eQuestion;
				}				
			}
			else{
				selectFail.SetActive(true);
				// A wrong drop, or a drop outside the window, sends the object back to its saved
				// base position.
				nowSelectObject.SendMessage("gotoBackPosition");
			}
			nowSelectObject = null;
		}
		
		// Moves the held object under the cursor at its stored depth. The stage grows while the
		// object is inside the same window used for the drop test and shrinks outside it.
		if (nowSelectObject && onMouseDrag ) {
			Vector3 curScreenPos= new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 curPos=targetCamera.ScreenToWorldPoint(curScreenPos)+targetOffset;
			nowSelectObject.gameObject.transform.position=curPos;
			
			if (nowSelectObject.gameObject.transform.position.x >= -0.20f &&  nowSelectObject.gameObject.transform.position.x <= 0.2f &&
				nowSelectObject.gameObject.transform.position.y >= -100.10f &&  nowSelectObject.gameObject.transform.position.y <= -99.80f ) {
				stage[questionNumber].gameObject.SendMessage("SizeUp");
				yield break;
			}
			stage[questionNumber].gameObject.SendMessage("SizeDown");
		}
	
	}
	/// <summary>
	/// Both objects get the x and z of pos but different heights. For example, (-2.545, 0.1, -15.3)
	/// puts the hippo at y 0.25 and the stage at y -0.1, and both tweens take 3 s.
	/// </summary>
	public virtual void  Move_Objects(GameObject hippo, GameObject stage, Vector3 pos)
	{
		Vector3 targetPosition = pos;
		targetPosition.y = 0.25f;
		iTween.MoveTo(hippo.gameObject, iTween.Hash("position", targetPosition, "time",3,"delay",0,"oncomplete", "Arrived", "oncompletetarget", this.gameObject));
		targetPosition.y = -0.1f;
		iTween.MoveTo(stage.gameObject, targetPosition, 3.0f);
		
		// The flag allows at most one move sound per second: Invoke clears it after 1 s, and so
		// does the tween's Arrived callback.
		if(!isPlay_Sound) {	// Move이펙트 사운드 	  
			audio.PlayOneShot(move_SE);
			isPlay_Sound = true;
			Invoke("Arrived", 1.0f);
		}
	}
	public virtual void  Arrived()
	{
		isPlay_Sound = false;
	}
	public virtual void  Success_Effect()
	{
		successSound.SetActive(true);
		GameObject Firework;
		// The effect is spawned at a fixed point and removed 2 s later.
		Firework = UnityEngine.Object.Instantiate(effect01, new Vector3(0.0f, -50f, 5.0f), Quaternion.identity);
		
		Firework.SetActive(true);
		//  Destroy(object, time : float)
		UnityEngine.Object.Destroy(Firework, 2.0f);
	}
	
	public virtual void  Main()
	{
	}
}

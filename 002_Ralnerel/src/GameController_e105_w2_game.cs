/*
 * Runs a three-round painting game by stepping through dialogs: Start, then a question, then a
 * success, repeated until three rounds are done and GameEnd is shown. Each step goes through
 * ActiveDialog, usually after a delay in a coroutine; it shows the dialog object whose index
 * equals the enum value and clears isActiveStart. Update then waits until that dialog object has
 * been deactivated and runs the step's follow-up once. In a question it points the painter at this
 * round's panel and colour, and SuccessTarget later moves the game to the matching success.
 * FixedUpdate counts idle time during questions and shows the Wait dialog after ten seconds;
 * ResetWaitTime restarts that count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController_e105_w2_game : MonoBehaviour {


	/// <summary>
	/// Seconds of fixed-step time a question can sit idle before the Wait dialog is activated.
	/// </summary>
	private const float NEXT_WAITTIME = 10f;
	/// <summary>
	/// Number of rounds; paintPanels and paintColors need at least this many entries, because
	/// SuccessCount indexes them.
	/// </summary>
	private const int SUCCESS_MAX = 3;

	/// <summary>
	/// The enum values are used as DialogData indices and in arithmetic (1 + SuccessCount picks a
	/// question, 4 + index picks a success), so the order of the members must not change.
	/// </summary>
	public enum SCENE_TYPE {
		Start,
		Question01,
		Question02,
		Question03,
		Success01,
		Success02,
		Success03,
		Wait,
		GameEnd,
		TheEnd,
		Non
	}
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;

	public Camera cam;
	public SanPainter_e105 painter;
	public GameObject[] DialogData = null;

	public GameObject[] paintPanels = null;
	public Color[] paintColors = null;


	public AudioSource sndTouchStar = null;

	private float waitTime = 0f;
	private bool isStart_WaitTime = false;
	private bool isInputUser = false;
	private int SuccessCount = 0;
	/// <summary>
	/// Makes each scene's follow-up in Update run only once: ActiveDialog clears it and Update sets
	/// it again when it acts. It starts true, so nothing runs before the first dialog appears.
	/// </summary>
	private bool isActiveStart = false;

	private RaycastHit hit;


	void Start () {
		isInputUser = false;
		
		isStart_WaitTime = true;
		isActiveStart = true;
		SuccessCount = 0;

		ActiveDialog (GameController_e105_w2_game.SCENE_TYPE.Start, 0.1f);
	}

	void Update () 
	{
		// ActiveDialog(GameEnd) stores TheEnd, so from then on this check stops all further
		// progression.
		if (sceneType == GameController_e105_w2_game.SCENE_TYPE.GameEnd || sceneType == GameController_e105_w2_game.SCENE_TYPE.TheEnd) {
			isStart_WaitTime = false;
			return;
		}

		switch (sceneType) {
		case GameController_e105_w2_game.SCENE_TYPE.Start:
			// When the Start dialog is closed, the next question is chosen from the round count;
			// for example, SuccessCount 0 opens Question01 after 0.5 s.
			if (isActiveStart == false && DialogData [(int) sceneType].activeSelf == false) {
				isActiveStart = true;
				ActiveDialog ((GameController_e105_w2_game.SCENE_TYPE)(1 + SuccessCount), 0.5f);
			}
			break;
		case GameController_e105_w2_game.SCENE_TYPE.Question01:
		case GameController_e105_w2_game.SCENE_TYPE.Question02:
		case GameController_e105_w2_game.SCENE_TYPE.Question03:
			// Start : Question01~03
			if (isActiveStart == false && DialogData [(int) sceneType].activeSelf == false) {
				isActiveStart = true;

				// SuccessCount is 0 to 2 here and matches the question number minus one, so
				// QuestionN uses panel and colour N-1. CreatePaintPanel gives that panel a fresh
				// copy of the texture.
				painter.objectToBePainted = paintPanels[SuccessCount];
				painter.colour = paintColors[SuccessCount];
				painter.CreatePaintPanel ();

				painter.paintable = true;
			}
			break;
		case GameController_e105_w2_game.SCENE_TYPE.Success01:
		case GameController_e105_w2_game.SCENE_TYPE.Success02:
		case GameController_e105_w2_game.SCENE_TYPE.Success03:
			if (isActiveStart == false && DialogData [(int) sceneType].activeSelf == false) {
				isActiveStart = true;

				// The count goes up only after the success dialog closes; for example, after
				// Success03 it becomes 3 and GameEnd follows, and otherwise Start returns after 1
				// s.
				SuccessCount++;

				if (SuccessCount == SUCCESS_MAX) {
					ActiveDialog (GameController_e105_w2_game.SCENE_TYPE.GameEnd, 0.1f);
				} else {
					ActiveDialog (GameController_e105_w2_game.SCENE_TYPE.Start, 1f);
				}
			}
			break;
		}
	}

	
	void FixedUpdate() 
	{
		if (sceneType == GameController_e105_w2_game.SCENE_TYPE.GameEnd) {
			isStart_WaitTime = false;
			return;
		}

		if (isStart_WaitTime) {
			waitTime += Time.fixedDeltaTime;
			if(waitTime >= NEXT_WAITTIME) { 
				switch(sceneType) {
				case GameController_e105_w2_game.SCENE_TYPE.Question01:
				case GameController_e105_w2_game.SCENE_TYPE.Question02:
				case GameController_e105_w2_game.SCENE_TYPE.Question03:
					ActiveDialog (GameController_e105_w2_game.SCENE_TYPE.Wait);
					break;
				}
				// The counter restarts after each threshold, so the Wait dialog is activated again
				// every ten seconds while the scene stays a question.
				waitTime = 0f;
			}
		}
	}

	/// <summary>
	/// The touch handler calls this every frame the button is held, so the Wait dialog does not
	/// appear during active play.
	/// </summary>
	public void ResetWaitTime() {
		waitTime = 0f;
	}

	/// <summary>
	/// Ignores clicks while the game is paused, and turns off the collider of a clicked
	/// CollisionBox so the same box cannot be hit again.
	/// </summary>
	private void CheckInput() 
	{	
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) {
				if(Time.timeScale == 0f)
					return;
				if(hit.transform.gameObject.CompareTag("CollisionBox")) {
					isInputUser = false;
					Debug.Log("CheckInput :: hit GameObject = " + hit.transform.gameObject);

					hit.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
					
					string[] arr = hit.transform.gameObject.name.Split('_');
				}
			}
		}
	}

	public void SuccessTarget(int index) {
		// Maps a round index from 0 to 2 onto Success01 to Success03 (enum values 4 to 6); for
		// example, index 1 shows Success02 after 1 s.
		ActiveDialog ((GameController_e105_w2_game.SCENE_TYPE)(4 + index), 1f);
	}

	private void ActiveDialog(GameController_e105_w2_game.SCENE_TYPE type, float delayTime) {
		// Each call starts its own coroutine, so several delayed dialogs can be pending at once
		// and they run in the order their delays end.
		StartCoroutine(ActiveWaitingDialog(type, delayTime));
	}

	IEnumerator ActiveWaitingDialog(GameController_e105_w2_game.SCENE_TYPE type, float delayTime) {
		yield return new WaitForSeconds (delayTime);
		
		ActiveDialog (type);
	}


	public void ActiveDialog(GameController_e105_w2_game.SCENE_TYPE type) {
		Debug.Log ("ActiveDialog type=" + type);

		isStart_WaitTime = false;
		waitTime = 0f;

		switch (type) 
		{
		case GameController_e105_w2_game.SCENE_TYPE.Start:
			DialogData[(int)type].SetActive (true);
			isActiveStart = false;
			sceneType = type;
			break;
		case GameController_e105_w2_game.SCENE_TYPE.Question01:
		case GameController_e105_w2_game.SCENE_TYPE.Question02:
		case GameController_e105_w2_game.SCENE_TYPE.Question03:
			DialogData[(int)type].SetActive (true);
			isActiveStart = false;
			sceneType = type;
			break;
		case GameController_e105_w2_game.SCENE_TYPE.Success01:
		case GameController_e105_w2_game.SCENE_TYPE.Success02:
		case GameController_e105_w2_game.SCENE_TYPE.Success03:
			DialogData[(int)type].SetActive (true);
			isActiveStart = false;
			sceneType = type;
			break;
		case GameController_e105_w2_game.SCENE_TYPE.Wait:
			// Wait only shows its dialog and leaves sceneType unchanged, so Update keeps waiting
			// on the question dialog.
			DialogData[(int)type].SetActive (true);
			break;
		case GameController_e105_w2_game.SCENE_TYPE.GameEnd:
			DialogData [(int)type].SetActive (true);
			// The scene becomes TheEnd at once, so the check at the top of Update ends all
			// progression.
			sceneType = GameController_e105_w2_game.SCENE_TYPE.TheEnd;
			Debug.Log ("Game End~~~~~~~~~~~~~~~");
			break;
		case GameController_e105_w2_game.SCENE_TYPE.TheEnd:
			break;
		case GameController_e105_w2_game.SCENE_TYPE.Non:
			break;
		}

		isStart_WaitTime = true;
	}
	
	
}

/*
 * Drives a three-stage quiz as a state machine over SCENE_TYPE, where each value also serves as an
 * index into DialogData. ActiveDialog shows a dialog object, records the step in sceneType and
 * clears isActiveStart. Update then waits until that object has turned inactive, sets
 * isActiveStart so it acts only once, and starts the next step, often through a delayed coroutine.
 * The touch scripts call CheckRightAnswer, CheckRightAnswer2 or CheckRightAnswer3, which clear
 * isInputUser and show the matching success dialog. SuccessCount counts answers within a stage and
 * is reset between stages, and FixedUpdate re-shows an unanswered question after ten seconds.
 */
using UnityEngine;
using System.Collections;

public class GameController_e105_w1_2 : MonoBehaviour
{
	/// <summary>
	/// Seconds of fixed-time steps a question may sit unanswered before FixedUpdate shows its
	/// dialog again.
	/// </summary>
	private const float NEXT_WAITTIME = 10f;
	/// <summary>
	/// Number of fruit answers needed in the second stage; the fruit branch of Update compares
	/// SuccessCount against it after incrementing.
	/// </summary>
	public const int SUCCESS_MAX = 3;

	/// <summary>
	/// Member order matters. Values are cast to int to index DialogData and are reached by offset
	/// arithmetic: Success01 + SuccessCount, SuccessApple + index, SuccessCandle01_01 + index + 6,
	/// and the Random.Range from SuccessMsg01 to Fail01. Inserting or reordering members shifts
	/// every one of these mappings.
	/// </summary>
	public enum SCENE_TYPE 
	{
		Start01 = 0,
		Question01,  Question02,  Question03,
		Success01,  Success02,  Success03, 
		SuccessMsg01,  SuccessMsg02,  SuccessMsg03, 
		Fail01,
		Question2_01,  Question2_02,
		SuccessApple, SuccessKiwi, SuccessOrange,
		Question3_01,
		SuccessCandle01_01, SuccessCandle02_01, SuccessCandle03_01, SuccessCandle04_01, SuccessCandle05_01, SuccessCandle06_01,
		SuccessCandle01_02, SuccessCandle02_02, SuccessCandle03_02, SuccessCandle04_02, SuccessCandle05_02, SuccessCandle06_02,
		UI01, UI02, UI03,
		GameEnd01, GameEnd02, GameEnd03,
		Wait, GameEnd, TheEnd, Clear,
		Non
	}

	/// <summary>
	/// Current step; Update and FixedUpdate branch on it, and both stop for GameEnd or TheEnd.
	/// </summary>
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;

	/// <summary>
	/// Indexed by (int)SCENE_TYPE, so it needs an entry at every index ActiveDialog touches, up to
	/// TheEnd at 37.
	/// </summary>
	public GameObject[] DialogData;
	public GameObject GameCarema;
	public GameObject EffHandTouch;
	public GameObject EffHandTouch2;
	public GameObject fruit;

	private float waitTime;
	private bool isStart_WaitTime;
	/// <summary>
	/// Set true when FixedUpdate re-shows an idle question, and false whenever Update advances to a
	/// new step.
	/// </summary>
	private bool isWaitQuestion;

	/// <summary>
	/// Read every frame by the touch scripts; set true when a question's dialog closes and cleared
	/// by each CheckRightAnswer method.
	/// </summary>
	public bool isInputUser;
	public int SuccessCount;
	/// <summary>
	/// False right after ActiveDialog shows a step. Update sets it true when it acts on that step,
	/// so each dialog close triggers its follow-up once.
	/// </summary>
	private bool isActiveStart;

	private void Start () 
	{
		isInputUser = false;
		isActiveStart = true;
		
		isWaitQuestion = false;
		isStart_WaitTime = true;
		SuccessCount = 0;
		ActiveDialog(SCENE_TYPE.Start01);
	}

	private void Update()
	{
		// Terminal states: stop the idle timer and ignore any further transitions.
		if(sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd)
		{
			isStart_WaitTime = false;
			return;
		}

		switch(sceneType)
		{
		case SCENE_TYPE.Start01:	// Start
		{		
			// The Start01 dialog has closed: queue Question01 for one second later and show UI01
			// at once.
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;

				ActiveDialog(SCENE_TYPE.Question01, 1f);
				ActiveDialog(SCENE_TYPE.UI01);
			}
		}
			break;

		case SCENE_TYPE.Success01:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;

				ActiveDialog(SCENE_TYPE.Question02, 2f);
			}
		}
			break;

		case SCENE_TYPE.Success02:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;
				
				ActiveDialog(SCENE_TYPE.Question03, 2f);
			}
		}
			break;

		case SCENE_TYPE.Success03:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;

				ActiveDialog(SCENE_TYPE.GameEnd01, 0.1f);				
			}
		}
			break;

		case SCENE_TYPE.GameEnd01:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;

				// CheckRightAnswer has raised the count to 3 by now; it is reset so the fruit
				// stage starts from zero.
				SuccessCount = 0;

				ActiveDialog(SCENE_TYPE.Question2_01, 1f);
			}
		}
			break;

		case SCENE_TYPE.Question01:
		case SCENE_TYPE.Question02:
		case SCENE_TYPE.Question03:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isInputUser = true;
				isActiveStart = true;
				// A question dialog has closed: open input and show the hand hint after a 0.01 s
				// coroutine delay.
				StartCoroutine(ActiveEffHand_Touch(0.01f));		
			}
		}
			break;

		case SCENE_TYPE.Question2_01:
		case SCENE_TYPE.Question2_02:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isInputUser = true;

				isActiveStart = true;				
				// With DontRequireReceiver the message passes silently if fruit has no ActiveInput
				// method.
				fruit.SendMessage("ActiveInput", SendMessageOptions.DontRequireReceiver);
			}
		}
			break;

		case SCENE_TYPE.Question3_01:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				// The candle stage only enables input here, with no hint effect.
				isInputUser = true;
				isActiveStart = true;
			}
		}
			break;

		case SCENE_TYPE.SuccessApple:
		case SCENE_TYPE.SuccessKiwi:
		case SCENE_TYPE.SuccessOrange:
		{		
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;
				// Counts fruits. After the first and second, the camera moves and Question2_02
				// follows; the third (SuccessCount 3) ends the stage through GameEnd02.
				SuccessCount++;

				if(SuccessCount < SUCCESS_MAX)
				{
					StartCoroutine(MoveCamera(1f));					
				}
				else
				{
					ActiveDialog(SCENE_TYPE.GameEnd02, 0.1f);				
				}
			}
		}
			break;

		case SCENE_TYPE.GameEnd02:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;				
				isWaitQuestion = false;

				SuccessCount = 0;

				// UI03 appears at once and Question3_01 one second later; SuccessCount was reset
				// above for the six candle placements.
				ActiveDialog(SCENE_TYPE.UI03);
				ActiveDialog(SCENE_TYPE.Question3_01, 1f);
			}
		}
			break;

		case SCENE_TYPE.SuccessCandle01_01:
		case SCENE_TYPE.SuccessCandle02_01:
		case SCENE_TYPE.SuccessCandle03_01:
		case SCENE_TYPE.SuccessCandle04_01:
		case SCENE_TYPE.SuccessCandle05_01:
		case SCENE_TYPE.SuccessCandle06_01:
		case SCENE_TYPE.SuccessCandle01_02:
		case SCENE_TYPE.SuccessCandle02_02:
		case SCENE_TYPE.SuccessCandle03_02:
		case SCENE_TYPE.SuccessCandle04_02:
		case SCENE_TYPE.SuccessCandle05_02:
		case SCENE_TYPE.SuccessCandle06_02:
		{		
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;

				// Counts placements. Counts 1 to 5 return straight to Question3_01 without
				// re-showing its dialog, and because isActiveStart stays true the Question3_01
				// branch does not run again. The sixth leads to GameEnd03.
				SuccessCount++;
				if(SuccessCount < 6)
				{
					isInputUser = true;
					sceneType = SCENE_TYPE.Question3_01;
				}
				else
				{
					ActiveDialog(SCENE_TYPE.GameEnd03, 1f);				
				}
			}
		}
			break;

		case SCENE_TYPE.GameEnd03:
		{
			if(isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
			{
				isActiveStart = true;
				isWaitQuestion = false;

				// GameEnd only sets sceneType, after which Update and FixedUpdate return early.
				ActiveDialog(SCENE_TYPE.GameEnd);				
			}
		}
			break;		
		}
	}

	private void FixedUpdate()
	{
		if(sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd)
		{
			isStart_WaitTime = false;
			return;
		}

		// Every ActiveDialog call zeroes waitTime, so this counts time since the last dialog. It
		// adds fixedDeltaTime, so it follows game time.
		if(isStart_WaitTime)
		{
			waitTime += Time.fixedDeltaTime;

			if(waitTime >= NEXT_WAITTIME)
			{	
				// Only question steps repeat; any other step just restarts the ten-second count.
				// Re-showing a question clears isActiveStart, so Update handles its close again,
				// re-enabling input and, in the first stage, the hand hint.
				switch(sceneType)
				{
				case SCENE_TYPE.Question2_01:
				case SCENE_TYPE.Question2_02:
				case SCENE_TYPE.Question3_01:
				case SCENE_TYPE.Question01:
				case SCENE_TYPE.Question02:
				case SCENE_TYPE.Question03:	
					isWaitQuestion = true;
					ActiveDialog(sceneType);
					break;
				}

				waitTime = 0f;
			}		
		}
	}

	/// <summary>
	/// A wrong answer only shows Fail01 and leaves isInputUser set. A right answer picks Success01
	/// + SuccessCount before incrementing, so answers 1, 2 and 3 give Success01, Success02 and
	/// Success03.
	/// </summary>
	public void CheckRightAnswer(bool isRight)
	{
		if(isRight)
		{
			isInputUser = false;
			DeActiveEffHand_Touch();
			ActiveDialog(SCENE_TYPE.Success01 + SuccessCount);
			SuccessCount++;
		}
		else
		{
			ActiveDialog(SCENE_TYPE.Fail01);
		}
	}

	/// <summary>
	/// index is the fruit's position in the touch script's array: 0 gives SuccessApple, 1
	/// SuccessKiwi, 2 SuccessOrange.
	/// </summary>
	public void CheckRightAnswer2(int index)
	{
		isInputUser = false;
		DeActiveEffHand_Touch2();
		ActiveDialog(SCENE_TYPE.SuccessApple + index);
	}

	public void CheckRightAnswer3(int index, int candle)
	{
		isInputUser = false;

		int tmp_idx = 0;
		// An odd candle index selects the _02 row, six members after the _01 row; for example,
		// index 2 with candle 3 yields SuccessCandle01_01 + 8 = SuccessCandle03_02.
		if(candle % 2 > 0)
			tmp_idx = 6;
		else
			tmp_idx = 0;

		ActiveDialog(SCENE_TYPE.SuccessCandle01_01 + index + tmp_idx);
	}

	private IEnumerator MoveCamera(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Animation.Play returns false when the clip cannot be played; the next question is queued
		// either way.
		if (!GameCarema.GetComponent<Animation>().Play("02_camera_move"))
		{
			Debug.Log("02_camera_move cannot Play");
		}		
		else
		{
			Debug.Log("02_camera_move Played");
		}

		ActiveDialog(SCENE_TYPE.Question2_02, 1.5f);
	}

	private IEnumerator MoveCamera2(float delay)
	{
		yield return new WaitForSeconds(delay);
	}
	
	private void ResetWaitTime()
	{
		waitTime = 0f;
	}

	private IEnumerator ActiveEffHand_Touch(float delay)
	{
		yield return new WaitForSeconds(delay);		
		Debug.Log("EffHandTouch Enable");
		EffHandTouch.SetActive(true);
	}

	/// <summary>
	/// Only acts, and only logs, when the hint is showing.
	/// </summary>
	public void DeActiveEffHand_Touch()
	{
		if(EffHandTouch.activeSelf == true)
		{
			Debug.Log("EffHandTouch Disable");
			EffHandTouch.SetActive(false);
		}
	}

	private IEnumerator ActiveEffHand_Touch2(float delay)
	{
		yield return new WaitForSeconds(delay);		
		Debug.Log("EffHandTouch2 Enable");
		EffHandTouch2.SetActive(true);
	}

	public void DeActiveEffHand_Touch2()
	{
		if(EffHandTouch2.activeSelf == true)
		{
			Debug.Log("EffHandTouch2 Disable");
			EffHandTouch2.SetActive(false);
		}
	}

	//================
	// Active Dialog --->
	//================

	private void ActiveDialog(SCENE_TYPE type, float delayTime)
	{
		// Delayed variant: the dialog and its state changes happen only after delayTime, and
		// sceneType keeps its old value meanwhile.
		StartCoroutine(ActiveWaitingDialog(type, delayTime));
	}

	private IEnumerator ActiveWaitingDialog(SCENE_TYPE type, float delayTime)
	{		
		yield return new WaitForSeconds(delayTime);
		ActiveDialog(type);	
	}

	public void ActiveDialog(SCENE_TYPE type)
	{
		Debug.Log("ActiveDialog type=" + type);
		// The timer is stopped and zeroed here and resumed at the end, so every call restarts the
		// ten-second count.
		isStart_WaitTime = false;
		waitTime = 0f;

		switch(type)
		{
		case SCENE_TYPE.Start01:
		{	
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.UI01:
		case SCENE_TYPE.UI02:
		case SCENE_TYPE.UI03:		
		{
			// UI overlays are shown without touching sceneType or isActiveStart, so they never
			// drive Update.
			DialogData[(int)type].SetActive(true);
		}
			break;

		case SCENE_TYPE.Question01:
		case SCENE_TYPE.Question02:
		case SCENE_TYPE.Question03:
		case SCENE_TYPE.Question2_01:
		case SCENE_TYPE.Question2_02:
		case SCENE_TYPE.Question3_01:
		{
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.Success01:
		case SCENE_TYPE.Success02:
		case SCENE_TYPE.Success03:
		{			
			DialogData[(int)type].SetActive(true);
			// The int overload of Random.Range excludes its upper bound, so one of SuccessMsg01 to
			// SuccessMsg03 (indices 7 to 9) is shown alongside the success dialog.
			DialogData[Random.Range((int)SCENE_TYPE.SuccessMsg01, (int)SCENE_TYPE.Fail01)].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.Fail01:
		{			
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.SuccessApple:
		case SCENE_TYPE.SuccessKiwi:
		case SCENE_TYPE.SuccessOrange:
		{			
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.SuccessCandle01_01:	case SCENE_TYPE.SuccessCandle02_01:	case SCENE_TYPE.SuccessCandle03_01:
		case SCENE_TYPE.SuccessCandle04_01:	case SCENE_TYPE.SuccessCandle05_01:	case SCENE_TYPE.SuccessCandle06_01:
		case SCENE_TYPE.SuccessCandle01_02:	case SCENE_TYPE.SuccessCandle02_02:	case SCENE_TYPE.SuccessCandle03_02:
		case SCENE_TYPE.SuccessCandle04_02:	case SCENE_TYPE.SuccessCandle05_02:	case SCENE_TYPE.SuccessCandle06_02:
		{			
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.Wait:
		{		
			DialogData[(int)type].SetActive(true);			
		}
			break;

		case SCENE_TYPE.GameEnd01:
		case SCENE_TYPE.GameEnd02:
		{			
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.GameEnd03:
		{			
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
		}
			break;

		case SCENE_TYPE.GameEnd:		
		{
			// No dialog object is shown for GameEnd; only the state changes.
			sceneType = type;
			Debug.Log("Game End~~~~~~~~~~~~~~~");			
		}
			break;

		case SCENE_TYPE.TheEnd:
		{
			DialogData[(int)type].SetActive(true);
		}
			break;

		case SCENE_TYPE.Non:
		{
		}
			break;
		default:
		{			
		}
			break;
		}

		isStart_WaitTime = true;
	}

	//================
	// <--- Active Dialog
	//================
}

/*
 * Runs a timed, multi-round touch quiz as a state machine over SCENE_TYPE. ActiveDialog enters a
 * state: it shows that state's dialog object from DialogData, stores the new sceneType and clears
 * isActiveStart. Update then waits for that dialog to be hidden, or finds it null, and moves to
 * the next state once. Round changes go through spaceWarp messages, and EndSpaceWarp picks up the
 * flow after a warp. FixedUpdate counts idle time while touch is expected, which triggers
 * re-prompts, a warning clock and finally a time-over. Correct, wrong and timed-out rounds all
 * advance successCount until it reaches SUCCESS_MAX.
 */
using UnityEngine;
using System.Collections;

public class GameController_QuizS104 : MonoBehaviour
{

	public SecondStepArray[] quizDialog;
	public SecondStepArray[] waitDialog;
	public SecondStepArray[] selectedDialog;
	public SecondStepArray[] successDialog;	
	public SecondStepArray[] failDialog;
	public SecondStepArray[] nextDialog;
	/// <summary>
	/// Loaded in Awake and indexed [quiz][round]; a nonzero entry marks that quiz as already used
	/// for that round.
	/// </summary>
	public SecondStepArray_Int[] usedQuiz;
	/// <summary>
	/// Indexed [quiz][round]; each entry is the touchItems index of the correct item, which
	/// CheckSuccess compares with selectIndex.
	/// </summary>
	public SecondStepArray_Int[] answerQuiz;
	/// <summary>
	/// Indexed [quiz][round]; each entry is the first touchItems index of the two-item pair offered
	/// in that round (items start and start+1).
	/// </summary>
	public SecondStepArray_Int[] quizTypeIndex;
	
	public GameObject mainScene;
	public SecondStepArray[] quizScene;
	
	public Camera GameCamera;

	public GameObject EffHandTouch;	
	public GameObject[] EffTouchWait;
	public GameObject effectLoopSound;
	public GameObject shakeCamera;

	public GameObject[] effectSelected;		
	public bool isItemPosition_EffetSelected = false;

	public GameObject[] touchItems;
	public GameObject uiPanel;
	public float panelDownValue = -0.5f;
	public float panelMoveTime = 0.8f;
	public AudioSource sndUiPanelUp;
	public AudioSource sndUiPanelDown;
	
	public bool isCharacterController = false;
	
	public GameObject timeOverClock;
	public float TIMEOVER_WARNING = 3.0f;
	public float timerMoveTime = 0.5f;

	/// <summary>
	/// One slot per SCENE_TYPE value before Non, indexed by (int)type. Several slots are
	/// overwritten at runtime with the dialog for the current quiz and round.
	/// </summary>
	public GameObject[] DialogData = new GameObject[(int)SCENE_TYPE.Non];
	
	public GameObject spaceWarp;
	public bool isSelectIndex_Sequential = false;
	
	public enum SCENE_TYPE{
		Start,
		Question,
		TouchMsg01,
		TouchMsg02,
		TouchWait,
		Selected,
		SuccessMsg,
		Successed,
		FailMsg,
		Failed,

		TimeOver,
			
		NextStart,
			
		Wait01,
		AutoWait01,

		GameOver,
		GameEnd,
	
		Touched,
		
		Non

	};
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;
	
	public int successCount = 0;
	/// <summary>
	/// Number of rounds. successCount counts rounds played, not correct answers, because
	/// CheckNextScene increments it after a success, a failure or a time-over.
	/// </summary>
	public int SUCCESS_MAX = 4;
	/// <summary>
	/// Incremented only when the Successed state is entered.
	/// </summary>
	public int rightAnswerCount = 0;
	
	public int selectIndex = 0;
	public int quizIndex = 0;
	public int quizIndex_Prev = 0;
	private bool isSwiperHint = false;
	public float waitTime = 0.0f;
	public float NEXT_WAITTIME = 10.0f;
	public int WAITTIME_MAXCOUNT = 2;
	private bool isStart_WaitTime = true;
	public float HINT2_WAITTIME = 1.25f;
	
	public bool isInputUser = false;
	/// <summary>
	/// One-shot latch. ActiveDialog clears it to arm the current state, and Update sets it again
	/// before running that state's follow-up, so the follow-up runs once.
	/// </summary>
	private bool isActiveStart = false;

	private RaycastHit hit;
	
	bool isMove = false;
	
	public GameObject hitObject;
	
	private bool isZoomIn = true;
	
	/// <summary>
	/// Re-prompts in the current round; reset when the question is shown and compared against
	/// WAITTIME_MAXCOUNT in the Wait01 state.
	/// </summary>
	private int waitTimeCount = 0;
	
	/// <summary>
	/// Pair start recorded when the panel goes down, so EndDownPanel hides the same pair even if
	/// successCount changes before the tween ends.
	/// </summary>
	private int panelItemIndex = 0;
	
	
	void Awake()
	{	
		// Restores the per-round usage flags from PlayerPrefs, defaulting to 0 (unused). Nothing
		// in this class writes them back.
		for (int j=0; j<usedQuiz.Length; j++) 
		{
			for (int i=0; i<usedQuiz[j].no.Length; i++) 
			{
				usedQuiz[j].no[i] = PlayerPrefs.GetInt("Used Quiz S104_"+j+"_"+i,0);
			}			
		}
	}
		
	/// <summary>
	/// Picks quizIndex for round index and saves the old one in quizIndex_Prev for EndSpaceWarp.
	/// For two quizzes, flags {1,0} give quiz 1, {0,1} give quiz 0, {0,0} give a random choice and
	/// {1,1} also give a random choice.
	/// </summary>
	void SetQuiz(int index)
	{
		int i = 0;
		
		quizIndex_Prev = quizIndex;
		
		for (i=0; i<usedQuiz.Length; i++) {
			
			if(usedQuiz[i].no[index] == 0) break;
			
		}
		
		if(i<usedQuiz.Length)
		{
			// When quiz 0 is unused, quiz 1 is checked too, so this branch expects usedQuiz to
			// hold at least two quizzes.
			if(i == 0 && usedQuiz[i+1].no[index] == 0)
			{
				// The int overload of Random.Range excludes the upper bound, so the result is a
				// valid quiz index.
				quizIndex = Random.Range(0,usedQuiz.Length);
			}
			else
			{
				quizIndex = i;
			}
		}			
		else
		{
			quizIndex = Random.Range(0,usedQuiz.Length);
		}
			
	}

	// Use this for initialization
	void Start()
	{
		isInputUser = false;
		// Left true so Update does nothing until the first ActiveDialog call clears it.
		isActiveStart = true;
		isStart_WaitTime = true;
		isSwiperHint = false;
		isMove = false;
		isItemPosition_EffetSelected = false;
		waitTimeCount = 0;
		
		successCount = 0;
		selectIndex = 0;
		rightAnswerCount = 0;		
	}
	
	/// <summary>
	/// Makes every touch item a raycast target. The colliders are switched on only when
	/// isCharacterController is false, then the Start state opens.
	/// </summary>
	void GameStart()
	{		
		for (int i=0; i<touchItems.Length; i++)
		{
			
			touchItems[i].tag = "TargetPoint";
			if(!isCharacterController)
				touchItems[i].GetComponent<BoxCollider>().enabled = true;

		}
		
		rightAnswerCount = 0;
		ActiveDialog(SCENE_TYPE.Start);
	}
	
	
	// Update is called once per frame
	void Update()
	{
		// The game-end state stops the idle timer and skips both state handling and touch input.
		if(sceneType == SCENE_TYPE.GameEnd)
		{			
			isStart_WaitTime = false;
			
			return;
		}
		
		switch(sceneType)
		{

			case SCENE_TYPE.Start:
				// The null test comes first, so the activeSelf check never runs on a missing
				// dialog; a null dialog counts as already closed.
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// Start leads to ChangeFirstScene, whose warp ends in EndSpaceWarp and opens
					// the first round.
					ChangeFirstScene();
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ChangeFirstScene();
				}
			break;
			case SCENE_TYPE.Question:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					ChangeQuizAction();
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ChangeQuizAction();
				}
			break;

			case SCENE_TYPE.TouchMsg01:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchMsg02);
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchMsg02);
				}				
			break;	
			case SCENE_TYPE.TouchMsg02:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchWait);
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchWait);
				}				
			break;					
			case SCENE_TYPE.TouchWait:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// The hint effects and isInputUser are enabled in a coroutine; the 0.01 s
					// delay puts them at least one frame later.
					StartCoroutine(ActiveEffHand_Touch(0.01f));
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					StartCoroutine(ActiveEffHand_Touch(0.01f));
				}				
			break;
			case SCENE_TYPE.Selected:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// Reached once the selected-item dialog closes.
					CheckSuccess();
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					CheckSuccess();
				}				
			break;
			case SCENE_TYPE.SuccessMsg:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.Successed);
					// The answer animation and panel lowering start together with the Successed
					// dialog.
					ChangeAnswer();
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.Successed);
					ChangeAnswer();
				}					
			break;					
			case SCENE_TYPE.FailMsg:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.Failed);
					ChangeAnswer();	
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.Failed);
					ChangeAnswer();	
				}				
			break;					
			case SCENE_TYPE.Successed:
			case SCENE_TYPE.Failed:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// Both outcomes share the next-round check once their dialog closes.
					CheckNextScene();
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					CheckNextScene();
				}				
			break;	
			
			case SCENE_TYPE.TimeOver:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// Lowering the panel finishes in EndDownPanel, which calls CheckNextScene
					// while the state is still TimeOver.
					ActivePanel(false);
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ActivePanel(false);
				}				
			break;	
			case SCENE_TYPE.Wait01:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;					
					// After a re-prompt the two items are introduced again: TouchMsg01, TouchMsg02
					// and then TouchWait.
					ActiveDialog(SCENE_TYPE.TouchMsg01);
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchMsg01);
				}								
			break;
			case SCENE_TYPE.AutoWait01:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// This state only latches; nothing in this class follows it.
					Debug.Log("AutoHint Start..............This Scene is Null....");
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
				}
			break;							
			case SCENE_TYPE.NextStart:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					// Zooms out. EndSpaceWarp then sets up the next round.
					ChangeScene(false);
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					ChangeScene(false);
				}							
			break;			
			case SCENE_TYPE.GameOver:
				if(!isActiveStart && DialogData[(int)sceneType]==null)
				{
					isActiveStart = true;
					spaceWarp.SendMessage("SetWarp", SendMessageOptions.DontRequireReceiver);
				}
				else if(!isActiveStart && !DialogData[(int)sceneType].activeSelf)
				{
					isActiveStart = true;
					spaceWarp.SendMessage("SetWarp", SendMessageOptions.DontRequireReceiver);
				}											
			break;	
					
		}
		
		CheckTouchInput();
	}


	void FixedUpdate()
	{
		// Stops the idle timer for good at game end.
		if(sceneType == SCENE_TYPE.GameEnd)
		{			
			isStart_WaitTime = false;			
			return;
		}
		if(isStart_WaitTime)
		{
			if(sceneType == SCENE_TYPE.TouchWait)
			{
				// Idle time builds up only in TouchWait. Fixed steps keep it independent of frame
				// rate.
				waitTime += Time.fixedDeltaTime;
			}
					
			if(!isSwiperHint)
			{
				if(timeOverClock != null && !timeOverClock.activeSelf)
				{
					// With the defaults 10 − 3 − 0.5 = 6.5 s, so the clock appears early enough to
					// move in and count the 3 s warning before the 10 s limit.
					if(waitTime >= (NEXT_WAITTIME - TIMEOVER_WARNING - timerMoveTime))
					{	
						switch(sceneType)
						{
							case SCENE_TYPE.TouchWait:						
								// The warning clock shows only after at least one re-prompt in
								// this round.
								if(waitTimeCount>0)
									AcitveTimeOver(true);
							break;
						}						
					}							
				}
				
				if(waitTime >= NEXT_WAITTIME)
				{
					switch(sceneType)
					{
						case SCENE_TYPE.TouchWait:						
							AcitveTimeOver(false);
							// A full NEXT_WAITTIME without a touch re-prompts through Wait01; that
							// state turns into TimeOver once WAITTIME_MAXCOUNT is reached.
							ActiveDialog(SCENE_TYPE.Wait01);
						break;
																	
					}
					
					// The timer is reset at the threshold whatever the state is.
					waitTime = 0.0f;					
				}	
			}
			else
			{
				// In hint mode the shorter HINT2_WAITTIME triggers AutoWait01 and leaves hint
				// mode.
				if(waitTime >= HINT2_WAITTIME)
				{
					switch(sceneType)
					{
						case SCENE_TYPE.TouchWait:						
							ActiveDialog(SCENE_TYPE.AutoWait01);
							isSwiperHint = false;
						break;
																	
					}
					
					waitTime = 0.0f;					
				}	
			}	
		}		
	}

	private void CheckTouchInput()
	{
		// Input is accepted only after ActiveEffHand_Touch enables it; DisableTouch and AutoWait01
		// switch it off again.
		if(!isInputUser) return;

	
		if (TouchAndDrag.IsTouchDown())
		{
			Ray Ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());
			
			if (Physics.Raycast(Ray, out hit)) {						

				// Touches are ignored while the game is paused through timeScale.
				if(Time.timeScale == 0.0f) return;
				
				hitObject = hit.transform.gameObject;
				
				Debug.Log("CheckTouchInput :: Ray hit object="+ hit.transform.gameObject);			
				
				// Only objects tagged TargetPoint that are also listed in touchItems count as a
				// selection. The loop stops at the first match.
				if (hit.transform.gameObject.CompareTag("TargetPoint"))
				{																	

					for (int i=0; i<touchItems.Length; i++)
					{
						if(touchItems[i] == hitObject)
						{									
							// The state is set directly rather than through ActiveDialog, so
							// Update has no case to run until ActiveSelected replaces it.
							sceneType = SCENE_TYPE.Touched;
							
							SelectItem(i);						
														
							break;
						}
					}					
				}
			}
		}			
	}
	
	void TouchStart()
	{
		ActiveDialog(SCENE_TYPE.Start);
	}
	
	/// <summary>
	/// Stops input and timers, stops every item's action, then plays press feedback on the chosen
	/// item. ButtonDown is sent for a pair starting at 0, ActionStartBig otherwise. The Selected
	/// state follows one second later.
	/// </summary>
	void SelectItem(int index)
	{
		DisableTouch();
		
		selectIndex = index;
		
		for (int i=0; i<touchItems.Length; i++)
		{
			touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);

		}

		if(quizTypeIndex[quizIndex].no[successCount] == 0)
		{
			touchItems[selectIndex].SendMessage("ButtonDown", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			touchItems[selectIndex].SendMessage("ActionStartBig", SendMessageOptions.DontRequireReceiver);
		}
		
		StartCoroutine(ActiveSelected(1.0f));
	}
	
	IEnumerator ActiveSelected(float delay)
	{			
		yield return new WaitForSeconds(delay);
		
		sceneType = SCENE_TYPE.Selected;		
		// The offset cancels out, so the dialog index equals selectIndex: with pair start 2 and
		// item 3 selected, 2 + (3 − 2) = 3.
		DialogData[(int)sceneType] = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount]+(selectIndex-quizTypeIndex[quizIndex].no[successCount])];
		ActiveDialog(sceneType);		
	}
	
	void CheckSuccess()
	{
		// Success spawns the selection effect, either at the touched item or at the effect's own
		// prefab position.
		if(answerQuiz[quizIndex].no[successCount] == selectIndex)
		{
			if(isItemPosition_EffetSelected)
			{
				Instantiate(effectSelected[selectIndex], touchItems[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
				Debug.Log("Game End :: effectSelected....Position is Item-Position");
			}
			else
			{
				Instantiate(effectSelected[selectIndex], effectSelected[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
				Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");
			}			
			
			sceneType = SCENE_TYPE.SuccessMsg;	
			// The intro message is drawn at random from the last two entries. With 6 entries
			// Random.Range(4, 6) gives 4 or 5, and the Successed slot (index 7) takes the entry
			// for the current round.
			DialogData[(int)sceneType] = successDialog[quizIndex].Obj[Random.Range((successDialog[quizIndex].Obj.Length-2),successDialog[quizIndex].Obj.Length)];
			DialogData[7] = successDialog[quizIndex].Obj[successCount];
		}
		else
		{
			touchItems[selectIndex].SendMessage("ActionStartSmall", SendMessageOptions.DontRequireReceiver);
			
			sceneType = SCENE_TYPE.FailMsg;
			// Same choice as success: one of the last two fail entries for the message, the
			// round's entry for the Failed slot (index 9). The camera shake marks a wrong answer.
			DialogData[(int)sceneType] = failDialog[quizIndex].Obj[Random.Range((failDialog[quizIndex].Obj.Length-2),failDialog[quizIndex].Obj.Length)];
			DialogData[9] = failDialog[quizIndex].Obj[successCount];
			shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);	
		}
		
		// Until this delayed call runs, sceneType is already SuccessMsg or FailMsg but
		// isActiveStart is still set, so Update waits.
		ActiveDialog(sceneType,0.5f);
	}
	
	private void AcitveTimeOver(bool isActive)
	{
		if(timeOverClock != null)
		{
			if(isActive)
			{
				// Starts the clock only once, passing the move time and warning length to
				// ActiveTimeOverClock.
				if(!timeOverClock.activeSelf)
				{
					timeOverClock.SetActive(isActive);
					timeOverClock.GetComponent<ActiveTimeOverClock>().ActiveTimerStart(timerMoveTime, TIMEOVER_WARNING);
				}			
			}
			else
			{
				if(timeOverClock.activeSelf)
				{
					// Deactivation is left to ActiveTimeOverClock.DeactiveTimer; this method does
					// not call SetActive(false) itself.
					timeOverClock.GetComponent<ActiveTimeOverClock>().DeactiveTimer();	
				}	
			}
		}		
	}
	
	void ActivePanel(bool isActive)
	{
		if(isActive)
		{
			uiPanel.SetActive(isActive);
			
			for (int i=0; i<touchItems.Length; i++)
			{
				touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
				
			}
			
			// Activates exactly the two items of this round's pair.
			for (int i=quizTypeIndex[quizIndex].no[successCount]; i<2+quizTypeIndex[quizIndex].no[successCount]; i++)
			{			
				touchItems[i].SetActive(true);
			}
			
			// With panelDownValue at −0.5, y − (−0.5) raises the panel by 0.5; the lowering branch
			// adds −0.5 to undo it.
			iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y - panelDownValue,"time", panelMoveTime, "easetype",iTween.EaseType.easeOutBounce));
			
			if(sndUiPanelUp != null)
			{
				sndUiPanelUp.PlayOneShot(sndUiPanelUp.clip);
			}
		}
		else
		{
			// EndDownPanel runs when the tween finishes and hides the items. The pair is recorded
			// here, so successCount may change before then.
			panelItemIndex = quizTypeIndex[quizIndex].no[successCount];
			// The oncomplete callback calls EndDownPanel on this object once the tween ends.
			iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y + panelDownValue,"time", panelMoveTime,  "easetype",iTween.EaseType.easeOutBounce, "oncomplete", "EndDownPanel", "oncompletetarget", gameObject));
			
			if(sndUiPanelDown != null)
			{
				sndUiPanelDown.PlayOneShot(sndUiPanelDown.clip);
			}
		}
	}
	
	void EndDownPanel()
	{
		for (int i=0; i<touchItems.Length; i++)
		{
			touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);			
		}
		
		// Hides the pair recorded when the panel started down, not the pair for the current
		// successCount.
		for (int i=panelItemIndex; i<2+panelItemIndex; i++)
		{			
			touchItems[i].SetActive(false);
		}
		
		uiPanel.SetActive(false);
		// Only a time-over advances the round from here; success and failure advance when their
		// result dialog closes.
		if(sceneType == SCENE_TYPE.TimeOver) CheckNextScene();
	}
	
	void CheckNextScene()
	{
		// The pre-increment counts the round just finished. With SUCCESS_MAX 4, finishing round
		// index 3 makes the count 4, and the game stops looping.
		if(++successCount < SUCCESS_MAX)
		{			
			ActiveDialog(SCENE_TYPE.NextStart);			
		}
		else
		{
			// After the last round only a time-over state starts the game-over warp from this
			// method.
			if(sceneType == SCENE_TYPE.TimeOver)
			{
				Debug.Log("CheckNextScene :: TimeOver ..........rightAnswerCount="+rightAnswerCount);
				StartGameOver();
			}
		}
	}
	
	void EndAnswer()
	{
		Debug.Log("End Answer :: quizIndex="+quizIndex+" successCount="+successCount);
		
		// Both outcome states lead to the same game-over warp.
		switch(sceneType)
		{
			case SCENE_TYPE.Successed:
				Debug.Log("EndAnswer :: Successed.........rightAnswerCount="+rightAnswerCount);
				StartGameOver();
			break;
			case SCENE_TYPE.Failed:
				Debug.Log("EndAnswer :: Failed.........rightAnswerCount="+rightAnswerCount);
				StartGameOver();
			break;
		}
		
	}
	
	void StartGameOver()
	{
		// The game-over warp is a zoom-out, and EndSpaceWarp branches on sceneType when it
		// finishes.
		ChangeScene(false);	
	}
	
	void ActiveEndDialog()
	{		
		ActiveDialog(SCENE_TYPE.GameOver,0.01f);	
	}
	
	void ChangeQuizAction()
	{
		// Rounds 1 and 3 stop the quiz animation started for them in EndSpaceWarp; rounds 0 and 2
		// have none.
		switch(successCount)
		{
			case 0:
				break;
			case 2:
				break;
			case 1:
			case 3:
				quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStop", SendMessageOptions.DontRequireReceiver);
				break;
		}
		
		ActiveDialog(SCENE_TYPE.TouchMsg01);
	}
	
	void ChangeFirstScene()
	{
		// The first warp is a zoom-out with the remind scene active, so EndSpaceWarp takes its
		// round-setup branch.
		isZoomIn = false;
		spaceWarp.SendMessage("ActiveRemindScene", SendMessageOptions.DontRequireReceiver);
		ShowSpaceWarp();
	}
	
	void ChangeScene(bool bZoomIn)
	{
		// The flag is stored because EndSpaceWarp reads it to tell which kind of warp just
		// finished.
		isZoomIn = bZoomIn;
		
		if(isZoomIn)
		{
			spaceWarp.SendMessage("SetZoomIn", SendMessageOptions.DontRequireReceiver);
			spaceWarp.SendMessage("DeactiveRemindScene", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			spaceWarp.SendMessage("SetZoomOut", SendMessageOptions.DontRequireReceiver);		
			spaceWarp.SendMessage("ActiveRemindScene", SendMessageOptions.DontRequireReceiver);
		}
		
		ShowSpaceWarp();
	}
	
	void ShowSpaceWarp()
	{
		spaceWarp.SendMessage("ShowStartWarp", SendMessageOptions.DontRequireReceiver);
	}
	
	void EndSpaceWarp()
	{
		// A finished zoom-in starts the round's quiz animation where there is one, then opens the
		// question.
		if(isZoomIn)
		{
			Debug.Log("EndSpaceWarp :: ZoomIn End.........");
			
			switch(successCount)
			{
				case 0:
					break;
				case 1:
					quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);	
					break;
				case 2:
					break;
				case 3:
					// In round 3 quiz 0 is given the small setup and other quizzes the big one,
					// before the animation starts.
					if(quizIndex == 0)
					{
						quizScene[quizIndex].Obj[successCount].SendMessage("SetQuizSmall", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						quizScene[quizIndex].Obj[successCount].SendMessage("SetQuizBig", SendMessageOptions.DontRequireReceiver);				
					}
					
					quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);	
					break;
			}
			
			ActiveDialog(SCENE_TYPE.Question);
		}
		else
		{
			Debug.Log("EndSpaceWarp :: ZoomOut End.........");
			
			if(sceneType == SCENE_TYPE.GameOver)
			{
				mainScene.SetActive(true);
				// successCount has already been incremented past the last round, so the scene
				// shown last is at successCount − 1.
				quizScene[quizIndex].Obj[successCount-1].SetActive(false);
				ActiveDialog(SCENE_TYPE.GameEnd);
			}
			else
			{
				// Picks the quiz for the new round, then swaps scenes. Round 0 replaces the main
				// scene; later rounds hide the previous round's object under quizIndex_Prev, since
				// the quiz may have changed. Going from quiz 1 to quiz 0 in round 2 hides
				// quizScene[1].Obj[1] and shows quizScene[0].Obj[2].
				SetQuiz(successCount);
				quizScene[quizIndex].Obj[successCount].SetActive(true);			
				
				if(successCount == 0)
				{
					mainScene.SetActive(false);
				}
				else
				{
					quizScene[quizIndex_Prev].Obj[successCount-1].SetActive(false);
				}

				// Zooming in from here leads to the zoom-in branch and the question.
				ChangeScene(true);
			}			
		}
		
	}
	
	void ChangeAnswer()
	{
		// Lowers the panel and plays the round's answer animation. Round 0 has one only for quiz
		// 1, and round 3 gets the small setup for quiz 0 and the big one otherwise.
		ActivePanel(false);
		
		switch(successCount)
		{
			case 0:
				if(quizIndex == 1)
				{
					quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
				}
				break;
			case 1:
				quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
				break;
			case 2:
				quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
				break;
			case 3:
				if(quizIndex == 0)
				{
					quizScene[quizIndex].Obj[successCount].SendMessage("SetAnswerSmall", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					quizScene[quizIndex].Obj[successCount].SendMessage("SetAnswerBig", SendMessageOptions.DontRequireReceiver);				
				}
			
				quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	void ResetWaitTime()
	{
		isSwiperHint = false;
		waitTime = 0.0f;
	}
	
	
	/// <summary>
	/// The hint effects go on before input is enabled, so a touch can't be handled before the
	/// player is shown where to tap.
	/// </summary>
	IEnumerator ActiveEffHand_Touch(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Debug.Log("EffHandTouch Enable");
		
		if(EffHandTouch != null)
		{			
			EffHandTouch.SetActive(true);
		}
		
		if(EffTouchWait != null)
		{
			for (int i=0; i<EffTouchWait.Length; i++)
			{
				EffTouchWait[i].SetActive(true);
			}
		}		
		
		isInputUser = true;
	}
	
	public void DeActiveEffHand_Touch()
	{
		if(EffHandTouch != null && EffHandTouch.activeSelf)
		{
			Debug.Log("EffHandTouch Disable");
			
			EffHandTouch.SetActive(false);		
		}
		
		if(EffTouchWait != null)
		{
			Debug.Log("EffTouchWait Disable");
			
			for (int i=0; i<EffTouchWait.Length; i++)
			{
				EffTouchWait[i].SetActive(false);
			}
		}	
	}
	
	/// <summary>
	/// Shared shutdown of the touch phase: the looping sound is told to end, the clock is hidden,
	/// input is blocked, idle time is reset and the hints are hidden.
	/// </summary>
	void DisableTouch()
	{
		if(effectLoopSound != null)
		{
			effectLoopSound.SendMessage("DelaySoundEnd", SendMessageOptions.DontRequireReceiver);
		}
		
		AcitveTimeOver(false);
		isInputUser = false;	
		waitTime = 0.0f;
		DeActiveEffHand_Touch();
		
	}

	/// <summary>
	/// WaitForSeconds uses scaled time. The state changes only after the delay, so Update keeps
	/// seeing the previous state meanwhile.
	/// </summary>
	void ActiveDialog(SCENE_TYPE type, float delayTime)
	{
		StartCoroutine(ActiveWaitingDialog(type, delayTime));
	}
	
	IEnumerator ActiveWaitingDialog(SCENE_TYPE type, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		ActiveDialog(type);
	}
	
	public void ActiveDialog(SCENE_TYPE type)
	{
		
		Debug.Log("ActiveDialog type="+type);
		
		// Idle timing is paused during the switch and resumed at the end of every case.
		isStart_WaitTime = false;
		switch(type)
		{
			case SCENE_TYPE.Start:
				waitTime = 0.0f;
				Debug.Log("Game Start~~~~~~~~~~~~~~~");
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;
			case SCENE_TYPE.Question:
				waitTime = 0.0f;
				waitTimeCount = 0;

				// Shows the question for this quiz and round and raises the answer panel. Clearing
				// waitTimeCount gives every round its full allowance of re-prompts.
				DialogData[(int)type] = quizDialog[quizIndex].Obj[successCount];				
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				ActivePanel(true);
				break;
			
			case SCENE_TYPE.TouchMsg01:
				
				// Introduces the first item of the pair with its dialog and action; TouchMsg02
				// does the same for the second item at start + 1.
				DialogData[(int)type] = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount]];
				
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				touchItems[quizTypeIndex[quizIndex].no[successCount]].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);		
				break;	
				
			case SCENE_TYPE.TouchMsg02:
				
				DialogData[(int)type] = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount]+1];
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				touchItems[quizTypeIndex[quizIndex].no[successCount]+1].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);		
				break;						
			
			case SCENE_TYPE.TouchWait:
				Debug.Log("Touch Wait~~~~~~~~~~~~~~~");
				
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;	
				
			case SCENE_TYPE.Touched:
				Debug.Log("Touched ~~~~~~~~~~~~~~~");
				sceneType = type;
				break;	
				
			case SCENE_TYPE.Selected:
				
				DisableTouch();
				
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;
			case SCENE_TYPE.SuccessMsg:
			case SCENE_TYPE.FailMsg:				
			
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;
			case SCENE_TYPE.Successed:
				Debug.Log("Success~~~~~~~~~~~~~~~");
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				rightAnswerCount++;
				break;
			case SCENE_TYPE.Failed:
				Debug.Log("fail~~~~~~~~~~~~~~~");
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;		
			
			case SCENE_TYPE.Wait01:
				waitTimeCount++;
				// With WAITTIME_MAXCOUNT 2, the first timeout replays the question and the second
				// goes to TimeOver. The break skips setting the Wait01 state, because TimeOver
				// already set its own. Counts in between use no dialog.
				if(waitTimeCount==1)
				{
					DialogData[(int)type] = quizDialog[quizIndex].Obj[successCount];			
				}
				else if(waitTimeCount == WAITTIME_MAXCOUNT)
				{
					ActiveDialog(SCENE_TYPE.TimeOver);
					
					break;
				}				
				else
				{
					DialogData[(int)type] = null;
				}
				
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;
				
			case SCENE_TYPE.TimeOver:	
				// Input is blocked and the camera shakes; when this dialog closes Update lowers
				// the panel.
				DisableTouch();
				shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);
				
				if(DialogData[(int)type] != null)
				{
					DialogData[(int)type].SetActive(true);
				}				
				isActiveStart = false;
				sceneType = type;
				break;	
				
				
			case SCENE_TYPE.AutoWait01:
				
				// With a dialog the touch phase is shut down fully; without one, only input is
				// blocked.
				if(DialogData[(int)type] != null)
				{
					DisableTouch();
					
					DialogData[(int)type].SetActive(true);
				}
				else
				{
					isInputUser = false;
				}	
				
				isActiveStart = false;
				sceneType = type;
				break;
				
			case SCENE_TYPE.NextStart:				
				// Picks a random transition dialog; when it closes the zoom-out warp for the next
				// round starts.
				DialogData[(int)type] = nextDialog[quizIndex].Obj[Random.Range(0, nextDialog[quizIndex].Obj.Length)];			
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;				
			case SCENE_TYPE.GameOver:
				waitTime = 0.0f;
				Debug.Log("Game Over~~~~~~~~~~~~~~~");
				
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				isActiveStart = false;
				sceneType = type;
				break;
			case SCENE_TYPE.GameEnd:
				waitTime = 0.0f;
				Debug.Log("Game End~~~~~~~~~~~~~~~");
				// isActiveStart is not cleared here, since Update ignores this state.
				if(DialogData[(int)type] != null) DialogData[(int)type].SetActive(true);
				sceneType = type;
				break;
		}
		isStart_WaitTime = true;
	}
}

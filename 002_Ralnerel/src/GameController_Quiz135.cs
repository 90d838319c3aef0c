/*
 * Runs one quiz session as a polled state machine. ActiveDialog enters a step: it shows that
 * step's dialog object, sets sceneType and clears isActiveStart. Update then runs the step's
 * follow-up once, when the dialog slot is null or its object has gone inactive. The session runs
 * SUCCESS_MAX rounds counted by successCount. Each round warps in, asks a question, shows
 * candidate sub items, waits for a tap (or a drag in round SUCCESS_MAX - 1), judges it against
 * rightAnswerRow, plays the answer and advances through CheckNextScene. FixedUpdate runs the idle
 * timer behind hint replays and the countdown clock. Other objects are driven through SendMessage
 * with DontRequireReceiver, so a missing receiver method is silently skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController_Quiz135 : MonoBehaviour
{
    /// <summary>
    /// Step names, used both as sceneType values and as DialogData indexes. Inserting or reordering
    /// values shifts every DialogData slot. Non is the idle default and equals the count of the
    /// steps before it.
    /// </summary>
    public enum SCENE_TYPE
    {
        Start,
        Question,
        TouchMsg01,
        TouchMsg02,
        TouchWait,
        Selected,
        Successed,
        Failed,
        Failed_SpaceMsg,
        TimeOver,
        NextStart,
        Wait01,
        AutoWait01,
        GameOver,
        GameEnd,
        Touched,
        Non
    }
    
    /// <summary>
    /// One question dialog per round for each quiz. ActiveDialog(Question) and the first Wait01
    /// read quizDialog[quizIndex].Obj[successCount].
    /// </summary>
    public SecondStepArray[] quizDialog;

    /// <summary>
    /// Hint dialogs for TouchMsg01 and TouchMsg02. Each is indexed by the round's quizTypeIndex
    /// base plus one of the chosen sub item values.
    /// </summary>
    public SecondStepArray[] waitDialog;
    /// <summary>
    /// Selection dialogs, indexed like waitDialog; ActiveSelected picks the offset by the parity of
    /// selectIndex.
    /// </summary>
    public SecondStepArray[] selectedDialog;

    /// <summary>
    /// Indexed by round (successCount), not by quizIndex, then by the correct sub item value
    /// subItems_rightIndex[successCount].no[subItem_nowRightIndex].
    /// </summary>
    public SecondStepArray[] successDialog;

    /// <summary>
    /// Failure dialogs, indexed the same way as successDialog.
    /// </summary>
    public SecondStepArray[] failDialog;

    /// <summary>
    /// Read as nextDialog[quizIndex].Obj[successCount - 1], because CheckNextScene has already
    /// advanced successCount when NextStart is entered.
    /// </summary>
    public SecondStepArray[] nextDialog;
    /// <summary>
    /// When this array is set, ActiveDialog(TimeOver) shows a random object from the current quiz's
    /// row instead of the preassigned DialogData slot.
    /// </summary>
    public SecondStepArray[] timeoverDialog;

    /// <summary>
    /// Current step. Update and FixedUpdate branch on it every frame, and GameEnd stops both of
    /// them.
    /// </summary>
    public SCENE_TYPE sceneType = SCENE_TYPE.Non;

    /// <summary>
    /// Indexed by (int)SCENE_TYPE, so the array must be at least as long as the number of enum
    /// values up to the highest state that reads it; the default has one slot per state before Non.
    /// </summary>
    public GameObject[] DialogData = new GameObject[(int)SCENE_TYPE.Non];

    public SCENE_TYPE sceneType_Next = SCENE_TYPE.Non;


    /// <summary>
    /// Filled in Awake from PlayerPrefs, one value per [i].no[j] slot.
    /// </summary>
    public SecondStepArray_Int[] usedQuiz;
    public SecondStepArray_Int[] answerQuiz;
    /// <summary>
    /// Per quiz and round. A value of zero or more is the base index into waitDialog and
    /// selectedDialog. A negative value means no hint dialog; its magnitude is the wait in seconds
    /// before the TouchMsg step continues, so -2 waits 2 s.
    /// </summary>
    public SecondStepArray_Int[] quizTypeIndex;

    public GameObject mainScene;
    /// <summary>
    /// Per quiz, one scene object per round. EndSpaceWarp activates the new round's object,
    /// deactivates the previous one and sends it the quiz-start message; ActiveAnswer sends it the
    /// answer messages.
    /// </summary>
    public SecondStepArray[] quizScene;

    public Camera GameCamera;
    public GameObject EffHandTouch;
    /// <summary>
    /// Touch-wait effects. ActiveEffHand_Touch turns them on together with EffHandTouch, and
    /// DeActiveEffHand_Touch turns them off.
    /// </summary>
    public GameObject[] EffTouchWait;
    public GameObject effectLoopSound;
    public GameObject shakeCamera;
    /// <summary>
    /// Effect prefabs indexed like touchItems. A copy is instantiated for the chosen item on
    /// success, and for the correct item after a failure.
    /// </summary>
    public GameObject[] effectSelected;
    /// <summary>
    /// When true, the success effect spawns at the touched item's position instead of the prefab's
    /// own position. Start resets it to false, so a value set beforehand does not survive Start.
    /// </summary>
    public bool isItemPosition_EffetSelected = false;

    /// <summary>
    /// Per quiz and round, the first of two consecutive touchItems slots used as that round's
    /// answer buttons; the second is this value plus one.
    /// </summary>
    public SecondStepArray_Int[] touchItemIndex;
    
    /// <summary>
    /// Tappable answer objects. GameStart tags them TargetPoint, and CheckTouchInput requires that
    /// tag before matching a hit against this array. In rounds 0-2 the item index equals the row
    /// compared with rightAnswerRow; in rounds 3 and 4 rows 0 and 1 are items 2 and 3.
    /// </summary>
    public GameObject[] touchItems;
    /// <summary>
    /// Four guide hands for the drag round. TouchMsg01 turns on entries 0 and 1, and TouchMsg02
    /// turns on entries 2 and 3.
    /// </summary>
    public GameObject[] touchItems_GuideHand;

    /// <summary>
    /// Per round, the candidate sub items, split into touchSubItem_typeMaxCount rows of
    /// subitem_typeCount each. Row i shows Obj[subItems_selectIndex[i] + i * subitem_typeCount].
    /// For example, with 10 objects and value 3 in row 1, Obj[8] is shown.
    /// </summary>
    public SecondStepArray[] touchSubItems;
    /// <summary>
    /// Per round, the sub item values that count as correct. SetSubItem picks one of them at random
    /// as this round's answer.
    /// </summary>
    public SecondStepArray_Int[] subItems_rightIndex;

    /// <summary>
    /// Chosen sub item value for each row, rebuilt by SetSubItem. Entry 0 and entry 1 also offset
    /// the TouchMsg01/TouchMsg02 and selection dialogs.
    /// </summary>
    public int[] subItems_selectIndex;
    
    /// <summary>
    /// Index into subItems_rightIndex[successCount].no of the correct variant. It also selects the
    /// success and fail dialogs, and several end paths reset it to 0 first.
    /// </summary>
    public int subItem_nowRightIndex;
    /// <summary>
    /// Row that holds the correct sub item, in the range 0 to touchSubItem_typeMaxCount - 1.
    /// </summary>
    public int rightAnswerRow = 0;
    /// <summary>
    /// Half of the current round's touchSubItems count, set in SetSubItem; random wrong values are
    /// drawn below it.
    /// </summary>
    public int subitem_typeCount;
    /// <summary>
    /// Number of answer rows. ActiveMonitor and ActivePanel index uiMonitor, uiMonitorEffect and
    /// subItems_selectIndex up to this count.
    /// </summary>
    public int touchSubItem_typeMaxCount = 2;
    /// <summary>
    /// Delay before each monitor's sub item appears, and before Question is shown in rounds 0-2.
    /// </summary>
    public float touchSubItem_delayTime = 0.5f;

    public GameObject uiPanel;

    public AudioSource sndUiPanelUp;
    public AudioSource sndUiPanelDown;
    /// <summary>
    /// Subtracted from the panel's y when it is shown and added when it is hidden. With -0.5 the
    /// panel rises 0.5 units on show and drops back on hide.
    /// </summary>
    public float panelDownValue = -0.5f;
    public float panelMoveTime = 0.8f;
    /// <summary>
    /// When true, GameStart leaves the touch items' BoxColliders as they are.
    /// </summary>
    public bool isCharacterController = false;

    public GameObject[] uiMonitor;
    /// <summary>
    /// Needs at least touchSubItem_typeMaxCount + 2 entries, because round 2 uses the slots shifted
    /// by 2.
    /// </summary>
    public GameObject[] uiMonitorEffect;

    public GameObject timeOverClock;
    /// <summary>
    /// The countdown clock appears once idle time reaches NEXT_WAITTIME - TIMEOVER_WARNING -
    /// timerMoveTime. With the defaults that is 10 - 3 - 0.5 = 6.5 s.
    /// </summary>
    public float TIMEOVER_WARNING = 3.0f;
    public float timerMoveTime = 0.5f;
    public GameObject spaceWarp;

    public bool isSelectIndex_Sequential = false;


    /// <summary>
    /// Zero-based round counter, advanced only by CheckNextScene. It indexes almost every per-round
    /// array. Round SUCCESS_MAX - 1 is the drag round, and reaching SUCCESS_MAX ends the session.
    /// </summary>
    public int successCount;
    
    /// <summary>
    /// Incremented each time the Successed step is entered; reset in Start and GameStart.
    /// </summary>
    public int rightAnswerCount;
    public int SUCCESS_MAX = 4;
    /// <summary>
    /// Index in touchItems of the last tapped item.
    /// </summary>
    public int selectIndex = 0;
    /// <summary>
    /// Row used in the per-quiz arrays. SetQuiz sets it to 0 at each round change.
    /// </summary>
    public int quizIndex = 0;
    public int quizIndex_Prev = 0;

    /// <summary>
    /// Gate for the Successed and Failed follow-ups. ChangeAnswer clears it. EndAnswer and
    /// EndAnswer_Right set it, and so does Update in round 4 once the success dialog closes.
    /// </summary>
    public bool isEndAnswer = false;
    /// <summary>
    /// When true, Start calls GameStart immediately.
    /// </summary>
    public bool isAwakeActiveScene = false;
    private bool isSwiperHint = false;

    /// <summary>
    /// Idle seconds, accumulated in FixedUpdate and reset by most step entries and input events.
    /// </summary>
    public float waitTime;
    /// <summary>
    /// FixedUpdate counts only while this is true. ActiveDialog holds it false while it runs, and
    /// GameEnd clears it for good.
    /// </summary>
    private bool isStart_WaitTime;
    public float HINT2_WAITTIME = 3.0f;
    public float NEXT_WAITTIME = 10f;
    /// <summary>
    /// Number of the timeout at which Wait01 stops replaying hints in tap rounds.
    /// </summary>
    public int WAITTIME_MAXCOUNT = 2;

    /// <summary>
    /// Direction set by the last ChangeScene call, so EndSpaceWarp can branch between the zoom-in
    /// and zoom-out paths.
    /// </summary>
    private bool isZoomIn = true;

    /// <summary>
    /// Set true only by ActiveEffHand_Touch; CheckTouchInput ignores all input while it is false.
    /// </summary>
    public bool isInputUser = false;
    /// <summary>
    /// One-shot latch. ActiveDialog clears it when a step is entered, and Update sets it as it runs
    /// the step's follow-up, so each follow-up runs once per entry. While it is true, nothing in
    /// Update advances.
    /// </summary>
    private bool isActiveStart = false;

    private RaycastHit hit;
    /// <summary>
    /// Drag-round latch, set on touch-down and cleared on touch-up, so one drag is handled once.
    /// </summary>
    private bool isMove;

    public GameObject hitObject;
    /// <summary>
    /// Number of idle timeouts in the current question. Question resets it, and Wait01 increments
    /// it.
    /// </summary>
    private int waitTimeCount = 0;
    /// <summary>
    /// Seconds that ActiveNullDelay waits when a TouchMsg step has no dialog, taken from a negative
    /// quizTypeIndex.
    /// </summary>
    private float nullDelayTime;

    /// <summary>
    /// Loads usedQuiz from PlayerPrefs, one key per outer index i and inner index j. For example, i
    /// = 0 and j = 2 give a key ending in "_0_2". A missing key yields 0.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < usedQuiz.Length; i++)
        {
            for (int j = 0; j < usedQuiz[i].no.Length; j++)
            {
                usedQuiz[i].no[j] = PlayerPrefs.GetInt("Used Quiz 118_" + i + "_" + j);
            }
        }
    }

    /// <summary>
    /// Saves the current row in quizIndex_Prev, so the outgoing scene object can still be found,
    /// then sets quizIndex to 0.
    /// </summary>
    private void SetQuiz(int index)
    {
        quizIndex_Prev = quizIndex;
        quizIndex = 0;
    }

	// Use this for initialization
	void Start () {
        // Resets the session flags. isActiveStart starts true, so Update does nothing until some
        // ActiveDialog call arms a step.
        isInputUser = false;
        isActiveStart = true;
        isStart_WaitTime = true;
        isSwiperHint = false;
        isMove = false;
        isItemPosition_EffetSelected = false;
        waitTimeCount = 0;
        successCount = 0;
        selectIndex = 0;
        rightAnswerCount = 0;

        // Without this flag, the session waits until something else enters the Start step.
        if (isAwakeActiveScene)
        {
            GameStart();
        }
	}

    /// <summary>
    /// Prepares the touch items and enters the Start step.
    /// </summary>
    private void GameStart()
    {
        for (int i = 0; i < touchItems.Length; i++)
        {
            // CheckTouchInput accepts only hits on objects with this tag.
            touchItems[i].tag = "TargetPoint";
            if (!isCharacterController)
            {
                touchItems[i].GetComponent<BoxCollider>().enabled = true;
            }
        }

        rightAnswerCount = 0;
        ActiveDialog(SCENE_TYPE.Start);
    }

    void Update()
    {
        if (sceneType == SCENE_TYPE.GameEnd)
        {
            isStart_WaitTime = false;
            return;
        }

        switch (sceneType)
        {
            // Each case below uses the same guard. Nothing happens while isActiveStart is true;
            // once it is false, the step's slot must be null or its object inactive. Both branches
            // do the same work; the second reads activeSelf only after the null case has been
            // ruled out.
            case SCENE_TYPE.Start:
                if ( (isActiveStart == false) && (this.DialogData[(int)sceneType] == null) )
                {
                    isActiveStart = true;
                    // First warp of the session. isZoomIn is still true unless a ChangeScene call
                    // changed it, so EndSpaceWarp takes the zoom-in path.
                    ChangeNotWarpScene();
                    ShowSpaceWarp();
                }
                else if ( (isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false) )
                {
                    isActiveStart = true;
                    ChangeNotWarpScene();
                    ShowSpaceWarp();
                }
                break;
            // Question closes, and ChangeQuizAction moves on to the first hint message.
            case SCENE_TYPE.Question:
                if ( (isActiveStart == false) && (this.DialogData[(int)sceneType] == null) )
                {
                    isActiveStart = true;
                    ChangeQuizAction();
                }
                else if ( (isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false) )
                {
                    isActiveStart = true;
                    ChangeQuizAction();
                }
                break;
            // TouchMsg01 and TouchMsg02 chain into TouchWait, one hint per answer option.
            case SCENE_TYPE.TouchMsg01:
                if ((isActiveStart == false) && (this.DialogData[(int)sceneType] == null))
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchMsg02);
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchMsg02);
                }
                break;
            case SCENE_TYPE.TouchMsg02:
                if ((isActiveStart == false) && (this.DialogData[(int)sceneType] == null))
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchWait);
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchWait);
                }
                break;
            // Input turns on only after the waiting dialog closes, via ActiveEffHand_Touch 0.01 s
            // later. In the drag round (3 with the default SUCCESS_MAX), the round's scene object
            // also receives TouchAndDragStart.
            case SCENE_TYPE.TouchWait:
                if ((isActiveStart == false) && (this.DialogData[(int)sceneType] == null))
                {
                    isActiveStart = true;
                    StartCoroutine(ActiveEffHand_Touch(0.01f));

                    if (successCount == (SUCCESS_MAX - 1))
                    {
                        quizScene[quizIndex].Obj[successCount].SendMessage("TouchAndDragStart", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    StartCoroutine(ActiveEffHand_Touch(0.01f));

                    if (successCount == (SUCCESS_MAX - 1))
                    {
                        quizScene[quizIndex].Obj[successCount].SendMessage("TouchAndDragStart", SendMessageOptions.DontRequireReceiver);
                    }
                }
                break;
            // The selection dialog has closed, so the chosen item is judged.
            case SCENE_TYPE.Selected:
                if ((isActiveStart == false) && (this.DialogData[(int)sceneType] == null) )
                {
                    isActiveStart = true;
                    CheckSuccess();
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false) )
                {
                    isActiveStart = true;
                    CheckSuccess();
                }
                break;
            // Waits for isEndAnswer before advancing. In the inactive-dialog branch, round 4 sets
            // the flag itself, so that round moves on as soon as its dialog closes. Other rounds
            // wait for EndAnswer or EndAnswer_Right.
            case SCENE_TYPE.Successed:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    switch (successCount)
                    {
                        case 0:
                        case 1:
                        case 2:
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                    }

                    if (isEndAnswer)
                    {
                        isActiveStart = true;
                        CheckNextScene();
                    }
                }
                else if ( (isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false) )
                {
                    switch (successCount)
                    {
                        case 0:
                        case 1:
                        case 2:
                            break;
                        case 3:
                            break;
                        case 4:
                            isEndAnswer = true;
                            break;
                    }

                    if (isEndAnswer)
                    {
                        isActiveStart = true;
                        CheckNextScene();
                    }
                }
                break;
            // After the answer is marked done, rounds 0 and 1 go straight to CheckNextScene.
            // Rounds 2-4 first show Failed_SpaceMsg.
            case SCENE_TYPE.Failed:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    switch (successCount)
                    {
                        case 0:
                        case 1:
                            {
                                if (isEndAnswer)
                                {
                                    isActiveStart = true;
                                    CheckNextScene();
                                }
                            }
                            break;
                        case 2:
                        case 3:
                        case 4:
                            {
                                if (isEndAnswer)
                                {
                                    isActiveStart = true;
                                    ActiveDialog(SCENE_TYPE.Failed_SpaceMsg);
                                }
                            }
                            break;
                    }
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    switch (successCount)
                    {
                        case 0:
                        case 1:
                            {
                                if (isEndAnswer)
                                {
                                    isActiveStart = true;
                                    CheckNextScene();
                                }
                            }
                            break;
                        case 2:
                        case 3:
                        case 4:
                            {
                                if (isEndAnswer)
                                {
                                    isActiveStart = true;
                                    ActiveDialog(SCENE_TYPE.Failed_SpaceMsg);
                                }
                            }
                            break;
                    }
                }
                break;
            // Stops the big shake started when Failed_SpaceMsg was entered, then advances the
            // round.
            case SCENE_TYPE.Failed_SpaceMsg:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    isActiveStart = true;
                    shakeCamera.SendMessage("ActionStop_Big", SendMessageOptions.DontRequireReceiver);
                    CheckNextScene();
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    shakeCamera.SendMessage("ActionStop_Big", SendMessageOptions.DontRequireReceiver);
                    CheckNextScene();
                }
                break;
            // ActivePanel(false, false) hides the answer UI. In rounds 0-2 it then calls
            // ActiveAnswer(false) directly; in rounds 3 and 4 it does so after the panel tween,
            // through EndDownPanel.
            case SCENE_TYPE.TimeOver:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    isActiveStart = true;
                    ActivePanel(false, false);
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    ActivePanel(false, false);
                }
                break;
            // After a timeout dialog, the hint sequence replays from TouchMsg01 and ends in
            // TouchWait again.
            case SCENE_TYPE.Wait01:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchMsg01);
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchMsg01);
                }
                break;
            // Only marks the step as handled; no transition out of AutoWait01 happens here.
            case SCENE_TYPE.AutoWait01:                
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    isActiveStart = true;
                    UnityEngine.Debug.Log("AutoHint Start..............This Scene is Null....");
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                }
                break;
            // Warps out. EndSpaceWarp's zoom-out path then swaps in the next round's scene object
            // and warps back in.
            case SCENE_TYPE.NextStart:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    isActiveStart = true;
                    ChangeScene(false);
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    ChangeScene(false);
                }
                break;
            // Game over dialog closed; the warp object receives SetWarp.
            case SCENE_TYPE.GameOver:
                if ((this.DialogData[(int)sceneType] == null) && (isActiveStart == false))
                {
                    isActiveStart = true;
                    spaceWarp.SendMessage("SetWarp", SendMessageOptions.DontRequireReceiver);
                }
                else if ((isActiveStart == false) && (this.DialogData[(int)sceneType].activeSelf == false))
                {
                    isActiveStart = true;
                    spaceWarp.SendMessage("SetWarp", SendMessageOptions.DontRequireReceiver);
                }
                break;
        }

        // Runs every frame after the step logic, whatever the step; it returns at once unless
        // isInputUser is set.
        CheckTouchInput();
	}

    /// <summary>
    /// Idle timer that runs in fixed steps. While the player waits in TouchWait, it first shows the
    /// countdown clock and then replays the hint.
    /// </summary>
    void FixedUpdate()
    {
        if (sceneType == SCENE_TYPE.GameEnd)
        {
            isStart_WaitTime = false;
            return;
        }

        if (isStart_WaitTime)
        {
            // Counts only in tap rounds. Entering Touched on a tap stops the count immediately.
            if ( (sceneType == SCENE_TYPE.TouchWait) && (successCount < (SUCCESS_MAX - 1)) )
            {
                waitTime += Time.fixedDeltaTime;
            }

            if (isSwiperHint == false)
            {
                // Shows the clock early (at 6.5 s with the defaults), but only from the second
                // idle wait in a question onward (waitTimeCount > 0).
                if ((timeOverClock != null) && (timeOverClock.activeSelf == false) && (waitTime >= (NEXT_WAITTIME - TIMEOVER_WARNING- timerMoveTime)))
                {
                    switch (sceneType)
                    {
                        case SCENE_TYPE.TouchWait:
                            if (waitTimeCount > 0)
                            {
                                AcitveTimeOver(true);
                            }
                            break;
                    }
                    
                }
                
                // At NEXT_WAITTIME, the clock is hidden and Wait01 is entered. waitTime resets
                // even when the step is no longer TouchWait.
                if (waitTime >= NEXT_WAITTIME)
                {
                    switch (sceneType)
                    {
                        case SCENE_TYPE.TouchWait:
                            AcitveTimeOver(false);
                            ActiveDialog(SCENE_TYPE.Wait01);
                            break;
                    }
                    waitTime = 0.0f;
                }
            }
            else
            {
                if (waitTime >= HINT2_WAITTIME)
                {
                    switch (sceneType)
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

    /// <summary>
    /// Handles taps in rounds below SUCCESS_MAX - 1 and touch-down/up tracking in the later rounds.
    /// </summary>
    private void CheckTouchInput()
    {
        if (isInputUser == false)
            return;

        if (successCount < (SUCCESS_MAX - 1))
        {
            if (TouchAndDrag.IsTouchDown())
            {
                Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());

                if(Physics.Raycast(ray, out hit))
                {
                    // Ignores hits while the game is paused with timeScale 0.
                    if (Time.timeScale == 0)
                        return;

                    hitObject = hit.transform.gameObject;

                    UnityEngine.Debug.Log("CheckTouchInput :: Ray hit object=" + hit.transform.gameObject);
                    // The hit must carry the TargetPoint tag and be one of touchItems. Setting
                    // Touched before SelectItem stops the idle timer and Update's polling, since
                    // Update has no Touched case.
                    if (hit.transform.gameObject.CompareTag("TargetPoint"))
                    {
                        for (int i = 0; i < touchItems.Length; i++)
                        {
                            if (touchItems[i] == hitObject)
                            {
                                sceneType = SCENE_TYPE.Touched;
                                SelectItem(i);
                                break;
                            }
                        }
                    }
                }
            }

        }
        else//touchDrag
        {
            // In the drag round, the first touch-down hides the hand hint and resets idle time.
            // isMove then ignores further touch-downs until a touch-up.
            if (isMove == false && TouchAndDrag.IsTouchDown())
            {
                DeActiveEffHand_Touch();
                waitTime = 0.0f;
                isMove = true;
            }
            else if (isMove == true && TouchAndDrag.IsTouchUp())
            {
                isMove = false;
            }

            if (isMove == true && TouchAndDrag.IsTouchDrag())
            {
            }
        }
    }

    /// <summary>
    /// Enters the Start step without GameStart's tagging and collider setup.
    /// </summary>
    private void TouchStart()
    {
        ActiveDialog(SCENE_TYPE.Start);
    }

    /// <summary>
    /// Turns input off first so further taps cannot reselect. It stops every item's animation,
    /// plays the big one on the chosen item and shows the selection dialog 1 s later.
    /// </summary>
    private void SelectItem(int index)
    {
        DisableTouch();
        selectIndex = index;

        for (int i = 0; i < touchItems.Length; i++)
        {
            touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
        }

        touchItems[selectIndex].SendMessage("ActionStartBig", SendMessageOptions.DontRequireReceiver);
        StartCoroutine(ActiveSelected(1.0f));
    }

    /// <summary>
    /// Picks the selection dialog for the tapped item. For example, with a quizTypeIndex base of 4,
    /// subItems_selectIndex {1, 3} and selectIndex 3 (odd), it uses Obj[4 + 3] = Obj[7].
    /// </summary>
    private IEnumerator ActiveSelected(float delay)
    {
        yield return new WaitForSeconds(delay);

        sceneType = SCENE_TYPE.Selected;
        UnityEngine.Debug.Log("ActiveSelected :: selectedDialog[" + quizIndex + "][" + quizTypeIndex[quizIndex].no[successCount] 
        + "+" + (selectIndex - touchItemIndex[quizIndex].no[successCount]) + "]");
        // Rounds 0-4 share one rule. In a later round the Selected slot keeps whatever object it
        // held before.
        switch (successCount)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                // Even item indexes map to row 0's sub item and odd ones to row 1's, matching the
                // item pairs 0/1 and 2/3.
                if ((selectIndex % 2) == 0)
                {
                    this.DialogData[(int)sceneType] = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItems_selectIndex[0]];
                }
                else
                {
                    this.DialogData[(int)sceneType] = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItems_selectIndex[1]];
                }
                break;
        }
        ActiveDialog(sceneType);
    }

    /// <summary>
    /// Compares the tapped row with rightAnswerRow. sceneType changes now, but isActiveStart stays
    /// true from the Selected follow-up until the delayed ActiveDialog clears it, so Update cannot
    /// act on the new step early. Success shows its dialog after 0.5 s, and failure after 1 s.
    /// </summary>
    private void CheckSuccess()
    {
        switch (successCount)
        {
            case 0:
            case 1:
            case 2:
                // In rounds 0-2 the item index itself is the row. For example, rightAnswerRow 1
                // matches only a tap on touchItems[1].
                if (rightAnswerRow == selectIndex)
                {
                    if (isItemPosition_EffetSelected)
                    {
                        Instantiate(effectSelected[selectIndex], touchItems[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
                        UnityEngine.Debug.Log("Game End :: effectSelected....Position is Item-Position");
                    }
                    else
                    {
                        Instantiate(effectSelected[selectIndex], effectSelected[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
                        UnityEngine.Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");
                    }
                    sceneType = SCENE_TYPE.Successed;
                    // The success dialog depends on the round and on the correct sub item value,
                    // not on the tapped item.
                    this.DialogData[(int)SCENE_TYPE.Successed] = successDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
                    ActiveDialog(sceneType, 0.5f);
                }
                else
                {
                    // On a wrong tap, the item plays its small animation, the fail dialog is set
                    // and the camera shakes.
                    touchItems[selectIndex].SendMessage("ActionStartSmall", SendMessageOptions.DontRequireReceiver);
                    sceneType = SCENE_TYPE.Failed;
                    this.DialogData[(int)SCENE_TYPE.Failed] = failDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
                    shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);

                    ActiveDialog(sceneType, 1.0f);
                }
                break;
            // From round 3 on, the answer items are touchItems 2 and 3, so 2 is subtracted first.
            // For example, rightAnswerRow 1 matches a tap on touchItems[3].
            case 3:
                if (rightAnswerRow == (selectIndex - 2))
                {
                    if (isItemPosition_EffetSelected)
                    {
                        Instantiate(effectSelected[selectIndex], touchItems[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
                        UnityEngine.Debug.Log("Game End :: effectSelected....Position is Item-Position");
                    }
                    else
                    {
                        Instantiate(effectSelected[selectIndex], effectSelected[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
                        UnityEngine.Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");
                    }
                    sceneType = SCENE_TYPE.Successed;
                    this.DialogData[(int)SCENE_TYPE.Successed] = successDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
                    ActiveDialog(sceneType, 0.5f);
                }
                else
                {
                    touchItems[selectIndex].SendMessage("ActionStartSmall", SendMessageOptions.DontRequireReceiver);
                    sceneType = SCENE_TYPE.Failed;
                    this.DialogData[(int)SCENE_TYPE.Failed] = failDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
                    shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);

                    ActiveDialog(sceneType, 1.0f);
                }
                break;
            case 4:
                if (rightAnswerRow == (selectIndex - 2))
                {
                    if (isItemPosition_EffetSelected)
                    {
                        Instantiate(effectSelected[selectIndex], touchItems[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
                        UnityEngine.Debug.Log("Game End :: effectSelected....Position is Item-Position");
                    }
                    else
                    {
                        Instantiate(effectSelected[selectIndex], effectSelected[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
                        UnityEngine.Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");
                    }
                    sceneType = SCENE_TYPE.Successed;
                    this.DialogData[(int)SCENE_TYPE.Successed] = successDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
                    ActiveDialog(sceneType, 0.5f);
                }
                else
                {
                    touchItems[selectIndex].SendMessage("ActionStartSmall", SendMessageOptions.DontRequireReceiver);
                    sceneType = SCENE_TYPE.Failed;
                    this.DialogData[(int)SCENE_TYPE.Failed] = failDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
                    shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);

                    ActiveDialog(sceneType, 1.0f);
                }
                break;
        }
    }

    /// <summary>
    /// Shows the correct item after a failure with its big animation and effect. After a second
    /// equal delay it starts ChangeAnswer, which plays the round's answer and hides the panel.
    /// </summary>
    private IEnumerator ActiveRightAnswer(float delay, int rightIdx)
    {
        yield return new WaitForSeconds(delay);
        touchItems[rightIdx].SendMessage("ActionStartBig", SendMessageOptions.DontRequireReceiver);
        Instantiate(effectSelected[rightIdx], effectSelected[rightIdx].transform.position, effectSelected[rightIdx].transform.rotation).SetActive(true);
        yield return new WaitForSeconds(delay);
        StartCoroutine(ChangeAnswer(0.01f));
    }

    /// <summary>
    /// Enters TimeOver only in tap rounds; the drag round is never timed out here.
    /// </summary>
    private void StartTimeOver()
    {
        UnityEngine.Debug.Log("StartTimeOver :: successCount = " + successCount);
        if (successCount < (SUCCESS_MAX - 1))
        {
            UnityEngine.Debug.Log("StartTimeOver :: 22222....");
            ActiveDialog(SCENE_TYPE.TimeOver);
        }
    }

    /// <summary>
    /// Shows the clock and starts its countdown with timerMoveTime and TIMEOVER_WARNING. Hiding
    /// calls DeactiveTimer only when the clock is active, and a null clock is ignored.
    /// </summary>
    private void AcitveTimeOver(bool isActive)
    {
        if (timeOverClock != null)
        {
            if (isActive)
            {
                if (timeOverClock.activeSelf == false)
                {
                    timeOverClock.SetActive(isActive);
                    timeOverClock.GetComponent<ActiveTimeOverClock>().ActiveTimerStart(timerMoveTime, TIMEOVER_WARNING);
                }
            }
            else if (timeOverClock.activeSelf == true)
            {
                UnityEngine.Debug.Log("AcitveTimeOver :: DeactiveTimer...");
                timeOverClock.GetComponent<ActiveTimeOverClock>().DeactiveTimer();
            }
        }
    }

    /// <summary>
    /// Shows or hides the answer UI for the current round. Rounds 0-2 use the monitors. Rounds 3
    /// and 4 tween uiPanel, and the hide tween finishes in EndDownPanel.
    /// </summary>
    private void ActivePanel(bool isActive, bool isAnswer)
    {
        if (isActive)
        {
            switch (successCount)
            {
                case 0:
                case 1:
                case 2:
                    ActiveMonitor(isActive);
                    break;
                // Turns on one sub item per row from the choices that SetSubItem(false) made in
                // EndSpaceWarp. The panel then rises with the round's two answer items.
                case 3://touch Sub item
                    for (int i = 0; i < touchSubItem_typeMaxCount; i++)
                    {
                        touchSubItems[successCount].Obj[subItems_selectIndex[i] + (i * subitem_typeCount)].SetActive(true);
                    }
                    uiPanel.SetActive(isActive);
                    for(int i = 0 ; i < touchItems.Length; i++)
                    {
                        if (touchItems[i].activeSelf == true)
                        {
                            touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    // Activates the round's two answer items, touchItemIndex and touchItemIndex +
                    // 1.
                    for (int i = touchItemIndex[quizIndex].no[successCount]; i < (touchItemIndex[quizIndex].no[successCount] + 2); i++)
                    {
                        touchItems[i].SetActive(true);
                    }

                    // Moves y by -panelDownValue; with -0.5 the panel rises 0.5 units over
                    // panelMoveTime.
                    iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y - panelDownValue, "time", panelMoveTime, "easetype", iTween.EaseType.linear));
                    if (sndUiPanelUp != null)
                    {
                        sndUiPanelUp.PlayOneShot(sndUiPanelUp.clip);
                    }
                    break;
                // Round 4 shows the panel and its two items but no sub items.
                case 4://touch Sub item
                    uiPanel.SetActive(isActive);
                    for (int i = 0; i < touchItems.Length; i++)
                    {
                        if (touchItems[i].activeSelf == true)
                        {
                            touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    for (int i = touchItemIndex[quizIndex].no[successCount]; i < (touchItemIndex[quizIndex].no[successCount] + 2); i++)
                    {
                        touchItems[i].SetActive(true);
                    }

                    iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y - panelDownValue, "time", panelMoveTime, "easetype", iTween.EaseType.linear));
                    if (sndUiPanelUp != null)
                    {
                        sndUiPanelUp.PlayOneShot(sndUiPanelUp.clip);
                    }
                    break;
            }
        }
        else
        {
            // In rounds 0-2 the monitors are hidden and the answer is run only during TimeOver. A
            // call from ChangeAnswer during Successed or Failed does nothing here.
            switch (successCount)
            {
                case 0:
                case 1:
                case 2://answer
                    UnityEngine.Debug.Log(" ActivePanel :: False  sceneType = " + sceneType);
                    if (sceneType == SCENE_TYPE.TimeOver)
                    {
                        ActiveMonitor(isActive);
                        ActiveAnswer(isAnswer);
                    }
                    break;
                case 3:
                case 4:
                    // The tween calls EndDownPanel on this object when it finishes, passing
                    // isAnswer through, so the items stay visible until the panel is down.
                    iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y + panelDownValue, "time", panelMoveTime, "easetype", iTween.EaseType.linear,
                        "oncomplete", "EndDownPanel", "oncompleteparams", isAnswer, "oncompletetarget", this.gameObject));
                    if (sndUiPanelDown != null)
                    {
                        sndUiPanelDown.PlayOneShot(sndUiPanelDown.clip);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Runs after the panel has lowered. It stops the items, hides this round's sub items, answer
    /// items and panel, then resolves the answer.
    /// </summary>
    private void EndDownPanel(bool isAnswer)
    {
        for (int i = 0; i < touchItems.Length; i++)
        {
            touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
        }
        for (int i = 0; i < touchSubItems[successCount].Obj.Length; i++)
        {
            touchSubItems[successCount].Obj[i].SetActive(false);
        }
        for (int i = touchItemIndex[quizIndex].no[successCount]; i < (touchItemIndex[quizIndex].no[successCount] + 2); i++)
        {
            touchItems[i].SetActive(false);
        }
        uiPanel.SetActive(false);

        ActiveAnswer(isAnswer);
    }

    /// <summary>
    /// With isAnswer set, sends the round's answer animation to its scene object; rounds 0 and 1
    /// use numbered variants, and round 4 sends nothing. Without it, the round ends the way a
    /// failure does.
    /// </summary>
    private void ActiveAnswer(bool isAnswer)
    {
        if (isAnswer)
        {
            switch (successCount)
            {
                case 0:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart01", SendMessageOptions.DontRequireReceiver);
                    break;
                case 1:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart02", SendMessageOptions.DontRequireReceiver);
                    break;
                case 2:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
                    break;
                case 3:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
                    break;
                case 4:
                    break;
            }
        }
        else
        {
            switch (successCount)
            {
                case 0:
                case 1:
                    CheckNextScene();
                    break;
                case 2:
                case 3:
                case 4:
                    ActiveDialog(SCENE_TYPE.Failed_SpaceMsg);
                    break;
            }

        }
    }

    /// <summary>
    /// Shows the two monitors with fresh random sub items, or hides the monitors and all of this
    /// round's sub items.
    /// </summary>
    private void ActiveMonitor(bool isActive)
    {
        UnityEngine.Debug.Log("ActiveMonitor :: isActive = " + isActive);
        if (isActive)
        {            
            // Tap rounds pick the correct row and the wrong values here, when Question is entered.
            SetSubItem(true);

            for (int i = 0; i < touchSubItem_typeMaxCount; i++)
            {
                uiMonitor[i].SetActive(true);
                // Round 2 shifts the effect slots by 2. For example, row 0 uses uiMonitorEffect[2]
                // and row 1 uses uiMonitorEffect[3]; other rounds use [0] and [1].
                int effIndex = 0;
                if( successCount == 2 )
                {
                    effIndex = successCount;
                }
                uiMonitorEffect[i + effIndex].SetActive(true);
                UnityEngine.Debug.Log("subItems_selectIndex[" + i + "]=" + subItems_selectIndex[i] + " count=" + subitem_typeCount);
                // Each row's sub item appears after touchSubItem_delayTime, and that row's monitor
                // effect is then switched off.
                StartCoroutine(ActiveTouchSubItem(touchSubItem_delayTime, subItems_selectIndex[i] + (i * subitem_typeCount), i + effIndex));
            }
        }
        else
        {
            for (int i = 0; i < touchItems.Length; i++)
            {
                if (touchItems[i].activeSelf == true)
                {
                    touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
                }
            }
            for (int i = 0; i < touchSubItem_typeMaxCount; i++)
            {
                uiMonitor[i].SetActive(false);
            }
            for (int i = 0; i < touchSubItems[successCount].Obj.Length; i++)
            {
                touchSubItems[successCount].Obj[i].SetActive(false);
            }
            
        }        
    }

    /// <summary>
    /// Randomly places the correct sub item in one row and fills the other rows with wrong values.
    /// For example, with 10 sub items, subitem_typeCount is 5 and wrong values are drawn from 0-4.
    /// With isAllCompare, a wrong value must differ from every correct value for the round;
    /// otherwise it only has to differ from the chosen one.
    /// </summary>
    private void SetSubItem(bool isAllCompare)
    {
        // Random.Range with int bounds excludes the upper bound, so the result is a valid index
        // into the correct-value list.
        subItem_nowRightIndex = UnityEngine.Random.Range(0, subItems_rightIndex[successCount].no.Length);
        subitem_typeCount = touchSubItems[successCount].Obj.Length / 2;
        rightAnswerRow = UnityEngine.Random.Range(0, touchSubItem_typeMaxCount);
        
        subItems_selectIndex = new int[touchSubItem_typeMaxCount];
        int randIdx;
        bool isSet;
        for (int i = 0; i < touchSubItem_typeMaxCount; i++)
        {
            if (i == rightAnswerRow)
            {
                subItems_selectIndex[i] = subItems_rightIndex[successCount].no[subItem_nowRightIndex];
            }
            else
            {
                isSet = false;
                // Draws until a value is accepted. At least one value below subitem_typeCount must
                // be outside the excluded set, or this loop never exits.
                do
                {
                    subItems_selectIndex[i] = UnityEngine.Random.Range(0, subitem_typeCount);
                    if (isAllCompare)
                    {
                        for (randIdx = 0; randIdx < subItems_rightIndex[successCount].no.Length; randIdx++)
                        {
                            if (subItems_selectIndex[i] == subItems_rightIndex[successCount].no[randIdx])
                            {
                                break;
                            }
                        }
                        if (randIdx == subItems_rightIndex[successCount].no.Length)
                        {
                            isSet = true;
                        }
                    }
                    else
                    {
                        if (subItems_selectIndex[i] != subItems_rightIndex[successCount].no[subItem_nowRightIndex])
                        {
                            isSet = true;
                        }
                    }


                } while (!isSet);
            }
        }
        
        
    }

    /// <summary>
    /// successCount is read after the delay, so it must not change while the coroutine waits.
    /// </summary>
    private IEnumerator ActiveTouchSubItem(float delay, int subIndex, int effectIndex)
    {
        yield return new WaitForSeconds(delay);
        touchSubItems[successCount].Obj[subIndex].SetActive(true);
        uiMonitorEffect[effectIndex].SetActive(false);
    }

    /// <summary>
    /// Advances the round before testing it. With SUCCESS_MAX 4, finishing round 2 gives 3 and
    /// enters NextStart, while finishing round 3 gives 4 and ends the session. The end is reached
    /// only from TimeOver, Failed_SpaceMsg or Successed.
    /// </summary>
    private void CheckNextScene()
    {
        if ((++successCount) < SUCCESS_MAX)
        {
            ActiveDialog(SCENE_TYPE.NextStart);
        }
        else if( (sceneType == SCENE_TYPE.TimeOver)
            || (sceneType == SCENE_TYPE.Failed_SpaceMsg) )
        {
            UnityEngine.Debug.Log("CheckNextScene :: " + sceneType + "..........rightAnswerCount=" + rightAnswerCount);
            StartGameOver();
        }
        else if( (sceneType == SCENE_TYPE.Successed) )
        {
            UnityEngine.Debug.Log("CheckNextScene :: Last Successed ..........rightAnswerCount=" + rightAnswerCount);
            StartGameOver();
        }
    }

    /// <summary>
    /// Forces the TimeOver step and turns input off without entering the step through ActiveDialog,
    /// so no dialog is shown here.
    /// </summary>
    void DisableTouch_TimeOver()
    {
        sceneType = SCENE_TYPE.TimeOver;
        subItem_nowRightIndex = 0;
        DisableTouch();
    }

    /// <summary>
    /// Prepares the Successed step and its dialog slot without calling ActiveDialog, so
    /// isActiveStart and the dialog's visibility are left unchanged.
    /// </summary>
    private void DisableTouch_Successed()
    {
        DisableTouch();
        subItem_nowRightIndex = 0;
        sceneType = SCENE_TYPE.Successed;
        this.DialogData[(int)SCENE_TYPE.Successed] = successDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
    }

    /// <summary>
    /// Hides the answer UI, marks the answer done and enters Successed with the dialog for the
    /// first correct variant.
    /// </summary>
    private void EndAnswer_Right()
    {
        UnityEngine.Debug.Log("EndAnswer_Right :: quizIndex=" + quizIndex + " successCount=" + successCount);
        ActivePanel(false, true);

        isEndAnswer = true;
        DisableTouch();
        subItem_nowRightIndex = 0;
        sceneType = SCENE_TYPE.Successed;
        this.DialogData[(int)SCENE_TYPE.Successed] = successDialog[successCount].Obj[subItems_rightIndex[successCount].no[subItem_nowRightIndex]];
        ActiveDialog(sceneType);
    }

    /// <summary>
    /// Turns input off, hides the answer UI and enters TimeOver.
    /// </summary>
    private void EndAnswer_Wrong()
    {
        UnityEngine.Debug.Log("EndAnswer_Wrong :: quizIndex=" + quizIndex + " successCount=" + successCount);
        DisableTouch();
        ActivePanel(false, false);
        ActiveDialog(SCENE_TYPE.TimeOver);
    }

    /// <summary>
    /// Marks the answer done, which lets Update's Successed or Failed follow-up run. When
    /// successCount has already reached SUCCESS_MAX, it goes straight to the closing warp.
    /// </summary>
    void EndAnswer()
    {
        UnityEngine.Debug.Log("End Answer :: quizIndex=" + quizIndex + " successCount=" + successCount);
        isEndAnswer = true;
        switch (sceneType)
        {
            case SCENE_TYPE.Successed:
                UnityEngine.Debug.Log("EndAnswer :: Successed.........rightAnswerCount=" + rightAnswerCount);
                if( successCount == SUCCESS_MAX )
                {
                    StartGameOver();
                }
                break;
            case SCENE_TYPE.Failed:
                UnityEngine.Debug.Log("EndAnswer :: Failed.........rightAnswerCount=" + rightAnswerCount);
                if( successCount == SUCCESS_MAX )
                {
                    StartGameOver();
                }
                break;
        }
        // Rounds 0-2 also hide their monitors here.
        switch( successCount )
        {
            case 0:
            case 1:
            case 2:
                ActiveMonitor(false);
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Ends the session with a zoom-out warp. EndSpaceWarp ends the game only when sceneType is
    /// GameOver at that point.
    /// </summary>
    void StartGameOver()
    {
        ChangeScene(false);
    }

    /// <summary>
    /// Enters GameOver after a 0.01 s delay.
    /// </summary>
    void ActiveEndDialog()
    {
        ActiveDialog(SCENE_TYPE.GameOver, 0.01f);
    }

    void ChangeQuizAction()
    {
        switch (successCount)
        {
            case 0:
                break;
            case 1:
                break;
            default:
                break;
        }

        // Question always leads to the first hint message.
        ActiveDialog(SCENE_TYPE.TouchMsg01);
    }

    /// <summary>
    /// Tells the warp object to skip the warp effect and hide its reminder scene.
    /// </summary>
    void ChangeNotWarpScene()
    {
        spaceWarp.SendMessage("SetNotWarp", SendMessageOptions.DontRequireReceiver);
        spaceWarp.SendMessage("DeactiveRemindScene", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Sets the warp direction for EndSpaceWarp and prepares the warp object. Round 1 uses no warp.
    /// Rounds 2-5 zoom in or out and hide or show the reminder scene. Round 0 changes nothing
    /// before the warp is shown.
    /// </summary>
    void ChangeScene(bool bZoomIn)
    {
        isZoomIn = bZoomIn;
        if (isZoomIn)
        {
            switch (successCount)
            {
                case 1:
                    ChangeNotWarpScene();
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                    spaceWarp.SendMessage("SetZoomIn", SendMessageOptions.DontRequireReceiver);
                    spaceWarp.SendMessage("DeactiveRemindScene", SendMessageOptions.DontRequireReceiver);
                    break;
            }
        }
        else
        {
            switch (successCount)
            {
                case 1:
                    ChangeNotWarpScene();
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                    spaceWarp.SendMessage("SetZoomOut", SendMessageOptions.DontRequireReceiver);
                    spaceWarp.SendMessage("ActiveRemindScene", SendMessageOptions.DontRequireReceiver);
                    break;
            }
        }
        ShowSpaceWarp();
    }

    private void ShowSpaceWarp()
    {
        spaceWarp.SendMessage("ShowStartWarp", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Continues after a warp, as set by isZoomIn. Zoom-in starts the round's question. Zoom-out
    /// either ends the game or swaps the round's scene object and warps back in.
    /// </summary>
    void EndSpaceWarp()
    {
        if (isZoomIn)
        {
            UnityEngine.Debug.Log("EndSpaceWarp :: ZoomIn End.........");
            switch (successCount)
            {
                case 0:
                case 1:
                case 2:
                    // Rounds 0-2 start the scene's quiz action and show Question after
                    // touchSubItem_delayTime.
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);
                    ActiveDialog(SCENE_TYPE.Question, this.touchSubItem_delayTime);
                    break;
                case 3:
                    // In round 3 the sub items are chosen first, and the correct value goes
                    // straight to the scene's AnswerAction_Quiz135_03.
                    SetSubItem(false);
                    quizScene[quizIndex].Obj[successCount].GetComponent<AnswerAction_Quiz135_03>().ActionQuizStart(subItems_rightIndex[successCount].no[subItem_nowRightIndex]);
                    ActiveDialog(SCENE_TYPE.Question);
                    break;
                case 4:
                    quizScene[quizIndex].Obj[successCount].SendMessage("SetQuiz", SendMessageOptions.DontRequireReceiver);
                    ActiveDialog(SCENE_TYPE.Question);
                    break;
            }
        }
        else
        {
            UnityEngine.Debug.Log("EndSpaceWarp :: ZoomOut End.........");
            if (sceneType == SCENE_TYPE.GameOver)
            {
                // At game over, the main scene returns and the last round's object (successCount -
                // 1) is hidden before GameEnd.
                if (mainScene != null)
                {
                    mainScene.SetActive(true);
                }
                quizScene[quizIndex].Obj[successCount - 1].SetActive(false);
                ActiveDialog(SCENE_TYPE.GameEnd);
            }
            else
            {
                // quizIndex becomes 0, and the previous row stays in quizIndex_Prev for the
                // deactivation below.
                SetQuiz(successCount);
                switch (successCount)
                {

                    case 0:
                        // Round 0 hides the main scene; round 1 swaps nothing.
                        if (mainScene != null)
                        {
                            mainScene.SetActive(false);
                        }
                        break;
                    case 1:
                        break;
                    default:
                        // From round 2 on, the new round's object is shown before the previous
                        // round's object is hidden.
                        quizScene[quizIndex].Obj[successCount].SetActive(true);
                        quizScene[quizIndex_Prev].Obj[successCount - 1].SetActive(false);
                        break;
                }
                // Warps back in, which lands in the zoom-in path of this method for the new round.
                ChangeScene(true);
            }
        }
    }

    /// <summary>
    /// Plays the round's answer and hides the answer UI. It then clears isEndAnswer, so the
    /// Successed or Failed follow-up waits for a new end signal.
    /// </summary>
    private IEnumerator ChangeAnswer(float delay)
    {
        yield return new WaitForSeconds(delay);
        ActiveAnswer(true);
        ActivePanel(false, true);
        isEndAnswer = false;
    }

    /// <summary>
    /// Restarts the idle count.
    /// </summary>
    private void ResetWaitTime()
    {
        isSwiperHint = false;
        waitTime = 0.0f;
    }

    /// <summary>
    /// Shows the touch hints and then enables input, so taps are accepted only once the hints are
    /// visible.
    /// </summary>
    private IEnumerator ActiveEffHand_Touch(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnityEngine.Debug.Log("EffHandTouch Enable");
        if (EffHandTouch != null)
        {
            EffHandTouch.SetActive(true);
        }
        if (EffTouchWait != null)
        {
            for (int i = 0; i < EffTouchWait.Length; i++)
            {
                EffTouchWait[i].SetActive(true);
            }
        }
        isInputUser = true;
    }

    /// <summary>
    /// Hides the hand hint if it is showing. When EffTouchWait is set, it also restarts the idle
    /// count and hides those effects.
    /// </summary>
    public void DeActiveEffHand_Touch()
    {
        if ((EffHandTouch != null) && (EffHandTouch.activeSelf == true))
        {
            UnityEngine.Debug.Log("EffHandTouch Disable");
            EffHandTouch.SetActive(false);
        }
        
        if (EffTouchWait != null)
        {
            UnityEngine.Debug.Log("EffTouchWait Disable");
            ResetWaitTime();
            
            for (int i = 0; i < EffTouchWait.Length; i++)
            {
                EffTouchWait[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ends the touch phase: it stops the looping sound, blocks input, restarts the idle count and
    /// hides the hints.
    /// </summary>
    private void DisableTouch()
    {
        if (effectLoopSound != null)
        {
            effectLoopSound.SendMessage("DelaySoundEnd", SendMessageOptions.DontRequireReceiver);
        }
        isInputUser = false;
        waitTime = 0.0f;
        DeActiveEffHand_Touch();
    }

    /// <summary>
    /// Delayed form of ActiveDialog; it enters the step after delayTime seconds through a
    /// coroutine.
    /// </summary>
    private void ActiveDialog(SCENE_TYPE type, float delayTime)
    {
        StartCoroutine(ActiveWaitingDialog(type, delayTime));
    }

    private IEnumerator ActiveWaitingDialog(SCENE_TYPE type, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        ActiveDialog(type);
    }

    /// <summary>
    /// Arms Update for a TouchMsg step that has no dialog, after the wait taken from quizTypeIndex.
    /// </summary>
    private IEnumerator ActiveNullDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isActiveStart = false;
    }

    /// <summary>
    /// Enters a step. Most cases pick or show the step's DialogData object, set sceneType and clear
    /// isActiveStart, so Update can run the follow-up once that object closes.
    /// </summary>
    public void ActiveDialog(SCENE_TYPE type)
    {
        UnityEngine.Debug.Log("ActiveDialog type=" + type);
        // Pauses the idle timer while the step is switched; it resumes at the end of the method.
        isStart_WaitTime = false;
        switch (type)
        {
            case SCENE_TYPE.Start:
                waitTime = 0.0f;
                UnityEngine.Debug.Log("Game Start~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.Question:
                waitTime = 0.0f;
                waitTimeCount = 0;
                // The question dialog is chosen from quizDialog per quiz and round each time
                // Question is entered.
                this.DialogData[(int)type] = quizDialog[quizIndex].Obj[successCount];
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                // For rounds 0-2 this also picks the sub items through ActiveMonitor.
                ActivePanel(true, false);
                break;
            case SCENE_TYPE.TouchMsg01:
                nullDelayTime = 0.0f;
                // A negative type index means no hint dialog; its magnitude becomes the wait in
                // seconds.
                if (quizTypeIndex[quizIndex].no[successCount] < 0)
                {
                    this.DialogData[(int)type] = null;
                    nullDelayTime = Mathf.Abs(quizTypeIndex[quizIndex].no[successCount]);
                    UnityEngine.Debug.Log("TouchMsg01 : nullDelayTime = " + nullDelayTime);
                }
                else
                {
                    // For example, with a base of 6 and subItems_selectIndex {2, 4}, TouchMsg01
                    // shows waitDialog Obj[8] and TouchMsg02 shows Obj[10].
                    this.DialogData[(int)type] = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItems_selectIndex[0]];
                }
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                    isActiveStart = false;
                }
                else
                {
                    // With no hint dialog, the question dialog is shown again, and ActiveNullDelay
                    // arms Update later.
                    quizDialog[quizIndex].Obj[successCount].SetActive(true);
                    StartCoroutine(ActiveNullDelay(nullDelayTime));
                }
                sceneType = type;
                // The drag round shows the first pair of guide hands. Tap rounds animate the first
                // answer item instead.
                if (successCount == (SUCCESS_MAX - 1))
                {
                    touchItems_GuideHand[0].SetActive(true);
                    touchItems_GuideHand[1].SetActive(true);
                }
                else
                {
                    touchItems[touchItemIndex[quizIndex].no[successCount]].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case SCENE_TYPE.TouchMsg02:
                nullDelayTime = 0.0f;
                if (quizTypeIndex[quizIndex].no[successCount] < 0)
                {
                    this.DialogData[(int)type] = null;
                    nullDelayTime = Mathf.Abs(quizTypeIndex[quizIndex].no[successCount]);
                    UnityEngine.Debug.Log("TouchMsg01 : nullDelayTime = " + nullDelayTime);
                }
                else
                {
                    // Second hint: uses row 1's sub item value and highlights the second answer
                    // item, touchItemIndex + 1.
                    this.DialogData[(int)type] = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItems_selectIndex[1]];
                }
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                    isActiveStart = false;
                }
                else
                {
                    StartCoroutine(ActiveNullDelay(nullDelayTime));
                }
                sceneType = type;
                if (successCount == (SUCCESS_MAX - 1))
                {
                    touchItems_GuideHand[2].SetActive(true);
                    touchItems_GuideHand[3].SetActive(true);
                }
                else
                {
                    touchItems[touchItemIndex[quizIndex].no[successCount] + 1].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case SCENE_TYPE.TouchWait:
                UnityEngine.Debug.Log("Touch Wait~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            // Update has no Touched case, so nothing advances until SelectItem's coroutine enters
            // Selected.
            case SCENE_TYPE.Touched:
                UnityEngine.Debug.Log("Touched ~~~~~~~~~~~~~~~");
                sceneType = type;
                break;
            case SCENE_TYPE.Selected:
                // Input stays off while the selection dialog plays.
                DisableTouch();
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.Successed:
                UnityEngine.Debug.Log("Success~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                // The answer is played and the panel hidden right away (after 0.01 s), while the
                // success dialog shows.
                StartCoroutine(ChangeAnswer(0.01f));
                isActiveStart = false;
                sceneType = type;
                rightAnswerCount++;
                break;
            case SCENE_TYPE.Failed:
                UnityEngine.Debug.Log("fail~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                // Reveals the correct item after 1 s: touchItems[rightAnswerRow] in rounds 0-2 and
                // touchItems[rightAnswerRow + 2] in round 3. Round 4 reveals nothing.
                switch (successCount)
                {
                    case 0:
                    case 1:
                    case 2:
                        StartCoroutine(ActiveRightAnswer(1.0f, rightAnswerRow));
                        break;
                    case 3:
                        StartCoroutine(ActiveRightAnswer(1.0f, rightAnswerRow + 2));
                        break;
                    case 4:
                        break;
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.Failed_SpaceMsg:
                UnityEngine.Debug.Log("fail~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                // Starts the big camera shake, which the Failed_SpaceMsg follow-up in Update
                // stops.
                shakeCamera.GetComponent<Smooth_Shaker>().ActionStartBigShaker(-1, 6.0f);
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.Wait01:
                // The first timeout in a question replays the question dialog. Later timeouts show
                // no dialog, so Update passes straight to TouchMsg01.
                waitTimeCount++;
                if (waitTimeCount == 1)
                {
                    this.DialogData[(int)type] = quizDialog[quizIndex].Obj[successCount];
                }
                else
                {
                    // On the WAITTIME_MAXCOUNT timeout in a tap round, the step is left as
                    // TouchWait, so the idle timer keeps running and the clock can appear again.
                    if ((waitTimeCount == WAITTIME_MAXCOUNT) && (successCount < (SUCCESS_MAX - 1)))
                    {
                        UnityEngine.Debug.Log("Wait01 :: waitTimeCount = " + waitTimeCount);
                        break;
                    }
                    this.DialogData[(int)type] = null;
                }
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.TimeOver:
                // Ends touch input and shakes the camera. A random time-over dialog is picked when
                // timeoverDialog is set.
                DisableTouch();
                shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);
                if (timeoverDialog != null)
                {
                    this.DialogData[(int)type] = timeoverDialog[quizIndex].Obj[UnityEngine.Random.Range(0, timeoverDialog[quizIndex].Obj.Length)];
                    this.DialogData[(int)type].SetActive(true);
                }
                else if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.AutoWait01:
                // With a dialog, touch is fully disabled; without one, only input is blocked.
                if (this.DialogData[(int)type] != null)
                {
                    DisableTouch();
                    this.DialogData[(int)type].SetActive(true);
                }
                else
                {
                    isInputUser = false;
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.NextStart:
                // For example, after round 0 ends, successCount is 1, so nextDialog Obj[0] is
                // shown.
                this.DialogData[(int)type] = nextDialog[quizIndex].Obj[successCount - 1];
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.GameOver:
                waitTime = 0.0f;
                UnityEngine.Debug.Log("Game Over~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            // isActiveStart is left as it is; Update and FixedUpdate stop at GameEnd anyway.
            case SCENE_TYPE.GameEnd:
                waitTime = 0.0f;
                UnityEngine.Debug.Log("Game End~~~~~~~~~~~~~~~");
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                sceneType = type;
                break;
            case SCENE_TYPE.Non:
                break;
        }
        // Resumes the idle timer for every type, including an early break out of Wait01.
        isStart_WaitTime = true;
    }
}

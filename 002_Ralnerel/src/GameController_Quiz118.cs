/*
 * Runs a quiz of SUCCESS_MAX rounds as a state machine over SCENE_TYPE. ActiveDialog(type) sets
 * sceneType, shows the GameObject stored in that state's DialogData slot and reopens a one-shot
 * latch. Update then polls the state, and once that dialog is gone or hidden it takes the next
 * step once. FixedUpdate counts idle time while waiting for a touch and raises a warning clock, a
 * repeat of the prompt or a time-over. A touch is raycast to a touchItems index, judged against
 * answerQuiz, and the round ends through a panel slide and a space-warp zoom, which call back
 * EndDownPanel and EndSpaceWarp by message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Several private methods here have no caller in this class, such as EndSpaceWarp, EndAnswer,
/// EndAnswer_Right, EndAnswer_Wrong, TouchStart and ActiveEndDialog. They can only run when another
/// object sends them as messages by name, so renaming them breaks that link silently.
/// </summary>
public class GameController_Quiz118 : MonoBehaviour {
    /// <summary>
    /// Holds one row per quiz, indexed by quizIndex. Each row's Obj is indexed by round
    /// (successCount) and gives that round's question prompt. The same entry is shown again on the
    /// first idle timeout and when TouchMsg01 has no wait dialog.
    /// </summary>
    public SecondStepArray []        quizDialog;
    /// <summary>
    /// Entries are picked by quizTypeIndex for the round rather than by round. TouchMsg01 uses the
    /// base offset, and TouchMsg02 uses an entry next to it that may be shifted by subItemIndex.
    /// </summary>
    public SecondStepArray []        waitDialog;
    /// <summary>
    /// Also picked from the quizTypeIndex offset combined with the touched index; see
    /// ActiveSelected.
    /// </summary>
    public SecondStepArray []        selectedDialog;
    /// <summary>
    /// The first SUCCESS_MAX entries of each row are indexed by round and fill the Successed slot.
    /// The last two entries are the random pool for the SuccessMsg slot.
    /// </summary>
    public SecondStepArray []        successDialog;
    /// <summary>
    /// Laid out like successDialog: entries indexed by round fill the Failed slot, and the last two
    /// entries are the random pool for FailMsg.
    /// </summary>
    public SecondStepArray []        failDialog;
    public SecondStepArray []        nextDialog;
    public SecondStepArray []        timeoverDialog;
    /// <summary>
    /// Grid of quiz rows by round columns, filled from PlayerPrefs in Awake. SetQuiz treats a value
    /// of 0 as "not used yet" for that quiz in that round.
    /// </summary>
    public SecondStepArray_Int []    usedQuiz;
    /// <summary>
    /// Gives the touchItems index of the correct answer for each quiz and round. CheckSuccess
    /// compares it with selectIndex.
    /// </summary>
    public SecondStepArray_Int []    answerQuiz;
    /// <summary>
    /// Per quiz and round, this is the base offset into waitDialog and selectedDialog. A negative
    /// value means no wait dialog, and its absolute value is used as a delay in seconds. A value of
    /// 0 also makes SelectItem send ButtonDown instead of ActionStartBig.
    /// </summary>
    public SecondStepArray_Int []    quizTypeIndex;
    //----------
    public GameObject                mainScene;
    /// <summary>
    /// Indexed as quizScene[quizIndex].Obj[successCount]: one scene object per round. EndSpaceWarp
    /// turns these on and off between rounds.
    /// </summary>
    public SecondStepArray []        quizScene;
    public Camera                    GameCamera;
    public GameObject                EffHandTouch;
    /// <summary>
    /// Turned on after the touch hand effect and turned off in DeActiveEffHand_Touch.
    /// </summary>
    public GameObject []             EffTouchWait;
    public GameObject                effectLoopSound;

    public GameObject                shakeCamera;
    /// <summary>
    /// Indexed by touchItems index, so it needs an entry for every item that can be a correct
    /// answer.
    /// </summary>
    public GameObject []             effectSelected;
    public bool                        isItemPosition_EffetSelected;


    /// <summary>
    /// Per quiz and round, gives the first of the two consecutive touchItems shown in that round.
    /// The round uses items touchItemIndex and touchItemIndex + 1.
    /// </summary>
    public SecondStepArray_Int []    touchItemIndex;
    public GameObject []            touchItems;
    /// <summary>
    /// Entry [0] holds the variants shown inside touch item 3, and entry [1] holds those inside
    /// item 5. ActivePanel shows only one variant.
    /// </summary>
    public SecondStepArray []        touchSubItems;
    /// <summary>
    /// Index of the variant ActivePanel chose last. ActiveSelected and TouchMsg02 read it later in
    /// rounds 2 and 3 to offset their dialog indices.
    /// </summary>
    public int                        subItemIndex;
    //----------
    public GameObject                uiPanel;
    public AudioSource                sndUiPanelUp;
    public AudioSource                sndUiPanelDown;
    //----------
    public bool                        isCharacterController;
    //----------
    public GameObject                timeOverClock;
    public GameObject                spaceWarp;
    //----------
    public GameObject [] DialogData = new GameObject[(int)SCENE_TYPE.Non];
    //----------
    public enum SCENE_TYPE
    {
        /// <summary>
        /// The order of these values fixes the DialogData slots. For example, Successed is slot 7
        /// and Failed is slot 9, which CheckSuccess writes by number. Non is 17, which sizes
        /// DialogData with one slot for each real state.
        /// </summary>
        Start, Question, TouchMsg01, TouchMsg02, TouchWait, Selected, 
        SuccessMsg, Successed, FailMsg, Failed,
        TimeOver, NextStart, Wait01, AutoWait01, GameOver, GameEnd, Touched, Non
    };
    /// <summary>
    /// The current state that Update polls. It starts as Non, which has no case in Update, so
    /// nothing runs until the first ActiveDialog call.
    /// </summary>
    public SCENE_TYPE        sceneType        = SCENE_TYPE.Non;
    /// <summary>
    /// The state EndDownPanel moves to after an answered round's panel slide. It is set to
    /// Successed or Failed before ChangeAnswer runs.
    /// </summary>
    public SCENE_TYPE        sceneType_Next    = SCENE_TYPE.Non;
    
    //----------
    public float                        panelDownValue        = -0.5f;
    /// <summary>
    /// Along with panelDownValue, used for the iTween panel slides in ActivePanel.
    /// </summary>
    public float                        panelMoveTime        = 0.8f;
    /// <summary>
    /// Together with NEXT_WAITTIME and timerMoveTime, this sets when the warning clock appears.
    /// With the defaults 10 − 3 − 0.5, the clock shows at 6.5 s of idle time.
    /// </summary>
    public float                        TIMEOVER_WARNING    = 3.0f;
    public float                        timerMoveTime        = 0.5f;
    //----------
    public bool                        isSelectIndex_Sequential;
    /// <summary>
    /// The current round, starting at 0. Only CheckNextScene raises it, and it is used as the
    /// column index into almost every per-round array.
    /// </summary>
    public int                        successCount = 0;
    /// <summary>
    /// Raised each time ActiveDialog enters Successed. It is only logged here.
    /// </summary>
    public int                        rightAnswerCount = 0;
    public int                        selectIndex = 0;
    public int                        quizIndex = 0;
    public int                        quizIndex_Prev = 0;
    /// <summary>
    /// Guards the end of an answered round. ChangeAnswer clears it. EndAnswer or EndAnswer_Right
    /// sets it, and Update waits for it before leaving Successed or Failed.
    /// </summary>
    public bool                        isEndAnswer;
    /// <summary>
    /// When true, Start begins the game at once. Otherwise something must call TouchStart or
    /// GameStart.
    /// </summary>
    public bool                        isAwakeActiveScene = false;
    /// <summary>
    /// Records the direction of the running space warp, so that EndSpaceWarp knows which leg has
    /// just finished.
    /// </summary>
    bool isZoomIn = true;
    
    /// <summary>
    /// Picks which timer rule FixedUpdate applies. When set, the idle timer leads to AutoWait01
    /// after HINT2_WAITTIME instead of the normal timeout.
    /// </summary>
    bool isSwiperHint;
    public int                        SUCCESS_MAX        = 4;
    /// <summary>
    /// The idle seconds in TouchWait before the prompt is repeated or time-over is reached.
    /// </summary>
    public float                         NEXT_WAITTIME        = 10.0f;
    //----------
    public float                        waitTime            = 0.0f;
    /// <summary>
    /// ActiveDialog clears this at its start and sets it again at its end. GameEnd turns it off for
    /// good.
    /// </summary>
    bool                                isStart_WaitTime    = false;
    public float                        HINT2_WAITTIME;
    /// <summary>
    /// The number of idle timeouts in one question that lead to TimeOver. With 2, the first timeout
    /// repeats the question and the second ends the round.
    /// </summary>
    public int                            WAITTIME_MAXCOUNT        = 2;
    //----------
    public bool                     isInputUser;
    //----------
    bool                            isActiveStart        = false;
    /// <summary>
    /// Filled by Physics.Raycast in CheckTouchInput and kept between frames.
    /// </summary>
    RaycastHit hit;
    bool isMove        = false;
    public GameObject hitObject;
    /// <summary>
    /// Counts the Wait01 entries for the current question. Question resets it, and a value above 0
    /// enables the warning clock.
    /// </summary>
    int waitTimeCount = 0;
    //----------
    
    float nullDelayTime        = 0.0f;

    /// <summary>
    /// Loads the used-quiz grid before Start. The key is built from both indices, and GetInt gives
    /// 0 when a key is missing, so a fresh install counts every quiz as unused.
    /// </summary>
    void Awake() {
        for(int i=0; i<usedQuiz.Length; i++) {

            for(int j = 0 ; j < usedQuiz[i].no.Length; j++) {
                usedQuiz[i].no[j] = PlayerPrefs.GetInt("Used Quiz S109_" + i + "_" + j);
            }
        }
    }

    /// <summary>
    /// Chooses quizIndex for round index and keeps the old value in quizIndex_Prev, so EndSpaceWarp
    /// can hide the previous round's scene object.
    /// </summary>
    void SetQuiz(int index) 
    {
        int j        = 0;

        quizIndex_Prev        = quizIndex;


        // Finds the first quiz row whose value for this round is 0. If there is none, j ends equal
        // to usedQuiz.Length.
        for(j=0; j < usedQuiz.Length; j++) {
            if(usedQuiz[j].no[index] == 0) {
                break;
            }
        }
        
        if(j < usedQuiz.Length) {
            // If the first unused row is row 0 and row 1 is also unused, the quiz is picked at
            // random instead. For example, with three rows and column values 1, 0, 0, j is 1 and
            // quiz 1 is chosen; with 0, 0, 1 the pick is random from 0 to 2.
            if(j == 0 && usedQuiz[j+1].no[index] == 0) {
                quizIndex        = Random.Range(0, usedQuiz.Length);
            }
            else {
                quizIndex        = j;
            }
        }
        else {
                // No row is unused for this round. Random.Range with ints excludes the upper
                // bound, so any row from 0 to Length − 1 can be picked.
                quizIndex        = Random.Range(0, usedQuiz.Length);
        }
        
    }

    void Start()
    {
        isInputUser        = false;
        // Sets the latch, so Update does nothing for the Non state and nothing runs until
        // ActiveDialog opens a state.
        isActiveStart        = true; 
        isStart_WaitTime    = true;        
        isSwiperHint        = false;
        isMove                = false;
        isItemPosition_EffetSelected = false;
        waitTimeCount        = 0;
        successCount        = 0;
        selectIndex            = 0;
        rightAnswerCount    = 0;

        if(isAwakeActiveScene) {
            GameStart();
        }
    }
    
    /// <summary>
    /// Tags every touch item so that CheckTouchInput accepts hits on it. Box colliders are turned
    /// on only when no character controller handles input. Then the Start dialog opens.
    /// </summary>
    void GameStart()
    {
        for(int i = 0; i < touchItems.Length; i++) {
            touchItems[i].tag = "TargetPoint";
            if(!isCharacterController) {
                touchItems[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
        
        rightAnswerCount =0;
        
        ActiveDialog(SCENE_TYPE.Start);
    }

    /// <summary>
    /// Each case follows one pattern. Once ActiveDialog has cleared isActiveStart, it waits until
    /// the state's dialog slot is null or its object has been deactivated, then sets the latch and
    /// takes the next step once. The null test comes first so that activeSelf is never read on an
    /// empty slot.
    /// </summary>
    void Update() 
    {
        // Once GameEnd is reached, both polling and touch input stop, and the idle timer is
        // frozen.
        if(sceneType == SCENE_TYPE.GameEnd)
        {
            isStart_WaitTime        = false;
            return;
        }
        
        switch(sceneType)
        {
            case SCENE_TYPE.Start:            
                if( isActiveStart == false && DialogData[(int)sceneType] == null ) {
                    isActiveStart = true;    
                    ChangeFirstScene();
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;    
                    ChangeFirstScene();
                }
            break;

            case SCENE_TYPE.Question:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    ChangeQuizAction();
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    ChangeQuizAction();
                }
            break;

            
            case SCENE_TYPE.TouchMsg01:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    ActiveDialog(SCENE_TYPE.TouchMsg02);
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    ActiveDialog(SCENE_TYPE.TouchMsg02);
                }
            break;
            case SCENE_TYPE.TouchMsg02:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    ActiveDialog(SCENE_TYPE.TouchWait);
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    ActiveDialog(SCENE_TYPE.TouchWait);
                }
            break;
            
            case SCENE_TYPE.TouchWait:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true; 
                    
                    // Input opens only inside the coroutine, one frame-delay later, when the hand
                    // effect appears. Until then touches are ignored.
                    StartCoroutine(ActiveEffHand_Touch(0.01f));
                    
                    // Only the last round (3 with the default SUCCESS_MAX of 4) sends
                    // TouchAndDragStart to its scene object.
                    if(successCount == SUCCESS_MAX - 1) {
                        quizScene[quizIndex].Obj[successCount].SendMessage("TouchAndDragStart", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;
                    
                    StartCoroutine(ActiveEffHand_Touch(0.01f));
                    
                    if(successCount == SUCCESS_MAX - 1) {
                        quizScene[quizIndex].Obj[successCount].SendMessage("TouchAndDragStart", SendMessageOptions.DontRequireReceiver);
                    }
                }
            break;
            
            //----------
            case SCENE_TYPE.Selected:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    CheckSuccess();
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    CheckSuccess();
                }
            break;

            // SuccessMsg and FailMsg differ only in the state stored for after the panel slides
            // down. ChangeAnswer then starts that slide with isAnswer true.
            case SCENE_TYPE.SuccessMsg:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    sceneType_Next = SCENE_TYPE.Successed;
                    ChangeAnswer();
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    sceneType_Next = SCENE_TYPE.Successed;
                    ChangeAnswer();
                }
            break;
            
            case SCENE_TYPE.FailMsg:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    sceneType_Next = SCENE_TYPE.Failed;
                    ChangeAnswer();
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    sceneType_Next = SCENE_TYPE.Failed;
                    ChangeAnswer();
                }
            break;
            
            case SCENE_TYPE.Successed:
                    case SCENE_TYPE.Failed:
                // These states need both conditions: the result dialog must be finished and
                // isEndAnswer must be set by EndAnswer or EndAnswer_Right. Only then does the
                // round advance.
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    if(isEndAnswer) {
                        isActiveStart = true;                    
                        CheckNextScene();
                    }
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false && isEndAnswer) {
                    isActiveStart = true;                    
                    CheckNextScene();
                }
            break;
            //----------
            case SCENE_TYPE.TimeOver:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;    
                    
                    // Slides the panel down without an answer step. EndDownPanel then goes
                    // straight to CheckNextScene, so a timed-out round still uses up one round.
                    ActivePanel(false, false);
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;    
                    
                    ActivePanel(false, false);
                }
            break;
            
            
            //----------
            case SCENE_TYPE.Wait01:
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    ActiveDialog(SCENE_TYPE.TouchMsg01);
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    ActiveDialog(SCENE_TYPE.TouchMsg01);
                }
            break;
            
            case SCENE_TYPE.AutoWait01:
                // This case only latches. No step out of AutoWait01 is taken here.
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
Debug.Log("AutoHint Start..............This Scene is Null....");
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                }
            break;
            
            //----------
            case SCENE_TYPE.NextStart:
                // After the next-round dialog, zooms out. EndSpaceWarp then loads the next round's
                // quiz and zooms back in.
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    ChangeScene(false);
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    ChangeScene(false);
                }
                break;
                
            //----------
            case SCENE_TYPE.GameOver:
                // Starts the final warp effect. Any step after it must come back by message.
                if( isActiveStart == false && DialogData[(int)sceneType] == null) {
                    isActiveStart = true;                    
                    
                    spaceWarp.SendMessage("SetWarp", SendMessageOptions.DontRequireReceiver);
                }
                else if( isActiveStart == false && DialogData[(int)sceneType].activeSelf == false) {
                    isActiveStart = true;                    
                    
                    spaceWarp.SendMessage("SetWarp", SendMessageOptions.DontRequireReceiver);
                }
                break;
                
            //----------
        }
        
        // Touches are checked every frame after the state step, but CheckTouchInput returns at
        // once unless isInputUser is set.
        CheckTouchInput();

    }


    /// <summary>
    /// Uses the fixed timestep so the idle thresholds do not depend on frame rate.
    /// </summary>
    void FixedUpdate()             //    시간 배분            정확한 시간 분배를 위해
    {
        if(sceneType == SCENE_TYPE.GameEnd)
        {
            isStart_WaitTime        = false;
            return;
        }
        
        if(isStart_WaitTime) {

            // Time is counted only while waiting for a touch. In other states waitTime stays put,
            // but the thresholds below can still reset it.
            if(sceneType == SCENE_TYPE.TouchWait) {
                waitTime        += Time.fixedDeltaTime;
            }
            
            
            //    시간 초과
            if(isSwiperHint == false)
            {
                // The warning clock is raised once per timeout and only after the question has
                // already been repeated once (waitTimeCount > 0).
                if(timeOverClock != null && timeOverClock.activeSelf == false && waitTime >=NEXT_WAITTIME - TIMEOVER_WARNING - timerMoveTime)  {
                    switch(sceneType) {
                        case SCENE_TYPE.TouchWait:
                            if(waitTimeCount > 0) {
                                AcitveTimeOver(true);
                            }
                        break;
                    }
                }
                
                // At the full wait, the clock is dismissed and Wait01 repeats the prompt or leads
                // to TimeOver. waitTime returns to 0 in any state once it reaches this limit.
                if(waitTime >=NEXT_WAITTIME) {
                    switch(sceneType) {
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
                // The hint path. After HINT2_WAITTIME in TouchWait it opens AutoWait01 and goes
                // back to the normal timer rule.
                if(waitTime >=HINT2_WAITTIME)  {
                    switch(sceneType) {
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
    /// Maps a touch to an index in touchItems. Hits on objects without the TargetPoint tag, or on
    /// tagged objects outside the array, are ignored.
    /// </summary>
    void CheckTouchInput()
    {
        if(isInputUser == false) {
            return;
        }
        
        if(TouchAndDrag.IsTouchDown()) {

            Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());
            if(Physics.Raycast(ray, out hit))
            {        //        Ray를 이용해서 hit 오브젝트 찾기
                // While the game is paused by timeScale, touches are dropped before hitObject is
                // updated.
                if(Time.timeScale == 0.0f) {
                    return;
                }

                
                hitObject = hit.transform.gameObject;
                
Debug.Log("CheckTouchInput :: Ray hit object="+ hit.transform.gameObject);
                if(hit.transform.gameObject.CompareTag ("TargetPoint") ) 
                {
                    for(int i=0; i < touchItems.Length; i++) {
                        if(touchItems[i] == hitObject ) {
                            
                            // Setting the state directly, without ActiveDialog, leaves a state
                            // with no Update case and no idle counting. This keeps the game still
                            // during the one-second delay in SelectItem.
                            sceneType = SCENE_TYPE.Touched;
                            
                            SelectItem(i);
                            break;
                        }
                    }
                }
                else
                {                    
                }
            }
        }        
    }
    //----------
    void TouchStart()
    {
        ActiveDialog(SCENE_TYPE.Start);
    }
    
    
    /// <summary>
    /// Closes input and stops every item's action, then plays a press on the touched item and opens
    /// Selected one second later.
    /// </summary>
    void SelectItem(int index)
    {
        DisableTouch();
        
        selectIndex = index;

        //----------
        for(int i = 0; i < touchItems.Length; i++ ) {
            touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
        }
        
        // A quiz type offset of 0 gets the ButtonDown reaction. Any other value, including
        // negative ones, gets ActionStartBig.
        if(quizTypeIndex[quizIndex].no[successCount] == 0) {
            touchItems[selectIndex].SendMessage("ButtonDown", SendMessageOptions.DontRequireReceiver);
        }
        else {
            touchItems[selectIndex].SendMessage("ActionStartBig", SendMessageOptions.DontRequireReceiver);
        }
        
        StartCoroutine(ActiveSelected(1.0f));    
    }
    
    
    /// <summary>
    /// Picks which selectedDialog object is shown for the touched index. Rounds 2 and 3 also use
    /// the sub-item variant chosen in ActivePanel.
    /// </summary>
    IEnumerator ActiveSelected(float delay)
    {                    
        yield return new WaitForSeconds(delay);
        
        
        sceneType = SCENE_TYPE.Selected;

Debug.Log("ActiveSelected :: "+ "selectedDialog[" + quizIndex + "][" + quizTypeIndex[quizIndex].no[successCount] + "+" + (selectIndex - touchItemIndex[quizIndex].no[successCount]) + "]");
        switch(successCount)
        {
            // Rounds 0 and 1 add the touched index to the offset. For example, offset 2 with
            // touched item 1 gives Obj[3].
            case 0:
            case 1:
                DialogData[(int)sceneType]        = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + selectIndex];
            break;
            
            // Round 2 uses the base entry when the touched index equals the offset. Otherwise it
            // skips past it by the variant. For example, with offset 4: touching 4 gives Obj[4],
            // and touching 5 with subItemIndex 1 gives Obj[6].
            case 2:
                if(quizTypeIndex[quizIndex].no[successCount] == selectIndex) {
                    DialogData[(int)sceneType]        = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount]];
                }
                else {
                    DialogData[(int)sceneType]        = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItemIndex + 1];
                }
            break;
            
            case 3:
                // Round 3 compares with selectIndex − 1. With offset 4, touching 5 gives Obj[4].
                // Any other touch gives Obj[3] for variant 0, or Obj[4 + subItemIndex] for the
                // other variants.
                if(quizTypeIndex[quizIndex].no[successCount] == selectIndex  - 1) {
                    DialogData[(int)sceneType]        = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount]];
                }
                else {
                    if(subItemIndex == 0)
                    {
                        DialogData[(int)sceneType]        = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] - 1];
                    }
                    else
                    {
                        DialogData[(int)sceneType]        = selectedDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItemIndex];
                    }
                }
            break;
        }
        
        ActiveDialog(sceneType);
    }
    
    
    /// <summary>
    /// Judges the touched index against answerQuiz and fills two slots: the immediate SuccessMsg or
    /// FailMsg reaction, and the Successed (slot 7) or Failed (slot 9) dialog for this round.
    /// Update only acts on the new state after the delayed ActiveDialog call reopens the latch.
    /// </summary>
    void CheckSuccess()
    {
        if(answerQuiz[quizIndex].no[successCount] == selectIndex ) {
        
            if(isItemPosition_EffetSelected) {
                // The effect is copied from the prefab for the touched index. The flag decides
                // whether it appears on the touched item or where the prefab itself sits.
                Instantiate(effectSelected[selectIndex], touchItems[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true); 
Debug.Log("Game End :: effectSelected....Position is Item-Position");
            }
            else {
                Instantiate(effectSelected[selectIndex], effectSelected[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true); 
Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");

            }
                
            sceneType        = SCENE_TYPE.SuccessMsg;
            // Random.Range excludes the upper bound, so only the last two entries can be chosen.
            // For example, with 6 entries, Range(4, 6) picks Obj[4] or Obj[5].
            DialogData[(int)sceneType]        = successDialog[quizIndex].Obj[Random.Range
                                (successDialog[quizIndex].Obj.Length - 2, successDialog[quizIndex].Obj.Length)];
                                
                    // 정답 성우 음원 재생
            DialogData[7]        = successDialog[quizIndex].Obj[successCount];
        }
        else {
            touchItems[selectIndex].SendMessage("ActionStartSmall", SendMessageOptions.DontRequireReceiver);
            sceneType        = SCENE_TYPE.FailMsg;
            // The wrong-answer path uses the same last-two-entries pick from failDialog, and slot
            // 9 is filled with this round's fail dialog.
            DialogData[(int)sceneType]        = failDialog[quizIndex].Obj[Random.Range(
                                failDialog[quizIndex].Obj.Length - 2, failDialog[quizIndex].Obj.Length)];
              // 오답 성우 음원 재생
            DialogData[9]        = failDialog[quizIndex].Obj[successCount];
            shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);
        }
        
        // The state has already been set above, but the dialog only appears and the latch only
        // reopens after 0.5 s.
        ActiveDialog(sceneType, 0.5f);
    }
    
    
    //----------
    void AcitveTimeOver(bool isActive)
    {
        // Starting shows the clock only if it is hidden, so a repeated call does not restart its
        // timer. Stopping asks the clock's own component to end the timer rather than hiding the
        // object here.
        if(timeOverClock != null) {
            if(isActive) {
                if(timeOverClock.activeSelf == false ) {
                    timeOverClock.SetActive(isActive);
                    timeOverClock.GetComponent<ActiveTimeOverClock>().ActiveTimerStart(timerMoveTime, TIMEOVER_WARNING);
                }
            }
            else {
                if(timeOverClock.activeSelf == true ) {
                    timeOverClock.GetComponent<ActiveTimeOverClock>().DeactiveTimer();
                }
            }
        }
    }
    //----------
    void ActivePanel(bool isActive, bool isAnswer)
    {
        // Sliding up shows the panel and exactly two touch items for the round. Sliding down
        // starts an iTween move whose completion calls EndDownPanel with isAnswer.
        if(isActive)
        {
            uiPanel.SetActive(isActive);
            
            //----------
            for(int i = 0; i < touchItems.Length; i++ ) {
                if(touchItems[i].activeSelf) {
                    touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
                }
            }
            
            // Goes over touchItemIndex and the next index. For example, an index of 2 shows items
            // 2 and 3. Items 3 and 5 also pick one random variant and hide the rest, which sets
            // subItemIndex.
            for(int i = touchItemIndex[quizIndex].no[successCount]; i < 2 + touchItemIndex[quizIndex].no[successCount]; i++) {
                switch(i) {
                    case 0:
                    case 1:
                    case 2:
                    case 4:
                        touchItems[i].SetActive(true);
                    break;
                    
                    
                    case 3:
                        subItemIndex = Random.Range(0, touchSubItems[0].Obj.Length);
                            for(int j =0; j < touchSubItems[0].Obj.Length; j++) {
                                if(subItemIndex == j) {
                                    touchSubItems[0].Obj[j].SetActive(true);
                                }
                                else {
                                    touchSubItems[0].Obj[j].SetActive(false);
                                }
                            }
                        touchItems[i].SetActive(true);
                    break;

                    case 5:
                        subItemIndex = Random.Range(0, touchSubItems[1].Obj.Length);
                            for(int j =0; j < touchSubItems[1].Obj.Length; j++) {
                                if(subItemIndex == j) {
                                    touchSubItems[1].Obj[j].SetActive(true);
                                }
                                else {
                                    touchSubItems[1].Obj[j].SetActive(false);
                                }
                            }
                        touchItems[i].SetActive(true);
                    break;
                }
            }
            
            // Moves up by subtracting panelDownValue. With the default −0.5, y rises by 0.5, and
            // the slide down adds it back.
            iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y - panelDownValue, 
                                                "time", panelMoveTime, "easetype", iTween.EaseType.easeInExpo));

            if(sndUiPanelUp != null) {
                sndUiPanelUp.PlayOneShot(sndUiPanelUp.clip);
            }
        }
        else
        {
            // EndDownPanel is reached only through this iTween completion callback, with isAnswer
            // passed as its parameter.
            iTween.MoveTo(uiPanel, iTween.Hash("y", uiPanel.transform.position.y + panelDownValue, 
                                                "time", panelMoveTime, "easetype", iTween.EaseType.easeInExpo, 
                                                "oncomplete", "EndDownPanel", 
                                                "oncompleteparams", isAnswer, 
                                                "oncompletetarget", gameObject ));
                                    
            if(sndUiPanelDown != null) {
                sndUiPanelDown.PlayOneShot(sndUiPanelDown.clip);
            }
        }
    }

    /// <summary>
    /// Runs when the panel has finished sliding down. It hides the round's two items and their
    /// variants, then either plays the answer step or ends the round.
    /// </summary>
    void EndDownPanel(bool isAnswer)
    {
        for(int i = 0; i < touchItems.Length; i++ ) {
            touchItems[i].SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
        }
        
        // Must use the same quizIndex and successCount as the ActivePanel call that showed these
        // items. The round counter only changes later, in CheckNextScene.
        for(int i = touchItemIndex[quizIndex].no[successCount]; i < 2 + touchItemIndex[quizIndex].no[successCount]; i++) {
            switch(i) {
                case 0:
                case 1:
                case 2:
                case 4:
                    touchItems[i].SetActive(false);
                break;
                
                
                case 3:
                    for(int j =0; j < touchSubItems[0].Obj.Length; j++) {
                        touchSubItems[0].Obj[j].SetActive(false);
                    }
                    touchItems[i].SetActive(false);
                break;

                case 5:
                    for(int j =0; j < touchSubItems[1].Obj.Length; j++) {
                        touchSubItems[1].Obj[j].SetActive(false);
                    }
                    touchItems[i].SetActive(false);
                break;
            }
        }
        
        // The panel is hidden only after the slide, so the movement is visible.
        uiPanel.SetActive(false);



        // When isAnswer is true, the pending result state is shown and the round's answer
        // animation starts, unless EndAnswer_Right has already ended it. When it is false, the
        // round ends directly.
        if(isAnswer && isEndAnswer) return;
        if(isAnswer) {
            switch(successCount) {
                case 0:
                    ActiveDialog(sceneType_Next);
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
                break;
                case 2:
                    ActiveDialog(sceneType_Next);
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
                break;
                
                case 1:
                    ActiveDialog(sceneType_Next);
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
                break;
                
                case 3:
                    ActiveDialog(sceneType_Next);
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionAnswerStart", SendMessageOptions.DontRequireReceiver);
                break;
            }
        }
        //----------
        else {
            CheckNextScene();
        }
    }
    
    /// <summary>
    /// Moves to the next round by first raising successCount. For example, with SUCCESS_MAX 4, a
    /// round index of 3 becomes 4, which is not less than 4, so the game-over path runs.
    /// </summary>
    void CheckNextScene()
    {
        if(++successCount < SUCCESS_MAX) {
            ActiveDialog(SCENE_TYPE.NextStart);
        }
        else {
            // Every listed end state takes the same StartGameOver path. Any other state here does
            // nothing.
            switch(sceneType) {
                //----------
                case SCENE_TYPE.TimeOver:
Debug.Log("CheckNextScene :: TimeOver .........."+"rightAnswerCount="+rightAnswerCount);
                    StartGameOver();
                break;
                
                //---------- 
                case SCENE_TYPE.Successed:
Debug.Log("CheckNextScene :: Last Successed .........."+"rightAnswerCount="+rightAnswerCount);
                    StartGameOver(); 
                break;
                
                //----------
                case SCENE_TYPE.Failed:
Debug.Log("CheckNextScene :: Last Faild .........."+"rightAnswerCount="+rightAnswerCount);
                    StartGameOver(); 
                break;
                
                //----------
            }
        }
    }
    
    //----------
    void DisableTouch_TimeOver()
    {
        // Puts the game into TimeOver directly, without its dialog, and closes input.
        sceneType = SCENE_TYPE.TimeOver;
        
        DisableTouch();
    }
    
    //----------
    void DisableTouch_Successed()
    {
        // Puts the game into Successed directly, without its dialog, and closes input.
        sceneType = SCENE_TYPE.Successed;
        
        DisableTouch();
    }
    
    //----------
    void EndAnswer_Right()
    {
Debug.Log("EndAnswer_Right :: quizIndex=" + quizIndex + " successCount=" + successCount);

        // Slides the panel down with isAnswer true. Because isEndAnswer is set before the slide
        // ends, EndDownPanel returns early, and this method shows the Successed dialog itself.
        ActivePanel(false, true);
        //----------
        //----------
        isEndAnswer        = true;
        //----------
        DialogData[7]     = successDialog[quizIndex].Obj[successCount];
        ActiveDialog(SCENE_TYPE.Successed);
        //----------
    }



    /// <summary>
    /// Ends the answer as a time-out: the panel slides down with no answer step, then TimeOver is
    /// shown.
    /// </summary>
    void EndAnswer_Wrong()
    {
Debug.Log("EndAnswer_Wrong :: quizIndex=" + quizIndex + " successCount=" + successCount);

        ActivePanel(false, false);
        //----------
        ActiveDialog(SCENE_TYPE.TimeOver);
        //----------
    }
    

    /// <summary>
    /// Releases the Successed or Failed wait in Update. It only starts game over when successCount
    /// already equals SUCCESS_MAX.
    /// </summary>
    void EndAnswer()
    {
Debug.Log("End Answer :: quizIndex=" + quizIndex + " successCount=" + successCount);

        isEndAnswer        = true;

        switch(sceneType)
        {
            case SCENE_TYPE.Successed:
Debug.Log("EndAnswer :: Successed........."+"rightAnswerCount="+rightAnswerCount);

                if(successCount == SUCCESS_MAX) {
                    StartGameOver();
                }
            break;  
                
            case SCENE_TYPE.Failed:
Debug.Log("EndAnswer :: Failed........."+"rightAnswerCount="+rightAnswerCount);
            
                if(successCount == SUCCESS_MAX) {
                    StartGameOver();
                }
            break;
        }
    }
    
    /// <summary>
    /// Game over only starts the zoom-out warp. What follows is decided in EndSpaceWarp from the
    /// state at that time.
    /// </summary>
    void StartGameOver()
    {
        ChangeScene(false);
    }
    
    //----------
    void ActiveEndDialog()
    {
        // Opens GameOver after a very short delay through the coroutine path.
        ActiveDialog(SCENE_TYPE.GameOver, 0.01f);
    }
    
    //----------
    void ChangeQuizAction()
    {
        // Every branch is empty, so each round goes straight to the first touch message.
        switch(successCount) {
            case 0:
            break;
            
            case 2:
            break;
            
            case 1:
            case 3:
            break;
        }
        
        ActiveDialog(SCENE_TYPE.TouchMsg01);
    }
    
    /// <summary>
    /// Zooms out first. The end of that warp in EndSpaceWarp loads round 0 and then zooms in.
    /// </summary>
    void ChangeFirstScene()
    {
        isZoomIn = false;
        
Debug.Log("ChangeFirstScene :: ZoomOut Start...");
        spaceWarp.SendMessage("ActiveRemindScene", SendMessageOptions.DontRequireReceiver);

        ShowSpaceWarp();
    }
    
    
    /// <summary>
    /// Stores the direction so EndSpaceWarp can tell which leg finished, then starts the warp on
    /// spaceWarp.
    /// </summary>
    void ChangeScene(bool bZoomIn) {
        isZoomIn = bZoomIn;
        
        if(isZoomIn) {
            spaceWarp.SendMessage("SetZoomIn", SendMessageOptions.DontRequireReceiver);
            spaceWarp.SendMessage("DeactiveRemindScene", SendMessageOptions.DontRequireReceiver);
        }
        else {
            spaceWarp.SendMessage("SetZoomOut", SendMessageOptions.DontRequireReceiver);
            spaceWarp.SendMessage("ActiveRemindScene", SendMessageOptions.DontRequireReceiver);
        }
        
        ShowSpaceWarp();
    }
    
    void ShowSpaceWarp()
    {
        spaceWarp.SendMessage("ShowStartWarp", SendMessageOptions.DontRequireReceiver);
    }
    

    
    /// <summary>
    /// Called when a warp finishes. After a zoom-in it starts the round's scene action and asks the
    /// question. After a zoom-out it either ends the game or swaps the round scenes and zooms back
    /// in.
    /// </summary>
    void EndSpaceWarp()
    {
        if(isZoomIn) {
Debug.Log("EndSpaceWarp :: ZoomIn End.........");
            switch(successCount)
            {
                case 0:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);
                break;

                case 1:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);
                break;

                case 2:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);
                break;

                case 3:
                    quizScene[quizIndex].Obj[successCount].SendMessage("ActionQuizStart", SendMessageOptions.DontRequireReceiver);
                break;
            }
            
            ActiveDialog(SCENE_TYPE.Question);
        }
        else {
Debug.Log("EndSpaceWarp :: ZoomOut End.........");
            // Only when the state is GameOver: shows the main scene again, hides the last round's
            // scene (successCount − 1), and ends the game.
            if(sceneType == SCENE_TYPE.GameOver) {
                mainScene.SetActive(true);
                
                quizScene[quizIndex].Obj[successCount-1].SetActive(false);
                ActiveDialog(SCENE_TYPE.GameEnd);
            }
            else {
                // Chooses the quiz for the new round, then shows that round's scene. For round 0
                // it hides the main scene. For later rounds it hides the previous round's scene
                // from the earlier quiz, which is kept in quizIndex_Prev.
                SetQuiz(successCount);
            
                quizScene[quizIndex].Obj[successCount].SetActive(true);


                if(successCount == 0) {
                    mainScene.SetActive(false);
                }
                else {
                    quizScene[quizIndex_Prev].Obj[successCount-1].SetActive(false);
                }
                
                ChangeScene(true);
            }
        }
    }
    
    //----------
    
    //----------
    void ChangeAnswer()
    {
        // Starts the slide down with isAnswer true and clears isEndAnswer. Update then holds
        // Successed or Failed until the answer step sets it again.
        ActivePanel(false, true);
        
        isEndAnswer        = false;
    }
    
    
    //----------
    void ResetWaitTime()
    {
        // Puts the idle timer back on its normal rule and to zero.
        isSwiperHint        = false;
        
        waitTime            = 0;
    }
    //----------
    
    IEnumerator ActiveEffHand_Touch(float delay)
    {
        // The short wait puts input opening one frame or more after the Update step that started
        // it.
        yield return new WaitForSeconds(delay);

Debug.Log("EffHandTouch Enable");
        
        if(EffHandTouch != null) {
            EffHandTouch.SetActive(true);   
        }
        if(EffTouchWait != null) {
            for(int i =0; i < EffTouchWait.Length; i++) {
                EffTouchWait[i].SetActive(true);
            }
        }

        // This is the only place in this class that turns touch input on.
        isInputUser = true;
    }

    /// <summary>
    /// Hides the hand effect only when it is showing, then hides every wait effect.
    /// </summary>
    public void DeActiveEffHand_Touch()
    {
        if(EffHandTouch != null && EffHandTouch.activeSelf == true) {
Debug.Log("EffHandTouch Disable");
            EffHandTouch.SetActive(false);
        }
        
        if(EffTouchWait != null) {
Debug.Log("EffTouchWait Disable");
            for(int i =0; i < EffTouchWait.Length; i++) {
                EffTouchWait[i].SetActive(false);
            }
        }
    }

    
    /// <summary>
    /// The common way to close input: it ends the loop sound, stops the warning clock, closes touch
    /// input, clears the idle timer, and hides the touch effects.
    /// </summary>
    void DisableTouch()
    {
        if(effectLoopSound != null) {
            effectLoopSound.SendMessage("DelaySoundEnd", SendMessageOptions.DontRequireReceiver);            
        }

        AcitveTimeOver(false);
        
        isInputUser         = false;
        waitTime            = 0;
        
        DeActiveEffHand_Touch();
    }
    

    /// <summary>
    /// The delayed form of ActiveDialog. The state does not change until the wait ends.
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



    /// <summary>
    /// Used for touch messages with no dialog. It reopens the latch only after the wait, so
    /// Update's null-slot branch steps forward that many seconds later.
    /// </summary>
    IEnumerator ActiveNullDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isActiveStart = false;
    }
    
    //--------------------------------------------
    public void ActiveDialog(SCENE_TYPE type)
    {
Debug.Log("ActiveDialog type=" + type);
        // The idle timer pauses for the length of this call and resumes at its end, including
        // after a nested call from Wait01.
        isStart_WaitTime = false;

        switch(type)
        {
            //----------
            case SCENE_TYPE.Start:
                waitTime        = 0;
Debug.Log("Game Start~~~~~~~~~~~~~~~");
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }

            isActiveStart        = false; 
            sceneType        = type;   
            break;           
            
            case SCENE_TYPE.Question:
                waitTime        = 0;
                waitTimeCount    = 0;
                
                // The question slot is filled again each time from the current quiz and round,
                // then the panel and the round's two touch items are shown.
                DialogData[(int)type]        = quizDialog[quizIndex].Obj[successCount];
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }

                isActiveStart        = false; 
                sceneType        = type;   
                
                ActivePanel(true, false);
            break;            

            case SCENE_TYPE.TouchMsg01:
nullDelayTime        = 0.0f;
                // A negative type means no wait dialog. For example, −2 leaves the slot empty,
                // sets a 2 s delay, shows the question again, and reopens the latch after 2 s.
                if(quizTypeIndex[quizIndex].no[successCount] < 0) {
                    DialogData[(int)type] = null;
nullDelayTime = Mathf.Abs(quizTypeIndex[quizIndex].no[successCount]);
Debug.Log("TouchMsg01 : nullDelayTime = " + nullDelayTime);
                }
                else {
                    DialogData[(int)type]        = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount]];
                }
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                    
                    isActiveStart        = false; 
                }
                else {
                    quizDialog[quizIndex].Obj[successCount].SetActive(true);
                    
                    StartCoroutine(ActiveNullDelay(nullDelayTime));
                }
                
                sceneType        = type;
                // The first of the round's two items starts its action along with the first
                // message.
                touchItems[touchItemIndex[quizIndex].no[successCount] ].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            break;
            
            case SCENE_TYPE.TouchMsg02:
nullDelayTime        = 0.0f;
                if(quizTypeIndex[quizIndex].no[successCount] < 0) {
                    DialogData[(int)type] = null;
nullDelayTime = Mathf.Abs(quizTypeIndex[quizIndex].no[successCount]);
Debug.Log("TouchMsg01 : nullDelayTime = " + nullDelayTime);
                }
                else {
                
                    // The second message uses the entry after the offset. Round 2 adds the
                    // variant, and round 3 uses offset − 1 for variant 0 or offset + subItemIndex
                    // otherwise, matching the rules in ActiveSelected.
                    switch(successCount) {
                        case 0:
                        case 1:
                            DialogData[(int)type]        = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + 1];
                        break;
                        
                        case 2:
                            DialogData[(int)type]        = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + 1 + subItemIndex];
                        break;
                        
                        case 3:
                            if(subItemIndex == 0) {
                                DialogData[(int)type]        = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] - 1];
                            }
                            else {
                                DialogData[(int)type]        = waitDialog[quizIndex].Obj[quizTypeIndex[quizIndex].no[successCount] + subItemIndex];
                            }
                        break;
                    }
                }
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                    
                    isActiveStart        = false; 
                }
                else {
                    StartCoroutine(ActiveNullDelay(nullDelayTime));
                }
                
                sceneType        = type;

                // Starts the second of the round's two items.
                touchItems[touchItemIndex[quizIndex].no[successCount] + 1].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            break;
            
            case SCENE_TYPE.TouchWait:
Debug.Log("Touch Wait~~~~~~~~~~~~~~~");
                //----------
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }

            isActiveStart        = false;
            sceneType        = type;
            break;

            // Reached only through ActiveDialog; CheckTouchInput sets Touched directly. It does
            // not reopen the latch, so Update has nothing to do until Selected.
            case SCENE_TYPE.Touched:
Debug.Log("Touched ~~~~~~~~~~~~~~~");
            sceneType        = type;
            break;
            
            
            case SCENE_TYPE.Selected:
                // Closes input again, since Selected can also be reached without going through
                // SelectItem.
                DisableTouch();

                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
                
            isActiveStart        = false;
            sceneType        = type;
            break;

            case SCENE_TYPE.SuccessMsg:
            case SCENE_TYPE.FailMsg:
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
                
            isActiveStart        = false;
            sceneType        = type;
            break;

            case SCENE_TYPE.Successed:
Debug.Log("Success~~~~~~~~~~~~~~~");
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
                
            isActiveStart        = false;
            sceneType        = type;

            // Counted every time Successed is entered, including through EndAnswer_Right.
            rightAnswerCount++;
            break;

            case SCENE_TYPE.Failed:
Debug.Log("fail~~~~~~~~~~~~~~~");
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
            
            isActiveStart        = false;
            sceneType        = type;
            break;


            case SCENE_TYPE.Wait01:
                //    다시 하기
                waitTimeCount++;
                // Counts idle timeouts for this question. The first one shows the question again.
                // Reaching WAITTIME_MAXCOUNT opens TimeOver instead and leaves this case at once.
                // Any other count shows no dialog.
                if(waitTimeCount == 1) {
                    DialogData[(int)type]        = quizDialog[quizIndex].Obj[successCount];
                }
                else if(waitTimeCount == WAITTIME_MAXCOUNT) {
                    //    게임 오버
                    ActiveDialog(SCENE_TYPE.TimeOver);
                    break;
                }
                else {
                    DialogData[(int)type]        = null;
                }
                
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
            isActiveStart        = false;
            sceneType        = type;
            break;
            
            case SCENE_TYPE.TimeOver:
                DisableTouch();
                shakeCamera.SendMessage("ActionStartShaker", SendMessageOptions.DontRequireReceiver);
                
                // When the array is set, one time-over dialog is chosen at random for the current
                // quiz; otherwise any object already in the slot is shown.
                if(timeoverDialog != null) {
                    DialogData[(int)type]        = timeoverDialog[quizIndex].Obj[Random.Range(0, timeoverDialog[quizIndex].Obj.Length)];
                    DialogData[(int)type].SetActive(true);
                }
                else if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
            
            isActiveStart        = false;
            sceneType        = type;
            break;

            // With a hint dialog, input closes completely. Without one, only isInputUser is
            // cleared and the touch effects stay on.
            case SCENE_TYPE.AutoWait01:
                if(DialogData[(int)type] != null) {
                    DisableTouch();
                    DialogData[(int)type].SetActive(true);
                }
                else {
                    isInputUser = false;
                }
                
            isActiveStart        = false;
            sceneType        = type;
            break;

            //----------
            case SCENE_TYPE.NextStart:
                // A next-round dialog is chosen at random for the current quiz. Its end leads
                // Update to the zoom-out for the next round.
                DialogData[(int)type]        = nextDialog[quizIndex].Obj[Random.Range(0, nextDialog[quizIndex].Obj.Length)];
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
                
                isActiveStart        = false; 
            sceneType        = type;
            break;
            
            
            
            //----------
            
            case SCENE_TYPE.GameOver:
                waitTime        = 0;
                
Debug.Log("Game Over~~~~~~~~~~~~~~~");
                
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
            
            isActiveStart        = false;
            sceneType        = type;
            break;
            
            //----------
            case SCENE_TYPE.GameEnd:
                waitTime        = 0;
                
Debug.Log("Game End~~~~~~~~~~~~~~~");
                
                if(DialogData[(int)type] != null) {
                    DialogData[(int)type].SetActive(true);
                }
                
            // GameEnd does not reopen the latch, and Update and FixedUpdate return early from then
            // on.
            sceneType        = type;
            break;
        }
    
        // Resumes the idle timer for the new state. Only TouchWait makes it grow again.
        isStart_WaitTime = true;
    }
    //----------
}

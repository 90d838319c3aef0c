/*
 * Runs a single-target touch exercise as a state machine over SCENE_TYPE, with an optional dialog
 * per state stored in DialogData at the state's enum index. GameStart tags and enables the item
 * and enters Start; once the Start dialog is closed or absent, Update turns on the hand effects
 * and touch input directly. FixedUpdate counts idle time in Start to show the Wait01 hint and then
 * enter AutoWait01. Both a TargetPoint touch and the automatic path end in SelectItem, which leads
 * through Success to GameEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WitchTouchController : MonoBehaviour {

    public Camera GameCamera;

    /// <summary>
    /// Slot order follows SCENE_TYPE: 0 Start, 1 Success, 2 Wait01, 3 AutoWait01, 4 GameEnd; Non is
    /// never used as an index here, and a null slot skips that dialog.
    /// </summary>
    public GameObject[] DialogData = new GameObject[6];
    public GameObject EffHandTouch;
    public GameObject EffTouchWait;

    public GameObject effectLoopSound;

    public GameObject effectSelected;
    public bool isItemPosition_EffetSelected;

    public GameObject item;
    public GameObject itemCheckBox;

    public Transform pointAutoSelected;

    public float handMoveTime = 1.0f;
    public float hintDelayTime = 1.0f;

    public AudioSource sndMoveHand;

    private bool isSwiperHint = false;

    /// <summary>
    /// Idle seconds counted by FixedUpdate, zeroed by ActiveDialog and whenever a threshold fires.
    /// </summary>
    public float waitTime;


    [SerializeField]
    private bool isStart_WaitTime;

    /// <summary>
    /// With NEXT_WAITTIME 10 and HINT2_WAITTIME 4, Wait01 appears about 10 s after entering Start
    /// and AutoWait01 about 4 s later, unless the item is hit first.
    /// </summary>
    public float NEXT_WAITTIME = 10.0f;
    public float HINT2_WAITTIME;

    public bool isInputUser = false;

    public enum SCENE_TYPE { Start, Success, Wait01, AutoWait01, GameEnd, Non };
    public SCENE_TYPE sceneType = SCENE_TYPE.Non;
    /// <summary>
    /// Latch for the per-state transition in Update: ActiveDialog clears it on entry and Update
    /// sets it before acting, so each transition runs once; Start() sets it so nothing happens
    /// before a state is entered.
    /// </summary>
    private bool isActiveStart;

    private RaycastHit hit;

    private bool isMove = false;


    public GameObject hitObject;
    private Vector3 posHandTouch_Org;

    // Use this for initialization
    void Awake()
    {
        if (GameCamera == null)
            GameCamera = this.GetComponent<Camera>();

        // Unassigned fields fall back to direct children with these names, so those children must
        // exist; the effects start hidden.
        if (item == null)
        {
            item = transform.FindChild("CheckBox").gameObject;
        }

        if (EffHandTouch == null)
        {
            EffHandTouch = transform.FindChild("UI_effhand_touch").gameObject;
        }
        EffHandTouch.SetActive(false);

        if (EffTouchWait == null)
        {
            EffTouchWait = transform.FindChild("Dora_Touch_Wait_eff_big").gameObject;
        }
        EffTouchWait.SetActive(false);

        if (effectSelected == null)
        {
            effectSelected = transform.FindChild("eff_starstamp_scale").gameObject; 
        }
        effectSelected.SetActive(false);
        
    }

    void Start()
    {
        isInputUser = false;
        isActiveStart = true;

        isStart_WaitTime = true;
        isSwiperHint = false;
        isMove = false;

        isItemPosition_EffetSelected = false;
        posHandTouch_Org = EffHandTouch.transform.position;
    }


    void GameStart()
    {
        if (item != null)
        {
            // Only objects with this tag are selectable in CheckTouchInput.
            item.tag = "TargetPoint";
            item.GetComponent<BoxCollider>().enabled = true;
        }

        ActiveDialog(SCENE_TYPE.Start);
    }
    void Update()
    {
        // Once GameEnd is reached, the timer stops and touches are no longer read.
        if (sceneType == SCENE_TYPE.GameEnd)
        {
            isStart_WaitTime = false;
            return;
        }
        switch (sceneType)
        {
            case SCENE_TYPE.Start:
                // With no separate waiting state, closing or lacking the Start dialog enables the
                // hand, the wait effect and input after 0.01 s.
                if (isActiveStart == false && DialogData[(int)sceneType] == null)
                {   // 다이얼로그데이터 null 
                    isActiveStart = true;
                    StartCoroutine(ActiveEffHand_Touch(0.01f));
                }
                else if( isActiveStart == false && !DialogData[(int)sceneType].activeSelf)
                {
                    isActiveStart = true;
                    StartCoroutine(ActiveEffHand_Touch(0.01f));
                }
                break;
            case SCENE_TYPE.Success:
                // The flow moves on to GameEnd 0.1 s after the success dialog closes, or straight
                // away when that dialog is missing.
                if (isActiveStart == false && DialogData[(int)sceneType] == null)
                {   // 다이얼로그데이터 null 
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.GameEnd, 0.1f);
                }
                else if (isActiveStart == false && !DialogData[(int)sceneType].activeSelf)
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.GameEnd, 0.1f);
                }
                break;

            case SCENE_TYPE.AutoWait01:
                // With slot 3 empty, the hand move makes the select, and this step stays latched.
                if (isActiveStart == false && DialogData[(int)sceneType] == null)
                {
                    isActiveStart = true;
                    Debug.Log("AutoHint Start..............This Scene is Null....");
                }
                else if (isActiveStart == false && !DialogData[(int)sceneType].activeSelf)
                {
                    isActiveStart = true;
                    SwiperHintStart();
                }
                break;
        }

        CheckTouchInput();
    }

    void FixedUpdate()
    {
        if (sceneType == SCENE_TYPE.GameEnd)
        {
            isStart_WaitTime = false;
            return;
        }

        if (isStart_WaitTime == true)
        {
            // Counting runs from the moment ActiveDialog(Start) finishes, so time spent with the
            // Start dialog open also counts toward NEXT_WAITTIME.
            if (sceneType == SCENE_TYPE.Start)
            {
                waitTime += Time.fixedDeltaTime;
            }

            if (isSwiperHint == false)
            {
                if (waitTime >= NEXT_WAITTIME)
                {
                    switch (sceneType)
                    {
                        case SCENE_TYPE.Start:
                            // Wait01 does not change sceneType, so the state stays Start and
                            // counting continues toward HINT2_WAITTIME.
                            ActiveDialog(SCENE_TYPE.Wait01);
                            isSwiperHint = true;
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
                        case SCENE_TYPE.Start:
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
        if (isInputUser == false)
            return;

        if (TouchAndDrag.IsTouchDown())
        {
            Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());

            if (Physics.Raycast(ray, out hit))
            {
                // A raycast hit is ignored while Time.timeScale is 0, so nothing is selected
                // during a pause.
                if (Time.timeScale == 0)
                    return;
                hitObject = hit.transform.gameObject;
                Debug.Log("CheckTouchInput :: Ray hit object=" + hit.transform.gameObject);


                if (hit.transform.gameObject.CompareTag("TargetPoint"))
                {
                    SelectItem();
                }
            }
        }
    }

    void TouchStart()
    {
        ActiveDialog(SCENE_TYPE.Start);
    }

    /// <summary>
    /// Common ending of the touch and automatic paths: input and hand effects turn off, the item's
    /// collider is disabled against a second hit, the check box hides, and a copy of effectSelected
    /// spawns at the item or at the template's own position.
    /// </summary>
    private void SelectItem()
    {
        DisableTouch();

        if (item != null)
        {
            item.GetComponent<BoxCollider>().enabled = false;
        }
        if (itemCheckBox != null)
        {
            itemCheckBox.SetActive(false);
        }

        if (effectSelected != null)
        {
            if (isItemPosition_EffetSelected)
            {
                GameObject effects = Instantiate(effectSelected, item.transform.position, effectSelected.transform.rotation);
                effects.SetActive(true);
                Debug.Log("Game End :: effectSelected....Position is Item-Position");
            }
            else
            {
                GameObject effects = Instantiate(effectSelected, effectSelected.transform.position, effectSelected.transform.rotation);
                effects.SetActive(true);
                Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");
            }
        }

        // Setting Success now stops FixedUpdate counting during the 0.8 s delay; Update stays idle
        // because isActiveStart is still latched until ActiveDialog(Success) clears it.
        sceneType = SCENE_TYPE.Success;
        ActiveDialog(SCENE_TYPE.Success, 0.8f);
    }



    #region ## Hint 기능 ##

    /// <summary>
    /// Used when AutoWait01 has no dialog: stops the hand's idle animation and glow, plays the
    /// optional sound and tweens EffHandTouch linearly to pointAutoSelected over handMoveTime,
    /// after which iTween calls EndMoveHand here.
    /// </summary>
    private void MoveHand()
    {
        EffHandTouch.transform.FindChild("UI_effhand").GetComponent<Animation>().Stop();
        EffHandTouch.transform.FindChild("UI_effhand_eff_01").gameObject.SetActive(false);

        if (sndMoveHand != null)
        {
            sndMoveHand.Play();
        }
        iTween.MoveTo(EffHandTouch, iTween.Hash("position", pointAutoSelected, "time", handMoveTime, "easetype", iTween.EaseType.linear,
            "oncomplete", "EndMoveHand", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Hides the moving hand and shows the one at pointAutoSelected; after hintDelayTime that
    /// marker is hidden and the item selected, e.g. 1 s of travel plus 1 s of delay selects 2 s
    /// after AutoWait01 starts.
    /// </summary>
    private void EndMoveHand()
    {
        DeActiveEffHand_Touch();

        pointAutoSelected.FindChild("UI_effhand").gameObject.SetActive(true);
        pointAutoSelected.FindChild("UI_effhand_eff_01").gameObject.SetActive(true);
        StartCoroutine(SwiperHintStart_AutoHand());
    }

    private IEnumerator SwiperHintStart_AutoHand()
    {
        yield return new WaitForSeconds(hintDelayTime);
        pointAutoSelected.gameObject.SetActive(false);
        SwiperHintStart();
    }

    private void SwiperHintStart()
    {
        SelectItem();
    }

    #endregion

    private void ResetWaitTime()
    {
        isSwiperHint = false;
        waitTime = 0.0f;
    }

    /// <summary>
    /// Input turns on only after the delay, together with the effects that prompt the touch.
    /// </summary>
    private IEnumerator ActiveEffHand_Touch(float delay)
    {
        yield return new WaitForSeconds(delay);

        Debug.Log("EffHandTouch Enable");

        if (EffHandTouch != null)
        {
            EffHandTouch.SetActive(true);
        }
        if (EffTouchWait != null)
        {
            EffTouchWait.SetActive(true);
        }

        isInputUser = true;
    }

    public void DeActiveEffHand_Touch()
    {
        if (this.EffHandTouch != null)
        {
            if(EffHandTouch.activeSelf == true)
            { 
                Debug.Log("EffHandTouch Disable");
                EffHandTouch.SetActive(false);
            }
        }

        if (EffTouchWait != null)
        {
            if (EffTouchWait.activeSelf == true)
            {
                Debug.Log("EffTouchWait Disable");
                EffTouchWait.SetActive(false);
            }
        }
    }

    /// <summary>
    /// DelaySoundEnd is sent without requiring a receiver, so an effectLoopSound object lacking
    /// that method raises no error.
    /// </summary>
    private void DisableTouch()
    {
        if (effectLoopSound != null)
        {
            effectLoopSound.SendMessage("DelaySoundEnd", SendMessageOptions.DontRequireReceiver);
        }
        isInputUser = false;
        DeActiveEffHand_Touch();
    }

    /// <summary>
    /// 게임 진행 타입에 따른 Dialog 활성화 코루틴 호출 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="delayTime"></param>
    private void ActiveDialog(SCENE_TYPE type, float delayTime)
    {
        StartCoroutine(ActiveWaitingDialog(type, delayTime));
    }

    /// <summary>
    /// Waits delayTime of scaled game time, so a Time.timeScale of 0 holds the transition.
    /// </summary>
    private IEnumerator ActiveWaitingDialog(SCENE_TYPE type, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        ActiveDialog(type);
    }
    /// <summary>
    /// 게임 진행 타입에 따른 Dialog 활성화
    /// </summary>
    /// <param name="type"></param>
    public void ActiveDialog(SCENE_TYPE type)
    {
        Debug.Log("ActiveDialog type=" + type);

        // The timer is paused and zeroed during the switch and restarted after it, so each state
        // starts counting at zero.
        isStart_WaitTime = false;
        waitTime = 0.0f;

        switch (type)
        {
            case SCENE_TYPE.Start:
                Debug.Log("Game Start~~~~~~~~~~~~~~~");
             
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                isActiveStart = false;
                sceneType = type;
                break;
            case SCENE_TYPE.Success:
                DisableTouch();

                Debug.Log("Success~~~~~~~~~~~~~~~");

                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }

                isActiveStart = false;
                sceneType = type;
                break;
            // Wait01 only shows its dialog and keeps sceneType and the latch, so the player can
            // still touch the item.
            case SCENE_TYPE.Wait01:
                
                if (DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                break;
            case SCENE_TYPE.AutoWait01:

                // With an auto dialog, touch is cut and hand effects hidden until Update selects
                // the item when the dialog closes; without one, only input is cut so EffHandTouch
                // stays visible for MoveHand.
                if (this.DialogData[(int)type] != null)
                {
                    DisableTouch();
                    this.DialogData[(int)type].SetActive(true);
                }
                else
                {
                    isInputUser = false;
                    MoveHand();
                }

                isActiveStart = false;
                sceneType = type;

                break;
   
            case SCENE_TYPE.GameEnd:
                Debug.Log("Game End~~~~~~~~~~~~~~~");

                // GameEnd keeps the latch; from now on Update and FixedUpdate return early.
                if (this.DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }

                sceneType = type;


                break;
            default:
                break;
        }

        isStart_WaitTime = true;
    }

}

/*
 * Runs a single-target touch exercise as a small state machine over SCENE_TYPE, where each state's
 * optional dialog sits in DialogData at the state's enum index. GameStart tags and enables the
 * item, then ActiveDialog walks through Start, TouchWait, Success and GameEnd. Update advances a
 * state once its dialog is missing or has been closed, and FixedUpdate counts idle time in
 * TouchWait to raise the Wait01 hint and then the AutoWait01 step. Both a touch whose raycast
 * lands on the TargetPoint-tagged object and the automatic hand move end in SelectItem, and
 * isActiveStart latches each state so its Update transition fires once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WitchOneTouchController : MonoBehaviour {

    public Camera GameCamera;

    /// <summary>
    /// Indexed by (int)SCENE_TYPE: slot 0 Start, 1 TouchWait, 2 Success, 3 Wait01, 4 AutoWait01, 5
    /// GameEnd; Non is never used as an index here, and a null slot skips that dialog.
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

    public float waitTime;


    [SerializeField]
    private bool isStart_WaitTime;

    /// <summary>
    /// With NEXT_WAITTIME 10 and HINT2_WAITTIME 5, about 10 s without a hit in TouchWait shows
    /// Wait01, and about 5 s more triggers AutoWait01.
    /// </summary>
    public float NEXT_WAITTIME = 10.0f;
    public float HINT2_WAITTIME;

    public bool isInputUser = false;

    public enum SCENE_TYPE { Start, TouchWait, Success, Wait01, AutoWait01, GameEnd, Non };
    public SCENE_TYPE sceneType = SCENE_TYPE.Non;
    /// <summary>
    /// False means the current state has just been entered and its Update transition is still
    /// pending; Update sets it true before acting so the transition runs once, and Start() sets it
    /// true so nothing happens before a state is entered.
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
        // exist; each effect is then hidden until the flow shows it.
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
            // CheckTouchInput only reacts to objects with this tag, so the item becomes touchable
            // here.
            item.tag = "TargetPoint";
            item.GetComponent<BoxCollider>().enabled = true;
        }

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
            case SCENE_TYPE.Start:
                // Once the Start dialog is closed or absent, the flow moves on to TouchWait.
                if (isActiveStart == false && DialogData[(int)sceneType] == null)
                {   // 다이얼로그데이터 null 
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchWait);
                }
                else if( isActiveStart == false && !DialogData[(int)sceneType].activeSelf)
                {
                    isActiveStart = true;
                    ActiveDialog(SCENE_TYPE.TouchWait);
                }
                break;
            case SCENE_TYPE.TouchWait:
                // Entering touch waiting turns on the hand and wait effects and input after a tiny
                // coroutine delay.
                if (isActiveStart == false && DialogData[(int)sceneType] == null)
                {   // 다이얼로그데이터 null 
                    isActiveStart = true;
                    StartCoroutine(ActiveEffHand_Touch(0.01f));
                }
                else if (isActiveStart == false && !DialogData[(int)sceneType].activeSelf)
                {
                    isActiveStart = true;
                    StartCoroutine(ActiveEffHand_Touch(0.01f));
                }
                break;
            case SCENE_TYPE.Success:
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
                // Selects the target once the auto dialog is closed. With slot 4 empty, the hand
                // move selects it instead.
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
            // Time only accumulates in TouchWait, so the hint steps never start during the intro
            // or after a selection; Wait01 does not change sceneType, so counting continues toward
            // the second threshold.
            if (sceneType == SCENE_TYPE.TouchWait)
            {
                waitTime += Time.fixedDeltaTime;
            }

            if (isSwiperHint == false)
            {
                if (waitTime >= NEXT_WAITTIME)
                {
                    switch (sceneType)
                    {
                        case SCENE_TYPE.TouchWait:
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
                        case SCENE_TYPE.TouchWait:
                            // AutoWait01 changes sceneType, so counting stops here and the
                            // automatic selection takes over.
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
            // TouchAndDrag supplies the touch-down flag and screen point; the ray is cast from
            // GameCamera, which falls back to this object's Camera.
            Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());

            if (Physics.Raycast(ray, out hit))
            {
                // A hit is ignored while Time.timeScale is 0, so a paused game cannot select the
                // item.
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

    /// <summary>
    /// Enters Start like GameStart but leaves the item's tag and collider as they are.
    /// </summary>
    void TouchStart()
    {
        ActiveDialog(SCENE_TYPE.Start);
    }

    /// <summary>
    /// Shared ending of the touch and automatic paths: input and hand effects go off, the item's
    /// collider is disabled so it cannot be hit twice, and a fresh copy of effectSelected is
    /// spawned either at the item or at the template's own position.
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

        // Switching to Success at once stops the TouchWait timer and hint transitions during the
        // 0.8 s before the success dialog; isActiveStart is still latched, so Update waits until
        // ActiveDialog(Success) clears it.
        sceneType = SCENE_TYPE.Success;
        ActiveDialog(SCENE_TYPE.Success, 0.8f);
    }



    #region ## Hint 기능 ##

    /// <summary>
    /// Automatic hint with no AutoWait01 dialog: the idle hand animation is stopped and its glow
    /// hidden, then EffHandTouch is tweened linearly over handMoveTime seconds to
    /// pointAutoSelected, after which iTween calls EndMoveHand on this object.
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
    /// Swaps the moving hand for the copy placed at pointAutoSelected, then waits hintDelayTime
    /// seconds, hides that copy and selects the item, e.g. 1 s of travel plus 1 s of pause selects
    /// 2 s after AutoWait01 starts.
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

        // The timer is paused and zeroed while the state changes and restarted at the end, so each
        // state begins counting from zero.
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
            case SCENE_TYPE.TouchWait:
                Debug.Log("Game TouchWait~~~~~~~~~~~~~~~");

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

                // Clearing the latch lets Update move on to GameEnd once the success dialog
                // closes, or at once if there is none.
                isActiveStart = false;
                sceneType = type;
                break;
            // Wait01 only shows its dialog: sceneType and isActiveStart stay unchanged, so the
            // flow remains in TouchWait with input still on.
            case SCENE_TYPE.Wait01:
                
                if (DialogData[(int)type] != null)
                {
                    this.DialogData[(int)type].SetActive(true);
                }
                break;
            case SCENE_TYPE.AutoWait01:

                // DisableTouch here also hides the hand effects while the auto dialog is open;
                // without a dialog only input is cut, since MoveHand still needs EffHandTouch
                // visible to animate it.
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

/*
 * Runs one round-based drawing game scene as a state machine stored in sceneType, where each state
 * shows a dialog object and Update advances to the next state only after that dialog has switched
 * itself off. During play the player drags across the picture; the painter component draws, while
 * this class disables the collider of each TargetPoint it touches and clears the round once enough
 * points are disabled. FixedUpdate counts idle time and, after long enough, shows a hint dialog
 * and then an automatic swipe hint in which the pen follows a path. Paper, pen and hint movements
 * are driven by iTween, whose completion callbacks name methods of this class by string. Success
 * dialogs lead either to another round or to the end states, which stop both update loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 002번(11ASD_SEA) :: 바다속을 찾아보아요(#005/C3_game)
/// </summary>
public class GameController_005_C3_game : MonoBehaviour
{
    private const float SCALE_RATE = 1.1f;

    /// <summary>
    /// The numeric values double as indexes into DialogData, and Success01..Success04 must stay
    /// consecutive because GameClear picks one by adding selectIndex to Success01.
    /// </summary>
    public enum SCENE_TYPE
    {
        Start01 = 0,
        Start02,
        Success01,
        Success02,
        Success03,
        Success04,
        Wait01,
        AutoWait,
        GuideEnd,
        GameEnd,
        TheEnd,
        Non,
    };
    /// <summary>
    /// Current state; ActiveDialog sets it for most dialogs, and SwiperHintEnd sets it directly
    /// when returning to play.
    /// </summary>
    public SCENE_TYPE sceneType = SCENE_TYPE.Non;

    /// <summary>
    /// Indexed by (int)SCENE_TYPE, so entries must follow the enum order; Update treats an entry
    /// that has become inactive as "this dialog has finished".
    /// </summary>
    public GameObject[] DialogData;
    public GameObject[] ClearDialog;

    public Camera GameCamera;
    public GameObject EffHandTouch;
    public int MaxClearCount = 6;
    /// <summary>
    /// Each point counts as reached once its BoxCollider is disabled by a drag, and it stays
    /// disabled until GameStart_UserPhoto re-enables them all.
    /// </summary>
    public GameObject[] TargetPoint;
    /// <summary>
    /// Set only when TargetPoint[4] has been reached; clearing needs this in addition to the count.
    /// </summary>
    private bool isClear_Point = false;


    public GameObject drawSound = null;
    public AudioSource sndFail;
    public AudioSource sndClick;
    public AudioSource sndGuideStart;
    public AudioSource sndGuideEnd;
    public AudioSource sndMove;


    public SanPainter_005 painter;
    public GameObject magicPen;
    public GameObject[] objPictures;

    //-------------------------------
    public GameObject objUserPicture;
    public GameObject UserPhoto;
    //-------------------------------

    public GameObject effectDrawPen;
    public GameObject guidePicture;
    public GameObject guidePass;
    public float guidePass_PlayTime = 5.0f;

    public GameObject[] swiperPass;
    public int swiperCount = 0;
    public float swiperPass_PlayTime = 2.0f;
    
    /// <summary>
    /// Positions used by the paper moves: entry point, resting point and exit point.
    /// </summary>
    public Transform[] pointPaper;
    public float paperMoveTime = 1.0f;

    public Transform[] pointPen;
    public float penMoveTime = 1.0f;

    /// <summary>
    /// Idle seconds in Start01/Start02 before the first hint dialog (Wait01); HINT2_WAITTIME is the
    /// further idle time before the automatic swipe hint.
    /// </summary>
    public float NEXT_WAITTIME = 10.0f;
    public float HINT2_WAITTIME = 5.0f;

    private float waitTime = 0.0f;
    private bool isSwiperHint = false;
    private bool isStart_WaitTime = false;
    private bool isInputUser = false;

    /// <summary>
    /// Number of automatic swipe hints per round; when the last one finishes the round is cleared
    /// without player input.
    /// </summary>
    public int SWIPER_MAX = 2;
    public int SUCCESS_MAX = 6;
    private int SuccessCount = 0;
    private int GameCount = 0;

    /// <summary>
    /// Index into objPictures of the current picture; GameClear also uses it to choose the success
    /// dialog.
    /// </summary>
    private int selectIndex = -1;
    /// <summary>
    /// One-shot latch: ActiveDialog clears it, and Update sets it again after acting once on the
    /// finished dialog, so each transition runs exactly once.
    /// </summary>
    private bool isActiveStart = false;
    private bool isClear = false;

    private RaycastHit hit;
    private RaycastHit hit2;

    // Use this for initialization
    void Start()
    {
        isInputUser = false;
        isActiveStart = true;
        isStart_WaitTime = true;
        SuccessCount = 0;
        GameCount = 0;
        isSwiperHint = false;
        swiperCount = 0;
        selectIndex = -1;
        isClear = false;

        isClear_Point = false;


        //-------------------------------
        UserPhoto = GameObject.Find("UserPhoto");
        // Without a UserPhoto object, objUserPicture keeps whatever texture it already had.
        if (UserPhoto != null)
        {
            UserPhoto.transform.position = new Vector3(-4, 0, 0);
            objUserPicture.renderer.material.mainTexture = UserPhoto.renderer.material.mainTexture;
        }
        //-------------------------------
    }

    // Update is called once per frame
    void Update()
    {
        // Once the end states are reached, neither timers nor input are processed again.
        if (sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd) // 최종 Clear 시에는 Update 정지 시킴
        {
            isStart_WaitTime = false;
            return;
        }

        switch (sceneType)
        {
            case SCENE_TYPE.GuideEnd:
                // Each case waits until the current dialog object has turned itself off before
                // moving on.
                if (isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
                {
                    isActiveStart = true;
                    
                    ActiveDialog(SCENE_TYPE.Start01, 0.1f);
                }
                break;
            case SCENE_TYPE.Start01:
            case SCENE_TYPE.Start02:
                if (isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
                {
                    isActiveStart = true;

                    painter.paintable = true;
                    isInputUser = true;

                    IsActiveTouchWait(true);
                }
                break;
            // After a success dialog, start a fresh round: swipe hints are counted again from
            // zero, and GameCount becoming non-zero makes later returns go to Start02 instead of
            // Start01.
            case SCENE_TYPE.Success01:
            case SCENE_TYPE.Success02:
            case SCENE_TYPE.Success03:
                if (isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
                {
                    isActiveStart = true;
                    swiperCount = 0;

                    GameCount++;
                    ActiveDialog(SCENE_TYPE.Start02, 0.1f);
                }
                break;
            // The fourth success leads to the GameEnd dialog, which ActiveDialog turns into
            // TheEnd.
            case SCENE_TYPE.Success04:
                if (isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
                {
                    isActiveStart = true;

                    ActiveDialog(SCENE_TYPE.GameEnd, 0.1f);
                    
                }
                break;
            // When the AutoWait dialog closes, the pen demonstrates the stroke along
            // swiperPass[swiperCount].
            case SCENE_TYPE.AutoWait:
                if (isActiveStart == false && DialogData[(int)sceneType].activeSelf == false)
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
        if (sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd) // 최종 Clear 시에는 Update 정지 시킴
        {
            isStart_WaitTime = false;
            return;
        }

        // waitTime grows only in the two play states, but ActiveDialog resets it to 0 on every
        // dialog. For example, with the defaults, 10 s of idling shows Wait01 (the state is
        // unchanged), and 5 s more shows AutoWait.
        if (isStart_WaitTime)
        {
            if (sceneType == SCENE_TYPE.Start01 || sceneType == SCENE_TYPE.Start02)
            {
                waitTime += Time.fixedDeltaTime;
            }

            // isSwiperHint marks that the first hint has been shown, so the next threshold used is
            // HINT2_WAITTIME.
            if (isSwiperHint == false)
            {
                if (waitTime >= NEXT_WAITTIME)
                {
                    switch (sceneType)
                    {
                        case SCENE_TYPE.Start01:
                        case SCENE_TYPE.Start02:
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
                        case SCENE_TYPE.Start01:
                        case SCENE_TYPE.Start02:
                            ActiveDialog(SCENE_TYPE.AutoWait);

                            isSwiperHint = false;
                            break;
                    }

                    waitTime = 0.0f;
                }
            }
        }
    }

    //===========================================================================================================
    // Touch & Mouse Control Function
    //===========================================================================================================
    void CheckTouchInput()
    {
        // Input counts only while both this class and the painter allow drawing; AutoWait, hints
        // and clearing turn one of them off.
        if (!(isInputUser && painter.paintable))
            return;

        Ray ray;
        // isMove tracks a press: a touch starts it, and a release ends it and triggers the
        // completion check.
        if ((!isMove) && SHGameBase.GetTouch(GameCamera, out ray))
        {
            isMove = true;
        }
        else if (isMove && SHGameBase.GetTouchRelease(GameCamera, out ray))
        {
            isMove = false;

            // 전체가 클리어 일때
            SuccessCount = 0;
            // Recounts reached points from scratch on every release, so the count always matches
            // the colliders' current state.
            for (int i = 0; i < TargetPoint.Length; i++)
            {
                if (!TargetPoint[i].GetComponent<BoxCollider>().enabled)
                {
                    SuccessCount += 1;

                    if (i == 4)
                        isClear_Point = true;
                }
            }
            // Example: with SUCCESS_MAX 6, six disabled colliders are not enough unless
            // TargetPoint[4] is among them.
            if (SuccessCount >= SUCCESS_MAX && isClear_Point)
            {
                isInputUser = false;

                StartCoroutine(GameClear(0.1f));
            }
        }

        // While pressed, each frame's drag ray disables the collider of any TargetPoint it hits.
        if (isMove && SHGameBase.GetDrag(GameCamera, out ray) && Physics.Raycast(ray, out hit))
        {
            // Hits are ignored while the game is paused with a time scale of zero.
            if (Time.timeScale == 0)
                return;

            if (hit.transform.gameObject.CompareTag("TargetPoint"))
            {
                for (int i = 0; i < TargetPoint.Length; i++)
                {
                    // The enabled check makes each point register only once.
                    if (TargetPoint[i] == hit.transform.gameObject
                        && TargetPoint[i].GetComponent<BoxCollider>().enabled)
                    {
                        TargetPoint[i].GetComponent<BoxCollider>().enabled = false;
                        Debug.Log("CheckTouchDrag :: Ray hit object=" + hit.transform.gameObject);
                    }
                }
            }
        }
    }

    // 한붓그리기 가이드 : paper in
    void GuidePaperIn()
    {
        guidePicture.transform.position = pointPaper[0].position;
        guidePicture.SetActive(true);
        // iTween calls the named method on this object through a message, passing
        // oncompleteparams, so renaming EndGuidePaper or changing its parameter type breaks the
        // callback.
        iTween.MoveTo(guidePicture, iTween.Hash("position", pointPaper[1].position, "time", paperMoveTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "EndGuidePaper", "oncompleteparams", true, "oncompletetarget", this.gameObject));
        sndMove.Play();
    }
    // 한붓그리기 가이드 : paper out
    void GuidePaperOut()
    {
        iTween.MoveTo(guidePicture, iTween.Hash("position", pointPaper[2].position, "time", paperMoveTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "EndGuidePaper", "oncompleteparams", false, "oncompletetarget", this.gameObject));
        sndMove.Play();
    }
    /// <summary>
    /// Only the outward move hides the guide picture; the inward move leaves it showing.
    /// </summary>
    void EndGuidePaper(bool isIn)
    {
        if (isIn)
        {
        }
        else
        {
            guidePicture.SetActive(false);
        }
    }
    // 그림그리기 : paper in
    void PaperIn(int index)
    {
        objPictures[index].transform.position = pointPaper[0].position;
        objPictures[index].SetActive(true);
        // EndPaperIn receives the index but currently has nothing to do on arrival.
        iTween.MoveTo(objPictures[index], iTween.Hash("position", pointPaper[1].position, "time", paperMoveTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "EndPaperIn", "oncompleteparams", index, "oncompletetarget", this.gameObject));
        sndMove.Play();
    }
    // 그림그리기 : paper out
    void PaperOut(int index)
    {
        iTween.MoveTo(objPictures[index], iTween.Hash("position", pointPaper[2].position, "time", paperMoveTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "EndPaperOut", "oncompleteparams", index, "oncompletetarget", this.gameObject));
        sndMove.Play();
    }
    void EndPaperIn(int index)
    {
    }
    /// <summary>
    /// The picture is hidden only after its outward move finishes, so it stays visible while it
    /// slides away.
    /// </summary>
    void EndPaperOut(int index)
    {
        objPictures[index].SetActive(false);
    }
    // 펜 : pen in
    void MagicPenIn()
    {
        magicPen.transform.position = pointPen[0].position;
        magicPen.SetActive(true);
        iTween.MoveTo(magicPen, iTween.Hash("position", pointPen[1].position, "time", penMoveTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "EndMagicPen", "oncompleteparams", true, "oncompletetarget", this.gameObject));
        sndMove.Play();
    }
    // 펜 : pen out
    void MagicPenOut()
    {
        iTween.MoveTo(magicPen, iTween.Hash("position", pointPen[0].position, "time", penMoveTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "EndMagicPen", "oncompleteparams", false, "oncompletetarget", this.gameObject));
        sndMove.Play();
    }
    /// <summary>
    /// On arrival the pen is sent ActionPlay without requiring a receiver; on leaving it is
    /// deactivated.
    /// </summary>
    void EndMagicPen(bool isIn)
    {
        if (isIn)
        {
            magicPen.SendMessage("ActionPlay", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            magicPen.SetActive(false);
        }
    }

    // 한붓그리기 가이드 : start
    private Vector3 posOrgMagicPen;
    /// <summary>
    /// posOrgMagicPen is saved here, and GameStart later moves the pen back to it, so the guide
    /// must run before GameStart.
    /// </summary>
    void GameGuideStart()
    {
        posOrgMagicPen = magicPen.transform.position;
        // The pen starts on the first path node so the painter, which paints under the pen while
        // GuideStart is set, starts drawing at the beginning of the path.
        magicPen.transform.position = guidePass.GetComponent<iTweenPath>().nodes[0];

        painter.GuideStart = true;
        IsActiveEffectPen(true, 0.01f);
        sndGuideStart.Play();
        // When the path ends, iTween calls GameGuideEnd by name.
        iTween.MoveTo(magicPen, iTween.Hash("path", iTweenPath.GetPath(guidePass.name), "time", guidePass_PlayTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "GameGuideEnd", "oncompletetarget", this.gameObject));

        ActiveDrawSound(true);
    }
    // 한붓그리기 가이드 : end
    void GameGuideEnd()
    {
        painter.GuideEnd = true;
        guidePicture.transform.FindChild("erase").gameObject.SetActive(false);
        sndGuideEnd.Play();
        IsActiveEffectPen(false, 0.3f);
        MagicPenOut();
        ActiveDrawSound(false);

        // The GuideEnd dialog then leads to Start01 through Update.
        ActiveDialog(SCENE_TYPE.GuideEnd, 0.3f);
    }
    public void ActiveDrawSound(bool isActive)
    {
        drawSound.SetActive(isActive);
    }

    /// <summary>
    /// Turns the pen effect on or off after a delay, so a short stroke can overlap with an effect
    /// that is still fading out.
    /// </summary>
    public void IsActiveEffectPen(bool isActive, float delay)
    {
        base.StartCoroutine(ActiveEffectPen(delay, isActive));
    }
    private IEnumerator ActiveEffectPen(float delay, bool isActive)
    {
        yield return new WaitForSeconds(delay);
        effectDrawPen.SetActive(isActive);
    }

    // Game : start
    void GameStart()
    {
        GuidePaperOut();

        // Integer Random.Range excludes its upper bound, so this picks from 0 to Length-2 and
        // leaves the last picture for GameStart_UserPhoto. For example, with 5 pictures, indexes 0
        // to 3 are possible.
        selectIndex = UnityEngine.Random.Range(0, objPictures.Length - 1);
        clearIndex = selectIndex;
        PaperIn(selectIndex);
        // Puts the pen back where it was before the guide path moved it.
        magicPen.transform.position = posOrgMagicPen;
        painter.objectToBePainted = objPictures[selectIndex].transform.FindChild("erase").gameObject;
        painter.CreatePaintPanel();
    }

    //-------------------------------
    void GameStart_UserPhoto()
    {
        PaperOut(selectIndex);
        // Re-enables all points and resets the counters, so the user-photo round is judged from
        // zero.
        for (int i = 0; i < TargetPoint.Length; i++)
        {
            TargetPoint[i].GetComponent<BoxCollider>().enabled = true;
        }
        SuccessCount = 0;
        isClear_Point = false;

        // The user photo always uses the last slot of objPictures.
        selectIndex = objPictures.Length - 1;
        PaperIn(selectIndex);
        magicPen.transform.position = posOrgMagicPen;
        painter.objectToBePainted = objPictures[selectIndex].transform.FindChild("erase").gameObject;
        painter.CreatePaintPanel();
    }
    //-------------------------------

    private int clearIndex = -1;
    /// <summary>
    /// clearIndex is -1 until GameStart runs, so this must be called only after GameStart.
    /// </summary>
    void ClearStart()
    {
        ClearDialog[clearIndex].SetActive(true);
    }

    /// <summary>
    /// Press state read and written by CheckTouchInput.
    /// </summary>
    private bool isMove = false;
    public System.Collections.IEnumerator GameClear(float delay)
    {
        painter.paintable = false;
        yield return new WaitForSeconds(delay);

        objPictures[selectIndex].transform.FindChild("erase").gameObject.SetActive(false);
        MagicPenOut();

        // Example: selectIndex 0 gives Success01, and selectIndex 3 gives Success04, which ends
        // the game.
        ActiveDialog(SCENE_TYPE.Success01 + selectIndex, 0.1f);
    }

    // 한붓그리기 : 스와이퍼 관련
    void SwiperHintStart()
    {
        posOrgMagicPen = magicPen.transform.position;
        // Starts the pen on the first node of this round's current hint path; painter.HintStart
        // makes the painter draw under the pen while it moves.
        magicPen.transform.position = swiperPass[swiperCount].GetComponent<iTweenPath>().nodes[0];

        // Player drawing is stopped for the duration of the demonstration.
        painter.paintable = false;
        painter.HintStart = true;
        IsActiveEffectPen(true, 0.01f);
        sndGuideStart.Play();
        iTween.MoveTo(magicPen, iTween.Hash("path", iTweenPath.GetPath(swiperPass[swiperCount].name), "time", swiperPass_PlayTime, "easetype", iTween.EaseType.easeInCubic,
			"oncomplete", "SwiperHintEnd", "oncompletetarget", this.gameObject));

        ActiveDrawSound(true);
    }
    void SwiperHintEnd()
    {
        painter.HintEnd = true;
        ActiveDrawSound(false);
        sndGuideEnd.Play();
        IsActiveEffectPen(false, 0.3f);
        swiperCount += 1;
        // Example: with SWIPER_MAX 2, the first hint makes swiperCount 1 and returns to play; the
        // second makes it 2 and clears the round.
        if (swiperCount < SWIPER_MAX)
        {
            isActiveStart = false;
            ActiveDialog(SCENE_TYPE.Wait01);

            // Returns to the play state matching the round. Resetting isActiveStart lets Update
            // re-enable painting and the idle timer on its next frame.
            if (GameCount == 0)
            {
                sceneType = SCENE_TYPE.Start01;
            }
            else
            {
                sceneType = SCENE_TYPE.Start02;
            }
        }
        else
        {
            // The round is treated as solved once every hint has played.
            StartCoroutine(GameClear(0.1f));
        }
    }

    /// <summary>
    /// Also resets the idle clock. The painter calls this with false on each drag that hits
    /// something, so drawing keeps the hints from appearing.
    /// </summary>
    public void IsActiveTouchWait(bool isAcitve)
    {
        isSwiperHint = false;
        ResetWaitTime();
        if (isAcitve)
        {
            StartCoroutine(ActiveEffHand_Touch(0.01f));
        }
        else
        {
            DeActiveEffHand_Touch();
        }
    }
    private void ResetWaitTime()
    {
        waitTime = 0.0f;
    }

    private IEnumerator ActiveEffHand_Touch(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnityEngine.Debug.Log("EffHandTouch Enable");

        if (EffHandTouch != null)
        {
            EffHandTouch.SetActive(true);
        }
    }

    public void DeActiveEffHand_Touch()
    {
        if (EffHandTouch != null && EffHandTouch.activeSelf == true)
        {
            UnityEngine.Debug.Log("EffHandTouch Disable");
            EffHandTouch.SetActive(false);
        }
    }

    void ActiveDialog(SCENE_TYPE type, float delayTime)
    {
        StartCoroutine(ActiveWaitingDialog(type, delayTime));
    }

    /// <summary>
    /// Delayed form of ActiveDialog, used so a transition happens after a short pause instead of
    /// during the current frame.
    /// </summary>
    private IEnumerator ActiveWaitingDialog(SCENE_TYPE type, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        ActiveDialog(type);
    }

    /// <summary>
    /// Shows a dialog and switches state. The idle timer is paused and cleared during the switch
    /// and turned back on at the end for every type.
    /// </summary>
    public void ActiveDialog(SCENE_TYPE type)
    {
        Debug.Log("ActiveDialog type=" + type);

        isStart_WaitTime = false;
        waitTime = 0.0f;

        switch (type)
        {
            case SCENE_TYPE.GuideEnd:
                DialogData[(int)type].SetActive(true);
                isActiveStart = false;

                sceneType = type;
                break;
            case SCENE_TYPE.Start01:
            case SCENE_TYPE.Start02:
                DialogData[(int)type].SetActive(true);
                isActiveStart = false;

                sceneType = type;
                break;
            case SCENE_TYPE.Success01:
            case SCENE_TYPE.Success02:
            case SCENE_TYPE.Success03:
            case SCENE_TYPE.Success04:
                DialogData[(int)type].SetActive(true);

                isActiveStart = false;

                sceneType = type;
                break;
            // Wait01 is only shown: the state and the latch stay unchanged, so play continues and
            // the timer keeps counting toward AutoWait.
            case SCENE_TYPE.Wait01:
                DialogData[(int)type].SetActive(true);
                break;
            // Entering AutoWait hides the touch hand and stops painting before the dialog appears.
            case SCENE_TYPE.AutoWait:
                IsActiveTouchWait(false);
                painter.paintable = false;
                DialogData[(int)type].SetActive(true);

                isActiveStart = false;

                sceneType = type;
                break;
            // The state becomes TheEnd at once, so Update and FixedUpdate stop on their next call
            // while the GameEnd dialog stays on screen.
            case SCENE_TYPE.GameEnd:
                sceneType = SCENE_TYPE.TheEnd;
                DialogData[(int)type].SetActive(true);
                break;
            case SCENE_TYPE.TheEnd:
                Debug.Log("Game End~~~~~~~~~~~~~~~");
                break;
            case SCENE_TYPE.Non:

                break;
            default:

                break;
        }

        // This runs even for GameEnd, but the early returns in both update loops turn the flag off
        // again.
        isStart_WaitTime = true;
    }
}

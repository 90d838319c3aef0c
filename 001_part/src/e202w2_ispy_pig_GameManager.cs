/*
 * Runs one round of a pick game as a state machine driven from Update. Setup moves hero to a
 * random heroPos entry whose index is the right answer. The game then arms a 15-second reminder
 * and waits for a click on one of four named objects. The pick activates a gotoDoraBoots entry and
 * then a gotoCamera entry, and between these the state sits at eNothing until a Finish_ method
 * moves it on. A right pick ends the round, while a wrong one plays fail feedback, returns the
 * camera and restarts the wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class e202w2_ispy_pig_GameManager : MonoBehaviour {
    /// <summary>
    /// This is the current step. GameState reads it every frame, and most cases move it on after
    /// one frame of work.
    /// </summary>
    ePigGameSTATE gameSTATE;

    public GameObject[] heroPos;
    public GameObject hero;
    public Camera targetCamera;
    public GameObject startDialog;
    public GameObject[] waitTouchDialog;
    public GameObject[] successDialog;
    public GameObject[] successAction;
    public GameObject[] failDialog;
    public GameObject[] touchEffect;


    private RaycastHit hit;
    private GameObject hitGameObject;
    /// <summary>
    /// It is stored as object, so it is cast back to Ray before raycasting.
    /// </summary>
    private object ray;
    public GameObject[] object_Actions;

    /// <summary>
    /// This is the index of the heroPos entry that hero was moved to, and a pick is right when
    /// userSelectObjectNum equals it.
    /// </summary>
    private int goodRight;
    public GameObject[] gotoDoraBoots;
    public GameObject[] gotoCamera;

    public GameObject scaleInOutAction;
    public bool isPlayActionScaleInOut;
    /// <summary>
    /// It runs from 0 to 3, set by which named object was clicked, and it indexes gotoDoraBoots,
    /// gotoCamera and object_Actions.
    /// </summary>
    private int userSelectObjectNum;

    public e202w2_ispy_pig_GameManager() {
        gameSTATE = ePigGameSTATE.eSetup;
    }

    public virtual void Start() {
        goodRight = 0;
        isPlayActionScaleInOut = false;
    }

    public virtual void Update() {
        // A new coroutine starts every frame, so each call runs only one pass of the switch.
        StartCoroutine(GameState());
    }

    public virtual IEnumerator GameState() {
        switch (gameSTATE) {
        case ePigGameSTATE.eNothing:
            break;
        case ePigGameSTATE.eSetup:
            RandomPos();
            // The state changes before the 2-second wait, so the next frame's coroutine already
            // runs eStart; the wait only delays this coroutine's end.
            gameSTATE = ePigGameSTATE.eStart;
            startDialog.SetActive(true);
            yield return new WaitForSeconds(2f);
            break;
        case ePigGameSTATE.eStart:
            SetWaitTimer();
            TouchEffectSwitch(true);
            gameSTATE = ePigGameSTATE.eStandBy;
            break;
        case ePigGameSTATE.eStandBy:
            TouchListener();
            break;
        case ePigGameSTATE.eInputTouched:
            TouchEffectSwitch(false);
            gameSTATE = ePigGameSTATE.eGoDoraBoots;
            break;
        case ePigGameSTATE.eGoDoraBoots:
            GoDoraBoots();
            gameSTATE = ePigGameSTATE.eNothing;
            break;
        case ePigGameSTATE.eEndDoraBoots:
            break;
        case ePigGameSTATE.eGoCamera:
            gotoCamera[userSelectObjectNum].SetActive(true);
            gameSTATE = ePigGameSTATE.eNothing;
            break;
        case ePigGameSTATE.eEndCamera:
            // For example, hero at heroPos[2] with a click on box_bundle_001 (index 2) gives
            // eGood, while a click on mud_clod gives eBad.
            if (goodRight == userSelectObjectNum) {
                gameSTATE = ePigGameSTATE.eGood;
            } else
                gameSTATE = ePigGameSTATE.eBad;
            break;
        case ePigGameSTATE.eGood:
            ObjectAction();
            successAction[goodRight].SetActive(true);
            gameSTATE = ePigGameSTATE.eEnd;
            break;
        case ePigGameSTATE.eBad:
            FailActionDialog();
            ObjectAction();
            gameSTATE = ePigGameSTATE.eNothing;
            break;
        case ePigGameSTATE.eBackCamera:
            // The last gotoCamera entry is the move back, separate from the per-pick entries.
            gotoCamera[(gotoCamera.Length - 1)].SetActive(true);
            gameSTATE = ePigGameSTATE.eNothing;
            break;
        case ePigGameSTATE.eEndBackCamera:
            // Going back to eStart re-arms the reminder and the touch effects for another pick.
            gameSTATE = ePigGameSTATE.eStart;
            break;
        case ePigGameSTATE.eEnd:
            break;
        }
    }

    /// <summary>
    /// Each Finish_ method only sets the next state, and GameState acts on it the next frame.
    /// </summary>
    public virtual void Finish_eEndDoraBoots() {
        gameSTATE = ePigGameSTATE.eGoCamera;
    }

    public virtual void Finish_eGoCamera() {
        gameSTATE = ePigGameSTATE.eEndCamera;
    }

    public virtual void Finish_eBackCamera() {
        gameSTATE = ePigGameSTATE.eEndBackCamera;
    }

    public virtual void Finish_eGood() {
        gameSTATE = ePigGameSTATE.eEnd;
    }

    public virtual void Finish_eBad() {
        gameSTATE = ePigGameSTATE.eBackCamera;
    }

    public virtual void Finish_eEndBackCamera() {
        gameSTATE = ePigGameSTATE.eStart;
    }


    public virtual void RandomPos() {
        // Integer Random.Range excludes the upper bound, so with four positions goodRight is 0 to
        // 3.
        goodRight = Random.Range(0, heroPos.Length);
        hero.gameObject.transform.position = heroPos[goodRight].gameObject.transform.position;
    }

    public virtual void TouchListener() {
        if (Input.GetMouseButtonDown(0)) {
            // Any mouse-down restarts the 15-second reminder, even one that hits nothing.
            ResetWaitTimer();
            ray = targetCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast((Ray)ray, out hit, 100f)) {
                if (Time.timeScale == 0)
                    return;
                hitGameObject = hit.transform.gameObject;
                string name = hitGameObject.name;
                // Clicked names map to picks as mud_clod 0, fence_piece 1, box_bundle_001 2 and
                // woodblock_bundle 3. Any other hit leaves the state at eStandBy.
                if (name == "mud_clod")
                {
                    userSelectObjectNum = 0;
                    // A valid pick cancels the reminder and stops the twinkle before the move
                    // sequence.
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = ePigGameSTATE.eInputTouched;
                } else if (name == "fence_piece")
                {
                    userSelectObjectNum = 1;
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = ePigGameSTATE.eInputTouched;
                } else if (name == "box_bundle_001")
                {
                    userSelectObjectNum = 2;
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = ePigGameSTATE.eInputTouched;
                } else if (name == "woodblock_bundle")
                {
                    userSelectObjectNum = 3;
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = ePigGameSTATE.eInputTouched;
                }
            }
        }
    }

    public virtual void GoDoraBoots() {
        gotoDoraBoots[userSelectObjectNum].SetActive(true);
    }
    public virtual void SetWaitTimer() {
        // WaitAction first runs 15 seconds after this call.
        InvokeRepeating("WaitAction", 15f, 15f);
    }

    public virtual void ResetWaitTimer() {
        // CancelInvoke with no name drops every pending Invoke on this component before a fresh
        // 15-second schedule starts.
        CancelInvoke();
        InvokeRepeating("WaitAction", 15f, 15f);
    }

    public virtual void DisableWaitTimer() {
        CancelInvoke();
    }

    public virtual void WaitAction() {
        waitTouchDialog[Random.Range(0, waitTouchDialog.Length)].SetActive(true);
        // Rescheduling here keeps reminders 15 seconds apart. The twinkle starts only while
        // isPlayActionScaleInOut is false.
        ResetWaitTimer();
        if (isPlayActionScaleInOut == false)
            scaleInOutAction.SendMessage("TwinkleStart");
    }

    public virtual void SuccessActionDialog() {
        successDialog[Random.Range(0, successDialog.Length)].SetActive(true);
    }

    public virtual void ObjectAction() {
        object_Actions[userSelectObjectNum].SetActive(true);
    }
    public virtual void FailActionDialog() {
        failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
        ResetWaitTimer();
    }

    public virtual void TouchEffectSwitch(bool b) {
        int i = 0;
        i = 0;
        for (; i < touchEffect.Length; i += 1) {
            touchEffect[i].SetActive(b);
        }
    }

    public virtual void Main() {
    }
}

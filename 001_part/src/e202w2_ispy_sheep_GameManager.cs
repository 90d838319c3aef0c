/*
 * Runs one round of a pick game as a state machine. RandomPos moves hero to a random heroPos entry
 * that marks the right answer. A 15-second reminder prompts the player until a click on one of
 * four named objects. The pick runs the gotoDoraBoots and gotoCamera steps, and then the choice is
 * judged. GameState is a plain method called every frame. Setup, and each step that hands off to
 * other objects, parks the state at eNothing until a Finish_ method names the next state.
 */
using UnityEngine;

[System.Serializable]
public class e202w2_ispy_sheep_GameManager : MonoBehaviour {
    /// <summary>
    /// This is the current step of the round. Most cases run once and then move it on or park it at
    /// eNothing.
    /// </summary>
    eSheepGameSTATE gameSTATE;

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
    /// It is held as object and cast to Ray for Physics.Raycast.
    /// </summary>
    private object ray;
    public GameObject[] object_Actions;

    /// <summary>
    /// This is the heroPos index chosen in RandomPos, and the answer is right when it equals
    /// userSelectObjectNum.
    /// </summary>
    private int goodRight;
    public GameObject[] gotoDoraBoots;
    public GameObject[] gotoCamera;

    public GameObject scaleInOutAction;
    public bool isPlayActionScaleInOut;
    private int userSelectObjectNum;
    /// <summary>
    /// RandomPos activates this when hero is placed at heroPos index 1 or higher.
    /// </summary>
    public GameObject SheepRot_Action;

    public e202w2_ispy_sheep_GameManager() {
        gameSTATE = eSheepGameSTATE.eSetup;
    }

    public virtual void Start() {
        goodRight = 0;
        isPlayActionScaleInOut = false;
    }

    public virtual void Update() {
        // Because GameState is called directly, each frame runs one pass of the switch with no
        // waits.
        GameState();
    }

    public virtual void GameState() {
        switch (gameSTATE) {
        case eSheepGameSTATE.eNothing:
            break;
        case eSheepGameSTATE.eSetup:
            RandomPos();
            startDialog.SetActive(true);
            // The state parks here after showing startDialog, and Finish_eSetup is what moves it
            // to eStart.
            gameSTATE = eSheepGameSTATE.eNothing;
            break;
        case eSheepGameSTATE.eStart:
            SetWaitTimer();
            TouchEffectSwitch(true);
            gameSTATE = eSheepGameSTATE.eStandBy;
            break;
        case eSheepGameSTATE.eStandBy:
            TouchListener();
            break;
        case eSheepGameSTATE.eInputTouched:
            TouchEffectSwitch(false);
            gameSTATE = eSheepGameSTATE.eGoDoraBoots;
            break;
        case eSheepGameSTATE.eGoDoraBoots:
            GoDoraBoots();
            gameSTATE = eSheepGameSTATE.eNothing;
            break;
        case eSheepGameSTATE.eEndDoraBoots:
            break;
        case eSheepGameSTATE.eGoCamera:
            gotoCamera[userSelectObjectNum].SetActive(true);
            gameSTATE = eSheepGameSTATE.eNothing;
            break;
        case eSheepGameSTATE.eEndCamera:
            // For example, goodRight 1 with a click on cottonflower (index 1) gives eGood, while a
            // click on cottoncandy (index 0) gives eBad.
            if (goodRight == userSelectObjectNum) {
                gameSTATE = eSheepGameSTATE.eGood;
            } else
                gameSTATE = eSheepGameSTATE.eBad;
            break;
        case eSheepGameSTATE.eGood:
            ObjectAction();
            // successAction is indexed by the hero position and object_Actions by the clicked
            // object, so on success both use the same index.
            successAction[goodRight].SetActive(true);
            gameSTATE = eSheepGameSTATE.eEnd;
            break;
        case eSheepGameSTATE.eBad:
            // Failure shows a random fail dialog, re-arms the reminder and plays the picked
            // object's action. Finish_eBad then starts the camera return.
            FailActionDialog();
            ObjectAction();
            gameSTATE = eSheepGameSTATE.eNothing;
            break;
        case eSheepGameSTATE.eBackCamera:
            // The final gotoCamera entry serves as the return move, whichever object was picked.
            gotoCamera[(gotoCamera.Length - 1)].SetActive(true);
            gameSTATE = eSheepGameSTATE.eNothing;
            break;
        case eSheepGameSTATE.eEndBackCamera:
            gameSTATE = eSheepGameSTATE.eStart;
            break;
        case eSheepGameSTATE.eEnd:
            break;
        }
    }

    /// <summary>
    /// Finish_ methods only assign the next state, and the switch handles it on the following
    /// frame.
    /// </summary>
    public virtual void Finish_eSetup() {
        gameSTATE = eSheepGameSTATE.eStart;
    }

    public virtual void Finish_eEndDoraBoots() {
        gameSTATE = eSheepGameSTATE.eGoCamera;
    }

    public virtual void Finish_eGoCamera() {
        gameSTATE = eSheepGameSTATE.eEndCamera;
    }

    public virtual void Finish_eBackCamera() {
        gameSTATE = eSheepGameSTATE.eEndBackCamera;
    }

    public virtual void Finish_eGood() {
        gameSTATE = eSheepGameSTATE.eEnd;
    }

    public virtual void Finish_eBad() {
        gameSTATE = eSheepGameSTATE.eBackCamera;
    }

    public virtual void Finish_eEndBackCamera() {
        gameSTATE = eSheepGameSTATE.eStart;
    }

    public virtual void RandomPos() {
        goodRight = Random.Range(0, heroPos.Length);

        hero.gameObject.transform.position = heroPos[goodRight].gameObject.transform.position;
        // For example, with three positions goodRight is 0, 1 or 2. Values 1 and 2 activate
        // SheepRot_Action, and 0 leaves it as it is.
        if (goodRight >= 1)
            SheepRot_Action.SetActive(true);
    }

    public virtual void TouchListener() {
        if (Input.GetMouseButtonDown(0)) {
            // The reminder restarts on any mouse-down, whether or not the ray hits.
            ResetWaitTimer();
            ray = targetCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast((Ray)ray, out hit, 100f)) {
                // Hits are ignored while Time.timeScale is 0.
                if (Time.timeScale == 0)
                    return;
                hitGameObject = hit.transform.gameObject;
                string name = hitGameObject.name;
                // Names map to indices as cottoncandy 0, cottonflower 1, fence_piece 2 and
                // woodblock_bundle 3. Other names leave the state at eStandBy.
                if (name == "cottoncandy") {
                    userSelectObjectNum = 0;
                    // Stopping the reminder and the twinkle here keeps prompts from firing while
                    // the pick's move sequence plays.
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = eSheepGameSTATE.eInputTouched;
                } else if (name == "fence_piece")
                  {
                    userSelectObjectNum = 2;
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = eSheepGameSTATE.eInputTouched;
                } else if (name == "cottonflower")
                  {
                    userSelectObjectNum = 1;
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = eSheepGameSTATE.eInputTouched;
                } else if (name == "woodblock_bundle")
                  {
                    userSelectObjectNum = 3;
                    DisableWaitTimer();
                    scaleInOutAction.SendMessage("TwinkleStop");
                    isPlayActionScaleInOut = false;
                    gameSTATE = eSheepGameSTATE.eInputTouched;
                }
            }
        }
    }

    public virtual void GoDoraBoots() {
        gotoDoraBoots[userSelectObjectNum].SetActive(true);
    }

    public virtual void SetWaitTimer() {
        InvokeRepeating("WaitAction", 15f, 15f);
    }

    public virtual void ResetWaitTimer() {
        // CancelInvoke without arguments drops all pending Invoke calls on this component before
        // WaitAction is scheduled again 15 seconds out.
        CancelInvoke();
        InvokeRepeating("WaitAction", 15f, 15f);
    }

    public virtual void DisableWaitTimer() {
        CancelInvoke();
    }

    public virtual void WaitAction() {
        // A random reminder dialog is picked, and because integer Random.Range excludes the
        // length, every index can come up.
        waitTouchDialog[Random.Range(0, waitTouchDialog.Length)].SetActive(true);
        ResetWaitTimer();
        // TwinkleStart is sent only while isPlayActionScaleInOut is false.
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
        Debug.Log("TouchEffectSwitch( b : boolean ) : " + b);

        int i = 0;
        i = 0;
        for (; i < touchEffect.Length; i += 1) {
            touchEffect[i].SetActive(b);
        }
    }

    public virtual void Main() {
    }
}

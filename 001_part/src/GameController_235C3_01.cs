/*
 * Runs a stacking game in which pieces released within _successDistance of a target point fill
 * three stage points in order. A circle or fallenCylinder is accepted only at the bottom, and even
 * there it brings the stack down as soon as a second piece lands. HitObject lifts the piece and
 * keeps it in hitObject; DragObject and ActionObject act on that piece, so they do nothing until a
 * piece has been hit. isSuccess runs 0.5 s after each placement: it applies the stacking rules,
 * updates _successCount and moves the blinking guide marker through SetGuidePlan. A toppled piece
 * is shown by spawning a falling copy and snapping the original back to its base.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameController_235C3_01 : MonoBehaviour
{
    public Touch_Controller_235C3_01 touchController;

    public WaitingMessage waitingMessageObject;

    /// <summary>
    /// Three stacking slots, filled in order by _successCount.
    /// </summary>
    public Transform[] stagePoint;

    /// <summary>
    /// A release within _successDistance of this point counts as placed; a distance exactly equal
    /// to _successDistance counts as inside.
    /// </summary>
    public Transform isSuccessDistancePoint;

    public GameObject dialogSuccess;

    public GameObject soundSuccess;

    /// <summary>
    /// [0] is shown when pieces topple, [1] when a piece is released too far away.
    /// </summary>
    public GameObject[] dialogFail;

    public GameObject[] @object;

    public Transform[] position;

    /// <summary>
    /// Indexed by stack slot, so each slot has its own falling copy; dropCube and dropCylinder are
    /// shared by all slots.
    /// </summary>
    public GameObject[] dropFallenCylinder;

    public GameObject[] dropCircle;

    public GameObject dropCube;

    public GameObject dropCylinder;

    public GameObject babyPenguin;

    /// <summary>
    /// DragObject indexes this by _successCount, while SetGuidePlan matches markers by GetID.
    /// </summary>
    public GameObject[] guidePlan;

    public float _successDistance;

    private int _successCount;

    private int _completeCount;

    private GameObject hitObject;

    /// <summary>
    /// Holds the piece placed in each stack slot; successObjectName holds its name, and the
    /// constructor sizes both arrays to _completeCount.
    /// </summary>
    private GameObject[] successObject;

    private string[] successObjectName;

    /// <summary>
    /// True while the current guide marker is held steady because the dragged piece is in range.
    /// </summary>
    private bool setOnGuide;

    public GameController_235C3_01()
    {
        _completeCount = 3;
        successObject = new GameObject[_completeCount];
        successObjectName = new string[_completeCount];
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Only the four piece names are accepted, so DropObject later always finds a matching case;
    /// any other hit stops the waiting message but leaves hitObject as it was.
    /// </summary>
    public virtual void HitObject(Transform t)
    {
        waitingMessageObject.WaitingStop();
        if ((bool)t.transform.gameObject)
        {
            string text = t.transform.gameObject.name.ToString();
            if (text == "circle" || text == "cube" || text == "cylinder" || text == "fallenCylinder")
            {
                hitObject = t.transform.gameObject;
                ((Object_235C3_01)hitObject.GetComponent(typeof(Object_235C3_01))).CoreUp();
            }
        }
    }

    public virtual void NULLHitObject()
    {
    }

    /// <summary>
    /// Changes the guide only when the piece crosses the range boundary: entering range makes the
    /// marker steady, leaving it restarts the blink, and setOnGuide keeps either call from
    /// repeating on each drag.
    /// </summary>
    public virtual void DragObject(Transform t)
    {
        bool flag = true;
        if ((bool)hitObject)
        {
            if (!setOnGuide && !(Vector3.Distance(hitObject.transform.position, isSuccessDistancePoint.transform.position) > _successDistance))
            {
                ((GuidePlan_235C3_01)guidePlan[_successCount].GetComponent(typeof(GuidePlan_235C3_01))).On();
                setOnGuide = true;
            }
            else if (setOnGuide == flag && !(Vector3.Distance(hitObject.transform.position, isSuccessDistancePoint.transform.position) <= _successDistance))
            {
                ((GuidePlan_235C3_01)guidePlan[_successCount].GetComponent(typeof(GuidePlan_235C3_01))).FlickerOn();
                setOnGuide = false;
            }
        }
    }

    public virtual void ActionObject(Transform t)
    {
        if ((bool)hitObject)
        {
            // In range: the piece is recorded in the current slot and tweened onto its stage
            // point; the 0.5 s delay before isSuccess outlasts that move, which takes 0.03 s at
            // the default moveSpeed.
            if (!(Vector3.Distance(hitObject.transform.position, isSuccessDistancePoint.transform.position) > _successDistance))
            {
                successObject[_successCount] = hitObject.gameObject;
                ((Object_235C3_01)hitObject.GetComponent(typeof(Object_235C3_01))).GotoTargetPosition(stagePoint[_successCount].transform.position);
                successObjectName[_successCount] = hitObject.transform.name.ToString();
                Invoke("isSuccess", 0.5f);
            }
            else
            {
                // Out of range: the core lifted by HitObject is lowered, and the piece tweens back
                // to its base.
                dialogFail[1].SetActive(true);
                ((Object_235C3_01)hitObject.GetComponent(typeof(Object_235C3_01))).CoreDown();
                ((Object_235C3_01)hitObject.GetComponent(typeof(Object_235C3_01))).GotoBasePosition();
            }
            // With hitObject cleared, DragObject and this method do nothing until the next hit.
            hitObject = null;
        }
        waitingMessageObject.WaitingStart();
    }

    /// <summary>
    /// Example: circle then cube reaches case 1 with slot 0 round, so both pieces fall and the
    /// count resets to 0; cube then circle drops only slot 1 and keeps the count at 1; cube,
    /// cylinder, cube reaches 3 and shows the baby penguin.
    /// </summary>
    public virtual void isSuccess()
    {
        switch (_successCount)
        {
            case 0:
                _successCount++;
                dialogSuccess.SetActive(true);
                soundSuccess.SetActive(true);
                break;
            case 1:
                // A round piece at the bottom brings down both placed pieces, and every slot is
                // cleared.
                if (successObjectName[0].ToString() == "circle" || successObjectName[0].ToString() == "fallenCylinder")
                {
                    dialogFail[0].SetActive(true);
                    DropObject(0);
                    ((Object_235C3_01)successObject[0].GetComponent(typeof(Object_235C3_01))).DropObject();
                    DropObject(1);
                    ((Object_235C3_01)successObject[1].GetComponent(typeof(Object_235C3_01))).DropObject();
                    ResetSuccessObject();
                    ResetSuccessObjectName();
                    _successCount = 0;
                }
                else if (successObjectName[1].ToString() == "circle" || successObjectName[1].ToString() == "fallenCylinder")
                {
                    // Only the new round piece falls; slot 0 stays in place.
                    dialogFail[0].SetActive(true);
                    DropObject(1);
                    ((Object_235C3_01)successObject[1].GetComponent(typeof(Object_235C3_01))).DropObject();
                    successObject[1] = null;
                    successObjectName[1] = null;
                    _successCount = 1;
                }
                else
                {
                    _successCount++;
                    dialogSuccess.SetActive(true);
                    soundSuccess.SetActive(true);
                }
                break;
            case 2:
                if (successObjectName[2].ToString() == "circle" || successObjectName[2].ToString() == "fallenCylinder")
                {
                    dialogFail[0].SetActive(true);
                    DropObject(2);
                    ((Object_235C3_01)successObject[2].GetComponent(typeof(Object_235C3_01))).DropObject();
                    successObject[2] = null;
                    successObjectName[2] = null;
                    _successCount = 2;
                }
                else
                {
                    _successCount++;
                    dialogSuccess.SetActive(true);
                    soundSuccess.SetActive(true);
                    // The third accepted piece finishes the game.
                    waitingMessageObject.WaitingStop();
                    babyPenguin.SetActive(true);
                }
                break;
        }
        // Runs after every outcome, so the blinking marker always follows the new count.
        SetGuidePlan();
    }

    /// <summary>
    /// After the third success the count is 3, so every marker is turned off unless one has ID 3.
    /// </summary>
    public virtual void SetGuidePlan()
    {
        GameObject[] array = guidePlan;
        foreach (GameObject gameObject in array)
        {
            if (((GuidePlan_235C3_01)gameObject.GetComponent(typeof(GuidePlan_235C3_01))).GetID() == _successCount)
            {
                ((GuidePlan_235C3_01)gameObject.GetComponent(typeof(GuidePlan_235C3_01))).FlickerOn();
            }
            else
            {
                ((GuidePlan_235C3_01)gameObject.GetComponent(typeof(GuidePlan_235C3_01))).Off();
            }
        }
    }

    /// <summary>
    /// Spawns a copy of the slot's drop template at the template's own position with yaw 13° (the
    /// cylinder also pitched to 270°), then activates the copy, so the templates can stay inactive
    /// in the scene.
    /// </summary>
    public virtual void DropObject(int i)
    {
        GameObject gameObject = null;
        string text = successObjectName[i].ToString();
        switch (text)
        {
            case "circle":
                gameObject = UnityEngine.Object.Instantiate(dropCircle[i].gameObject, dropCircle[i].transform.position, Quaternion.Euler(new Vector3(0f, 13f, 0f)));
                break;
            case "fallenCylinder":
                gameObject = UnityEngine.Object.Instantiate(dropFallenCylinder[i].gameObject, dropFallenCylinder[i].transform.position, Quaternion.Euler(new Vector3(0f, 13f, 0f)));
                break;
            case "cube":
                gameObject = UnityEngine.Object.Instantiate(dropCube.gameObject, dropCube.transform.position, Quaternion.Euler(new Vector3(0f, 13f, 0f)));
                break;
            case "cylinder":
                gameObject = UnityEngine.Object.Instantiate(dropCylinder.gameObject, dropCylinder.transform.position, Quaternion.Euler(new Vector3(270f, 13f, 0f)));
                break;
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Empties every slot; used together with ResetSuccessObjectName when the whole stack falls.
    /// </summary>
    public virtual void ResetSuccessObject()
    {
        int num = 0;
        for (num = 0; num < _completeCount; num++)
        {
            successObject[num] = null;
        }
    }

    public virtual void ResetSuccessObjectName()
    {
        int num = 0;
        for (num = 0; num < _completeCount; num++)
        {
            successObjectName[num] = null;
        }
    }

    /// <summary>
    /// Same index shuffle as in GameController_235C3_02: an identity array, then each position
    /// swapped with a random earlier one, with position 0 swapped with itself.
    /// </summary>
    public virtual int[] Shuffle(int size)
    {
        int[] array = new int[size];
        int b = default(int);
        int num = default(int);
        int num2 = default(int);
        for (num = 0; num < size; num++)
        {
            array[num] = num;
        }
        for (num = 0; num < Extensions.get_length(array); num++)
        {
            b = UnityEngine.Random.Range(0, num);
            num2 = array[b];
            array[b] = array[num];
            array[num] = num2;
        }
        return array;
    }

    public virtual void Main()
    {
    }
}

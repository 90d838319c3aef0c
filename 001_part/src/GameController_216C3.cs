/*
 * Runs a trash-sorting minigame in which touches, tweens and timed invokes hand control from one
 * step to the next. HitObject sorts each touched object by name. A box, can or glass sets
 * gripNumber and starts a callback chain: PickUpTrash, GripDoraAnimation, MoveCenter and
 * DragStandBy, which turns on dragging. While dragging, DistanceListener opens or closes bins. On
 * release, SuccessOrFail either sends the item back or counts it and runs ItemAnimation,
 * PushObject, ReSetHitObject, ReSetPosition and ResumeDora. Separately, RandomCreatePrefabs keeps
 * spawning items by rescheduling itself with Invoke.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameController_216C3 : MonoBehaviour
{
    public Touch_Controller touchController;
    public WaitingMessage waitingMessageObject;
    public Movement_216C3 movementManager;
    public GameObject doraWarp;
    public GameObject doraCore;
    /// <summary>
    /// Spawn pool used by RandomCreatePrefabs; entries at index 3 and above also get a looping
    /// swing tween when spawned.
    /// </summary>
    public GameObject[] myPrefabs;
    public Camera uiCamera;

    /// <summary>
    /// StartRandomCreatePrefabs adds 1 to the maximum, so with 3 and 5 each spawn waits between 3
    /// and 6 seconds.
    /// </summary>
    public float minCreateTime = 3f;
    public float maxCreateTime = 5f;

    public GameObject pauseDora;
    public GameObject resumeDora;
    public GameObject aniDora_grip;

    /// <summary>
    /// Indexed by gripNumber (0 can, 1 box, 2 glass); its names are compared with the bin found
    /// near the dragged item.
    /// </summary>
    public GameObject[] recycleBin;
    public GameObject[] recycleBinPosition;
    /// <summary>
    /// Index 0 is the can bin, 1 the box bin and 2 the glass bin, matching gripNumber.
    /// </summary>
    public GameObject[] recycleOpenAnimation;
    public GameObject[] recycleCloseAnimation;
    public Transform zoominPosition;
    public GameObject[] itemSoundEffect;
    public Transform[] recyclePosition;
    /// <summary>
    /// Set to 0 for a can, 1 for a box and 2 for glass by HitObject; RecycleCloseAnimation resets
    /// it to -1.
    /// </summary>
    public int gripNumber;
    public GameObject[] goodDialog;
    public GameObject completeDialog;
    public GameObject recycleOpenSound;
    public GameObject questionDialog;
    public GameObject failSound;
    public GameObject soundTouch;
    public GameObject soundWater;
    public GameObject soundRubbish;
    public GameObject soundRubbishFail;
    /// <summary>
    /// Cleared by ActionObject on release, while oldHitObject stays set through the animation chain
    /// until ReSetHitObject.
    /// </summary>
    private GameObject hitObject;
    private GameObject oldHitObject;

    /// <summary>
    /// Holds the root of each spawned prefab so ClearClone can destroy them all.
    /// </summary>
    private UnityScript.Lang.Array instantiatePrefabsCollection = new UnityScript.Lang.Array();
    /// <summary>
    /// Where doraCore stood before moving to the trash; ReSetPosition moves it back here.
    /// </summary>
    private Vector3 memoryPosition;
    /// <summary>
    /// Rises only on a correct drop; ReSetHitObject ends the game once it reaches
    /// _TOTALCOMPLETECOUNT.
    /// </summary>
    private int completeCount;

    public int _TOTALCOMPLETECOUNT = 10;
    /// <summary>
    /// True from DragStandBy until ReSetHitObject; while set, HitObject ignores touches and
    /// DragObject tracks bins.
    /// </summary>
    private bool dragListener;
    private GameObject nowNearestRecycleBin;
    /// <summary>
    /// While true, touching a creature still zooms the camera but does not call its TouchAction;
    /// only ResumeDora and SetFalseDisableGimmick clear it.
    /// </summary>
    private bool disableGimmick = true;

    // Use this for initialization
    public virtual void Start()
    {
        SetDisableGimmick(true);
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Handles a touch by the touched object's name. A name that matches no case still falls
    /// through to the drag reset at the end.
    /// </summary>
    public virtual void HitObject(Transform t)
    {
        // A touch during a drag is ignored, so a second item cannot replace the one being sorted.
        if (!dragListener)
        {
            waitingMessageObject.WaitingRestart();
            string itemName = t.transform.gameObject.name.ToString();
            switch (itemName)
            {
                // The three trash cases differ only in gripNumber. Each one stops the tweens on
                // the item's parent, records Dora's position and disables gimmicks. It then starts
                // the pick-up chain.
                case "box":
                    soundTouch.SetActive(true);
                    hitObject = t.transform.gameObject;
                    oldHitObject = t.transform.gameObject;

                    iTween.Stop(hitObject.transform.parent.gameObject);
                    pauseDora.SetActive(true);
                    memoryPosition = doraCore.transform.position;
                    gripNumber = 1;

                    SetDisableGimmick(true);

                    PickUpTrash();
                    hitObject.SendMessage("DisableBubble");
                    touchController.Disable_Touch();
                    break;
                case "can":
                    soundTouch.SetActive(true);
                    hitObject = t.transform.gameObject;
                    oldHitObject = t.transform.gameObject;

                    iTween.Stop(hitObject.transform.parent.gameObject);
                    pauseDora.SetActive(true);
                    memoryPosition = doraCore.transform.position;
                    gripNumber = 0;

                    SetDisableGimmick(true);

                    PickUpTrash();
                    hitObject.SendMessage("DisableBubble");
                    touchController.Disable_Touch();
                    break;
                case "glass":
                    soundTouch.SetActive(true);
                    hitObject = t.transform.gameObject;
                    oldHitObject = t.transform.gameObject;

                    iTween.Stop(hitObject.transform.parent.gameObject);
                    pauseDora.SetActive(true);
                    memoryPosition = doraCore.transform.position;
                    gripNumber = 2;

                    SetDisableGimmick(true);

                    PickUpTrash();
                    hitObject.SendMessage("DisableBubble");
                    touchController.Disable_Touch();
                    break;
                case "starfish":
                case "saeweed":
                case "npc_lobster":
                    // These creatures are zoomed in on only when they lie ahead of doraWarp in the
                    // current heading: greater x when facing right, smaller x when facing left.
                    switch (movementManager.GetDirection())
                    {
                        case "right":
                            if (t.transform.position.x > doraWarp.transform.position.x)
                            {
                                movementManager.ZoomInCamera(t.transform.gameObject);

                                if (!GetDisableGimmick())
                                {
                                    SetDisableGimmick(true);
                                    t.transform.gameObject.GetComponent<ItemObject_216C3>().TouchAction();
                                }
                            }
                            break;
                        case "left":
                            if (t.transform.position.x < doraWarp.transform.position.x)
                            {
                                movementManager.ZoomInCamera(t.transform.gameObject);

                                if (!GetDisableGimmick())
                                {
                                    SetDisableGimmick(true);
                                    t.transform.gameObject.GetComponent<ItemObject_216C3>().TouchAction();
                                }
                            }
                            break;
                    }
                    touchController.Disable_Touch();
                    break;
                // These creatures zoom with ZoomInCamera2 whatever side of Dora they are on.
                case "npc_fugu":
                case "npc_jellyfish":
                case "npc_seahorse":
                    movementManager.ZoomInCamera2(t.transform.gameObject);

                    if (!GetDisableGimmick())
                    {
                        SetDisableGimmick(true);
                        t.transform.gameObject.GetComponent<ItemObject_216C3>().TouchAction();
                    }

                    touchController.Disable_Touch();

                    break;
            }

            // Runs for every touch that gets past the drag check, whether or not the name matched
            // a case.
            touchController.DisableDrag();
            touchController.Set_HitObject(null);
        }
    }

    public virtual void NULLHitObject()
    {
    }

    public virtual void DragObject(Transform t)
    {
        // Bin tracking only happens after DragStandBy has set dragListener.
        if (dragListener) DistanceListener(t);
    }

    public virtual void ActionObject(Transform t)
    {
        // hitObject is cleared here, so later resets only act on oldHitObject.
        hitObject = null;

        SuccessOrFail();
    }

    /// <summary>
    /// Checks every bin position on each drag step. A bin within 0.65 units gets its open animation
    /// and every other bin gets its close animation. nowNearestRecycleBin is reset first, so it
    /// ends as the last in-range bin in array order, or null if none is in range.
    /// </summary>
    public virtual void DistanceListener(Transform t)
    {
        bool comparison = true;
        var targetObject = new Vector3();
        nowNearestRecycleBin = null;

        string objName;

        foreach (var getPos in recycleBinPosition)
        {
            targetObject = getPos.transform.position;

            if (Distance(t.position, targetObject, 0.65f) == comparison)
            {
                nowNearestRecycleBin = getPos.gameObject;
                objName = getPos.name;

                switch (objName)
                {
                    case "216_recycle_bin_can":
                        Debug.Log("216_recycle_bin_can : Open");
                        recycleOpenAnimation[0].SetActive(true);

                        break;
                    case "216_recycle_bin_box":
                        Debug.Log("216_recycle_bin_box : Open");
                        recycleOpenAnimation[1].SetActive(true);
                        break;
                    case "216_recycle_bin_glass":
                        Debug.Log("216_recycle_bin_glass : Open");
                        recycleOpenAnimation[2].SetActive(true);
                        break;
                }
            }
            else
            {
                objName = getPos.name;

                switch (objName)
                {
                    case "216_recycle_bin_can":
                        Debug.Log("216_recycle_bin_can : Close");
                        recycleCloseAnimation[0].SetActive(true);
                        break;
                    case "216_recycle_bin_box":
                        Debug.Log("216_recycle_bin_box : Close");
                        recycleCloseAnimation[1].SetActive(true);
                        break;
                    case "216_recycle_bin_glass":
                        Debug.Log("216_recycle_bin_glass : Close");
                        recycleCloseAnimation[2].SetActive(true);
                        break;
                }
            }
        }
    }

    public virtual bool Distance(Vector3 target1, Vector3 target2, float dis)
    {
        var distance = Vector3.Distance(target1, target2);
        // Returns true when the distance is at most dis, so with dis 0.65 a gap of exactly 0.65
        // counts as near and 0.66 does not.
        return !(dis < distance);
    }

    /// <summary>
    /// Judges a drop by name: the nearby bin from recycleBinPosition must have the same name as
    /// recycleBin[gripNumber]. Dropping away from every bin leaves nowNearestRecycleBin null and
    /// counts as a fail.
    /// </summary>
    public virtual void SuccessOrFail()
    {
        if (nowNearestRecycleBin != null && nowNearestRecycleBin.name == recycleBin[gripNumber].name)
        {
            completeCount++;

            // Random.Range with ints excludes the upper bound, so any goodDialog entry can be
            // picked.
            goodDialog[UnityEngine.Random.Range(0, goodDialog.Length)].SetActive(true);
            StartCoroutine(ItemAnimation());
        }
        else
        {
            // On a miss the item is sent back and all three bins are closed. dragListener stays
            // true, so the player can drag the item again.
            soundRubbishFail.SetActive(true);
            oldHitObject.gameObject.SendMessage("GotoCenterPosition");

            recycleBin[gripNumber].SendMessage("PlayActionGimmick");

            recycleCloseAnimation[0].SetActive(true);
            recycleCloseAnimation[1].SetActive(true);
            recycleCloseAnimation[2].SetActive(true);
        }
    }

    public virtual void RandomCreatePrefabs()
    {
        // Spawns one random prefab at the lead runner's position unless that x lies between 23.5
        // and 31 inclusive. It always reschedules itself at the end, so spawning continues until
        // StopRandomCreatePrefabs cancels it.
        var leadingRunners = movementManager.GetLeadingRunnersPosition();

        GameObject objPrefabs = null;
        GameObject objTemp = null;

        GameObject temp = null;

        int i = default(int);

        if (leadingRunners.x < 23.5f || leadingRunners.x > 31)
        {
            // The height is randomized and the spawn point is pushed 0.55 further along z.
            leadingRunners.y = UnityEngine.Random.Range(2.2f, 1.55f);
            leadingRunners.z += 0.55f;

            switch (movementManager.GetDirection())
            {
                case "right":
                    i = UnityEngine.Random.Range(0, myPrefabs.Length);

                    objPrefabs = myPrefabs[i];

                    // The prefab is created at the origin and then its first child is placed at
                    // the spawn point, so the child, not the root, sits by the runner.
                    objTemp = Instantiate(objPrefabs, new Vector3(0, 0, 0), objPrefabs.gameObject.transform.rotation);
                    temp = objTemp.transform.GetChild(0).gameObject;
                    temp.transform.position = leadingRunners;

                    instantiatePrefabsCollection.Push(objTemp);
                    break;
                case "left":
                    i = UnityEngine.Random.Range(0, myPrefabs.Length);

                    objPrefabs = myPrefabs[i];

                    objTemp = Instantiate(objPrefabs, new Vector3(0, 0, 0), objPrefabs.gameObject.transform.rotation);
                    temp = objTemp.transform.GetChild(0).gameObject;
                    temp.transform.position = leadingRunners;

                    instantiatePrefabsCollection.Push(objTemp);
                    break;
            }

            // iTween's RotateBy amounts are fractions of a full turn, so 0.001 gives a tiny
            // ping-pong swing.
            if (i > 2) iTween.RotateBy(objTemp.gameObject, iTween.Hash("name", "swing_216C3", "x", 0.001f, "speed", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

            if (temp.name == "npc_fugu")
            {
                // The fugu drifts toward doraCore's position at spawn time over 20 seconds. When
                // facing left it is also turned half a turn about y.
                iTween.MoveTo(temp.gameObject, iTween.Hash("position", doraCore.transform.position, "time", 20.0f, "delay", 0.0f, "islocal", false, "easeType", iTween.EaseType.linear));
                if (movementManager.GetDirection() == "left") iTween.RotateBy(temp.gameObject, iTween.Hash("y", 0.5f, "time", 0.1f, "delay", 0.0f, "islocal", true));
            }
        }

        StartRandomCreatePrefabs();
    }

    /// <summary>
    /// Destroys every tracked spawn, empties the list and restarts spawning after 1 second.
    /// </summary>
    public virtual void ClearClone()
    {
        foreach (GameObject goTemp in instantiatePrefabsCollection)
        {
            Destroy(goTemp);
        }

        instantiatePrefabsCollection.Clear();

        Invoke("RandomCreatePrefabs", 1.0f);
    }

    public virtual void StopRandomCreatePrefabs()
    {
        if (IsInvoking("RandomCreatePrefabs"))
            CancelInvoke("RandomCreatePrefabs");
    }

    /// <summary>
    /// Schedules the next spawn; RandomCreatePrefabs calls this itself after each run.
    /// </summary>
    public virtual void StartRandomCreatePrefabs()
    {
        Invoke("RandomCreatePrefabs", UnityEngine.Random.Range(minCreateTime, maxCreateTime + 1));
    }

    public virtual void PickUpTrash()
    {
        // The target stops 0.9 units short of the item on the side Dora approaches from. For
        // example, an item at x 5 facing right gives a target of x 4.1.
        Vector3 tmpGetComponentPosition = oldHitObject.transform.position;

        switch (movementManager.GetDirection())
        {
            case "right":
                tmpGetComponentPosition.x -= 0.9f;
                break;
            case "left":
                tmpGetComponentPosition.x += 0.9f;
                break;
        }

        // After a 1-second delay, Dora moves at speed 2. The water sound plays at the start and
        // GripDoraAnimation runs on arrival.
        iTween.MoveTo(doraCore.gameObject, iTween.Hash("position", tmpGetComponentPosition, "speed", 2.0f, "delay", 1.0f, "islocal", false, "easeType", iTween.EaseType.linear,
            "onstart", "PlaySoundWater", "onstarttarget", gameObject,
            "oncomplete", "GripDoraAnimation", "oncompletetarget", gameObject));
    }

    public virtual void PlaySoundWater()
    {
        Debug.Log("PlaySoundWater()");
        soundWater.SetActive(true);
    }

    public virtual void PlaySoundRubbish()
    {
        Debug.Log("PlaySoundRubbish()");
        soundRubbish.SetActive(true);
    }

    /// <summary>
    /// Plays the grip animation and gives it 2 seconds before the item is carried to the zoom
    /// point.
    /// </summary>
    public virtual void GripDoraAnimation()
    {
        aniDora_grip.SetActive(true);
        Invoke("MoveCenter", 2f);
    }

    public virtual void MoveCenter()
    {
        // Moves the item to zoominPosition in 1 second with the rubbish sound, then opens dragging
        // through DragStandBy.
        iTween.MoveTo(oldHitObject.gameObject, iTween.Hash("position", zoominPosition, "time", 1.0f, "delay", 0.0f, "islocal", false, "easeType", iTween.EaseType.linear,
            "onstart", "PlaySoundRubbish", "onstarttarget", gameObject,
            "oncomplete", "DragStandBy", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Limits the touch controller to dragging only the held item. It re-enables that item's
    /// collider and shows the question dialog. dragListener then lets DragObject track bins.
    /// </summary>
    public virtual void DragStandBy()
    {
        touchController.gameObject.SetActive(true);
        touchController.Set_OnlyTouchDragObject(oldHitObject);

        oldHitObject.gameObject.GetComponent<BoxCollider>().enabled = true;

        questionDialog.SetActive(true);

        dragListener = true;
    }

    /// <summary>
    /// Ends a successful sort: touch is stopped, the held item is hidden and dragging ends. The
    /// game either finishes, or Dora heads back after 1 second.
    /// </summary>
    public virtual void ReSetHitObject()
    {
        touchController.Disable_Touch();
        touchController.Null_OnlyTouchDragObject();

        if (oldHitObject != null)
        {
            oldHitObject.SetActive(false);
            oldHitObject = null;
        }

        if (hitObject != null)
        {
            hitObject.SetActive(false);
            hitObject = null;
        }

        dragListener = false;

        if (completeCount >= _TOTALCOMPLETECOUNT)
        {
            End();
        }
        else
        {
            Invoke("ReSetPosition", 1);
        }
    }

    public virtual void ReSetPosition()
    {
        // Returns Dora at speed 2 to the spot saved before the pick-up; ResumeDora then re-enables
        // gimmicks.
        iTween.MoveTo(doraCore.gameObject, iTween.Hash("position", memoryPosition, "speed", 2.0f, "delay", 0.0f, "islocal", false, "easeType", iTween.EaseType.linear,
            "oncomplete", "ResumeDora", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Waits 0.5 seconds, plays the sound for the sorted type and starts the item's animation. The
    /// screen point from the main camera is reused as the UI camera's screen point, so the item
    /// stays where it appears on screen.
    /// </summary>
    public virtual IEnumerator ItemAnimation()
    {
        yield return new WaitForSeconds(0.5f);


        itemSoundEffect[gripNumber].SetActive(true);

        oldHitObject.gameObject.SendMessage("PlayAnimation");

        Vector3 screenPos = Camera.main.WorldToScreenPoint(oldHitObject.gameObject.transform.position);

        oldHitObject.gameObject.transform.position = uiCamera.ScreenToWorldPoint(screenPos);

        // The push target is 0.3 units above the matching bin.
        moveTmpPos = recycleBin[gripNumber].transform.position;
        moveTmpPos.y += 0.3f;

        // PushObject's 0.5-second tween calls ReSetHitObject at about 1.5 seconds. That is before
        // the close at 1.6 seconds sets gripNumber to -1.
        Invoke("PushObject", 1);
        Invoke("RecycleCloseAnimation", 1.6f);
    }

    public virtual void ResumeDora()
    {
        // This is the only point in the sorting cycle where gimmicks are enabled again.
        SetDisableGimmick(false);
        resumeDora.SetActive(true);
    }

    public virtual void PushObject()
    {
        // The item shrinks to 0.3 scale while it moves into the bin over 0.5 seconds;
        // ReSetHitObject runs when the move completes.
        iTween.ScaleTo(oldHitObject.gameObject, iTween.Hash("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", 0.5f, "delay", 0.0f, "islocal", false, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(oldHitObject.gameObject, iTween.Hash("position", moveTmpPos, "time", 0.5f, "delay", 0.0f, "islocal", false, "easeType", iTween.EaseType.linear,
            "oncomplete", "ReSetHitObject", "oncompletetarget", gameObject));
    }

    public virtual void RecycleOpenAnimation()
    {
        recycleOpenSound.SetActive(true);
        // Opens the bin for the item currently held, chosen by gripNumber.
        recycleOpenAnimation[gripNumber].SetActive(true);
    }

    public virtual void RecycleCloseAnimation()
    {
        recycleOpenSound.SetActive(true);
        recycleCloseAnimation[gripNumber].SetActive(true);
        // After this, gripNumber reads as no item held.
        gripNumber = -1;
    }

    public virtual void SetDisableGimmick(bool b)
    {
        disableGimmick = b;
    }

    /// <summary>
    /// Returns the same flag as GetDisableGimmick.
    /// </summary>
    public virtual bool GetGimmickState()
    {
        return disableGimmick;
    }

    public virtual void SetFalseDisableGimmick()
    {
        disableGimmick = false;
    }

    public virtual bool GetDisableGimmick()
    {
        return disableGimmick;
    }

    public virtual void EnableTouch()
    {
        touchController.gameObject.SetActive(true);
        touchController.Enable_Touch();
    }

    public virtual void End()
    {
        // Turns Dora toward the main camera and shows the completion dialog.
        doraCore.transform.LookAt(Camera.main.gameObject.transform);
        completeDialog.SetActive(true);
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Written by ItemAnimation and read by PushObject as the drop target.
    /// </summary>
    public Vector3 moveTmpPos;
}

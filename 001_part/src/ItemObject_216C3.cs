/*
 * Drives one touchable scene object. Each frame it can turn itself or its bubble toward the main
 * camera. On a touch, or on calls from other scripts, it plays Animator states, iTween motions and
 * effect objects chosen by the gimmick value. TouchAction blocks further touches through hasTouch
 * and schedules its own unlock and animation stops with Invoke calls by method name, so those
 * strings must match the method names below. The recycle-bin cap state is kept in capOpened, so
 * opening and closing only drive the Animator on a real change.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ItemObject_216C3 : MonoBehaviour
{
    /// <summary>
    /// Chooses which branch TouchAction, PlayAnimation, StopAnimation and OnTriggerEnter take; none
    /// matches no case, so a touch then only activates actionGimmick.
    /// </summary>
    public ItemObject_216C3_Java gimmick = ItemObject_216C3_Java.none;

    public Touch_Controller touchController;

    public GameController_216C3 gameController;

    public bool billboard;

    public GameObject effect;

    public GameObject actionGimmick;

    public GameObject actionObject;

    public Transform backPosition;

    public GameObject bubble;

    /// <summary>
    /// Set when a touch is accepted and cleared by SetEnableTouchGimmic three seconds later; while
    /// it is set, touches are ignored.
    /// </summary>
    private bool hasTouch;

    private bool capOpened;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The whole object is turned toward the camera only when billboard is set, but the bubble
        // is turned on its own so it faces the camera either way.
        if (billboard)
            gameObject.transform.LookAt(Camera.main.gameObject.transform);
        if (bubble)
            bubble.gameObject.transform.LookAt(Camera.main.gameObject.transform);
    }

    public virtual void TouchAction()
    {
        // A touch is accepted only when no earlier touch is still locked and actionGimmick exists
        // and is not already active; activating it below makes the last check reject repeats as
        // well.
        if (!hasTouch && !(actionGimmick == null) && !actionGimmick.activeSelf)
        {
            hasTouch = true;
            Invoke("SetEnableTouchGimmic", 3f);
            actionGimmick.SetActive(true);
            // Dragging is stopped and the controller's hit object is cleared, so the touch ends
            // here instead of moving the object.
            touchController.DisableDrag();
            touchController.Set_HitObject(null);
            
            switch (gimmick)
            {
                case ItemObject_216C3_Java.lobster:
                case ItemObject_216C3_Java.fugu:
                case ItemObject_216C3_Java.seaweed:
                    gameObject.GetComponent<Animator>().SetFloat("ActionType", 1f);
                    gameObject.GetComponent<Animator>().SetBool("Action", true);
                    gameObject.GetComponent<Animator>().SetBool("LoopAction", false);
                    Invoke("StopAnimation", 2f);
                    break;

                case ItemObject_216C3_Java.jellyfish:
                    gameObject.GetComponent<Animator>().SetFloat("LoopActionType", 1f);
                    gameObject.GetComponent<Animator>().SetBool("LoopAction", true);
                    // Moves in local space: the jellyfish rises 4 units over 4 seconds after a 0.2
                    // second delay, and nothing here turns its loop animation off.
                    iTween.MoveBy(gameObject, iTween.Hash("y", 4.0f, "time", 4.0f, "delay", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeInOutSine));
                    break;

                case ItemObject_216C3_Java.starfish:
                    gameObject.GetComponent<Animator>().SetFloat("ActionType", 0f);
                    gameObject.GetComponent<Animator>().SetBool("Action", true);
                    gameObject.GetComponent<Animator>().SetBool("LoopAction", false);
                    // The effect is shown for the same 2 seconds as the action animation, and both
                    // are ended by the delayed calls below.
                    StartEffect();
                    Invoke("StopAnimation", 2f);
                    Invoke("EndEffect", 2f);
                    break;

                case ItemObject_216C3_Java.seahorse:
                    // iTween RotateBy counts in full turns, so 2.0 spins the seahorse 720 degrees
                    // about y over 2 seconds.
                    iTween.RotateBy(gameObject, iTween.Hash("y", 2.0f, "time", 2, "easeType", iTween.EaseType.easeInOutSine));
                    break;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Only an object named doraCore counts, and only while the controller reports the gimmick
        // state as false; box, can and glass then have their box collider disabled.
        if (!gameController.GetGimmickState() && other.gameObject.name == "doraCore")
            if (gimmick == ItemObject_216C3_Java.box || gimmick == ItemObject_216C3_Java.can || gimmick == ItemObject_216C3_Java.glass)
                gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    public virtual void SetEnableTouchGimmic()
    {
        hasTouch = false;
    }

    public virtual void SetDirection()
    {
        Quaternion rotation = Quaternion.identity;
        rotation.eulerAngles = new Vector3(gameObject.transform.rotation.x, 90, gameObject.transform.rotation.z);
        gameObject.transform.rotation = rotation;
    }

    public virtual void PlayAnimation()
    {
        switch (gimmick)
        {
            case ItemObject_216C3_Java.box:
            case ItemObject_216C3_Java.can:
                gameObject.GetComponent<Animator>().SetFloat("LoopActionType", 1f);
                gameObject.GetComponent<Animator>().SetBool("LoopAction", true);
                break;

            case ItemObject_216C3_Java.glass:
                GetComponent<Animator>().SetBool("playShake", true);
                break;
        }
    }

    public virtual void StopAnimation()
    {
        // The recycle bin keeps its Action flag; its cap is driven through openCap instead.
        if (gimmick == ItemObject_216C3_Java.recycle)
            return;
        gameObject.GetComponent<Animator>().SetBool("Action", false);
    }

    public virtual void GotoCenterPosition()
    {
        // Returns in 0.2 seconds with no delay to backPosition's world position.
        iTween.MoveTo(gameObject, iTween.Hash("position", backPosition.position, "time", 0.2f, "delay", 0, "easeType", iTween.EaseType.easeInCubic));
    }

    public virtual void OpenRecycleBin()
    {
        if (!capOpened)
        {
            GetComponent<Animator>().SetBool("openCap", true);
            capOpened = true;
        }
    }

    public virtual void CloseRecycleBin()
    {
        bool opened = true;

        if (capOpened == opened)
        {
            GetComponent<Animator>().SetBool("openCap", false);
            capOpened = false;
        }
    }

    public virtual void PlayActionGimmick()
    {
        actionGimmick.SetActive(true);
    }

    public virtual void StartEffect()
    {
        // The effect is optional; when it is missing the call does nothing, so StartEffect and
        // EndEffect can run for any gimmick.
        if (!(null == effect))
            effect.SetActive(true);
    }

    public virtual void EndEffect()
    {
        if (!(null == effect))
            effect.SetActive(false);
    }

    public virtual void DisableBubble()
    {
        if (bubble)
            bubble.SetActive(false);
    }

    public virtual void Main()
    {
    }
}

/*
 * Moves the scene along by playing a looping dora_loop clip on two objects, and pauses or resumes
 * it by setting the clip speed to zero or _SPEED. Pausing stops prefab spawning through the game
 * controller and cancels the touch-enable loop, and resuming restarts both. TurnObject switches
 * the stored direction between right and left, half-turns doraCore and shifts the camera to the
 * matching side. The zoom methods remember the camera's local position so that
 * ReturnCameraPosition can move it back.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Movement_216C3 : MonoBehaviour
{
    public GameController_216C3 gameController;

    public GameObject leadingRunners;

    public GameObject doraWarp;

    public GameObject doraCore;

    public BoxCollider doraCollider;

    public GameObject actionRotate180;

    public GameObject actionRotate0;

    public GameObject animationSwimming;

    public float moveTime;

    public GameObject soundWater;

    public float _SPEED;

    /// <summary>
    /// Holds "right" or "left"; with any other value TurnObject rotates nothing but still plays the
    /// sound and clears clones.
    /// </summary>
    private string direction;

    private Vector3 memoryCameraPosition;

    public Movement_216C3()
    {
        // These are defaults that the inspector can override; the run starts facing right.
        moveTime = 30;
        direction = "right";
    }

    public virtual void Start()
    {
        leadingRunners.animation["dora_loop"].speed = _SPEED;
        doraWarp.animation["dora_loop"].speed = _SPEED;
        // Replaces whatever collider the inspector assigned with the one on doraCore, so
        // EnableDoraCollider acts on doraCore.
        doraCollider = ((BoxCollider)(doraCore.GetComponent(typeof(BoxCollider))));
    }

    public virtual void Update()
    {
    }

    public virtual void ReSetDoraRotation()
    {
        Vector3 rotation = doraCore.transform.localEulerAngles;
        rotation.y = 0;
        doraCore.transform.localEulerAngles = rotation;
    }

    public virtual void EnableDoraCollider()
    {
        doraCollider.enabled = true;
    }

    public virtual void StartLeadingRunners()
    {
        leadingRunners.animation.Play("dora_loop");
    }

    public virtual void StartMove()
    {
        doraWarp.animation.Play("dora_loop");
        animationSwimming.SetActive(true);
        gameController.SetDisableGimmick(false);
        // The collider is turned on 2 seconds after movement starts, so trigger checks against
        // doraCore do not fire at once.
        Invoke("EnableDoraCollider", 2f);
    }

    public virtual void PauseMove()
    {
        print("============== ResumeMove() ==================");
        // Zero speed freezes both clips where they are; ResumeMove restores _SPEED, so playback
        // continues from the same point.
        leadingRunners.animation["dora_loop"].speed = 0;
        doraWarp.animation["dora_loop"].speed = 0;
        DisableRandomCreatePrefabs();
        // Stops the repeating touch-enable loop started by ResumeMove; without this it would keep
        // turning touch back on while paused.
        if (IsInvoking("GetTouchEnableLinstner"))
            CancelInvoke("GetTouchEnableLinstner");
    }

    public virtual void ResumeMove()
    {
        print("============== ResumeMove() ==================");
        leadingRunners.animation["dora_loop"].speed = _SPEED;
        doraWarp.animation["dora_loop"].speed = _SPEED;
        gameController.StartRandomCreatePrefabs();
        Invoke("GetTouchEnableLinstner", 2f);
    }

    public virtual void GetTouchEnableLinstner()
    {
        gameController.EnableTouch();
        // Reschedules itself, so once started it turns touch on every 2 seconds until PauseMove
        // cancels it.
        Invoke("GetTouchEnableLinstner", 2f);
    }

    public virtual void TurnObject()
    {
        string current = direction.ToString();

        if (("right" == current))
        {
            direction = "left";
            // RotateBy counts in full turns, so 0.5 turns doraCore 180 degrees; both directions
            // use the same half turn, while the camera moves to local z -1.8 or 1.8 to match the
            // side.
            iTween.RotateBy(doraCore.gameObject, iTween.Hash("y", 0.5f, "time", 1f, "delay", 0f, "islocal", true));
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("z", -1.8f, "time", 1f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.easeInOutSine));
        }
        else if (("left" == current))
        {
            direction = "right";
            iTween.RotateBy(doraCore.gameObject, iTween.Hash("y", 0.5f, "time", 1f, "delay", 0f, "islocal", true));
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("z", 1.8f, "time", 1f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.easeInOutSine));
        }
        soundWater.SetActive(true);
        gameController.ClearClone();
    }

    public virtual void DisableRandomCreatePrefabs()
    {
        gameController.StopRandomCreatePrefabs();
    }

    public virtual string GetDirection()
    {
        return direction.ToString();
    }

    public virtual Vector3 GetLeadingRunnersPosition()
    {
        return leadingRunners.transform.position;
    }

    public virtual void ZoomInCamera(GameObject targetObject)
    {
        // Saved before the tween so ReturnCameraPosition can restore it; a second zoom before
        // returning overwrites it with the zoomed position.
        memoryCameraPosition = Camera.main.gameObject.transform.localPosition;
        // targetObject must have a child named ZoomPoint; the camera takes that child's local x
        // angle and its world position.
        Transform target = targetObject.gameObject.transform.Find("ZoomPoint");
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", target.transform.localEulerAngles.x, "time", 0.5f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", target.position, "time", 0.5f, "delay", 0f, "islocal", false, "easeType", iTween.EaseType.easeInOutSine));
    }

    public virtual void ZoomInCamera2(GameObject targetObject)
    {
        memoryCameraPosition = Camera.main.gameObject.transform.localPosition;
        Vector3 target = targetObject.transform.position;
        // Example: a target at world (2, 0, 10) puts the camera at (2, 1.5, 3), 7 units back on z
        // and 1.5 up, with its rotation unchanged.
        target.z = target.z - 7;
        target.y = target.y + 1.5f;
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", target, "time", 0.5f, "delay", 0f, "islocal", false, "easeType", iTween.EaseType.easeInOutSine));
    }

    public virtual void ReturnCameraPosition()
    {
        // Rotation goes back to the fixed local angles (12, 270, 0), not to a stored value, while
        // position uses the saved local position.
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", 12, "y", 270, "z", 0, "time", 0.5f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", memoryCameraPosition, "time", 0.5f, "delay", 0f, "islocal", true, "easeType", iTween.EaseType.easeInOutSine));
    }

    public virtual void Main()
    {
    }
}

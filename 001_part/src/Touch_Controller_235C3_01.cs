/*
 * Lets the player press on scene objects with the mouse and drag them across the ground. On press
 * it raycasts from the camera and reports each result to game_Controller by SendMessage:
 * "HitObject", "NULLHitObject", then "DragObject" while dragging and "ActionObject" on release.
 * The object it moves is the parent of the hit collider. Moving the mouse up or down the screen is
 * mapped between the screen heights of minZaxis and maxZaxis, and this moves the object in depth
 * and sideways along the line between those anchors. Start must run first, because it caches the
 * anchors' screen positions.
 */
using UnityEngine;
using System;

[Serializable]
public class Touch_Controller_235C3_01 : MonoBehaviour
{
    private RaycastHit hit;
    private GameObject hitGameObject;
    private Ray ray;
    private Transform target = null;
    /// <summary>
    /// Screen-space position of the target at grab time; its z is the camera depth that every
    /// ScreenToWorldPoint call below reuses, so dragging stays at that distance.
    /// </summary>
    private Vector3 targetScreenPos;
    /// <summary>
    /// Gap between the target and the world point under the cursor at grab time, so the object
    /// keeps its grip point instead of snapping its origin to the cursor.
    /// </summary>
    private Vector3 targetOffset;
    private bool onMouseDrag = false;
    /// <summary>
    /// Last screen position used by the slow-drag path; it is set on press and updated after each
    /// drag frame.
    /// </summary>
    private Vector3 oldMousePos = Vector3.zero;

    public GameObject game_Controller;
    public bool isTouchEnable = true;
    public bool dragMode = true;
    public bool dragFeedback = false;
    public Camera targetCamera;
    public float raycastDistance = 50.0f;
    public float dragSlowSpeed = 1.0f;
    public AudioClip downSound, upSound;
    public GameObject dragSound;
    public float coolTime = 0.0f;
    public GameObject[] ignoreTouchObject;
    public GameObject[] ignoreDragObject;
    public bool freezeDragXaxis = false;
    public bool freezeDragYaxis = false;
    public bool freezeDragZaxis = false;

    public GameObject onlyTouchDragObject;
    public bool onlyTouchDrag = false;

    /// <summary>
    /// A bound is applied only while it is greater than zero, so zero or a negative value turns
    /// that side off.
    /// </summary>
    public float scopeMaxX = 0.0f;
    public float scopeMinX = 0.0f;
    public float scopeMaxY = 0.0f;
    public float scopeMinY = 0.0f;
    public float scopeMaxZ = 0.0f;
    public float scopeMinZ = 0.0f;

    public bool isSetScopeMinX = false;
    /// <summary>
    /// Two anchors whose screen heights set the vertical mouse range, and whose world X and Z set
    /// the range the object moves through.
    /// </summary>
    public Transform minZaxis;
    public Transform maxZaxis;
    /// <summary>
    /// Filled once in Start, so these keep the camera and anchor placement from that moment.
    /// </summary>
    Vector3 screenMinZ;
    Vector3 screenMaxZ;
    float zPosition;
    /// <summary>
    /// zPosition holds the mapped depth for this frame and oldzPosition holds last frame's, so
    /// their difference is a per-frame step; xPosition and oldxPosition work the same way for X.
    /// </summary>
    float oldzPosition;
    bool isSetOldzPosition = false;
    float xPosition;
    float oldxPosition;
    bool isSetOldxPosition=false;


	public void Start () {
		target = null;
        // Fails if targetCamera, minZaxis or maxZaxis is not assigned in the Inspector.
        screenMinZ = targetCamera.WorldToScreenPoint(minZaxis.position);
        screenMaxZ = targetCamera.WorldToScreenPoint(maxZaxis.position);
	}
	
	
	public void Update () {
        bool isTrue = true;
        if ( Get_TouchEnable() ) TouchListener(); // touch-func.
        // Runs even while touch is disabled, so the drag sound object follows onMouseDrag every
        // frame: it is switched on while dragging and off otherwise.
        if (dragSound != null && dragSound.activeSelf == false && onMouseDrag == isTrue)
            dragSound.SetActive(true); // Sound-func. 
        if (dragSound != null && onMouseDrag == false)
            dragSound.SetActive(false);
	}

    public void TouchListener() {
        bool isTrue = true;
            // A press only starts when nothing is held, so the same target stays held until the
            // button is released.
            if ( null == Get_HitObject() && Input.GetMouseButtonDown(0) ) {
                ray = targetCamera.ScreenPointToRay(Input.mousePosition);

                // Raycast checking Start.
                if (Physics.Raycast( ray, out hit, raycastDistance ) ) {
                    // A press on this collider is dropped with no message and no state change.
                    if (hit.transform.gameObject.name == "southpole_collider") return;
                    // When onlyTouchDrag is set, a hit on any other object than
                    // onlyTouchDragObject is dropped; the collider's own GameObject is compared,
                    // not its parent.
                    if (onlyTouchDrag == isTrue)
                        if ( onlyTouchDragObject.gameObject != hit.transform.gameObject ) return;
                    // Stores the hit's parent. A root-level collider has no parent, so target
                    // becomes null, and "HitObject" is then sent with null.
                    if ( hit.transform ) Set_HitObject(hit.transform);
                    game_Controller.SendMessage("HitObject", Get_HitObject());
                    
                    // An ignored object stays held with no drag, so it still receives
                    // "ActionObject" when the button is released.
                    if ( null != Get_HitObject() && !isIgnoreObject( Get_HitObject() ) ) {
                        onMouseDrag = true;

                        // Sound-func.
                        if ( downSound && hit.transform.gameObject.name != "check_Button" )
                            audio.PlayOneShot(downSound);
                        
                        targetScreenPos = targetCamera.WorldToScreenPoint( target.position );
                        oldMousePos = new Vector3
                        (
                            Input.mousePosition.x,
                            Input.mousePosition.y,
                            targetScreenPos.z
                        );

                        // Example: the target is at (2,0,5) and the cursor ray meets (1.5,0,5) at
                        // the target's depth, so the offset is (0.5,0,0).
                        targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint( new Vector3
                        (
                            Input.mousePosition.x,
                            Input.mousePosition.y,
                            targetScreenPos.z    
                        ) );
                    }
                    else onMouseDrag = false;     
                } else game_Controller.SendMessage("NULLHitObject");
            }

            // Input Up Action-func.
            else if ( Get_HitObject() && Input.GetMouseButtonUp(0) ) {
                // Sent before the target is cleared, so the receiver gets the released object.
                game_Controller.SendMessage("ActionObject", Get_HitObject());

                // Sound-func.
                if ( upSound ) audio.PlayOneShot(upSound);

                onMouseDrag = false;
                Set_HitObject(null);

                // cooltime-func.
                isSetOldzPosition = false;
                // Clears the mapping state so the next drag starts with zero deltas.
                oldzPosition = 0;
                zPosition = 0;
                isSetOldxPosition = false;
                xPosition = 0;
                oldxPosition = 0;
                // Touch stays off for coolTime seconds; TouchListener is skipped meanwhile, so
                // presses in that window are lost.
                if ( coolTime > 0 ) {
                    Disable_Touch();
                    Invoke( "Enable_Touch", coolTime );                   
                } 
           }
            
                // Drag-func.
            if (Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject(Get_HitObject() ) ) {
                Vector3 newTargetPos = new Vector3();

                float ratioY;
                float z;
                float deltaZ = 0;
                float deltaX = 0;

                // At normal speed the mouse height also drives depth and sideways shift through
                // the anchor mapping.
                if (dragSlowSpeed >= 1)
                {
                    newTargetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);

                    ratioY = RatioYposition(newTargetPos.y);

                    // The previous frame's value is saved before it is overwritten, so deltaZ is
                    // only this frame's step.
                    oldzPosition = zPosition;
                    zPosition = RatioZposition(ratioY);
                    xPosition = RatioXposition(ratioY);

                    if (isSetOldzPosition == false)
                    {
                        oldzPosition = zPosition;
                        isSetOldzPosition = true;
                    }
                    
                    // oldxPosition is latched once per drag, so deltaX is the total sideways shift
                    // since the grab. Example: anchor X runs 0..10 and the ratio goes from 0.5 to
                    // 0.6, so deltaX is 1.
                    if (isSetOldxPosition == false)
                    {
                        oldxPosition = xPosition;
                        isSetOldxPosition = true;
                    }
                    deltaZ = zPosition - oldzPosition;
                    deltaX = xPosition - oldxPosition;
                }
                else
                {
                    // Only part of the mouse movement is applied. Example: old x 100, mouse x 200,
                    // speed 0.5 gives 150. Depth and sideways shift stay at zero deltas in this
                    // mode.
                    newTargetPos.x = oldMousePos.x + (Input.mousePosition.x - oldMousePos.x) * dragSlowSpeed;
                    newTargetPos.y = oldMousePos.y + (Input.mousePosition.y - oldMousePos.y) * dragSlowSpeed;
                    newTargetPos.z = targetScreenPos.z;
                }

                Vector3 dragWantPosition = targetCamera.ScreenToWorldPoint(newTargetPos) + targetOffset;

                // Scope Check-func.
                if ( scopeMaxX > 0 )
                    if ( dragWantPosition.x > scopeMaxX ) dragWantPosition.x = scopeMaxX;
                if ( scopeMinX > 0 )
                    if ( dragWantPosition.x < scopeMinX ) dragWantPosition.x = scopeMinX;
                if ( scopeMaxY > 0 )
                    if ( dragWantPosition.y > scopeMaxY ) dragWantPosition.y = scopeMaxY;
                if ( scopeMinY > 0 )
                    if ( dragWantPosition.y < scopeMinY ) dragWantPosition.y = scopeMinY;
                // Depth below is moved by deltaZ from the current position and never reads
                // dragWantPosition.z, so these two bounds do not limit the motion.
                if ( scopeMaxZ > 0 )
                    if ( dragWantPosition.z > scopeMaxZ ) dragWantPosition.z = scopeMaxZ;
                if ( scopeMinZ > 0 )
                    if ( dragWantPosition.z < scopeMinZ ) dragWantPosition.z = scopeMinZ;
                // dragMode XYZ
                if ( !freezeDragXaxis ){
                    // The clamped cursor X plus the shift built up since the grab; Y is not
                    // written anywhere in this drag.
                    z = dragWantPosition.x + deltaX;
                    target.position = new Vector3
                    (
                        z,
                        target.position.y,
                        target.position.z
                    );
                }
                if ( !freezeDragZaxis ) {
                    // Adds this frame's depth step. Example: anchor Z runs 0..10 and the ratio
                    // moves from 0.5 to 0.6, which moves the object 1 unit deeper.
                    z = target.position.z + deltaZ;
                    target.position = new Vector3
                    (
                        target.position.x,
                        target.position.y,
                        z
                    );
                }

                oldMousePos = new Vector3(newTargetPos.x, newTargetPos.y, newTargetPos.z);
                if (dragFeedback) game_Controller.SendMessage("DragObject", Get_HitObject());
            } // Drag-func end.
    }

    /// <summary>
    /// Example: the anchors are at screen y 100 and 500 and f is 300, giving 0.5. The result is not
    /// clamped, so y 600 gives 1.25; equal anchor heights divide by zero.
    /// </summary>
    public float RatioYposition(float f)
    {
        return (f - screenMinZ.y) / (screenMaxZ.y - screenMinZ.y);
    }

    /// <summary>
    /// Mathf.Lerp clamps its factor to 0..1, so the result stays between the anchors even when the
    /// ratio falls outside that range.
    /// </summary>
    public float RatioZposition(float f) {
        return Mathf.Lerp(minZaxis.position.z, maxZaxis.position.z, f);
    }

    public float RatioXposition(float f) {
        return Mathf.Lerp(minZaxis.position.x, maxZaxis.position.x, f);
    }

    public void IgnoreObject() {
        Set_HitObject(null);
    }
    
    /// <summary>
    /// The first positive value locks in until a value of zero or below resets it. Example: 2 sets
    /// 2, then 3 leaves 2, then 0 clears it to 0 and unlocks.
    /// </summary>
    public void SetScopeMinX(float f) {
        if (isSetScopeMinX == false && f > 0) {
            scopeMinX = f;
            isSetScopeMinX = true;
        }
        else if (f <= 0) {
            scopeMinX = 0;
            isSetScopeMinX = false;
        }
    }

    /// <summary>
    /// Matches by name, so any object whose name equals an entry counts, not only that exact
    /// instance.
    /// </summary>
    public bool isIgnoreObject(Transform t){
        if (ignoreTouchObject != null)
            foreach ( GameObject obj in ignoreTouchObject )
                if ( obj.name == t.gameObject.name ) return true;
        return false;
	}

    public bool isIgnoreDragObject(Transform t) {
        if (ignoreDragObject != null)
            foreach (GameObject obj in ignoreDragObject)
                if (obj.name == t.gameObject.name) return true;
        return false;
    }

    public Transform Get_HitObject() {
        return target;
    }

    public void Set_HitObject(Transform t) {
        if (t != null) target = t.parent;
        else target = t;
    }

    public bool Get_TouchEnable() {
        return isTouchEnable;
    }

    public void Set_TouchEnable(bool b) {
        isTouchEnable = b;
    }
	
	public void Enable_Touch() {
		isTouchEnable = true;
	}

    /// <summary>
    /// Only schedules re-enabling after the given seconds; it does not disable touch first.
    /// </summary>
    public void Enable_Touch(float time) {
        Invoke("Enable_Touch", time);
    }

    public void Disable_Touch() {
		isTouchEnable = false;
	}

    public void Disable_Prefabs() {
        gameObject.SetActive(false);
    }

    public bool Get_OnMouseDrag() {
        return onMouseDrag;
    }

    /// <summary>
    /// Stops dragging but keeps the held target, so the next release still sends "ActionObject".
    /// </summary>
    public void DisableDrag() {
        onMouseDrag = false;
    }

    public void Enable_DragMode() {
        dragMode = true;
    }

    public void Disable_DragMode() {
        dragMode = false;
    }

    public bool Get_DragMode() {
        return dragMode;
    }

    public void On_freezeDragYaxis() {
        freezeDragYaxis = true;
    }

    public void Off_freezeDragYaxis() {
        freezeDragYaxis = false;
    }

    /// <summary>
    /// Also turns the filter on; Null_OnlyTouchDragObject turns it off but keeps the object
    /// reference.
    /// </summary>
    public void Set_OnlyTouchDragObject(GameObject target) {
        onlyTouchDragObject = target;
        onlyTouchDrag = true;
    }

    public void Null_OnlyTouchDragObject() {
        onlyTouchDrag = false;
    }

	public void Main () {
		
	}
	
}

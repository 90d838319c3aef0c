/*
 * Picks up and drags scene objects with touch on Android and iPhone, and with the mouse on every
 * other platform. On press it raycasts from targetCamera, holds the hit transform itself, and
 * reports to game_Controller with SendMessage: "HitObject", "NULLHitObject", then "DragObject"
 * while dragging and "ActionObject" on release. While the object is held, each frame moves it to
 * the world point under the finger or cursor, at the depth of the grab, plus the grab offset,
 * clamped by the scope bounds on each axis that is not frozen. In touchPositionFeedbackMode,
 * picking and dragging give way to sending the current screen position each frame as
 * "TouchPositionFeedback".
 */
using UnityEngine;
using System;

[Serializable]
public class Touch_Controller_Multi : MonoBehaviour
{
    private RaycastHit hit;
    private GameObject hitGameObject;
    private Ray ray;
    private Transform target = null;
    private Vector3 targetScreenPos;
    private Vector3 targetOffset;
    private bool onMouseDrag = false;
    private Vector3 oldMousePos = Vector3.zero;

    // Multi-func.
    private bool isTouch = false;
    /// <summary>
    /// Screen position of the current input. Touch updates it every frame a finger is down; the
    /// mouse path updates it only on the press frame.
    /// </summary>
    private Vector3 touchPosition;

    public GameObject game_Controller;
    public bool isTouchEnable = true;
    public bool dragMode = true;
    public bool dragFeedback = false;
    /// <summary>
    /// When true, the press branch is skipped and the position is streamed to game_Controller
    /// instead of any drag.
    /// </summary>
    public bool touchPositionFeedbackMode = false;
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

    public float scopeMaxX = 0.0f;
    public float scopeMinX = 0.0f;
    public float scopeMaxY = 0.0f;
    public float scopeMinY = 0.0f;
    public float scopeMaxZ = 0.0f;
    public float scopeMinZ = 0.0f;

	public void Start () {
		target = null;
	}
	
	
	public void Update () {
        bool isTrue = true;
        if ( Get_TouchEnable() ) TouchListener(); // touch-func.
        if (dragSound != null && dragSound.activeSelf == false && onMouseDrag == isTrue)
            dragSound.SetActive(true); // Sound-func. 
        if (dragSound != null && onMouseDrag == false)
            dragSound.SetActive(false);
	}

    public void TouchListener() {
        bool isTrue = true;
        // Cleared every frame; it is true only when a press or touch was seen in this call.
        isTouch = false;

        #region TOUCH_CHECK
        // These two platforms read only Input touches, and every other platform reads only the
        // mouse.
        if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ) {
            int count = Input.touchCount;
            if ( count > 0 ) {
                int fingerId = 0;
                for ( int i=0; i<count; i++ ) {
                    if ( Input.GetTouch(i).fingerId > fingerId ) fingerId = Input.GetTouch(i).fingerId;
                }               
                // The position is taken from the last touch in the list, whichever finger that is.
                touchPosition = Input.GetTouch(count-1).position;
                isTouch = true;
            }

            // Input Down func.
            if ( null == Get_HitObject() && isTouch && touchPositionFeedbackMode == false ) {
                ray = targetCamera.ScreenPointToRay(touchPosition);

                // Raycast checking -> Start.
                if ( Physics.Raycast( ray, out hit, raycastDistance ) ) {
                    // This return leaves TouchListener entirely, so release, feedback and drag are
                    // all skipped for that frame.
                    if (onlyTouchDrag == isTrue)
                        if ( onlyTouchDragObject.gameObject != hit.transform.gameObject ) return;
                    // Ignored objects are never stored here, so they get no "HitObject" message
                    // and cannot be dragged or released.
                    if ( isIgnoreObject( hit.transform ) == false ) {
                        if ( hit.transform ) Set_HitObject( hit.transform );
                            game_Controller.SendMessage( "HitObject", Get_HitObject() );
                    }
                    // Null here means the hit was ignored, so no drag starts.
                    if ( null != Get_HitObject() ) {
                        onMouseDrag = true;

                        // Sound-func.
						if ( downSound && hit.transform.gameObject != null )
							audio.PlayOneShot(downSound);
                        
                        // Keeps the target's camera depth so the drag stays at that distance.
                        targetScreenPos = targetCamera.WorldToScreenPoint( target.position );
                        oldMousePos = new Vector3
                        (
                            touchPosition.x,
                            touchPosition.y,
                            targetScreenPos.z
                        );

                        // Example: the target is at (2,0,5) and the touch maps to (1.5,0,5), so
                        // the offset is (0.5,0,0).
                        targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint( new Vector3
                        (
                            touchPosition.x,
                            touchPosition.y,
                            targetScreenPos.z    
                        ) );

                    }
                    else onMouseDrag = false; 
                } else game_Controller.SendMessage("NULLHitObject");
            }

            // Input Up Action func.
            else if ( Get_HitObject() && count <= 0 ) {
                // Release means no finger is left on screen; this can fire even in feedback mode,
                // because the press branch above only fails its own test then.
                game_Controller.SendMessage("ActionObject", Get_HitObject());

                // Sound-func.
                if ( upSound ) audio.PlayOneShot(upSound);

                onMouseDrag = false;
                Set_HitObject(null);

                // cooltime func.
                if ( coolTime > 0 ) {
                    // Touch stays off for coolTime seconds, and Update skips TouchListener until
                    // Enable_Touch runs.
                    Disable_Touch();
                    Invoke( "Enable_Touch", coolTime );                   
                } 
            }

            // The position is sent each frame, touched or not, and the drag below is skipped.
            if ( touchPositionFeedbackMode == true ) {
                game_Controller.SendMessage( "TouchPositionFeedback", touchPosition );
                return;
            }

            // Drag func.
            if ( Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject( Get_HitObject() ) ) {
                // Runs in the same frame as a press too, so the object starts following at once.
                Vector3 newTargetPos = new Vector3();
                // if dragMode -> default
                if ( dragSlowSpeed >= 1 ) newTargetPos = new Vector3( touchPosition.x, touchPosition.y, targetScreenPos.z );
                // else dragMode -> Slow speed drag.
                else {
                    // Example: old x 100, touch x 200, speed 0.5 gives 150.
                    newTargetPos.x = oldMousePos.x + ( touchPosition.x - oldMousePos.x ) * dragSlowSpeed;
                    newTargetPos.y = oldMousePos.y + ( touchPosition.y - oldMousePos.y ) * dragSlowSpeed;
                    // Touch positions are 2D, so touchPosition.z is normally 0. The depth then
                    // stays on the grab plane.
                    newTargetPos.z = targetScreenPos.z; 
                }                   
                // Adding targetOffset keeps the grip point under the finger.
                Vector3 dragWantPosition = targetCamera.ScreenToWorldPoint( newTargetPos ) + targetOffset;
            
                // Scope Check func.
                if ( scopeMaxX > 0 )
                    if ( dragWantPosition.x > scopeMaxX ) dragWantPosition.x = scopeMaxX;
                // Each bound only works while it is greater than zero. Example: scopeMinX 1 and a
                // wanted x of 0.4 gives 1.
                if ( scopeMinX > 0 )
                    if ( dragWantPosition.x < scopeMinX ) dragWantPosition.x = scopeMinX;
                if ( scopeMaxY > 0 )
                    if ( dragWantPosition.y > scopeMaxY ) dragWantPosition.y = scopeMaxY;
                if ( scopeMinY > 0 )
                    if ( dragWantPosition.y < scopeMinY ) dragWantPosition.y = scopeMinY;
                if ( scopeMaxZ > 0 )
                    if ( dragWantPosition.z > scopeMaxZ ) dragWantPosition.z = scopeMaxZ;
                if ( scopeMinZ > 0 )
                    if ( dragWantPosition.z < scopeMinZ ) dragWantPosition.z = scopeMinZ;
                // dragMode XYZ
                if ( !freezeDragXaxis ){
					// Each axis that is not frozen is written on its own, so a frozen axis keeps
					// its current value.
					target.position = new Vector3
					(
						dragWantPosition.x,
						target.position.y,
						target.position.z
					);
				}
				if ( !freezeDragYaxis )	{
					target.position = new Vector3 
					(
	                    target.position.x, 
	                    dragWantPosition.y,
	                    target.position.z
	                );
				}
                if ( !freezeDragZaxis ) {
                    target.position = new Vector3
                    (
                        target.position.x,
                        target.position.y,
                        dragWantPosition.z
                    );
                }

                // Stored for the next slow-drag frame's interpolation.
                oldMousePos = new Vector3(newTargetPos.x, newTargetPos.y, newTargetPos.z);
                if (dragFeedback) game_Controller.SendMessage("DragObject", Get_HitObject());
                
            } // Drag-func end.
        }

        #endregion TOUCH_CHECK
        #region MOUSE_CHECK
        else {
            // The mouse path only records a position on the press frame, so isTouch is false while
            // the button is held.
            if (Input.GetMouseButtonDown(0)) {
                isTouch = true;
                touchPosition = Input.mousePosition;
            }

            // Checked before picking, so in feedback mode the mouse never grabs, releases or
            // drags, and the last press position is sent every frame.
            if (touchPositionFeedbackMode == true)
            {
                game_Controller.SendMessage("TouchPositionFeedback", touchPosition);
                return;
            }

            else
            {
                // Requires the press frame, unlike touch, so moving onto an object while the
                // button is held does not pick it up.
                if (null == Get_HitObject() && isTouch && touchPositionFeedbackMode == false)
                {
                    ray = targetCamera.ScreenPointToRay(touchPosition);

                    // Raycast checking Start.
                    if (Physics.Raycast(ray, out hit, raycastDistance))
                    {
                        if (onlyTouchDrag == isTrue)
                            if (onlyTouchDragObject.gameObject != hit.transform.gameObject) return;
                        if (isIgnoreObject(hit.transform) == false)
                        {
                            if (hit.transform) Set_HitObject(hit.transform);
                            game_Controller.SendMessage("HitObject", Get_HitObject());
                        }
                        // Null here means the hit was ignored, so no drag starts.
                        if (null != Get_HitObject() )
                        {
                            onMouseDrag = true;

                            // Sound-func.
                            if (downSound && hit.transform.gameObject != null)
                                audio.PlayOneShot(downSound);

                            // touchPosition and Input.mousePosition are equal on this press frame,
                            // so either can seed the drag.
                            targetScreenPos = targetCamera.WorldToScreenPoint(target.position);
                            oldMousePos = new Vector3
                            (
                                Input.mousePosition.x,
                                Input.mousePosition.y,
                                targetScreenPos.z
                            );

                            targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint(new Vector3
                            (
                                Input.mousePosition.x,
                                Input.mousePosition.y,
                                targetScreenPos.z
                            ));

                        }
                        else onMouseDrag = false;
                    }
                    else game_Controller.SendMessage("NULLHitObject");
                }

                // Input Up Action-func.
                else if (Get_HitObject() && Input.GetMouseButtonUp(0))
                {
                    // Sent before the target is cleared, so the receiver gets the released object.
                    game_Controller.SendMessage("ActionObject", Get_HitObject());

                    // Sound-func.
                    if (upSound) audio.PlayOneShot(upSound);

                    onMouseDrag = false;
                    Set_HitObject(null);

                    // cooltime-func.
                    if (coolTime > 0)
                    {
                        // The cooldown then re-enables touch through Invoke after coolTime
                        // seconds.
                        Disable_Touch();
                        Invoke("Enable_Touch", coolTime);
                    }
                }

                // Drag-func.
                if (Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject(Get_HitObject()))
                {
                    // The live mouse position is read every frame here, unlike touchPosition,
                    // which is fixed at the press.
                    Vector3 newTargetPos = new Vector3();
                    // if dragMode -> default
                    if (dragSlowSpeed >= 1) newTargetPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
                    // else dragMode -> slow speed drag
                    else
                    {
                        // Example: old y 300, mouse y 100, speed 0.25 gives 250.
                        newTargetPos.x = oldMousePos.x + (Input.mousePosition.x - oldMousePos.x) * dragSlowSpeed;
                        newTargetPos.y = oldMousePos.y + (Input.mousePosition.y - oldMousePos.y) * dragSlowSpeed;
                        newTargetPos.z = targetScreenPos.z;
                    }
                    // Depth comes from targetScreenPos.z, so the object moves on the plane at its
                    // grab distance.
                    Vector3 dragWantPosition = targetCamera.ScreenToWorldPoint(newTargetPos) + targetOffset;

                    // Scope Check-func.
                    if (scopeMaxX > 0)
                        if (dragWantPosition.x > scopeMaxX) dragWantPosition.x = scopeMaxX;
                    if (scopeMinX > 0)
                        if (dragWantPosition.x < scopeMinX) dragWantPosition.x = scopeMinX;
                    if (scopeMaxY > 0)
                        if (dragWantPosition.y > scopeMaxY) dragWantPosition.y = scopeMaxY;
                    if (scopeMinY > 0)
                        if (dragWantPosition.y < scopeMinY) dragWantPosition.y = scopeMinY;
                    if (scopeMaxZ > 0)
                        if (dragWantPosition.z > scopeMaxZ) dragWantPosition.z = scopeMaxZ;
                    if (scopeMinZ > 0)
                        if (dragWantPosition.z < scopeMinZ) dragWantPosition.z = scopeMinZ;
                    // dragMode XYZ
                    if (!freezeDragXaxis)
                    {
                        // Axes are written one at a time, so a frozen axis keeps its current
                        // value.
                        target.position = new Vector3
                        (
                            dragWantPosition.x,
                            target.position.y,
                            target.position.z
                        );
                    }
                    if (!freezeDragYaxis)
                    {
                        target.position = new Vector3
                        (
                            target.position.x,
                            dragWantPosition.y,
                            target.position.z
                        );
                    }
                    if (!freezeDragZaxis)
                    {
                        target.position = new Vector3
                        (
                            target.position.x,
                            target.position.y,
                            dragWantPosition.z
                        );
                    }

                    // Stored for the next slow-drag frame's interpolation.
                    oldMousePos = new Vector3(newTargetPos.x, newTargetPos.y, newTargetPos.z);
                    if (dragFeedback) game_Controller.SendMessage("DragObject", Get_HitObject());
                } // Drag-func end.
            }
        }
        #endregion MOUSE_CHECK
    }

    /// <summary>
    /// Matches by name, so any object whose name equals an entry counts, not only that exact
    /// instance.
    /// </summary>
    public bool isIgnoreObject(Transform t) {
        if ( ignoreTouchObject != null ) 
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

    public void EnableTouchPositionFeedbackMode() {
        touchPositionFeedbackMode = true;
    }

    public void DisableTouchPositionFeedbackMode() {
        touchPositionFeedbackMode = false;
    }

    public Transform Get_HitObject() {
        return target;
    }

    /// <summary>
    /// Stores the given transform itself, so the collider's own object is the one moved and
    /// reported.
    /// </summary>
    public void Set_HitObject(Transform t) {
        target = t;
    }

    /// <summary>
    /// Used by the next raycast and drag, including one already in progress, which then maps
    /// through the new camera.
    /// </summary>
    public void Set_TargetCamera(Camera tc) {
        targetCamera = tc;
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

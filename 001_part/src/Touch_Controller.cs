/*
 * Turns mouse input into pick, drag and release events. A left-button press raycasts from
 * targetCamera, stores the hit transform as the target and messages game_Controller. While the
 * button is held, the target follows the pointer in world space. On release, ActionObject is sent
 * and the target is cleared. Messages go through SendMessage, so game_Controller needs methods
 * named HitObject, NULLHitObject, ActionObject and, when dragFeedback is set, DragObject.
 * Disable_Touch stops input handling until Enable_Touch runs, which coolTime uses to pause input
 * after each release.
 */
using UnityEngine;

[System.Serializable]
public class Touch_Controller : UnityEngine.MonoBehaviour
{
	private RaycastHit hit;
	private GameObject hitGameObject;
	private Ray ray;
	private Transform target = null;
	
	private Vector3 targetScreenPos;
	private Vector3 targetOffset;
	
	private bool onMouseDrag;
	private Vector3 oldMousePos = Vector3.zero;
	
	public UnityEngine.GameObject game_Controller;
	public bool isTouchEnable = true;
	public bool dragMode = true;
	public bool dragFeedback;
	public Camera targetCamera;
	public float raycastDistance = 50;
	public float dragSlowSpeed = 1;
	public AudioClip downSound;
	public AudioClip upSound;
	public GameObject dragSound;
	public float coolTime;
	public GameObject[] ignoreTouchObject;
	public GameObject[] ignoreDragObject;
	public bool freezeDragXaxis;
	public bool freezeDragYaxis;
	public bool freezeDragZaxis;
	public GameObject onlyTouchDragObject;
	public bool onlyTouchDrag;
	
	public float scopeMaxX;
	public float scopeMinX;
	public float scopeMaxY;
	public float scopeMinY;
	public float scopeMaxZ;
	public float scopeMinZ;
	
	public void Start ()
	{
		target = null;
	}
	
	public void Update ()
	{
		bool b = true;
		if( Get_TouchEnable() ) TouchListener();
		// The drag sound object is switched on when it is inactive and a drag is running, and
		// switched off in any frame with no drag.
		if( dragSound != null )
		if( !dragSound.activeSelf )
		if( onMouseDrag == b )
		dragSound.SetActive( true );
		if( dragSound != null )
		if( !onMouseDrag )
		dragSound.SetActive( false );
	}
	
	public void TouchListener()
	{
		bool i = true;
		//터지한게 없고 마우스 클릭 했을 때,,,
		if( null == Get_HitObject() && Input.GetMouseButtonDown(0) )
		{
			// A press is handled only while no target is held. The ray is limited to
			// raycastDistance, and a miss sends NULLHitObject instead.
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if( Physics.Raycast( ray, out hit, raycastDistance) )
			{
				// With onlyTouchDrag set, a hit on any object other than onlyTouchDragObject is
				// dropped before the target is set or any message is sent.
				if( onlyTouchDrag == i )
				if( onlyTouchDragObject.gameObject != hit.transform.gameObject )
				return;
				
				if( hit.transform ) Set_HitObject( hit.transform );
				
				// HitObject is sent even for ignored objects; only dragging and the down sound are
				// skipped for them.
				game_Controller.SendMessage("HitObject", Get_HitObject() );
				if( null != Get_HitObject() && !isIgnoreObject( Get_HitObject() ) )
				{
					onMouseDrag = true;
					if( downSound && hit.transform.gameObject.name != "check_Button" ) audio.PlayOneShot(downSound);
					// Keeps the target's screen depth so later pointer positions map back to the
					// same depth. The offset between the target and the pointer's world point
					// keeps the object from jumping onto the pointer.
					targetScreenPos = targetCamera.WorldToScreenPoint(target.position);
					oldMousePos = new Vector3( Input.mousePosition.x , Input.mousePosition.y , targetScreenPos.z );
					targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z) );
				}else
				{
					onMouseDrag = false;
				}
			}else
			{
				game_Controller.SendMessage("NULLHitObject");
			}
			//터진게 있고 마우스 때 졌을 때,,,
		}else if( Get_HitObject() && Input.GetMouseButtonUp(0) )
		{
			// A release counts only while a target is held. The target is cleared after
			// ActionObject so the next press can pick again.
			game_Controller.SendMessage("ActionObject", Get_HitObject() );
			if( upSound ) audio.PlayOneShot(upSound);
			onMouseDrag = false;
			Set_HitObject(null);
			//에피소드5 수초 기다렸다가 다시 작동하게끔...//
			if( coolTime > 0 ) {
				Disable_Touch();
				Invoke( "Enable_Touch", coolTime );
			}
		}
		
		//드래그모드가 켜져있고 터치한 게임 오브젝트가 있을 때,, 터치 중이라면,,,
		if( Get_HitObject() && onMouseDrag && dragMode && !isIgnoreDragObject( Get_HitObject() ) )
		{
			Vector3 tmpScreenPos = default(Vector3);
			// Below 1, the point follows the pointer only part of the way each frame. At 0.5, a
			// pointer 100 px from the last point moves it 50 px, so the object eases toward the
			// pointer.
			if (dragSlowSpeed >= 1)
			{
				tmpScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			}else
			{
				tmpScreenPos.x = oldMousePos.x + (Input.mousePosition.x - oldMousePos.x) * dragSlowSpeed;
				tmpScreenPos.y = oldMousePos.y + (Input.mousePosition.y - oldMousePos.y) * dragSlowSpeed;
				tmpScreenPos.z = targetScreenPos.z;
			}
			
			Vector3 tmpPosition = targetCamera.ScreenToWorldPoint(tmpScreenPos) + targetOffset;
			
			// Each bound applies only when it is greater than zero, so a zero or negative limit
			// cannot be set this way.
			if ( scopeMaxX > 0 )
			if ( tmpPosition.x > scopeMaxX )
			{
				tmpPosition.x = scopeMaxX;
			}
			if ( scopeMinX > 0 )
			if ( tmpPosition.x < scopeMinX )
			{
				tmpPosition.x = scopeMinX;
			}
			if ( scopeMaxY > 0 )
			if ( tmpPosition.y > scopeMaxY )
			{
				tmpPosition.y = scopeMaxY;
			}
			if ( scopeMinY > 0 )
			if ( tmpPosition.y < scopeMinY )
			{
				tmpPosition.y = scopeMinY;
			}
			if ( scopeMaxZ > 0 )
			if ( tmpPosition.z > scopeMaxZ )
			{
				tmpPosition.z = scopeMaxZ;
			}
			if ( scopeMinZ > 0 )
			if ( tmpPosition.z < scopeMinZ )
			{
				tmpPosition.z = scopeMinZ;
			}
			
			// Frozen axes keep the target's current coordinate; the other axes take the clamped
			// value.
			if( !freezeDragXaxis ) { Vector3 pos = target.position; pos.x = tmpPosition.x; target.position = pos; }
			if( !freezeDragYaxis ) { Vector3 pos = target.position; pos.y = tmpPosition.y; target.position = pos; }
			if( !freezeDragZaxis ) { Vector3 pos = target.position; pos.z = tmpPosition.z; target.position = pos; }
			// Stores the screen point without the offset, so the next slowed step starts where
			// this one ended.
			oldMousePos = new Vector3( tmpScreenPos.x, tmpScreenPos.y, tmpScreenPos.z);
			if( dragFeedback ) game_Controller.SendMessage("DragObject", Get_HitObject() );
		}
	}
	
	/// <summary>
	/// Matches by GameObject name, so any object sharing a name with an entry is ignored too.
	/// </summary>
	public bool isIgnoreObject ( Transform t )
	{
		if ( ignoreTouchObject != null )
		foreach ( GameObject go in ignoreTouchObject )
		if ( go.name == t.gameObject.name )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Uses the same name matching as isIgnoreObject, but for objects that can be picked yet not
	/// dragged.
	/// </summary>
	public bool isIgnoreDragObject ( Transform t )
	{
		if ( ignoreDragObject != null )
		foreach ( GameObject go in ignoreDragObject )
		if ( go.name == t.gameObject.name )
		{
			return true;
		}
		
		return false;
	}
	
	public Transform Get_HitObject () { return target; }
	public void Set_HitObject ( Transform t ) { target = t; }
	public bool Get_TouchEnable () { return isTouchEnable; }
	public void Set_TouchEnable ( bool b ) { isTouchEnable = b; }
	public void Enable_Touch () { isTouchEnable = true; }
	/// <summary>
	/// Schedules re-enabling after the given seconds without disabling touch first.
	/// </summary>
	public void Enable_Touch ( float time ) { Invoke( "Enable_Touch", time ); }
	public void Disable_Touch () { isTouchEnable = false; }
	public void Disable_Prefabs () { this.gameObject.SetActive(false); }
	public bool Get_OnMouseDrag () { return onMouseDrag; }
	public void DisableDrag () { onMouseDrag = false; }
	public void Enable_DragMode () { dragMode = true; }
	public void Disable_DragMode () { dragMode = false; }
	public bool Get_DragMode() { return dragMode; }
	public void On_freezeDragYaxis () { freezeDragYaxis = true; }
	public void Off_freezeDragYaxis () { freezeDragYaxis = false; }
	/// <summary>
	/// Setting the object also switches the filter on. Null_OnlyTouchDragObject switches it off but
	/// keeps the reference.
	/// </summary>
	public void Set_OnlyTouchDragObject ( GameObject target ) { onlyTouchDragObject = target; onlyTouchDrag = true; }
	public void Null_OnlyTouchDragObject () { onlyTouchDrag = false; }
}

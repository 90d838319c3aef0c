/*
 * Runs one drag-and-drop round of the food game, driven by a per-frame state machine in Update.
 * The round goes from setup through a camera-move scene to a start dialog, then polls the mouse
 * each frame once touch is enabled. A picked object follows the pointer. On release it is dropped
 * onto a position point within 0.16 units, and if that point is a dish it swaps places with
 * whatever already sits there. isComplateProc checks every frame whether all dish points are
 * filled; once they are, pressing the check button leads to Next_Game. A self-repeating 15-second
 * reminder is cancelled on each press and rescheduled on each release.
 */
using UnityEngine;
// =======================================
// enum
// =======================================
// --------------------------------
public enum epS208C3_foodGame_GameSTATE
{
	/// <summary>
	/// GameState moves eSetup to eCameraMove to eStandBy, and Set_eStart, invoked 2 seconds later,
	/// moves it to eStart and then to eTouchListner.
	/// </summary>
	eStandBy,
	eSetup,
	eCameraMove,
	eStart,
	eTouchListner,
	eEnd,
}
// =======================================
// s208C3_02_food_Scene_Manager
// =======================================
[System.Serializable]
public class s208C3_02_food_Scene_Manager : MonoBehaviour 
{
	// =======================================
	// Work
	// =======================================
#region
	// --------------------------------
	// Work
	// --------------------------------
	epS208C3_foodGame_GameSTATE		gameSTATE;			// GameState
	/// <summary>
	/// Filled by the raycast in Drag_Listener and read right after it in the same call.
	/// </summary>
	RaycastHit						hit;
	GameObject						hitGameObject;
	Ray								ray;					
	/// <summary>
	/// Object currently being dragged. A new press is only handled while this is null, so only one
	/// object can be held at a time.
	/// </summary>
	GameObject						nowSelectObject;
	bool							onMouseDrag;
	// --------------------------------
	Vector3							targetScreenPos;
	/// <summary>
	/// World offset between the object and the pointer at pick time, added back each frame so the
	/// grab point stays under the cursor instead of the object jumping.
	/// </summary>
	Vector3							targetOffset;
	// --------------------------------
	bool							onTouch;
	/// <summary>
	/// Recomputed every frame in eTouchListner by isComplateProc; the check button only advances
	/// the round while it is true.
	/// </summary>
	bool							isComplate;
#endregion
	// =======================================
	// Inspector
	// =======================================
#region
	// --------------------------------
	// Inspector
	// --------------------------------
	public GameObject		ui_Object;
	public GameObject[]		food;
	/// <summary>
	/// The code indexes this array by IDs read from s208C3_PosPoint and s208C3_Object, so each
	/// point's ID must equal its index here.
	/// </summary>
	public GameObject[]		object_Position;
	/// <summary>
	/// Only these points are counted by isComplateProc; the round is complete when every one holds
	/// an object.
	/// </summary>
	public GameObject[]		dish;
	public GameObject		effect;
	public GameObject		check_button;
	// --------------------------------
	public Camera			targetCamera;
	// --------------------------------
	public GameObject		moveCameraScene;
	public GameObject		start_Dialog;
	public GameObject		Wait_Dialog;
	public GameObject		next_GameScene;
	public GameObject		pressMe;
	// --------------------------------
	public AudioClip success_SE;
	public AudioClip bad_SE;
#endregion
	// =======================================
	// Init
	// =======================================
#region
	// --------------------------------
	// Constructor
	// --------------------------------
	public s208C3_02_food_Scene_Manager()
	{
		// Starting in eSetup makes the first Update run the setup step.
		gameSTATE = epS208C3_foodGame_GameSTATE.eSetup;
		// --------------------------------
		isComplate = true;
	}
#endregion
	// =======================================
	// Core
	// =======================================
	public virtual void Start () {}
	public virtual void Update () { GameState(); }
#region
	// --------------------------------
	// Game
	// --------------------------------
public virtual void GameState()
{
	// Called every frame by Update. The eSetup, eCameraMove and eStart cases each do their work
	// once and move to another state, so nothing repeats.
	switch( gameSTATE )
	{
	case epS208C3_foodGame_GameSTATE.eStandBy:
		break;
	case epS208C3_foodGame_GameSTATE.eSetup:
		Disable_Touch();
		nowSelectObject = null;
		gameSTATE = epS208C3_foodGame_GameSTATE.eCameraMove;
		break;
	case epS208C3_foodGame_GameSTATE.eCameraMove:
		moveCameraScene.SetActive(true);
		// The state parks in eStandBy while the 2-second Invoke runs, so this case does not
		// schedule Set_eStart again on every frame.
		Invoke( "Set_eStart", 2.0f );
		gameSTATE = epS208C3_foodGame_GameSTATE.eStandBy;
		break;
	case epS208C3_foodGame_GameSTATE.eStart:
		// First idle reminder comes 15 seconds after the round starts.
		Invoke( "Play_Wait_Dialog", 15.0f );
		start_Dialog.SetActive(true);
		gameSTATE = epS208C3_foodGame_GameSTATE.eTouchListner;
		break;
	case epS208C3_foodGame_GameSTATE.eTouchListner:
		// The completion check runs even while touch is disabled.
		if( Get_Touch() ) Drag_Listener();
		isComplateProc();
		break;
	case epS208C3_foodGame_GameSTATE.eEnd:
		break;
	}
}
	// ----------------------------------------
public virtual void Set_eStandBy()		{ gameSTATE = epS208C3_foodGame_GameSTATE.eStandBy;	}
public virtual void Set_eSetup()			{ gameSTATE = epS208C3_foodGame_GameSTATE.eSetup;	}
public virtual void Set_eStart()			{ gameSTATE = epS208C3_foodGame_GameSTATE.eStart;	}
public virtual void Set_eTouchListner()	{ gameSTATE = epS208C3_foodGame_GameSTATE.eTouchListner;	}
#endregion	
	// =======================================
	// ????????
	// =======================================
#region
	// --------------------------------
	// ?????
	// --------------------------------
public virtual void Drag_Listener()
{
	// A press is taken only when nothing is held. onMouseDrag is set even if the raycast then
	// misses.
	if( Input.GetMouseButtonDown(0) && nowSelectObject == null ) 
	{
		ray				= targetCamera.ScreenPointToRay(Input.mousePosition);
		onMouseDrag		= true;
		// Cancel Wait_Dialog
		CancelInvoke( "Play_Wait_Dialog" );
		// --------------------------------
		if( Physics.Raycast (ray, out hit, 50 )) 
		{
			// The check button only ends the round once every dish is filled. If it is pressed
			// earlier, it falls through, is held like any other hit object, and the drag and miss
			// branches both skip it. Switching to eStandBy stops further input before Next_Game
			// runs 0.7 seconds later.
			if( hit.transform.gameObject.name == "check_Button" && isComplate )
			{
				audio.PlayOneShot(success_SE);
				Set_eStandBy();
				pressMe.SetActive(false);
				Invoke( "Next_Game", 0.7f );
				return;
			}
			// While the game is paused with timeScale 0, nothing can be picked.
			if( Time.timeScale == 0 ) return;
			nowSelectObject		= hit.transform.gameObject;
			// --------------------------------
			targetScreenPos		= targetCamera.WorldToScreenPoint(nowSelectObject.gameObject.transform.position);
			// Example: object at (1,0,2) and pointer projecting to (0.8,0,2) gives an offset of
			// (0.2,0,0).
			targetOffset		= nowSelectObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z ) );
		}
	}
	else if( Input.GetMouseButtonUp(0) && nowSelectObject )
	{
		var 	isChangeAble		= false;
		int 	changeID			= 0;
		// --------------------------------
		onMouseDrag		= false;
		// Invoke Wait_Dialog
		Invoke( "Play_Wait_Dialog", 15.0f );
		// --------------------------------
		foreach (GameObject gObj in object_Position) 
		{
			// Every point within range is visited. changeID ends up as the last match, while
			// isChangeAble becomes true if any match is a dish.
			if( onTrigger_Distant( nowSelectObject.gameObject.transform.position, gObj.gameObject.transform.position ) ) 
			{
				if( gObj.gameObject.GetComponent<s208C3_PosPoint>().Get_myPlace() == "dish" ) isChangeAble = true;
				changeID = gObj.gameObject.GetComponent<s208C3_PosPoint>().Get_myID();
			}
		}
		// --------------------------------
		if( isChangeAble )
		{
			nowSelectObject.gameObject.SendMessage( "Success_Effect" );
			// --------------------------------
			iTween.MoveTo( nowSelectObject.gameObject, object_Position[ changeID ].gameObject.transform.position, 0.2f );
			// If the target point already holds an object, that occupant tweens to the dragged
			// object's stored home position and takes over the dragged object's old slot. Example:
			// dragging from slot 2 onto occupied slot 5 moves the occupant to slot 2.
			if( object_Position[ changeID ].gameObject.GetComponent<s208C3_PosPoint>().Get_myObject() != null )
			{
				var 		changeObj		= object_Position[ changeID ].gameObject.GetComponent<s208C3_PosPoint>().Get_myObject();
				iTween.MoveTo( changeObj.gameObject, nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_myPosition(), 0.5f );
				// Reads the dragged object's old ID, so this must happen before the dragged
				// object's ID is overwritten further down.
				changeObj.gameObject.GetComponent<s208C3_Object>().Set_ID( object_Position[ nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID() ].GetComponent<s208C3_PosPoint>().Get_myID() );
				changeObj.gameObject.GetComponent<s208C3_Object>().Set_myPosition( object_Position[ nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID() ].gameObject.transform.position );
				object_Position[ changeObj.gameObject.GetComponent<s208C3_Object>().Get_ID() ].GetComponent<s208C3_PosPoint>().Set_myObject( changeObj.gameObject );
			}
			else
			{
				// Empty target: the slot the dragged object came from is cleared.
				object_Position[ nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID() ].GetComponent<s208C3_PosPoint>().Set_myObject( null );
			}
			object_Position[ changeID ].GetComponent<s208C3_PosPoint>().Set_myObject( nowSelectObject.gameObject );
			// --------------------------------
			nowSelectObject.gameObject.GetComponent<s208C3_Object>().Set_ID( object_Position[ changeID ].GetComponent<s208C3_PosPoint>().Get_myID() );
			nowSelectObject.gameObject.GetComponent<s208C3_Object>().Set_myPosition( object_Position[ changeID ].gameObject.transform.position );
			nowSelectObject.gameObject.GetComponent<s208C3_Object>().Set_myPlace( "dish" );
		}
		else if( nowSelectObject.name != "check_Button" ) 
		{
			// Dropped away from any dish: the object is told to go back and the bad sound plays. A
			// held check button is excluded.
			nowSelectObject.SendMessage( "gotoBackPosition" );
			audio.PlayOneShot(bad_SE);
		}
		// --------------------------------
		nowSelectObject		= null;
	}
	// --------------------------------
	if( nowSelectObject && onMouseDrag ) 
	{
		if( nowSelectObject.name != "check_Button" )
		{
			// The position is rebuilt from the pointer each frame, so the 0.05 y lift below does
			// not accumulate; it just keeps the object hovering slightly above the pointer's
			// position.
			var		update_pos	= new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z );
			var		newPos		= targetCamera.ScreenToWorldPoint( update_pos ) + targetOffset;
			nowSelectObject.gameObject.transform.position		= newPos;
			Vector3	curPos;
			float	addPosY;
			addPosY				= nowSelectObject.gameObject.transform.position.y + 0.05f;
			curPos				= nowSelectObject.gameObject.transform.position;
			curPos.y			= addPosY;
			nowSelectObject.gameObject.transform.position		= curPos;
			float	addPosZ;
			addPosZ				= newPos.z;
			curPos				= nowSelectObject.gameObject.transform.position;
			curPos.z			= addPosZ;
			nowSelectObject.gameObject.transform.position		= curPos;
		}
	}
}
	// -------------------------------- 
public virtual void isComplateProc()
{
	// Counts empty dish points; zero means all are filled. Example: three dishes with one empty
	// gives cnt 1, so isComplate is false. An empty dish array counts as complete at once.
	var cnt = 0;
	foreach (GameObject gObj in dish) 
	{
		if( gObj.gameObject.GetComponent<s208C3_PosPoint>().Get_myObject() == null ) 
		{
			cnt += 1;
		}
	}
	if( cnt <= 0 ) 
	{
		isComplate = true;
		if( isComplate ) check_button.SetActive(true);
		// Cancelled on every frame while complete, which also drops a reminder rescheduled by a
		// release.
		CancelInvoke( "Play_Wait_Dialog" );
	}
	else 
	{
		isComplate = false;
	}
	// Check Animation
	if( isComplate ) 
	{
		// Shows the press prompt once complete; the check-button press hides it again.
		if( pressMe.active == false ) pressMe.SetActive(true);
	}
}
	// --------------------------------
public virtual void Enable_Touch()	{ onTouch = true; }
/// <summary>
/// Called during setup.
/// </summary>
public virtual void Disable_Touch()	{ Debug.Log( "Disable_Touch()" ); onTouch = false; }
public virtual bool Get_Touch()		{ return onTouch; }
	// --------------------------------
	// Delegate
	// --------------------------------	
public virtual void	Play_Start_Dialog()
{
	// Only shows the dialog while this manager's object is active.
	if( this.gameObject.activeSelf ) start_Dialog.SetActive(true);
}
	// --------------------------------
public virtual void	Play_Wait_Dialog()
{
	// Schedules itself again before showing the dialog, so the reminder repeats every 15 seconds
	// until a CancelInvoke.
	Invoke( "Play_Wait_Dialog", 15.0f );
	Wait_Dialog.SetActive(true);
}
// =======================================
public virtual bool	onTrigger_Distant( Vector3 me, Vector3 target )
{
	float d;
	d = Vector3.Distance( me, target );
	// Drop radius is 0.16 world units, inclusive.
	return d <= 0.16f;
}
	// --------------------------------
public virtual void	Next_Game()
{
	// Cancel Wait_Dialog
	CancelInvoke( "Play_Wait_Dialog" );
	// Deactivating this object stops its Update, which ends the state machine.
	next_GameScene.SetActive(true);
	this.gameObject.SetActive(false);
}
// =======================================
	// --------------------------------
	// Control
	// --------------------------------
public virtual void Main () { return; }
#endregion
}

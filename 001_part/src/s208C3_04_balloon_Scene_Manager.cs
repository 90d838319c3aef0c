/*
 * Runs the balloon round with the same setup, camera-move and start sequence as the other scene
 * managers. A balloon or check button can be picked and dragged. Releasing a balloon at y ≥ 0
 * counts as a placement. Its position is mapped into room coordinates, the room balloon with the
 * same ID is shown there and tweened up to y 1.55, and the dragged balloon is hidden.
 * isComplateProc is not polled each frame; it runs 0.5 seconds after each placement. After eight
 * placements it ends the round by itself, with no check-button press, and Next_Game follows 0.7
 * seconds later.
 */
using UnityEngine;
// =======================================
// enum
// =======================================
// --------------------------------
public enum epS208C3_balloonGame_GameSTATE
{
	/// <summary>
	/// GameState only handles eStandBy, eSetup, eCameraMove, eStart, eTouchListner and eEnd; other
	/// values do nothing per frame.
	/// </summary>
	eStandBy,
	eSetup,
	eCameraMove,
	eStart,
	eWaitStart,
	eTouchListner,
	eWaitPuret,
	eEnd,
}
// =======================================
// s208C3_04_balloon_Scene_Manager
// =======================================
[System.Serializable]
public class s208C3_04_balloon_Scene_Manager : MonoBehaviour 
{
	// =======================================
	// Work
	// =======================================
	#region
	// --------------------------------
	// Work
	// --------------------------------
	epS208C3_balloonGame_GameSTATE	gameSTATE;			// GameState
	RaycastHit						hit;
	GameObject						hitGameObject;
	Ray								ray;					
	GameObject						nowSelectObject;
	bool							onMouseDrag;
	// --------------------------------
	Vector3							targetScreenPos;
	Vector3							targetOffset;
	// --------------------------------
	bool							onTouch;
	bool							isComplate;
	/// <summary>
	/// Placements needed to finish; set to 8 in the constructor.
	/// </summary>
	int								_TOTALCOMPLATECOUNT;
	/// <summary>
	/// Incremented once per accepted release and reset to zero in eSetup.
	/// </summary>
	int								complateCount;
	/// <summary>
	/// Fallback room depth used when the mapped depth exceeds 1.95. It drops by 0.2 after every
	/// placement, so successive clamped balloons land at 1.95, 1.75, 1.55 and so on.
	/// </summary>
	float							addZpos;
	#endregion
	// =======================================
	// Inspector
	// =======================================
	#region
	// --------------------------------
	// Inspector
	// --------------------------------
	public GameObject[]		balloon_UI;
	/// <summary>
	/// Room balloons indexed by the dragged balloon's s208C3_Object ID.
	/// </summary>
	public GameObject[]		balloon_room;
	public GameObject		effect;
	// --------------------------------
	public Camera			targetCamera;
	// --------------------------------
	public GameObject		ui_Object;
	public GameObject		start_Dialog;
	public GameObject		moveCameraScene;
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
	public s208C3_04_balloon_Scene_Manager()
	{
		gameSTATE = epS208C3_balloonGame_GameSTATE.eSetup;
		// --------------------------------
		isComplate = true;
		// A round ends after eight placements.
		_TOTALCOMPLATECOUNT = 8;
		addZpos = 1.95f;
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
		switch( gameSTATE )
		{
		case epS208C3_balloonGame_GameSTATE.eStandBy:
			break;
		case epS208C3_balloonGame_GameSTATE.eSetup:
			Disable_Touch();
			nowSelectObject = null;
			// Resets the placement count so a restarted round begins from zero.
			complateCount = 0;
			gameSTATE = epS208C3_balloonGame_GameSTATE.eCameraMove;
			break;
		case epS208C3_balloonGame_GameSTATE.eCameraMove:
			moveCameraScene.SetActive(true);
			Invoke( "Set_eStart", 2.0f );
			gameSTATE = epS208C3_balloonGame_GameSTATE.eStandBy;
			break;
		case epS208C3_balloonGame_GameSTATE.eStart:
			Invoke( "Play_Wait_Dialog", 15.0f );
			// --------------------------------
			targetCamera.gameObject.SetActive(true);
			start_Dialog.SetActive(true);
			gameSTATE = epS208C3_balloonGame_GameSTATE.eTouchListner;
			break;
		case epS208C3_balloonGame_GameSTATE.eTouchListner:
			if( Get_Touch() ) Drag_Listener();
			// No completion poll here; isComplateProc is only invoked after placements.
			break;
		case epS208C3_balloonGame_GameSTATE.eEnd:
			break;
		}
	}
	// ----------------------------------------
	public virtual void Set_eSetup()			{ gameSTATE = epS208C3_balloonGame_GameSTATE.eSetup;	}
	public virtual void Set_eStandBy()		{ gameSTATE = epS208C3_balloonGame_GameSTATE.eStandBy;	}
	public virtual void Set_eStart()			{ gameSTATE = epS208C3_balloonGame_GameSTATE.eStart;	}
	public virtual void Set_eTouchListner()	{ gameSTATE = epS208C3_balloonGame_GameSTATE.eTouchListner;	}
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
		if( Input.GetMouseButtonDown(0) && nowSelectObject == null ) 
		{
			ray				= targetCamera.ScreenPointToRay(Input.mousePosition);
			onMouseDrag		= true;
			// Cancel Wait_Dialog
			CancelInvoke( "Play_Wait_Dialog" );
			// --------------------------------
			if( Physics.Raycast (ray, out hit, 50 )) 
			{
				// A picked check_Button is never counted as a placement or sent back on release.
				if( hit.transform.gameObject.name == "balloon" ||
						hit.transform.gameObject.name == "check_Button" )
				{
					// While paused with timeScale 0, nothing is picked.
					if( Time.timeScale == 0 ) return;
					nowSelectObject		= hit.transform.gameObject;
					targetScreenPos		= targetCamera.WorldToScreenPoint(nowSelectObject.gameObject.transform.position);
					targetOffset		= nowSelectObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z ) );
				}
			}
		}
		else if( Input.GetMouseButtonUp(0) && nowSelectObject )
		{
			onMouseDrag		= false;
			// Invoke Wait_Dialog
			Invoke( "Play_Wait_Dialog", 15.0f );
			// --------------------------------
			if( nowSelectObject.gameObject.transform.position.y >= 0.0f && nowSelectObject.name != "check_Button" ) 
			{
				complateCount = complateCount + 1;
				// --------------------------------
				var 	posID	= nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID();
				float	addPosX;
				// Maps the release x into room x. Example: x 2.45 gives (2.45-1.17)/1.28 = 1, then
				// 4.75-0.6 = 4.15, clamped to 3.8. x 1.17 gives -0.6, clamped to -0.5.
				addPosX			= (nowSelectObject.gameObject.transform.position.x - 1.17f)/1.28f;
				addPosX			= ( ( 4.75f * addPosX ) - 0.6f );
				float	addPosY;
				// Maps the release y into room depth, inverted. Example: y 1.4 gives (1.4-0.8)/1.2
				// = 0.5, then (3-2)*-1 = -1. y 0.8 gives 2, which is above 1.95 and is replaced by
				// addZpos.
				addPosY			= (nowSelectObject.gameObject.transform.position.y - 0.8f)/1.2f;
				addPosY			= (( 6 * addPosY ) - 2 )* -1;
				if( addPosX < -0.5f ) 
				{
					addPosX = -0.5f;
				}
				else if( 3.8f < addPosX )
				{
					addPosX = 3.8f;
				}
				// Only the upper bound is limited; smaller depths pass through unchanged.
				if( addPosY > 1.95f ) 
				{
					addPosY = addZpos;
				}
				// Decremented on every placement, whether or not the clamp was used.
				addZpos	-= 0.2f;
				// --------------------------------
				nowSelectObject.gameObject.SendMessage( "Success_Effect" );
				// --------------------------------
				balloon_room[posID].SetActive(true);
				Vector3	roomPos;
				roomPos		= balloon_room[posID].gameObject.transform.position;
				roomPos.x	= addPosX;
				balloon_room[posID].gameObject.transform.position		= roomPos;
				roomPos		= balloon_room[posID].gameObject.transform.position;
				// The mapped y value goes into the room balloon's z, not its y. The height is set
				// by the tween on the next line.
				roomPos.z	= addPosY;
				balloon_room[posID].gameObject.transform.position		= roomPos;
				iTween.MoveTo( balloon_room[posID].gameObject, iTween.Hash( "y",1.55f, "time",0.5f, "delay",0f, "easetype","easeOutSine" ) );
				// The dragged balloon is hidden, and the selection is cleared just below, so the
				// drag step does not move it further.
				nowSelectObject.gameObject.SetActive(false);
				// The 0.5-second delay matches the room balloon's rise tween.
				Invoke( "isComplateProc", 0.5f );
			}
			else if( nowSelectObject.name != "check_Button" ) 
			{
				// A release below y 0 sends the balloon back and plays the bad sound.
				nowSelectObject.SendMessage( "gotoBackPosition" );
				audio.PlayOneShot(bad_SE);
			}
			// --------------------------------
			nowSelectObject		= null;
		}
		// --------------------------------
		if( nowSelectObject && onMouseDrag ) 
		{
			// Rebuilds the position from the pointer and stored offset each frame, so the grab
			// point stays under the cursor.
			var		update_pos	= new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z );
			var		newPos		= targetCamera.ScreenToWorldPoint( update_pos ) + targetOffset;
			nowSelectObject.gameObject.transform.position		= newPos;
			float	addPosZ;
			addPosZ				= newPos.z;
			Vector3	curPos		= nowSelectObject.gameObject.transform.position;
			curPos.z			= addPosZ;
			nowSelectObject.gameObject.transform.position		= curPos;
		}
	}
	// --------------------------------
	public virtual void Enable_Touch()	{ onTouch = true; }
	public virtual void Disable_Touch()	{ Debug.Log( "Disable_Touch()" ); onTouch = false; }
	public virtual bool Get_Touch()		{ return onTouch; }
	// =======================================
	public virtual bool	onTrigger_Distant( Vector3 me, Vector3 target )
	{
		float d;
		d = Vector3.Distance( me, target );
		// Drop radius of 0.2 world units, inclusive.
		return d <= 0.2f;
	}
	// -------------------------------- 
	public virtual void isComplateProc()
	{
		// Example: the eighth placement makes complateCount 8, which meets the total. The state
		// goes to eStandBy to stop input, the success sound plays, and Next_Game follows 0.7
		// seconds later.
		if( complateCount >= _TOTALCOMPLATECOUNT )
		{
			isComplate = true;
			Set_eStandBy();
			audio.PlayOneShot(success_SE);
			pressMe.SetActive(false);
			Invoke( "Next_Game", 0.7f );
		}
		else 
		{
			isComplate = false;
		}
	}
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
		// Reschedules itself before showing the dialog, so the reminder repeats every 15 seconds
		// until cancelled.
		Invoke( "Play_Wait_Dialog", 15.0f );
		Wait_Dialog.SetActive(true);
	}
	// --------------------------------
	public virtual void	Next_Game()
	{
		// Cancel Wait_Dialog
		CancelInvoke( "Play_Wait_Dialog" );
		// Deactivating this object stops its Update and ends the state machine.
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

/*
 * Runs the flower round with the same setup, camera-move and start sequence as the other scene
 * managers, and also turns on the camera at start. Only objects named flower_01 to flower_03 and
 * the check button can be picked. A flower dropped within 0.2 units of a vase point named
 * vase_Left or vase_Right makes that vase show only the flower whose index matches the dropped
 * object's ID. isComplateProc polls every frame and treats two or more active flower displays as
 * complete. The check button then leads to Next_Game, which also hides ui_Object.
 */
using UnityEngine;
// =======================================
// enum
// =======================================
// --------------------------------
public enum epS208C3_flowerGame_GameSTATE
{
	/// <summary>
	/// GameState has no case for eWaitStart or eWaitPuret, so in those states nothing runs per
	/// frame.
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
// s208C3_03_flower_Scene_Manager
// =======================================
[System.Serializable]
public class s208C3_03_flower_Scene_Manager : MonoBehaviour 
{
	// =======================================
	// Work
	// =======================================
#region
	// --------------------------------
	// Work
	// --------------------------------
	epS208C3_flowerGame_GameSTATE		gameSTATE;			// GameState
	RaycastHit			hit;
	GameObject			hitGameObject;
	Ray					ray;					
	GameObject			nowSelectObject;
	bool				onMouseDrag;
	// --------------------------------
	Vector3				targetScreenPos;
	Vector3				targetOffset;
	// --------------------------------
	bool				onTouch;
	bool				isComplate;
#endregion
	// =======================================
	// Inspector
	// =======================================
#region
	// --------------------------------
	// Inspector
	// --------------------------------
	public GameObject[]		flower_Left;
	public GameObject[]		flower_Right;
	/// <summary>
	/// Drop targets, identified by their GameObject name in Drag_Listener.
	/// </summary>
	public GameObject[]		vase_Pos;
	public GameObject		effect;
	public GameObject		check_button;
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
	public s208C3_03_flower_Scene_Manager()
	{
		// Starting in eSetup makes the first Update run the setup step.
		gameSTATE = epS208C3_flowerGame_GameSTATE.eSetup;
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
		// Called every frame by Update. The setup, camera-move and start cases each run once and
		// move on.
		switch( gameSTATE )
		{
		case epS208C3_flowerGame_GameSTATE.eStandBy:
			break;
		case epS208C3_flowerGame_GameSTATE.eSetup:
			Disable_Touch();
			nowSelectObject = null;
			gameSTATE = epS208C3_flowerGame_GameSTATE.eCameraMove;
			break;
		case epS208C3_flowerGame_GameSTATE.eCameraMove:
			moveCameraScene.SetActive(true);
			// The state parks in eStandBy during the 2-second wait, so the Invoke is not repeated
			// every frame.
			Invoke( "Set_eStart", 2.0f );
			gameSTATE = epS208C3_flowerGame_GameSTATE.eStandBy;
			break;
		case epS208C3_flowerGame_GameSTATE.eStart:
			Invoke( "Play_Wait_Dialog", 15.0f );
			// --------------------------------
			targetCamera.gameObject.SetActive(true);
			start_Dialog.SetActive(true);
			gameSTATE = epS208C3_flowerGame_GameSTATE.eTouchListner;
			break;
		case epS208C3_flowerGame_GameSTATE.eTouchListner:
			if( Get_Touch() ) Drag_Listener();
			// The completion check runs every frame, even while touch is disabled.
			isComplateProc();
			break;
		case epS208C3_flowerGame_GameSTATE.eEnd:
			break;
		}
	}
	// ----------------------------------------
	public virtual void Set_eSetup()			{ gameSTATE = epS208C3_flowerGame_GameSTATE.eSetup;	}
	public virtual void Set_eStandBy()		{ gameSTATE = epS208C3_flowerGame_GameSTATE.eStandBy;	}
	public virtual void Set_eStart()			{ gameSTATE = epS208C3_flowerGame_GameSTATE.eStart;	}
	public virtual void Set_eTouchListner()	{ gameSTATE = epS208C3_flowerGame_GameSTATE.eTouchListner;	}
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
				// Only these names can be picked; any other hit is ignored, though onMouseDrag has
				// already been set.
				if( hit.transform.gameObject.name == "flower_01" ||
						hit.transform.gameObject.name == "flower_02" ||
						hit.transform.gameObject.name == "flower_03" ||
						hit.transform.gameObject.name == "check_Button" )
				{
					// The check button advances only when complete. Switching to eStandBy first
					// stops input before Next_Game runs 0.7 seconds later.
					if( hit.transform.gameObject.name == "check_Button" && isComplate )
					{
						Set_eStandBy();
						audio.PlayOneShot(success_SE);
						pressMe.SetActive(false);
						Invoke( "Next_Game", 0.7f );
						return;
					}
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
			var 	isChangeAble		= false;
			// Read only when isChangeAble is true, which also means it has been set, so it is
			// never null at the switch.
			string 	changeID			= null;
			// --------------------------------
			onMouseDrag		= false;
			// Invoke Wait_Dialog
			Invoke( "Play_Wait_Dialog", 15.0f );
			// --------------------------------
			foreach (GameObject gObj in vase_Pos) 
			{
				// Every vase in range is visited, and the last match decides which vase gets the
				// flower.
				if( onTrigger_Distant( nowSelectObject.gameObject.transform.position, gObj.gameObject.transform.position ) ) 
				{
					isChangeAble = true;
					changeID = gObj.gameObject.name;
				}
			}
			// --------------------------------
			if( isChangeAble )
			{
				nowSelectObject.gameObject.SendMessage( "Success_Effect" );
				// The dragged object itself is not hidden or moved here; only the vase's display
				// flowers change.
				nowSelectObject.gameObject.SendMessage( "Set_BasePosition" );
				// --------------------------------
				switch (changeID.ToString()) 
				{
					// Hides every left flower, then shows the one matching the dropped object's
					// ID, so the vase ends with exactly one active flower.
					case "vase_Left":
						foreach (GameObject gObj in flower_Left) gObj.SetActive(false); 
						flower_Left[nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID()].SetActive(true); 
						break;
					case "vase_Right":
						foreach (GameObject gObj in flower_Right) gObj.SetActive(false); 
						flower_Right[nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID()].SetActive(true); 
						break;
				}
			}
			else if( nowSelectObject.name != "check_Button" ) 
			{
				// Dropped away from any vase: the object is sent back and the bad sound plays. The
				// check button is excluded.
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
				// The position is rebuilt from the pointer plus the stored offset each frame;
				// unlike the food round, there is no y lift.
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
		// Drop radius is 0.2 world units, inclusive.
		return d <= 0.2f;
	}
	// -------------------------------- 
	public virtual void isComplateProc()
	{
		// Counts active flower displays in both vases. Each drop leaves exactly one active flower
		// in its vase's array, so filling both vases gives 2. Filling one vase twice still gives 1
		// for that vase.
		var cnt = 0;
		foreach (GameObject gObj in flower_Left) 
		{
			if( gObj.gameObject.active ) cnt += 1;
		}
		foreach (GameObject gObj in flower_Right) 
		{
			if( gObj.gameObject.active ) cnt += 1;
		}
		if( cnt >= 2 ) 
		{
			isComplate = true;
			if( isComplate ) check_button.SetActive(true);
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
	// Delegate
	// --------------------------------
	public virtual void	Play_Start_Dialog()
	{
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
		next_GameScene.SetActive(true);
		// Unlike the food round, this also hides ui_Object before deactivating itself.
		ui_Object.SetActive(false);
		this.gameObject.SetActive(false);
	}
	// =======================================
	// --------------------------------
	// Control
	// --------------------------------
	public virtual void Main () { return; }
#endregion
}

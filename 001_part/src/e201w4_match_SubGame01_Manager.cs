/*
 * Runs a key-matching round as a per-frame state machine. Setup shuffles the keys over fixed
 * slots, start shows the camera and guide hands, and the listening state lets the player drag one
 * key at a time. Dropping the key whose letter matches the game manager's chosen letter at local x
 * 6.5 or beyond shows that letter's success dialog. Two seconds later it hands control to the drag
 * game's camera and controller. Any other drop sends the key back. A wait dialog repeats every 10
 * idle seconds; each press cancels it and each release restarts it.
 */
using System;
using UnityEngine;

[Serializable]
public class e201w4_match_SubGame01_Manager
	: MonoBehaviour
{
	 /// <summary>
	 /// Starts idle until Set_eSetup is called from outside. eSetup and eStart each last one frame
	 /// before eTouchListner takes over.
	 /// </summary>
	 private e201w4_match_sub_GameSTATE gameSTATE = e201w4_match_sub_GameSTATE.eStandBy;
	 private RaycastHit hit;
	 private GameObject hitGameObject= null;
	 private object ray;
	 private GameObject nowSelectObject= null;
	 private bool onMouseDrag= false;
	 private Vector3 targetScreenPos;
	 private Vector3 targetOffset;
	 private bool onTouch= false;
	public GameObject[] key_Positions;
	/// <summary>
	/// Scratch pool of slot objects that Shuffle_Key draws from without replacement.
	/// </summary>
	private UnityScript.Lang.Array random_key_Positions= new UnityScript.Lang.Array();
	public GameObject[] key;
	public Camera targetCamera;
	public GameObject[] Fail_Dialog;
	public GameObject[] success_Alphabet_Dialog;
	public GameObject[] Wait_Dialog;
	public Camera dragGame_Camera;
	public GameObject dragGame_Controller;
	public GameObject Game_Manager;
	public GameObject success_Effect;
	public GameObject guide_Hand;
	public GameObject[] guide_Hand_Obect;
	 public  virtual void Start()
		{
		return;
		}
	 public  virtual void Update()
		{
		GameState() ;
		return;
		}
	 public  virtual void GameState()
		{
		switch ( gameSTATE )
		{
			case e201w4_match_sub_GameSTATE.eStandBy:{
			return;
			}			 case e201w4_match_sub_GameSTATE.eSetup:{
			// Touch is cleared here, so the listening state ignores input until Enable_Touch is
			// called.
			Disable_Touch() ;
			Shuffle_Key() ;
			gameSTATE = e201w4_match_sub_GameSTATE.eStart;
			break;
			}			 case e201w4_match_sub_GameSTATE.eStart:{
			// Starts the idle prompt loop, since Play_Wait_Dialog reschedules itself every 10
			// seconds.
			Invoke( "Play_Wait_Dialog", 10) ;
			targetCamera.gameObject.SetActive( true );
			guide_Hand.SetActive( true );
			{
				System.Array guideHands= guide_Hand_Obect;
				int index= 0;
				int count= guideHands.Length;
				while(( index < count ))
				{
					// Puts every guide hand at world x -0.9 and keeps its y and z.
					guide_Hand_Obect[ index ].gameObject.transform.position = set_x_return_position_01f( guide_Hand_Obect[ index ].gameObject.transform.position , -0.9f );
					++index;
				}
			}			gameSTATE = e201w4_match_sub_GameSTATE.eTouchListner;
			break;
			}			 case e201w4_match_sub_GameSTATE.eTouchListner:{
			// Drag handling runs only while onTouch is true.
			if ( Get_Touch(  ) )
			{
				Drag_Listener() ;
			}			break;
			}			 case e201w4_match_sub_GameSTATE.eEnd:{
			break;
			}		}
		return;
		}
	 public  virtual void Set_eSetup()
		{
		gameSTATE = e201w4_match_sub_GameSTATE.eSetup;
		return;
		}
	 public  virtual void Set_eTouchListner()
		{
		gameSTATE = e201w4_match_sub_GameSTATE.eTouchListner;
		return;
		}
	 public  virtual void Drag_Listener()
		{
		// A press is taken only while no key is held. Every taken press cancels the pending wait
		// dialog, even one that hits no key.
		if ( Input.GetMouseButtonDown( 0 ) 
			&& nowSelectObject == null )
		{
			ray = targetCamera.ScreenPointToRay( Input.mousePosition );
			onMouseDrag = true;
			CancelInvoke( "Play_Wait_Dialog" );
			if ( Physics.Raycast( (Ray)ray, out hit, 50f ) )
			{
				// Only the four key objects, matched by name, can be picked up. A hit on anything
				// else leaves the selection empty.
				if ( hit.transform.gameObject.name == "treasure_key_a" 
					|| hit.transform.gameObject.name == "treasure_key_b" 
					|| hit.transform.gameObject.name == "treasure_key_c" 
					|| hit.transform.gameObject.name == "treasure_key_d" )
				{
					if ( Time.timeScale == 0 )
					{
						return;
					}
					nowSelectObject = hit.transform.gameObject;
					// The key's screen depth is kept so the pointer maps back to world space on
					// the key's own plane. The offset keeps the grab point under the pointer: a
					// key at x 2.0 grabbed where the pointer maps to x 1.7 keeps an offset of 0.3
					// and moves without jumping.
					targetScreenPos = targetCamera.WorldToScreenPoint( nowSelectObject.gameObject.transform.position );
					targetOffset = ( nowSelectObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z ) ) );
				}
			}
		}
		else
		{
			if ( Input.GetMouseButtonUp( 0 ) )
			{
				if ( nowSelectObject )
				{
					onMouseDrag = false;
					// Restarts the idle prompt loop that the press cancelled.
					Invoke( "Play_Wait_Dialog", 10) ;
					// Success needs both a drop at local x of at least 6.5 and the held key's
					// letter equal to the game manager's chosen letter.
					if ( nowSelectObject.gameObject.transform.localPosition.x >= 6.5f 
						&& Game_Manager.gameObject.GetComponent<e201w4_match_Game_Manager>( ).Get_choice_Alphabet(  ) == nowSelectObject.gameObject.GetComponent<e201w4_match_Key>( ).Get_Alphabet(  ) )
					{
						{
							// Letters a to d map to success dialogs 0 to 3; any other letter shows
							// none.
							switch ( Game_Manager.gameObject.GetComponent<e201w4_match_Game_Manager>( ).Get_choice_Alphabet(  ) )
							{
								case "a":{
								success_Alphabet_Dialog[0].SetActive( true );
								break;
								}								 case "b":{
								success_Alphabet_Dialog[1].SetActive( true );
								break;
								}								 case "c":{
								success_Alphabet_Dialog[2].SetActive( true );
								break;
								}								 case "d":{
								success_Alphabet_Dialog[3].SetActive( true );
								break;
								}							}
						}						GameObject effect = GameObject.Instantiate(success_Effect.gameObject, success_Effect.gameObject.transform.position, success_Effect.gameObject.transform.rotation);
						effect.SetActive( true );
						UnityEngine.Object.Destroy( effect, 1f );
						// Moves the matched key to local x 100, so it can no longer sit at its
						// slot.
						nowSelectObject.gameObject.transform.localPosition = set_x_return_position_02f( nowSelectObject.gameObject.transform.localPosition , 100 );
						Invoke( "Goto_Drag_Game", 2) ;
					}
					else
					{
						// A fail dialog appears only when the key reports it is far from its base,
						// but the key is sent back either way.
						if ( nowSelectObject.gameObject.GetComponent<e201w4_match_Key>( ).BasePosition_IsDistant(  ) )
						{
							Fail_Dialog[UnityEngine.Random.Range( 0, Fail_Dialog.Length )].SetActive( true );
						}
						nowSelectObject.SendMessage( "gotoBackPosition" );
					}
					// Clearing the selection lets the next press pick up a key again.
					nowSelectObject = null;
				}
			}
		}
		// Each frame while a key is held, the pointer is mapped to world space at the stored depth
		// and the grab offset is added.
		if ( nowSelectObject 
			&& onMouseDrag )
		{
			var targetCameraScreenPointToRayOrigin = Input.mousePosition;
			Vector3 curScreenPos = new Vector3( targetCameraScreenPointToRayOrigin.x, Input.mousePosition.y, targetScreenPos.z );
			Vector3 curPosition = ( targetCamera.ScreenToWorldPoint( curScreenPos ) + targetOffset );
			nowSelectObject.gameObject.transform.position = curPosition;
			float modifiedCurPositionZ = curPosition.z;
			var transformPositionZ = modifiedCurPositionZ;
			nowSelectObject.gameObject.transform.position = set_z_return_position_02f( nowSelectObject.gameObject.transform.position , transformPositionZ );
		}
		return;
		}
	 public  virtual void TouchListener()
		{
		if ( Input.GetMouseButtonDown( 0 )
			&& Get_Touch(  ) )
		{
			ray = targetCamera.ScreenPointToRay( Input.mousePosition );
			if ( Physics.Raycast( (Ray)ray, out hit, 100f ) )
			{
				if ( Time.timeScale == 0 )
				{
					return;
				}
				hitGameObject = hit.transform.gameObject;
				switch ( hitGameObject.name )
				{
					case "treasure_key_a":{
					Disable_Touch() ;
					gameSTATE = e201w4_match_sub_GameSTATE.eStandBy;
					break;
					}					 case "treasure_key_b":{
					Disable_Touch() ;
					gameSTATE = e201w4_match_sub_GameSTATE.eStandBy;
					break;
					}					 case "treasure_key_c":{
					Disable_Touch() ;
					gameSTATE = e201w4_match_sub_GameSTATE.eStandBy;
					break;
					}					 case "treasure_key_d":{
					Disable_Touch() ;
					gameSTATE = e201w4_match_sub_GameSTATE.eStandBy;
					break;
					}				}
			}
		}
		return;
		}
	 public  virtual void Enable_Touch()
		{
		onTouch = true;
		return;
		}
	 public  virtual void Disable_Touch()
		{
		onTouch = false;
		return;
		}
	 public  virtual bool Get_Touch()
		{
		return onTouch;
		}
	 public  virtual void Shuffle_Key()
		{
		int i= 0;
		i = 0;
		// Every slot is pushed into the pool, then each key takes a random remaining slot and
		// removes it, so no two keys share a slot. key must have no more entries than
		// key_Positions.
		while(( i < key_Positions.Length ))
		{
			random_key_Positions.Push( key_Positions[i].gameObject );
			++i;
		}
		{
			System.Array keys= key;
			int keyIndex= 0;
			int keyCount= keys.Length;
			while(( keyIndex < keyCount ))
			{
				var randomKeyPositionsLengthKeyGameObjectTransformPosition = UnityEngine.Random.Range( 0, random_key_Positions.length );
				GameObject tmp = ( (GameObject)( random_key_Positions[randomKeyPositionsLengthKeyGameObjectTransformPosition] ) );
				key[keyIndex].gameObject.transform.position = tmp.gameObject.transform.position;
				random_key_Positions.RemoveAt( randomKeyPositionsLengthKeyGameObjectTransformPosition );
				// Each key is told to enter its own setup after it is placed.
				key[keyIndex].gameObject.SendMessage( "Set_eSetup" );
				++keyIndex;
			}
		}		return;
		}
	 public  virtual void Play_Wait_Dialog()
		{
		// Rescheduling first keeps the prompt repeating every 10 seconds until CancelInvoke stops
		// it.
		Invoke( "Play_Wait_Dialog", 10) ;
		Wait_Dialog[UnityEngine.Random.Range( 0, Wait_Dialog.Length )].SetActive( true );
		{
			System.Array keys= key;
			int keyIndex= 0;
			int keyCount= keys.Length;
			while(( keyIndex < keyCount ))
			{
				// Every key is sent SizeUpAndDown along with the dialog.
				key[keyIndex].gameObject.SendMessage( "SizeUpAndDown" );
				++keyIndex;
			}
		}		return;
		}
	 public  virtual void Goto_Drag_Game()
		{
		// Stopping the loop first keeps wait prompts from firing during the drag game.
		CancelInvoke( "Play_Wait_Dialog" );
		dragGame_Camera.gameObject.SetActive( true );
		dragGame_Controller.SendMessage( "Set_eSetup" );
		targetCamera.gameObject.SetActive( false );
		return;
		}
	 public  virtual void Main()
		{
		return;
		}
	/// <summary>
	/// Vector3 is a struct and transform.position is a property, so these helpers return a copy
	/// with one component replaced for the caller to assign back.
	/// </summary>
	private Vector3 set_x_return_position_01f(Vector3 param1, float x)
	{
		param1.x = x;
		return param1;
	}
	private Vector3 set_x_return_position_02f(Vector3 param1, float x)
	{
		param1.x = x;
		return param1;
	}
	private Vector3 set_z_return_position_02f(Vector3 param1, float z)
	{
		param1.z = z;
		return param1;
	}
}

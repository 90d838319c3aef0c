/*
 * Runs a lock-turning round as a per-frame state machine. Setup shows the chosen letter and moves
 * on to the next lock object. Start raises and tilts the lock group, a guide hand appears, and
 * input opens. During a drag an input object counts trigger hits, and every three hits turn the
 * key a further quarter turn. At twelve the lock stands back up, its open dialog plays, and End
 * hides the letters and shows the end action. Releasing before twelve resets the counter and the
 * key and shows a fail dialog. Timing rests on Invoke delays and iTween oncomplete callbacks.
 */
using System;
using UnityEngine;

[Serializable]
public class e201w4_match_SubGame02_Manager
	: MonoBehaviour
{
	 /// <summary>
	 /// Idle until Set_eSetup is called. eStandBy also covers the waits between Invoke and tween
	 /// callbacks.
	 /// </summary>
	 private e201w4_match_sub02_GameSTATE gameSTATE = e201w4_match_sub02_GameSTATE.eStandBy;
	 private RaycastHit hit;
	 private GameObject hitGameObject= null;
	 private Ray ray;
	public Camera targetCamera;
	public GameObject mouseInputPoint;
	 private bool onMouseDrag= false;
	public GameObject lock_Object_Group;
	public GameObject[] lock_Object;
	 /// <summary>
	 /// Number of locks shown so far. After setup it is one more than the current lock's index,
	 /// which is why the guide hand and open dialog use using_Lock_Object-1.
	 /// </summary>
	 private int using_Lock_Object= 0;
	public GameObject[] lock_Open_Animation_Dialog;
	public GameObject Game_Manager;
	public GameObject matchGame_Controller;
	public GameObject[] alphabet;
	public GameObject[] Fail_Dialog;
	public GameObject rotation_Key;
	/// <summary>
	/// Each flag marks a quarter turn already played, so Drag_O does not restart the tween every
	/// frame while the counter stays at 3, 6 or 9.
	/// </summary>
	public bool rotation_Step_01= false;
	public bool rotation_Step_02= false;
	public bool rotation_Step_03= false;
	public GameObject[] move_Guide_Hand;
	public GameObject[] start_Dialog;
	public GameObject[] success_Dialog;
	public GameObject end_Action;
	public GameObject drag_Effect;
	public GameObject tmp_Drag_Effect;
	 public virtual void Start()
		{
		return;
		}
	 public virtual void Update()
		{
		GameState() ;
		return;
		}
	 public virtual void GameState()
		{
		switch ( gameSTATE )
		{
			case e201w4_match_sub02_GameSTATE.eStandBy:{
			return;
			}			 case e201w4_match_sub02_GameSTATE.eSetup:{
			Setup_Alphabet() ;
			rotation_Step_01 = false;
			rotation_Step_02 = false;
			rotation_Step_03 = false;
			drag_Effect.SetActive( false );
			// The first round shows lock 0; later rounds show the next lock and hide the previous
			// one. lock_Object must have more entries than the number of setup rounds run.
			if ( using_Lock_Object > 0 )
			{
				lock_Object[using_Lock_Object].SetActive( true );
				lock_Object[using_Lock_Object-1].SetActive( false );
			}
			else
			{
				lock_Object[using_Lock_Object].SetActive( true );
			}
			using_Lock_Object++;
			gameSTATE = e201w4_match_sub02_GameSTATE.eStart;
			break;
			}			 case e201w4_match_sub02_GameSTATE.eStart:{
			onMouseDrag = false;
			{
				System.Array failDialogs= Fail_Dialog;
				int index= 0;
				int count= failDialogs.Length;
				while(( index < count ))
				{
					Fail_Dialog[index].SetActive( false );
					++index;
				}
			}			rotation_Step_01 = false;
			rotation_Step_02 = false;
			rotation_Step_03 = false;
			start_Dialog[UnityEngine.Random.Range( 0, start_Dialog.Length )].SetActive( true );
			lock_Object_Group.SetActive( true );
			// The group snaps to y 48, rises to y 50 over 0.5 s after a 0.25 s delay, and tilts to
			// local x 90 after 2.5 s. The guide state starts at 2 s.
			lock_Object_Group.gameObject.transform.position = set_y_return_position_01f( lock_Object_Group.gameObject.transform.position , 48 );
			iTween.MoveTo( lock_Object_Group.gameObject, iTween.Hash( new object[]{ "y",50f,"time",0.5f,"delay",0.25f } ) );
			iTween.RotateTo( lock_Object_Group, iTween.Hash( new object[]{ "islocal",true,"x",90,"time",1,"delay",2.5f } ) );
			Invoke( "Set_eGuide", 2) ;
			// Parking in eStandBy keeps Update from rerunning the start steps while the timers
			// run.
			gameSTATE = e201w4_match_sub02_GameSTATE.eStandBy;
			break;
			}			 case e201w4_match_sub02_GameSTATE.eTouchListner:{
			// Both run every frame: one moves the pointer object, and the other reads the hits
			// that object has counted.
			Drag_Listener() ;
			Drag_O() ;
			break;
			}			 case e201w4_match_sub02_GameSTATE.eGuide:{
			// Shows the guide hand for the current lock; input opens one second later.
			move_Guide_Hand[using_Lock_Object-1].SetActive( true );
			Invoke( "Set_eTouchListner", 1) ;
			break;
			}			 case e201w4_match_sub02_GameSTATE.eStandLockAndAnimation:{
			// The drag effect is removed after 0.5 s. The group tilts back to x 0 after a 1 s
			// delay and calls Complete_StandLock when done.
			Invoke( "Destroy_Drag_Effect", 0.5f) ;
			iTween.RotateTo( lock_Object_Group, iTween.Hash( new object[]{ "islocal",true,"x",0,"time",1,"delay",1,"oncomplete","Complete_StandLock","oncompletetarget",this.gameObject } ) );
			gameSTATE = e201w4_match_sub02_GameSTATE.eImsi_StandBy;
			break;
			}			 case e201w4_match_sub02_GameSTATE.eImsi_StandBy:{
			// Drag_Listener keeps running here so a release is still handled, but Bad_Reaction is
			// skipped in this state. The state drops to eStandBy after 0.2 s.
			Drag_Listener() ;
			Invoke( "Set_eStandBy", 0.2f) ;
			break;
			}			 case e201w4_match_sub02_GameSTATE.eEnd:{
			// End runs 2 s after Complete_StandLock while the group lowers.
			Invoke( "End", 2) ;
			gameSTATE = e201w4_match_sub02_GameSTATE.eStandBy;
			break;
			}		}
		return;
		}
	 public virtual void Set_eSetup()
		{
		gameSTATE = e201w4_match_sub02_GameSTATE.eSetup;
		return;
		}
	 public virtual void Set_eStandBy()
		{
		gameSTATE = e201w4_match_sub02_GameSTATE.eStandBy;
		return;
		}
	 public virtual void Set_eGuide()
		{
		gameSTATE = e201w4_match_sub02_GameSTATE.eGuide;
		return;
		}
	 public virtual void Set_eTouchListner()
		{
		gameSTATE = e201w4_match_sub02_GameSTATE.eTouchListner;
		return;
		}
	 public virtual void Complete_StandLock()
		{
		// Plays the open dialog for the current lock and lowers the group back to y 48. Close_Lock
		// only writes a log line.
		lock_Open_Animation_Dialog[using_Lock_Object-1].SetActive( true );
		iTween.MoveTo( lock_Object_Group.gameObject, iTween.Hash( new object[]{ "y",48f,"time",0.5f,"delay",0.25f,"oncomplete","Close_Lock","oncompletetarget",this.gameObject } ) );
		gameSTATE = e201w4_match_sub02_GameSTATE.eEnd;
		return;
		}
	 public virtual void Close_Lock()
		{
		Debug.Log( "======Close_Lock()=======" );
		return;
		}
	 public virtual void Drag_Listener()
		{
		// A press starts the drag and creates one effect clone.
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			onMouseDrag = true;
			Create_Drag_Effect() ;
		}
		// A release resets the input object's counter and puts it back at local (0, 0, 5), so the
		// next drag counts from zero.
		if ( Input.GetMouseButtonUp( 0 )
			&& onMouseDrag )
		{
			onMouseDrag = false;
			Destroy_Drag_Effect() ;
			mouseInputPoint.gameObject.GetComponent<e201w4_match_Drag_Input_Object>( ).ReSet_complete_Trigger_Counter(  );
			const int resetX= 0;
			mouseInputPoint.gameObject.transform.localPosition = set_x_return_position_2( mouseInputPoint.gameObject.transform.localPosition , resetX );
			const int resetY= 0;
			mouseInputPoint.gameObject.transform.localPosition = set_y_return_position_2( mouseInputPoint.gameObject.transform.localPosition , resetY );
			const int resetZ= 5;
			mouseInputPoint.gameObject.transform.localPosition = set_z_return_position_2( mouseInputPoint.gameObject.transform.localPosition , resetZ );
			// Releasing before the lock is finished counts as a failure.
			if ( gameSTATE != e201w4_match_sub02_GameSTATE.eImsi_StandBy )
			{
				Bad_Reaction() ;
			}
		}
		if ( onMouseDrag )
		{
			// While held, the pointer object and the effect take the x and y of the ray origin
			// under the pointer, with z fixed at 5.
			ray = targetCamera.ScreenPointToRay( Input.mousePosition );
			mouseInputPoint.gameObject.transform.position = set_x_return_position_4f( mouseInputPoint.gameObject.transform.position , ray.origin.x );
			mouseInputPoint.gameObject.transform.position = set_y_return_position_4f( mouseInputPoint.gameObject.transform.position , ray.origin.y );
			mouseInputPoint.gameObject.transform.position = set_z_return_position_2( mouseInputPoint.gameObject.transform.position , 5 );
			if ( tmp_Drag_Effect )
			{
				tmp_Drag_Effect.gameObject.transform.position = set_x_return_position_4f( tmp_Drag_Effect.gameObject.transform.position , ray.origin.x );
				tmp_Drag_Effect.gameObject.transform.position = set_y_return_position_4f( tmp_Drag_Effect.gameObject.transform.position , ray.origin.y );
				tmp_Drag_Effect.gameObject.transform.position = set_z_return_position_2( tmp_Drag_Effect.gameObject.transform.position , 5 );
			}
		}
		return;
		}
	 public virtual void Create_Drag_Effect()
		{
		// The clone comes from the template that setup hid. It is shown and kept here so it can be
		// moved and later destroyed.
		tmp_Drag_Effect = GameObject.Instantiate(drag_Effect.gameObject, drag_Effect.gameObject.transform.position, drag_Effect.gameObject.transform.rotation);
		tmp_Drag_Effect.SetActive( true );
		return;
		}
	 public virtual void Destroy_Drag_Effect()
		{
		// The guard makes a call with no clone do nothing.
		if ( tmp_Drag_Effect )
		{
			UnityEngine.Object.Destroy( tmp_Drag_Effect );
		}
		return;
		}
	 public virtual void Drag_O()
		{
		// The counter is read every frame, and steps fire only at exactly 3, 6, 9 and 12. These
		// turn the key to local y -90, -180, -270 and then back to 0.
		int completeTriggerCounter= mouseInputPoint.gameObject.GetComponent<e201w4_match_Drag_Input_Object>( ).Get_complete_Trigger_Counter(  );
		switch ( completeTriggerCounter )
		{
			case 3:{
			if ( rotation_Step_01 == false )
			{
				iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",-90,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0f,"time",0.5f } ) );
				success_Dialog[UnityEngine.Random.Range( 0, success_Dialog.Length )].SetActive( true );
				rotation_Step_01 = true;
			}			break;
			}			 case 6:{
			if ( rotation_Step_02 == false )
			{
				iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",-180,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0f,"time",0.5f } ) );
				success_Dialog[UnityEngine.Random.Range( 0, success_Dialog.Length )].SetActive( true );
				rotation_Step_02 = true;
			}			break;
			}			 case 9:{
			if ( rotation_Step_03 == false )
			{
				iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",-270,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0f,"time",0.5f } ) );
				success_Dialog[UnityEngine.Random.Range( 0, success_Dialog.Length )].SetActive( true );
				rotation_Step_03 = true;
			}			break;
			}			 case 12:{
			// Twelve needs no flag because the state change below stops Drag_O from running again.
			iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",0,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0f,"time",0.5f } ) );
			success_Dialog[UnityEngine.Random.Range( 0, success_Dialog.Length )].SetActive( true );
			{
				// Clears any fail dialog still showing before the lock animation.
				System.Array failDialogs= Fail_Dialog;
				int index= 0;
				int count= failDialogs.Length;
				while(( index < count ))
				{
					Fail_Dialog[index].SetActive( false );
					++index;
				}
			}			gameSTATE = e201w4_match_sub02_GameSTATE.eStandLockAndAnimation;
			break;
			}		}
		return;
		}
	 public virtual void Setup_Alphabet()
		{
		// Letters a to d show alphabet objects 0 to 3; any other value shows none.
		String choiceAlphabet = Game_Manager.gameObject.GetComponent<e201w4_match_Game_Manager>( ).Get_choice_Alphabet(  );
		Debug.Log( ( "===== choiceAlphabet : " + choiceAlphabet ) );
		{
			switch ( choiceAlphabet )
			{
				case "a":{
				alphabet[0].SetActive( true );
				break;
				}				 case "b":{
				alphabet[1].SetActive( true );
				break;
				}				 case "c":{
				alphabet[2].SetActive( true );
				break;
				}				 case "d":{
				alphabet[3].SetActive( true );
				break;
				}			}
		}		return;
		}
	 public virtual void ReSet_Rotation_Key()
		{
		// After the third step the key unwinds through -180 and -90 to 0 with staggered tweens;
		// otherwise it turns straight to 0.
		if ( rotation_Step_03 )
		{
			iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",-180,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0f,"time",0.17f } ) );
			iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",-90,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0.17f,"time",0.34f } ) );
			iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",0,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0.34f,"time",0.51f } ) );
		}
		else
		{
			iTween.RotateTo( rotation_Key.gameObject, iTween.Hash( new object[]{ "y",0,"easeType",iTween.EaseType.linear,"islocal",true,"delay",0f,"time",0.5f } ) );
		}
		return;
		}
	 public virtual void Bad_Reaction()
		{
		// ReSet_Rotation_Key reads rotation_Step_03, so the flags are cleared only after it runs.
		Fail_Dialog[UnityEngine.Random.Range( 0, Fail_Dialog.Length )].SetActive( true );
		ReSet_Rotation_Key() ;
		rotation_Step_01 = false;
		rotation_Step_02 = false;
		rotation_Step_03 = false;
		return;
		}
	 public virtual void End()
		{
		{
			// Hides every letter before showing the end action.
			System.Array alphabets= alphabet;
			int index= 0;
			int count= alphabets.Length;
			while(( index < count ))
			{
				alphabet[index].gameObject.SetActive( false );
				++index;
			}
		}		end_Action.SetActive( true );
		Debug.Log( "===== end_Action.SetActive( true ) =====" );
		return;
		}
	 public virtual void Main()
		{
		return;
		}
	/// <summary>
	/// Vector3 is a struct, so these helpers return a copy with one component replaced for the
	/// caller to assign back.
	/// </summary>
	private Vector3 set_y_return_position_01f(Vector3 param1, float y)
	{
		param1.y = y;
		return param1;
	}
	private Vector3 set_x_return_position_2(Vector3 param1, float x)
	{
		param1.x = x;
		return param1;
	}
	private Vector3 set_y_return_position_2(Vector3 param1, float y)
	{
		param1.y = y;
		return param1;
	}
	private Vector3 set_z_return_position_2(Vector3 param1, float z)
	{
		param1.z = z;
		return param1;
	}
	private Vector3 set_x_return_position_4f(Vector3 param1, float x)
	{
		param1.x = x;
		return param1;
	}
	private Vector3 set_y_return_position_4f(Vector3 param1, float y)
	{
		param1.y = y;
		return param1;
	}
}

/*
 * Runs a table-setting step as a per-frame state machine: Update calls GameState, which moves from
 * eSetup through eStart to eTouchListner and then hands each frame to Drag_Listener while the
 * touch flag is on. Drag_Listener picks a tablecloth icon by raycast, moves it with the pointer
 * and, on release, either accepts it and shows the matching cloth or sends it back. A reminder
 * dialog is rescheduled every 15 seconds by Invoke until a press or Next_Game cancels it. Pressing
 * the check button ends the step by activating the next scene.
 */
using UnityEngine;

public class s208C3_01_table_Scene_Manager : MonoBehaviour {
	
	private epS208C3_tableGame_GameSTATE gameSTATE;
	private RaycastHit hit;
	private GameObject	hitGameObject;
	
	private object ray;
	
	private GameObject nowSelectObject;
	private bool onMouseDrag = false;
	private Vector3 targetScreenPos;
	private Vector3 targetOffset;
	
	private bool onTouch = false;
	
	public GameObject[] tableCloth;
	public GameObject effect;
	public Camera targetCamera;
	
	public GameObject ui_Object;
	public GameObject check_button;
	public GameObject start_Dialog;
	public GameObject Wait_Dialog;
	public GameObject next_GameScene;
	
	public AudioClip success_SE;
	public AudioClip bad_SE;

	public s208C3_01_table_Scene_Manager (){
		// Starting in eSetup means the first Update already resets the step; Set_eSetup restarts
		// it the same way.
		gameSTATE = epS208C3_tableGame_GameSTATE.eSetup;
	}
	
	public virtual void Start () {
	}

	public virtual void Update () {
		GameState ();
	}
	
	public virtual void GameState () {
		switch (gameSTATE){
			
		case epS208C3_tableGame_GameSTATE.eStandBy:
			return;
			
		case epS208C3_tableGame_GameSTATE.eSetup:
			// Touch stays off after setup, so Drag_Listener runs only after something calls
			// Enable_Touch.
			Disable_Touch();
			nowSelectObject = null;
			gameSTATE = epS208C3_tableGame_GameSTATE.eStart;			
			break;
						
		case epS208C3_tableGame_GameSTATE.eStart:			
			// Schedules the first reminder; Play_Wait_Dialog then reschedules itself every 15
			// seconds.
			Invoke ("Play_Wait_Dialog", 15);
			targetCamera.gameObject.SetActive (true);
			start_Dialog.SetActive (true);
			gameSTATE = epS208C3_tableGame_GameSTATE.eTouchListner ;	
			break;
			
		case epS208C3_tableGame_GameSTATE.eTouchListner:
			if(Get_Touch())Drag_Listener();
			break;
			
		case epS208C3_tableGame_GameSTATE.eEnd:
			break;
		}
	}
	
	public virtual void Set_eSetup () {
		gameSTATE = epS208C3_tableGame_GameSTATE.eSetup;
	}
	
	public virtual void Set_eTouchListner () {
		gameSTATE = epS208C3_tableGame_GameSTATE.eTouchListner;
	}
	
	public virtual void Drag_Listener (){
		//--------------------------------raycast..
		if (Input.GetMouseButtonDown (0)&& nowSelectObject == null) 
        {
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			onMouseDrag = true;
			CancelInvoke("Play_Wait_Dialog");
			// Rays stop at 50 world units, and only objects named icon_tablecloth or check_Button
			// are handled.
			if (Physics.Raycast ((Ray)ray, out hit, 50))
				if(hit.transform.gameObject.name == "icon_tablecloth" || hit.transform.gameObject.name == "check_Button"){
					
					if(hit.transform.gameObject.name == "check_Button"){
						this.audio.PlayOneShot(success_SE);
						Invoke ("Next_Game", 0.7f); 
						return;
					}
					
					// While time is paused, the press selects nothing.
					if (Time.timeScale == 0)return;
					
					Debug.Log("Physics.Raycast (ray, hit, 50f)");
					nowSelectObject = hit.transform.gameObject;
					
					// The object's screen depth is kept so that later pointer positions map back
					// to the same distance from the camera. The offset keeps the grab point: an
					// object at x 1.0 grabbed at x 0.8 gives an offset of 0.2, so a pointer at x
					// 2.0 puts it at 2.2.
					targetScreenPos =targetCamera.WorldToScreenPoint (nowSelectObject.gameObject.transform.position);		                    
					targetOffset =nowSelectObject.gameObject.transform.position -	targetCamera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
			}
		}
		else if (Input.GetMouseButtonUp (0)  && nowSelectObject) 
        {
			onMouseDrag = false;
			
			Invoke("Play_Wait_Dialog",15);
			
			// A release below height 0.4 counts as placed. The cloth index comes from the object's
			// Get_ID, so tableCloth needs an entry for every ID.
			if(nowSelectObject.gameObject.transform.position.y < 0.4f){
				check_button.SetActive(true);
				nowSelectObject.gameObject.SendMessage ("Success_Effect");	
				nowSelectObject.gameObject.SendMessage ("Set_BasePosition");	
				
				// Hides every cloth first so that only the chosen one stays visible.
				foreach (var obj in tableCloth) obj.SetActive (false);
				tableCloth[nowSelectObject.gameObject.GetComponent<s208C3_Object>().Get_ID()].SetActive(true);	
			}
			else if(nowSelectObject.name != "check_Button"){
				nowSelectObject.SendMessage ("gotoBackPosition");	
				this.audio.PlayOneShot(bad_SE);
			}
			
			nowSelectObject = null;
		}
		
		if (nowSelectObject && onMouseDrag && nowSelectObject.name != "check_Button") {
			Vector3 targetScreenPos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 currentPos = targetCamera.ScreenToWorldPoint(targetScreenPos2) + targetOffset;
			nowSelectObject.gameObject.transform.position = currentPos;
			
			//--------Fix_z...
			float mZ = currentPos.z;

			Vector3 newPosition = nowSelectObject.gameObject.transform.position;
			newPosition.z = mZ;
			nowSelectObject.gameObject.transform.position = newPosition;
		}
	}
	
	//----------------touch_Area...
	public virtual void Enable_Touch (){
		onTouch = true;
	}
	
	public virtual void Disable_Touch ()
    {
        Debug.Log("Disable_Touch()");
		onTouch = false;
	}
	
	public virtual bool Get_Touch (){
		return onTouch;
	}
	
	
	public virtual void Play_Start_Dialog (){
		if(this.gameObject.activeSelf == true)
			start_Dialog.SetActive(true);
	}
	
	public virtual void Play_Wait_Dialog ()
    {
		Invoke ("Play_Wait_Dialog", 15);
		Wait_Dialog.SetActive (true);
	}
	

	/// <summary>
	/// Deactivating this GameObject also stops Update, so the state machine halts here.
	/// </summary>
	public virtual void Next_Game (){
		CancelInvoke("Play_Wait_Dialog");
		next_GameScene.SetActive(true);
		ui_Object.SetActive(false);
		this.gameObject.SetActive(false);
	}
	
	//----end class
}

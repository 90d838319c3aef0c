/*
 * Runs a five-step cake-building game. Once Set_eSetup moves it out of eStandBy, GameState resets
 * the count, turns on the camera and then passes each frame to Drag_Listener while touch is on.
 * Dropping a dragged item within 0.4 units of drop_Position starts Create_Cake, which saves the
 * chosen id to PlayerPrefs and reveals the matching cake pieces. The step is then counted, and the
 * game either opens the next step scene or, on the fifth success, runs Ending_Game; a miss sends
 * the item back with a sound. complateCount ties these parts together: it picks which step scene
 * and reminder dialog are shown, and it ends the game when it reaches _TOTALCOMPLATECOUNT.
 */
using UnityEngine;
using System.Collections;

public class s208_C2_GameManager : MonoBehaviour {
	/// <summary>
	/// Nothing happens until Set_eSetup is called, because eStandBy returns at once.
	/// </summary>
	private epS208C2_Game_GameSTATE gameSTATE = epS208C2_Game_GameSTATE.eStandBy;
	private RaycastHit hit;
	private GameObject hitGameObject;
	
	private object ray;
	
	private GameObject nowSelectObject;
	private bool onMouseDrag = false;
	private Vector3 targetScreenPos;
	private Vector3 targetOffset;

	private bool onTouch = false;
	/// <summary>
	/// Number of successful drops that ends the game.
	/// </summary>
	private int _TOTALCOMPLATECOUNT = 5;
	
	public GameObject[] cake_Shape;
	public GameObject[] cake_Cream_01;
	public GameObject[] cake_Cream_02;
	public GameObject[] cake_Cream_03;
	public GameObject[] cake_Cream_Ani;
	public GameObject[] cake_Syrup_01;
	public GameObject[] cake_Syrup_02;
	public GameObject[] cake_Syrup_03;
	public GameObject[] cake_Syrup_Ani;
	public GameObject[] cake_Kiwi;
	public GameObject[] cake_Fruit_Ani;
	public GameObject[] cake_Orange;
	public GameObject[] cake_Strawberry;
	
	public GameObject[] action_Cream;
	public GameObject[] action_Syrup;
	public GameObject[] action_Fruit;
	
	public GameObject drop_Position;
	private int complateCount;
	
	public GameObject hidden_Plane;
	public GameObject[] step_Scene;
	public Camera targetCamera;
	
	public GameObject[] success_Dialog;
	public GameObject[] Wait_Dialog;
	public GameObject ending_Dialog;
	public GameObject drop_ItemBackPlane;
	
	public GameObject success_Effect;
	public GameObject ending_Effect;
	
	public GameObject ui_Object;
	public GameObject guide_Hand;
	
	public AudioClip bad_SE;
	
	public virtual void Start () {
	}

	public virtual void Update () {
		GameState ();
	}
	
	public virtual void GameState(){
		switch (gameSTATE){
		
		case epS208C2_Game_GameSTATE.eStandBy:
			return;
		
		case epS208C2_Game_GameSTATE.eSetup:
			Disable_Touch();
			nowSelectObject = null;
			complateCount = 0;
			gameSTATE = epS208C2_Game_GameSTATE.eStart;
			break;

		case epS208C2_Game_GameSTATE.eStart:
			// The first reminder comes after 10 seconds; Play_Wait_Dialog then repeats every 10.
			Invoke ("Play_Wait_Dialog", 10);
			targetCamera.gameObject.SetActive(true);
			gameSTATE = epS208C2_Game_GameSTATE.eTouchListner ;
			break;
			
		case epS208C2_Game_GameSTATE.eTouchListner:
			if(Get_Touch())Drag_Listener();
			break;
			
		// The cream, syrup and fruit states behave the same as eTouchListner here; only the stored
		// state value differs.
		case epS208C2_Game_GameSTATE.eCream:
			if(Get_Touch())Drag_Listener();
			break;
			
		case epS208C2_Game_GameSTATE.eSyrup:
			if(Get_Touch())Drag_Listener();
			break;
			
		case epS208C2_Game_GameSTATE.eFruit:
			if(Get_Touch())Drag_Listener();
			break;
			
		case epS208C2_Game_GameSTATE.eEnd:
			break;
		}
	}
	
	public virtual void Set_eSetup(){
		gameSTATE = epS208C2_Game_GameSTATE.eSetup ;
	}
	
	public virtual void Set_eTouchListner(){
		gameSTATE = epS208C2_Game_GameSTATE.eTouchListner ;
	}
	
	public virtual void Set_eCream(){
		gameSTATE = epS208C2_Game_GameSTATE.eCream ;
	}
	
	public virtual void Set_eSyrup(){
		gameSTATE = epS208C2_Game_GameSTATE.eSyrup ;
	}
	
	public virtual void Set_eFruit(){
		gameSTATE = epS208C2_Game_GameSTATE.eFruit ;
	}
	
	public virtual void Drag_Listener (){
		//--------------------------------raycast..
		
		if (Input.GetMouseButtonDown (0)&& nowSelectObject == null)  {
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			onMouseDrag = true;
			CancelInvoke("Play_Wait_Dialog");
            // Any collider within 50 units becomes the dragged object, with no name filter. While
            // time is paused, the press selects nothing.
            if (Physics.Raycast ((Ray)ray, out hit, 50))  {
				if (Time.timeScale == 0)return;
                nowSelectObject = hit.transform.gameObject;

				// Same drag mapping as a pointer-follow: the screen depth is kept and the grab
				// offset is added back each frame, so the item does not jump to the pointer.
				targetScreenPos =targetCamera.WorldToScreenPoint (nowSelectObject.gameObject.transform.position);		                    
				targetOffset =nowSelectObject.gameObject.transform.position -	targetCamera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
			}
		}
		else if (Input.GetMouseButtonUp (0)  && nowSelectObject)  {
			onMouseDrag = false;
			
			if (onTrigger_Distant (nowSelectObject.gameObject.transform.position, drop_Position.gameObject.transform.position) ){
				// Touch stays off until Next_Step_Scene turns it back on one second later, so no
				// second item can be dropped in between.
				Disable_Touch();
				// The item's s208_C2_CakeObject supplies the type string and id that Create_Cake
				// switches on.
				nowSelectObject.gameObject.SendMessage ("Success_Action");	
				//--create_action_cake
				StartCoroutine_Auto(Create_Cake(nowSelectObject.gameObject.GetComponent<s208_C2_CakeObject>().Get_Type(),nowSelectObject.gameObject.GetComponent<s208_C2_CakeObject>().Get_ID()));
				complateCount++;
				hidden_Plane.SetActive(true);
				
				// Example: the third success makes complateCount 3, so step_Scene[3] opens after
				// one second; the fifth success calls Ending_Game instead.
				if(complateCount < _TOTALCOMPLATECOUNT) Invoke ("Next_Step_Scene", 1);
				else if(complateCount == _TOTALCOMPLATECOUNT) StartCoroutine_Auto(Ending_Game ());
			}
			else {
				nowSelectObject.SendMessage ("gotoBackPosition");
				this.audio.PlayOneShot(bad_SE);
			}
			
			nowSelectObject = null;
		}
		
		if (nowSelectObject && onMouseDrag) {
			var targetScreenPos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			var currentPos = targetCamera.ScreenToWorldPoint(targetScreenPos2) + targetOffset;
			nowSelectObject.gameObject.transform.position = currentPos;

			//--------Fix_z...
			var mZ = currentPos.z;

			var newPosition = nowSelectObject.gameObject.transform.position;
			newPosition.z = mZ;
			nowSelectObject.gameObject.transform.position = newPosition;
		}

	}

	/// <summary>
	/// Saves the choice under a per-layer PlayerPrefs key that s208_C2_Load_Cake reads, then
	/// reveals it. The shape appears at once, while cream and fruit wait 0.8 seconds for their
	/// animation object and syrup waits 1.5 seconds. Each revealed piece spawns its own effect, and
	/// the inner switches handle ids 0 to 2 only.
	/// </summary>
	public virtual IEnumerator Create_Cake (string myType, int myId){
		switch(myType){
		case "shape":
			PlayerPrefs.SetInt("s208C2_Cake_Shape", myId);
			cake_Shape[myId].SetActive(true);
			Create_Cake_Effect();
			break;
			
		case "cream":
			PlayerPrefs.SetInt("s208C2_Cake_Cream", myId);
			cake_Cream_Ani[myId].SetActive(true);
			yield return new WaitForSeconds(0.8f);
			switch(myId){
			case 0:
				foreach (var obj in cake_Cream_01) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
				
			case 1:
				foreach (var obj in cake_Cream_02) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
				
			case 2:
				foreach (var obj in cake_Cream_03) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
			}
			break;
			
		case "syrup":
			PlayerPrefs.SetInt("s208C2_Cake_Syrup", myId);
			cake_Syrup_Ani[myId].SetActive(true);
			yield return new WaitForSeconds(1.5f);
			switch(myId){
			case 0:
				foreach (var obj in cake_Syrup_01) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
				
			case 1:
				foreach (var obj in cake_Syrup_02) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
				
			case 2:
				foreach (var obj in cake_Syrup_03) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
			}
			break;
			
		case "fruit":
			PlayerPrefs.SetInt("s208C2_Cake_Fruit", myId);
			cake_Fruit_Ani[myId].SetActive(true);
			yield return new WaitForSeconds(0.8f);
			switch(myId){
			case 0:
				foreach (var obj in cake_Kiwi) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
				
			case 1:
				foreach (var obj in cake_Orange) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
				
			case 2:
				foreach (var obj in cake_Strawberry) {
					obj.SetActive(true);
					Create_Cake_Effect();
				}
				break;
			}
			break;
			
		}
	}
	
	public virtual void Create_Cake_Effect(){
		// Clones the effect template at its own position and rotation and activates the clone, so
		// the template itself can stay inactive.
		GameObject effect = Instantiate(success_Effect, success_Effect.gameObject.transform.position, success_Effect.gameObject.transform.rotation);
		effect.SetActive(true);
	}
	
	//----------------touch_Area...
	public virtual void Enable_Touch (){
		onTouch = true;
	}
	
	public virtual void Disable_Touch (){
		onTouch = false;
	}
	
	public virtual bool Get_Touch (){
		return onTouch;
	}
	
	/// <summary>
	/// Restarts the reminder cycle after 10 seconds.
	/// </summary>
	public virtual void Set_Enable_Wait_Dialog (){
		Invoke ("Play_Wait_Dialog", 10);
	}
	
	public virtual void Play_Wait_Dialog (){
		Invoke ("Play_Wait_Dialog", 10);
		// Indexed by complateCount so that the reminder matches the current step.
		Wait_Dialog[complateCount].SetActive (true);
	}
	
	
	/// <summary>
	/// Example: items 0.3 units apart count as a hit; items 0.5 units apart do not.
	/// </summary>
	public virtual bool onTrigger_Distant (Vector3 me, Vector3 target){
		var distant = Vector3.Distance (me, target);
		return distant <= 0.4f?  true:  false;
	}
	
	public virtual void Next_Step_Scene (){
		// Called after complateCount was incremented, so it opens the scene for the step that
		// comes next.
		step_Scene[complateCount].SetActive (true);
		Enable_Touch ();
	}
	
	public virtual IEnumerator Ending_Game (){
		// Stops the repeating reminder before the ending plays; the ending dialog appears one
		// second after the effect.
		CancelInvoke("Play_Wait_Dialog");
		drop_ItemBackPlane.SetActive (true);
		ending_Effect.SetActive (true);
		yield return new WaitForSeconds (1);
		ending_Dialog.SetActive (true);
	}
	
	/// <summary>
	/// Each of these plays the legacy Animation on one action_Syrup entry, indexes 0 to 2.
	/// </summary>
	public virtual void syrup_01_Play_Ani (){
		action_Syrup[0].animation.Play();
	}
	
	public virtual void syrup_02_Play_Ani (){
		action_Syrup[1].animation.Play();
	}
	
	public virtual void syrup_03_Play_Ani (){
		action_Syrup[2].animation.Play();
	}
	
	
	//----end class
}

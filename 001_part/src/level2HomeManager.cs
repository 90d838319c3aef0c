/*
 * Handles clicks in the home scene and remembers which place the player last left from. Start
 * picks an intro action from the saved last place. Once touch is turned on, a click on the door or
 * on the DoraWorld object activates its transition object. The open flags for door and map block
 * further clicks.
 */
using UnityEngine;

[System.Serializable]
public class level2HomeManager : MonoBehaviour {
	private RaycastHit hit;
	private GameObject hitGameObject;
	private object ray;
	public Camera targetCamera;	
	private bool bTouch = false;
	
	public GameObject goToMainMenu;
	public GameObject goToDoraWorld;

	public GameObject fromChapter_Action;
	public GameObject fromDoraWorld_Action;

	public GameObject touch_Effect;
	
	private level2HomeManager homeManager;
	
	bool is_Open_Door;
	bool is_Open_Map;
	
	public virtual void  Start (){
		is_Open_Door = false;
		is_Open_Map = false;
		GetHomeManager ();
		Enter_Intro ();
	}
	
	public virtual void  Enter_Intro (){
		// With no saved key no intro plays. "doraWorld" plays the return-from-world action, and
		// "chapter" or any other value, such as the "home" saved by the door, plays the chapter
		// intro.
		if (PlayerPrefs.HasKey ("level2LastPlace")) {
			string lastPlace = PlayerPrefs.GetString ("level2LastPlace");		
			if (lastPlace == "chapter") {
				fromChapter_Action.SetActive(true);
			}else if(lastPlace == "doraWorld"){
				fromDoraWorld_Action.SetActive(true);
			}else{
				fromChapter_Action.SetActive(true);
			}
		}	
	}
		
	
	public virtual void  Update (){
		UserInput ();
	}
	
	public virtual void  GetHomeManager (){
		GameObject managerObject = GameObject.Find ("L2HomeManager");
		// Needs an object named L2HomeManager in the scene, since the result of Find is used
		// directly.
		homeManager = (level2HomeManager)managerObject.GetComponent ("level2HomeManager");
	}
	
	public virtual bool  GetTouch (){
		return bTouch;
	}
	
	public virtual void  SetTouch ( bool b  ){
		// The touch effect is shown exactly when touch is enabled; the View_Effect methods change
		// only the effect.
		touch_Effect.SetActive(b);
		bTouch = b;
	}

	public virtual void  Set_Disable_Touch (){
		touch_Effect.SetActive(false);
		bTouch = false;
	}
	
	public virtual void  Set_Enable_Touch (){
		touch_Effect.SetActive(true);
		bTouch = true;
	}
			
	public virtual void  Set_Disable_View_Effect (){
		touch_Effect.SetActive(false);
	}
	
	public virtual void  Set_Enable_View_Effect (){
		touch_Effect.SetActive(true);
	}
	
	public virtual void  UserInput (){
		ray = targetCamera.ScreenPointToRay (Input.mousePosition);
		// bTouch starts false, so clicks are ignored until SetTouch(true) or Set_Enable_Touch
		// runs; the ray reaches 20 units.
		if (bTouch && Input.GetMouseButtonDown (0) && is_Open_Door == false && is_Open_Map == false && Physics.Raycast (((Ray)ray), out hit, 20.0f)) {
            if (Time.timeScale == 0)return;
			hitGameObject = hit.transform.gameObject;				
			switch (hitGameObject.name) {
				case "homestart_door":				
					
					Set_Disable_Touch();
					is_Open_Door = true;
					Save_level2LastPlace("home");
					
					goToMainMenu.SetActive(true);
					break;
				case "DoraWorld":		
					
					// Saves this scene's name for the world map's Exit button; unlike the door
					// branch, the touch and open flags are left unchanged.
					PlayerPrefs.SetString("Return Level2 Episode Name", Application.loadedLevelName);										
					goToDoraWorld.SetActive(true);
					break;				
			}			
		}
	}
	
	public virtual void  Set_Open ( string s , bool b  ){
		switch (s) {
			case "door":
				is_Open_Door = b;
				break;
			case "map":
				is_Open_Map = b;
				break;
			default:
				break;
		}
	}
	
	public virtual bool  Get_Open ( string s  ){
		switch (s) {
			case "door":
				return is_Open_Door;				
			case "map":
				return is_Open_Map;				
			default:
				return false;				
		}
	}
	
	/// <summary>
	/// Counts the open door and map, giving a value from 0 to 2.
	/// </summary>
	public virtual int  Get_Open_Count (){
		int count = 0;
		if (is_Open_Door)count ++;
		if (is_Open_Map)count ++;
		
		return count;
	}
	
	public virtual void  Save_level2LastPlace ( string s  ){
		PlayerPrefs.SetString ("level2LastPlace", s);
	}
	
	public virtual void  Main (){}
}

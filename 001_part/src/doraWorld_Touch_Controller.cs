/*
 * Handles mouse input on the world map. A press picks an icon, the exit button or the map itself,
 * and dragging the map and then releasing either flips to a neighbouring page or snaps back. Taps
 * are forwarded to DataManager by SendMessage. Paging and snap-back tweens disable touch until
 * iTween calls EnableTouch, which also stores the map's settled x as the next drag start.
 */
using UnityEngine;

[System.Serializable]
public class doraWorld_Touch_Controller : MonoBehaviour {
	public GameObject doraWorld_controller;
	public GameObject DataManager;
	public float startXposition;
	public float _mouseMoveGap = 0.03f;

	private RaycastHit hit;
	private GameObject hitGameObject;
	private object ray;
	
	public Camera targetCamera;	
	Transform target;
	Vector3 targetScreenPos;
	Vector3 targetOffset;
	bool onMouseDrag = false;
	
	public GameObject map_object;
	/// <summary>
	/// The page index is kept from 0 to 4 by the checks on release; Left adds one and Right
	/// subtracts one.
	/// </summary>
	int map_Iter;
	
	float moveX;
	float res4x3 = 2.665f;
	float res16x9 = 2.445f;
	float res16x10 = 2.53f;
	float speed = 0.25f;
	float oldThisPosition;
	bool isTouch = true;
	
	public virtual void Start(){
		startXposition = 0;
		Get_Screen_Rate();
	}
	
	public virtual void  TouchListener (){
		ray = targetCamera.ScreenPointToRay (Input.mousePosition);	
		string targetObjectName;
		string result;
		
		// target stays set until the button is released, so further presses are ignored until
		// ReSetValue clears it.
		if (null == target && Input.GetMouseButtonDown (0) && GetTouch ()) {				
			if (Physics.Raycast (((Ray)ray), out hit, 50.0f)) {
				target = hit.transform;
					
				targetObjectName = target.name;
				// Every object the ray can hit needs a name of at least four characters, or
				// Substring throws.
				targetObjectName = targetObjectName.Substring (0, 4);
				result = targetObjectName.ToString ();
				
				if (result == "icon") {
					DataManager.SendMessage("SaveCurrentLocationName", target.gameObject.GetComponent<doraWorld_Icon>().Get_LocationName());
					DataManager.SendMessage("CreateItem", target.gameObject.GetComponent<doraWorld_Icon>().Get_id());
				} else if (result == "Exit") {
					// Returns to the scene name that level2HomeManager saved under this key when
					// its DoraWorld object was clicked.
					Application.LoadLevel(PlayerPrefs.GetString("Return Level2 Episode Name"));
				}
				
				// Only a hit named Map_Object starts a drag; taps on icons and other objects end
				// here.
				if (Time.timeScale == 0 || target.name == "Background_Alpha" || target.name != "Map_Object")return;
				
				onMouseDrag = true;					
				startXposition = map_object.gameObject.transform.position.x;
				targetScreenPos = targetCamera.WorldToScreenPoint (target.position);
				// This is the offset between the map and the mouse's world point at the map's
				// depth, so the map does not jump to the cursor when dragging starts.
				targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));				
			}		
		} else if (target && Input.GetMouseButtonUp (0) && GetTouch ()) {
			if (onMouseDrag && GetTouch ()) {
				// Moving at least _mouseMoveGap flips a page: going from start x -3.645 to -3.6
				// pages Right when map_Iter is above 0.
				if (startXposition + _mouseMoveGap <= map_object.gameObject.transform.position.x && map_Iter > 0) {
					movePlane ("Right");	
				} else if (startXposition - _mouseMoveGap >= map_object.gameObject.transform.position.x && map_Iter < 4) {
					movePlane ("Left");	
				}
			}
			// movePlane has already cleared onMouseDrag, so the snap back to startXposition runs
			// only when no page change was made.
			if (onMouseDrag) CancleMove (startXposition);			
			
			ReSetValue();
		}
		
		if (target && onMouseDrag && GetTouch ()) {
			var newScreenPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			var newTransformPos = targetCamera.ScreenToWorldPoint (newScreenPos) + targetOffset;						
			map_object.gameObject.transform.position = new Vector3 (newTransformPos.x, map_object.gameObject.transform.position.y, map_object.gameObject.transform.position.z);
						
			// Clamps the dragged map x into the range -12.2 to -1.2.
			if (map_object.gameObject.transform.position.x > -1.2f) {
				map_object.gameObject.transform.position = new Vector3 (-1.2f, map_object.gameObject.transform.position.y, map_object.gameObject.transform.position.z);
			}
			if (map_object.gameObject.transform.position.x < -12.2f) {
				map_object.gameObject.transform.position = new Vector3 (-12.2f, map_object.gameObject.transform.position.y, map_object.gameObject.transform.position.z);
			}
		}
	}
	
	public virtual void  ReSetValue (){
		onMouseDrag = false;
		startXposition = 0;
		target = null;
	}
	
	public virtual void Update () {		
		TouchListener ();			 		                
	}	
	
	public virtual void  Get_Screen_Rate (){
		float ScreenRate = System.Convert.ToSingle (Screen.height) / System.Convert.ToSingle (Screen.width);
		// Height divided by width picks the page width: 1080/1920 = 0.5625 gives 2.445, and ratios
		// outside the three bands also use 2.445.
		if (ScreenRate >= 0.7f && ScreenRate < 0.79f) {//4:3
			moveX = res4x3;
		} else if (ScreenRate >= 0.5f && ScreenRate < 0.59f) {//16:9
			moveX = res16x9;
		} else if (ScreenRate >= 0.6f && ScreenRate < 0.69f) {//16:10
			moveX = res16x10;
		} else {
			moveX = res16x9;
		}
	}
	
	public virtual void  movePlane ( string goDirection  ){
		switch (goDirection) {
		case "Left":
			DisableTouch ();
			map_Iter++;
			var hash = map_object.gameObject.transform.position;			
			// The next page sits moveX to the left of the drag start, so -1.2 - 2.445 = -3.645 on
			// a 16:9 screen.
			hash.x = startXposition - moveX;
			iTween.MoveTo (map_object.gameObject, iTween.Hash ("position", hash, "time", speed, "easeType", iTween.EaseType.easeInQuad, "oncomplete", "EnableTouch", "oncompletetarget", gameObject));			
			break;
		case "Right":
			DisableTouch ();
			map_Iter--;
			var hash2 = map_object.gameObject.transform.position;			
			hash2.x = startXposition + moveX;
			iTween.MoveTo (map_object.gameObject, iTween.Hash ("position", hash2, "time", speed, "easeType", iTween.EaseType.easeInQuad, "oncomplete", "EnableTouch", "oncompletetarget", gameObject));			
			break;
		}
		ReSetValue ();	
	}
	
	public virtual void  CancleMove ( float targetPos  ){
		DisableTouch ();
		iTween.MoveTo (map_object.gameObject, iTween.Hash ("x", targetPos, "time", speed * 0.5f, "easeType", iTween.EaseType.easeOutElastic, "oncomplete", "EnableTouch", "oncompletetarget", gameObject));
	}
	
	public virtual void  EnableTouch (){
		isTouch = true;
		startXposition = map_object.gameObject.transform.position.x;
	}
	
	public virtual void  DisableTouch (){
		isTouch = false;
	}
	
	public virtual bool  GetTouch (){
		return isTouch;
	}
	
	public virtual void  Main (){}
}

/*
 * Controls one draggable shoe: pressing it while play is enabled turns it and enlarges it by
 * dragSize, and while it is held Update pulses the matching pairOfShoes when it comes within 0.23
 * units of my_point. On release, a drop near my_point reports success to the game controller and
 * sends the shoe to its shelf, while any other drop plays the fail sound and springs it back to
 * the saved base transform. The collider is off while the shoe returns and after it is shelved,
 * and other scripts read that state to tell which shoes are still in play.
 */
using UnityEngine;


[System.Serializable]
public class Item_Controller_210C1 : MonoBehaviour {
	
	
	
	
		public Transform shelf_position;
	
	public GameObject game_controller;
	public Transform my_point;
	public GameObject pairOfShoes;
	public GameObject success_sound;
	
	
	public float dragSize;
	
	public GameObject fail_sound;
	
	
	private Transform base_transform;
	private Vector3 base_position;
	/// <summary>
	/// Set in Start and again by SaveBaseTransform; every scale tween below is measured from it.
	/// </summary>
	public Vector3 base_scale;
	private Quaternion base_rotation;
	private bool isSelected;
	private bool isPopScale;
	private bool isSelfPopScale;
	
	
	private bool isPlayGame;
	
	public Item_Controller_210C1 () {
		dragSize = 1.5f;
	}//constructor
	
	
	// Use this for initialization
	public virtual void  Start () {
		
		//get base scale
		base_scale =  gameObject.transform.localScale;
	}//Start
	
	// Update is called once per frame
	public virtual void  Update () {
	
	// isSelected is only set between OnMouseDown and OnMouseUp, so the proximity check runs only
	// while the shoe is held.
	if(isSelected == true && isPlayGame == true) {
		distance_listener();
		}
	
	}//Update
	
	//save the first transfom every scene reset
	public virtual void  SaveBaseTransform () {
		
		base_position = gameObject.transform.position;
		base_scale = gameObject.transform.localScale;
		base_rotation = gameObject.transform.rotation;
		
	}
	
	public virtual void  ReturnBasePosition () {
	
		//set the left and right can not be clickable
		gameObject.renderer.collider.enabled = false; 
		
		// The collider stays off for the 1 s spring move and MoveComplete turns it back on, so the
		// shoe cannot be grabbed mid-return.
		iTween.MoveTo(gameObject, iTween.Hash("position",base_position,"time" ,1f, "easeType",iTween.EaseType.spring, 
		"oncomplete","MoveComplete","oncompletetarget",gameObject));
		
		
		gameObject.transform.rotation = base_rotation;
	
	}//ReturnBasePosition
	
	public virtual void  MoveComplete () {
	
		gameObject.renderer.collider.enabled = true; 
	
	}
	
	public virtual void  End () {
		
		gameObject.renderer.collider.enabled = false; 
	}//End
	
	
	
	public virtual void  OnMouseDown () {
		
		if(isPlayGame == true) {
			
			//more details
			iTween.RotateTo(gameObject, new Vector3(270,180,0),0.5f);
			iTween.ScaleTo(gameObject, new Vector3(base_scale.x*dragSize, base_scale.y*dragSize, base_scale.z*dragSize),0.5f);
			
			isSelected = true;
			
		}
		
	}//OnMouseDown
	
	

	public virtual void  OnMouseDrag () {
		
	}//OnMouseDrag
	
	public virtual void  OnMouseUp () {
		
		if(isPlayGame == true) {
			
			StartAction();
			isSelected = false;
		}
		
	}//OnMouseUp
	
	
	
	public virtual void  StartAction () {
		
		if(distance(my_point.position, gameObject.transform.position, 0.23f)) {
			success_sound.SetActive(true);
			
			game_controller.SendMessage("SuccessPutOnTheShelf");
			// The tween's oncomplete calls End, which turns the collider off, so a shelved shoe
			// stays out of play.
			iTween.MoveTo(gameObject, iTween.Hash("position",shelf_position.position, "time" ,1f, "easeType",iTween.EaseType.spring, 
			"oncomplete","End","oncompletetarget",gameObject));
			
		} else {
			
			fail_sound.SetActive(true);
			
			iTween.Stop(gameObject);
			
			gameObject.transform.rotation = base_rotation;
			
			ReturnBasePosition();
			
			
			
		}//else
		
		// Passing 2 shrinks both the pair and this shoe back to base_scale after either outcome.
		RestoreScale(2);
		
		
	}
	
	public virtual void  distance_listener () {
	
		if(distance(my_point.position, gameObject.transform.position, 0.23f) && !isPopScale ) {
				PopScale();

		
		} else if (!distance(my_point.position, gameObject.transform.position, 0.23f) && isPopScale ){
			// Passing 1 restores only the pair, so the held shoe keeps its drag size.
			RestoreScale(1);
		}
		
		
		
	} //Listener
	
	/// <summary>
	/// True when the two points are no more than dis apart.
	/// </summary>
	public virtual bool distance (Vector3 target1, Vector3 target2, float dis) {
		
		float distance = Vector3.Distance(target1, target2);
		return (dis < distance) ? false : true;
		
	} //distance
	
	
	
	
	
	public virtual void  PopScale () {
		
	  	isPopScale = true;
		
		iTween.ScaleTo(pairOfShoes.gameObject, iTween.Hash("x",base_scale.x*1.5f, "y",base_scale.y*1.5f,"z",base_scale.z*1.5f , "time" ,0.3f, "delay" , 0, "easetype", "spring"));
	  
	} //PopScale
	
	public virtual void  SelfPopScale () {
		isSelfPopScale = true;
		iTween.ScaleTo(gameObject, iTween.Hash("x",base_scale.x*1.5f, "y",base_scale.y*1.5f,"z",base_scale.z*1.5f , "time" ,0.3f, "delay" , 0, "easetype", "spring"));
	}
	
	
	public virtual void  RestoreScale (int i) {
		
		Debug.Log("Item_Controller_210C1 = RestoreScale()");
		
		isPopScale = false;
		
		  iTween.ScaleTo(pairOfShoes.gameObject, new Vector3(base_scale.x,  base_scale.y,base_scale.z),0.3f);
		  
		  if(i >= 2)
		   iTween.ScaleTo(gameObject, new Vector3(base_scale.x,  base_scale.y,base_scale.z),0.3f);
		  
	}
	
	public virtual void  SelfRestoreScale () {
		
		Debug.Log("Item_Controller_210C1 = SelfRestoreScale()");
		isSelfPopScale = false;
		iTween.ScaleTo(gameObject, new Vector3(base_scale.x,  base_scale.y,base_scale.z),0.3f);
	}
	
	
	/// <summary>
	/// Grows to 1.25 times base scale over 0.3 s, and the second tween, delayed 0.5 s, shrinks it
	/// back, giving one pulse.
	/// </summary>
	public virtual void  PopAndRestoreScale () {
		
		iTween.ScaleTo(gameObject, iTween.Hash("x",base_scale.x*1.25f, "y",base_scale.y*1.25f,"z",base_scale.z*1.25f , "time" ,0.3f, "delay" , 0, "easetype", "spring"));
		iTween.ScaleTo(gameObject, iTween.Hash("x",base_scale.x, "y",base_scale.y,"z",base_scale.z, "time" ,0.3f, "delay" , 0.5f, "easetype", "spring"));
	}
	
	public virtual bool GetPopScale () {
	
		return 	isPopScale;
	}
	
	public virtual bool GetSelfPopScale () {
	
		return 	isSelfPopScale;
	}
		
	public virtual void  SetIsPlayGame (bool b) {
		
		isPlayGame = b;
		
	}
	
	public virtual void  Main () {}

}

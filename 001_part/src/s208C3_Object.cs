/*
 * Drives a draggable object through a small state machine. Unity's mouse callbacks set a state,
 * and the next Update acts on it and returns to StandBy. That means only the latest event in a
 * frame is handled. The first two Updates enable touch and then record the base position and scale
 * that later resets use.
 */
using UnityEngine;

[System.Serializable]
public class s208C3_Object : MonoBehaviour {

	epS208C3_TableSTATE gameSTATE;
	
	public int myID;
	public string myType;

	public GameObject myEffect;
	string myPlace;
	Vector3 myPosition;
	Vector3 myScale;

	bool onSizeUp;
	bool isTouch;
	
	public GameObject drag_SE;

	public s208C3_Object()
	{
		gameSTATE = epS208C3_TableSTATE.eSetup;
	}

	public virtual void Start () {}
		
	public virtual void Update () {GameState();}

	public virtual void GameState()
	{
		switch (gameSTATE)
		{
			case epS208C3_TableSTATE.eStandBy:
				break;
				
			// Setup takes one frame and start takes the next, so the base position and scale are
			// saved on the second Update.
			case epS208C3_TableSTATE.eSetup:
				Set_Touch(true);
				gameSTATE = epS208C3_TableSTATE.eStart;
				break;
				
			case epS208C3_TableSTATE.eStart:
				SaveBasePosition();
				SaveBaseScale();
				Set_onSizeUp(true);
				myPlace = "ui";
				gameSTATE = epS208C3_TableSTATE.eStandBy;
				break;
				
			// A press scales the object up and a release restores the saved scale. A drag frame
			// turns the drag sound on, and a release turns it off.
			case epS208C3_TableSTATE.eMouseDown:
				if(Get_onSizeUp() && Get_Touch())	SizeUp();
				gameSTATE = epS208C3_TableSTATE.eStandBy;
				break;
				
			case epS208C3_TableSTATE.eMouseUp:
				if(Get_Touch())
				{
					SizeDown();				
					Drag_Sound(false);
				}
				gameSTATE = epS208C3_TableSTATE.eStandBy;
				break;
				
			case epS208C3_TableSTATE.eMouseDrag:
				if (Get_onSizeUp() && Get_Touch())	Drag_Sound(true);
				gameSTATE = epS208C3_TableSTATE.eStandBy;
				break;
				
		}
	}

	public virtual void Set_Touch(bool b) {
		isTouch = b;
	}
	
	public virtual bool Get_Touch()
	{
		return isTouch;	
	}
	
	public virtual void Set_eSetup() 	
	{ 
		gameSTATE = epS208C3_TableSTATE.eSetup; 	
	}
	
	public virtual int Get_ID() { return myID; }
	
	public virtual void Set_ID(int i) { myID = i; }
	
	public virtual string Get_myPlace() { return myPlace; }
	
	public virtual void Set_myPlace(string s) { myPlace = s.ToString(); }
	
	public virtual string Get_Type() { return myType; }
	
	public virtual void Set_Type(string s) { myType = s.ToString(); }

	public virtual void SaveBasePosition() {myPosition = gameObject.transform.position;}
	
	public virtual void SaveBaseScale() 	{myScale = gameObject.transform.localScale;}
	
	public virtual void Set_myPosition(Vector3 pos) {myPosition = pos;}
	
	public virtual Vector3 Get_myPosition()	{ return myPosition;}

	/// <summary>
	/// Tweens back to the saved base position over 0.5 s and calls Arrived_BasePosition on arrival,
	/// which has an empty body.
	/// </summary>
	public virtual void gotoBackPosition()
	{
		
		iTween.MoveTo(gameObject, iTween.Hash("position", myPosition,"time", 0.5f ,"delay", 0,"oncomplete", "Arrived_BasePosition","oncompletetarget", this.gameObject));
	}
		
	
	public virtual void Set_BasePosition()
	{
		gameObject.transform.position = myPosition;
	}
	
	public virtual void Arrived_BasePosition() {}

	
	/// <summary>
	/// Mouse events are ignored while timeScale is 0.
	/// </summary>
	public virtual void OnMouseDown() {
		if(Time.timeScale == 0)	return;
		gameSTATE = epS208C3_TableSTATE.eMouseDown;

	}
	
	public virtual void OnMouseUp() {	
		if(Time.timeScale == 0)	return;
		gameSTATE = epS208C3_TableSTATE.eMouseUp;

	}
	
	public virtual void OnMouseDrag()
	{
		if(Time.timeScale == 0)	return;
		gameSTATE = epS208C3_TableSTATE.eMouseDrag;

	}
	
	/// <summary>
	/// Multiplies the current scale, not the saved one, so presses without a SizeDown between them
	/// compound: 1 becomes 1.2 and then 1.44.
	/// </summary>
	public virtual void SizeUp()
	{
		Vector3 tempScale = gameObject.transform.localScale;
		tempScale.x *=1.2f;
		tempScale.y *=1.2f;
		tempScale.z *=1.2f;
		gameObject.transform.localScale = tempScale;
	}
	
	public virtual void SizeDown()
	{
		gameObject.transform.localScale = myScale;
	}
	
	/// <summary>
	/// Two tweens make a pulse. The second starts after the 0.2 s of the first and returns the
	/// object to its saved scale.
	/// </summary>
	public virtual void SizeUpAndDown()
	{
		iTween.ScaleTo(gameObject, iTween.Hash( "x", myScale.x*1.2f, "y", myScale.y*1.2f, "z", myScale.z*1.2f,  "time", 0.2f, "delay", 0));
		iTween.ScaleTo(gameObject, iTween.Hash( "x", myScale.x, "y", myScale.y, "z", myScale.z,  "time", 0.2f, "delay", 0.2f));
	}
	
	
	public virtual void Drag_Sound(bool b) { drag_SE.SetActive(b);  }

	public virtual void Set_onSizeUp(bool b) { onSizeUp = b;  }
	
	public virtual bool Get_onSizeUp() { return onSizeUp;  }
	
	public virtual void Disable_onSizeUp() { onSizeUp = false;  }
	
	/// <summary>
	/// Example: an object 0.3 units from its base gives true, and one 0.1 units away gives false.
	/// </summary>
	public virtual bool BasePosition_IsDistant()
	{
		float distance;
		
		distance = Vector3.Distance(myPosition, gameObject.transform.position);
		
		return ( distance > 0.2f) ? true : false;
	}
	
	
	/// <summary>
	/// The spawned copy takes the object's position and the effect prefab's own rotation.
	/// </summary>
	public virtual void Success_Effect()
	{
		Drag_Sound(false);
		
		GameObject effect_Drag =  Instantiate(myEffect, gameObject.transform.position, myEffect.gameObject.transform.rotation);
		effect_Drag.SetActive(true);
	}

	public virtual void Main () {}
}

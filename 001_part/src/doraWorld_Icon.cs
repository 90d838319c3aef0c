/*
 * Holds an icon's id and location name, which the touch controller reads when this icon is tapped.
 */
using UnityEngine;

[System.Serializable]
public class doraWorld_Icon : MonoBehaviour {
	public int id;
	public string locationName;
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
	}

	public virtual int  Get_id (){
		return id;
	}
	
	public virtual string  Get_LocationName (){
		return locationName;
	}
	
	public virtual void  Main (){}
}

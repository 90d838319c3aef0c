/*
 * Holds a slot's ID, place string and the GameObject placed there. Start clears the occupant, and
 * the accessor methods read and set these values.
 */
using UnityEngine;

[System.Serializable]
public class s208C3_PosPoint : MonoBehaviour {
	GameObject myObject;
	public int myID;
	public string myPlace;

	public s208C3_PosPoint()
	{
	}
	
	public virtual void Start () {myObject = null;}
	
	public virtual void Update () {}

	public virtual void Set_myObject(GameObject go) {myObject = go;}
	
	public virtual GameObject Get_myObject() {return myObject;}
	
	public virtual void Set_myID(int i) {myID = i;}
	
	public virtual int Get_myID() {return myID;}
	
	public virtual void Set_myPlace(string s) {myPlace = s;}

	public virtual string Get_myPlace() {return myPlace;}

	public virtual void Main () {}
}

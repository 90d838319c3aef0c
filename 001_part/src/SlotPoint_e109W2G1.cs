/*
 * Holds the ID of the item placed on a board slot, for line checks to read.
 */
using UnityEngine;

[System.Serializable]
public class SlotPoint_e109W2G1 : MonoBehaviour {

	public int myID;
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void SetID (System.Int32  i) {
		myID = i;
	}
	
	public virtual System.Int32 GetID () {
		return myID;
	}
}

using UnityEngine;

[System.Serializable]
public class Shoes_Distance_Point_210C1 : MonoBehaviour {
	
	

	public GameObject[] shoes;
	
	
	public Shoes_Distance_Point_210C1 () {
	}
	
	
	
	// Use this for initialization
	public virtual void  Start () {
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		
	}
	
	/// <summary>
	/// Does nothing when every shoe still has its collider on; otherwise it pulses the shoes whose
	/// colliders are off.
	/// </summary>
	public virtual void  PopScale () {
		
		bool b = true;
		
		bool return_bool = true;
		foreach (GameObject o in shoes) {
			if(o.renderer.collider.enabled == b) {
				return_bool = false;
			} //if enabled == true
		} //for
		
		if(return_bool) {
			return;
		} //if
		
		//loop the enabled-false shoes (shoes has county), and pop the scale
		foreach (GameObject n in shoes) {
			if(!n.renderer.collider.enabled) {
				n.SendMessage("PopAndRestoreScale");
			} //if(!n.renderer.collider.enabled)
		} //for
		
		
		
	}
	
	/// <summary>
	/// Only shoes with their colliders off are sent SelfRestoreScale.
	/// </summary>
	public virtual void  RestoreScale () {
		
		foreach (GameObject o in shoes) {
			
			if(!o.renderer.collider.enabled) {
				o.SendMessage("SelfRestoreScale");
				Debug.Log("Shoes_Distance_Point_210C1 = RestoreScale()" );
			} //if(!o.renderer.collider.enabled)
			
		} //for
	}
	
	public virtual void  Main () {}
	
}

/*
 * Stores dress choices as PlayerPrefs integers: each method writes 0 or 1 under DoraDress_ep210 or
 * BootsDress_ep210 and logs it.
 */
using UnityEngine;

[System.Serializable]
public class SaveDress_210C0 : MonoBehaviour {
	
	public SaveDress_210C0 () {
	}
	
	
	// Use this for initialization
	public virtual void  Start () {
	}
	
	// Update is called once per frame
	public virtual void  Update () {
	}
	
	public virtual void  DoraDress0 () {
		
		Debug.Log("DoraDress_ep210 = 0");		
		// Each call overwrites the stored value, so the last choice made is kept.
		PlayerPrefs.SetInt("DoraDress_ep210" , 0);
		
	}
	
	
	public virtual void  DoraDress1 () {
		
		Debug.Log("DoraDress_ep210 = 1");		
		PlayerPrefs.SetInt("DoraDress_ep210" , 1);
		
	}
	
	
	public virtual void  BootsDress0 () {
		
		Debug.Log("BootsDress_ep210 = 0");		
		PlayerPrefs.SetInt("BootsDress_ep210" , 0);
		
	}
	
	
	public virtual void  BootsDress1 () {
		
		Debug.Log("BootsDress_ep210 = 1");		
		PlayerPrefs.SetInt("BootsDress_ep210" , 1);
		
	}
	
	public virtual void  Main () {
	}
}

/*
 * At scene start, either erases all saved PlayerPrefs and stays here, or loads build scene 1.
 */
using UnityEngine;

[System.Serializable]
public class Controller_StartScene : MonoBehaviour {
	
	public bool bRefresh;

	public void Start () {
		if(bRefresh == true) PlayerPrefs.DeleteAll();
		else Application.LoadLevel(1);
	}
	
	public void Main () {
		
	}

}

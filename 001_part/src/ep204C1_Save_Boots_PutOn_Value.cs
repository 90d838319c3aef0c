using UnityEngine;

public class ep204C1_Save_Boots_PutOn_Value : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Save writes to disk at once so the choice persists even if the app quits before exiting
	/// normally.
	/// </summary>
	public void PutOn_Set_01()
	{
		PlayerPrefs.SetInt("ep204C1_Boots_PutOn", 1);
		PlayerPrefs.Save();
	}
	
	public void PutOn_Set_02()
	{
		PlayerPrefs.SetInt("ep204C1_Boots_PutOn", 2);
		PlayerPrefs.Save();
	}
	
}

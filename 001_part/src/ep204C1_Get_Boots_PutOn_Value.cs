using UnityEngine;

public class ep204C1_Get_Boots_PutOn_Value : MonoBehaviour {
	
	public GameObject boots_PutOn_01;
	public GameObject boots_PutOn_02;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// 1 and 2 match the values ep204C1_Save_Boots_PutOn_Value writes; any other stored value, or
	/// none (GetInt returns 0), shows no boots.
	/// </summary>
	public void PutOn_Muffler()
	{
		int temp = PlayerPrefs.GetInt("ep204C1_Boots_PutOn");
		if(temp == 1){
			boots_PutOn_01.SetActive(true);
		} else if(temp == 2){
			boots_PutOn_02.SetActive(true);
		}
	}
}

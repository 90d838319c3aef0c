/*
 * Shows one constellation picture chosen by the string saved under play_star_206C1. banana, dog
 * and flower select entries 0, 1 and 2, and a missing key or any other value falls back to entry
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class get_constellation_206C1 : MonoBehaviour 
{ // ==== CLASS BEGIN ==========================
	
	//配合【copy_maps_206C1.cs】(判斷應呼叫出的圖片)

	//---- [場上物件] -------
	public GameObject[] 	constellation;	

	//-------------- 生命週期 --------------
	public virtual void Start ()
	{
		if(PlayerPrefs.HasKey("play_star_206C1")) //若存檔info有東西，代表之前玩過，請呼叫該關卡背景
		{
			string s = PlayerPrefs.GetString("play_star_206C1");
			
			if(s == "banana") 	constellation[0].SetActive(true);
			else if(s == "dog") 		constellation[1].SetActive(true);
			else if(s == "flower") 	constellation[2].SetActive(true);
			else constellation[1].SetActive(true);
		}else
		{
			constellation[1].SetActive(true);	//首次進入關卡,預設為"dog"
		}
	}
	public virtual void Update () {}
	
}

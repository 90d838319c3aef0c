/*
 * Rebuilds a finished cake from saved PlayerPrefs. Awake discards the saved keys unless the step
 * value is at least 4, which Select04_Scene_Script writes once all three fruits are chosen. Start
 * then reads the name, cream and syrup, shows the matching cake and its child parts, and deletes
 * the keys so the rebuild happens only once.
 */
using System;
using UnityEngine;

//ep107_miniGame_Script & ep107_miniGame_Script_cake1 & ep107_miniGame_Script_cake2 에 있는 정보를 확인하여 완료된 케이크와 닿기!
[Serializable]
public class ep107C1_DATA : MonoBehaviour
{
	//여기서 가져와야 하는 정보는 케이크 이름 & 크림 & 시럽(소스)
	public string 			cakeName;
	public string 			cream;
	public string 			syrup;
	public GameObject[] 	cakeObject;
	private bool 			isMadeCakes;
	private int				madeCakeStep;
	
	public virtual void Awake ()
	{
		// Without this key, madeCakeStep stays 0, so the data is deleted below.
		if(PlayerPrefs.HasKey("ep107DATA_MadeCakeStep"))
			madeCakeStep = PlayerPrefs.GetInt("ep107DATA_MadeCakeStep"); 
		
		//step4 완료하지 않으면~ DATA 죽임!!
		if(madeCakeStep < 4)
			SelfDeleteData();
	}
	
	public virtual void Start ()
	{
		// Because Awake runs before Start, a step under 4 has already removed the cake name key,
		// so isMadeCakes comes out false here.
		GetDataKey();
		
		//각 데이터의 키값이 있다면~ 케이크 만들어 주기
		if (isMadeCakes)
		{
			MadeCakes();
			SelfDeleteData();
		}
	}
	
	public virtual void GetDataKey ()
	{
		if(PlayerPrefs.HasKey("ep107DATA_CakeName"))
		{
			cakeName = PlayerPrefs.GetString("ep107DATA_CakeName");
			isMadeCakes = true;
		}
		else
		{
			cakeName = "NULL";
			isMadeCakes = false;
		}
		
		if(PlayerPrefs.HasKey("ep107DATA_Cream"))
			cream = PlayerPrefs.GetString("ep107DATA_Cream");
		else
			cream = "NULL";
		
		if(PlayerPrefs.HasKey("ep107DATA_Syrup"))
			syrup = PlayerPrefs.GetString("ep107DATA_Syrup");
		else
			syrup = "NULL";
	}
	
	public virtual void MadeCakes ()
	{
		// Only objects whose name equals cakeName are shown, and cream and syrup are matched only
		// against direct children of that cake.
		foreach(GameObject ui in cakeObject)
		{
			if(ui.name == cakeName)
			{
				ui.SetActive(true);
				//볼수 있게 만들어버림!
				foreach(Transform tmp_cream in ui.transform)
				{
					if(tmp_cream.name==cream)
					{
						tmp_cream.gameObject.SetActive(true);
					}
				}
				
				foreach(Transform tmp_syrup in ui.transform)
				{
					if(tmp_syrup.name==syrup)
					{
						tmp_syrup.gameObject.SetActive(true);
					}
				}
				
				
			}
		}
	}
	
	public virtual void SelfDeleteData ()
	{
		Debug.Log("=====SelfDeleteData() ===");
		PlayerPrefs.DeleteKey("ep107DATA_CakeName");
		PlayerPrefs.DeleteKey("ep107DATA_Cream");
		PlayerPrefs.DeleteKey("ep107DATA_Syrup");
		PlayerPrefs.DeleteKey("ep107DATA_MadeCakeStep");
	}
	
	public virtual void Main ()
	{
	}
}

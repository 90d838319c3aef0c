using UnityEngine;

[System.Serializable]
public class RemovePlayerPrefsData_BloomingLIB : MonoBehaviour {
	public string[] targetDataName;
	
	//Use this for initialization
	public virtual void Start () {
		// An empty targetDataName deletes every saved PlayerPrefs key. List key names to delete
		// only those.
		if( targetDataName.Length > 0 ) {
			//---(시작)---
			//targetDataName을 선택했다면, 해당 Data만 삭제
			for(int i = 0, ui = targetDataName.Length; i < ui; i++) {
				if(PlayerPrefs.HasKey(targetDataName[i].ToString()))
					PlayerPrefs.DeleteKey(targetDataName[i].ToString());
			}
			//---(끝)---
		}
		else {
			//targetDataName없을 경우 모든 Data삭제
			PlayerPrefs.DeleteAll();
		}
	}
	
	//Update is called once per frame
	public virtual void Update () {
	
	}
}

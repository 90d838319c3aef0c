/*
 * Shows SuccessScene when the count stored under saveKeyName reaches successCount, otherwise
 * FailScene. The key is then deleted, so a later read starts from no stored count.
 */
using UnityEngine;

public class GotoScene_QuizS104 : MonoBehaviour {
	public string saveKeyName;
	public GameObject SuccessScene, FailScene;
	public int successCount;

	// Use this for initialization
	void Start(){
	
	}
	
	//=======//=======//=======//=======//=======
	// Succecssed Scene 설정값
	//=======//=======//=======//=======//=======
	public void GotoScene(){
		int successedCnt = PlayerPrefs.GetInt(saveKeyName);
		if(successedCnt >= successCount){
			SuccessScene.SetActive(true);
		}else{
			FailScene.SetActive(true);		
		}

		PlayerPrefs.DeleteKey(saveKeyName);
	}
}

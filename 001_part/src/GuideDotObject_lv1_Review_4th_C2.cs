/*
 * Tells the game controller to add a completion once all guide dots are inactive.
 */
using UnityEngine;

[System.Serializable]
public class GuideDotObject_lv1_Review_4th_C2 : MonoBehaviour {
	
	public GameObject 		gameController;
	public Transform[]		guideDot; // 그림 그리기 가이드 점 대상들
	
	public void Start() {
	}
	
	public void Update() {
	}
	
	public void IsComplete() {

		bool canNext = true;

		foreach (Transform dotObject in guideDot) {
			
			if(dotObject.gameObject.activeSelf)	canNext = false;
			
		}
		
		// Any active dot blocks it, and each qualifying call sends again.
		if(canNext)	Complete();
		
	}
	
	public void Complete() {
		
		gameController.SendMessage("AddCompleteCount");
		
	}
	
	
	public void Main() {
	}
}

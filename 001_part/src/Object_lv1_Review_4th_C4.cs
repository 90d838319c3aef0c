using UnityEngine;

[System.Serializable]
public class Object_lv1_Review_4th_C4 : MonoBehaviour {
	
	public 	Vector3 	orignalScale;	// (확대 시 원래 크기로 돌아오기 위해 필요)
	public 	Vector3		targetScale;
	
	public 	bool		isSelected;		// 선택 여부 체크 (이미 확대 중임에도 확대를 또 확대 할 하므로 이를 방지하기 위해 체크)
		
	public void Start() {
	}
		
	public void Update() {		
	}
	
	public bool GetSelected() {
		return isSelected;
	}
	
	public void SetSelected(bool b) {
		isSelected			= b;
	}

	
	// Action Functions
	public void ScaleUp() {
		
		// isSelected stays true through the whole 0.2 s up and 0.2 s down chain, about 0.4 s,
		// until ScaleAniEnd clears it.
		SetSelected(true);
		
		iTween.ScaleTo(gameObject, iTween.Hash("scale", targetScale, "delay", 0.0f, "time", 0.2f, "oncomplete", "ScaleDown", "oncompletetarget", gameObject));
		
	}
	
	public void ScaleDown() {
	iTween.ScaleTo(gameObject, iTween.Hash("scale", orignalScale, "delay", 0.0f, "time", 0.2f, "oncomplete", "ScaleAniEnd", "oncompletetarget", gameObject));
	}
	
	public void ScaleAniEnd() {
		SetSelected(false);
	}
	
	
	// ============== Ending ==============
	public void Main() {
	}
}

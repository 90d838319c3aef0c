using UnityEngine;

/// <summary>
/// Pen of lv1_Review_4th_C2, carried by the board that GameController_lv1_Review_4th_C2 moves. While
/// paintable, each guide dot of the target picture within paintRange of the pen (on X and Y) goes
/// off, and the picture checks whether all its dots are done.
/// </summary>
[System.Serializable]
public class Painter_lv1_Review_4th_C2 : MonoBehaviour {
	
	public	float		paintRange; // 가이드 점을 지우는 펜의 반경
	
	private	bool		paintable = false;
	private	GuideDotObject_lv1_Review_4th_C2	target;
	
	public void Update() {
		
		if(!paintable || target == null)	return;
		
		foreach (Transform dotObject in target.guideDot) {
			
			if(dotObject.gameObject.activeSelf && Vector2.Distance(dotObject.position, transform.position) <= paintRange) {
				dotObject.gameObject.SetActive(false);
				target.IsComplete();
			}
			
		}
		
	}
	
	public void SetPaintable(bool b) {
		paintable = b;
	}
	
	public void SetTargetObject(GameObject go) {
		target = (GuideDotObject_lv1_Review_4th_C2) go.GetComponent(typeof(GuideDotObject_lv1_Review_4th_C2));
	}
}

using UnityEngine;

[System.Serializable]
public class ScaleLoopBox_lv1_Review_4th_C3 : MonoBehaviour {
	
	public GameObject[] box; // 확대될 대상
	
	public Vector3	defaultScale; // 되돌아올 원점
	public Vector3	targetScale; // 목표 크기
	
	public float	delayTime; // 대기 시간
	public float	playTime; // 재생 시간
	
	public bool		autoPlay; // 시작시 자동 재생
	
	public void Start()  {
	}
	
	public void OnEnable() {
		
		// With autoPlay on, the loop restarts every time the object is re-enabled.
		if(autoPlay == true)	PlayAction();
		
	}
	
	public void PlayAction() { // 확대와 축소를 반복
		
		foreach (GameObject b in box) {
			
			// Ping-pongs each box between its current scale and targetScale after delayTime.
			iTween.ScaleTo(b, iTween.Hash("scale", targetScale, "delay", delayTime, "time", playTime, "LoopType", "PingPong"));
		}		
		
	}

	public void StopAction() { // 원래 크기로 돌아오는 Animation
		
		foreach (GameObject c in box) {
			// The looping tween is stopped first so it does not fight the return to defaultScale.
			iTween.Stop(c);
			
			iTween.ScaleTo(c, iTween.Hash("scale", defaultScale, "delay", delayTime, "time", playTime)); // Stop 하면서 잠시 작아졌다가 커져서 고정되는걸 방지
		}
	}
	
	public void Main() {
	}
}

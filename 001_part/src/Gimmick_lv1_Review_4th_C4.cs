using UnityEngine;

[System.Serializable]
public class Gimmick_lv1_Review_4th_C4 : MonoBehaviour {
	
	public GameObject[] effect; // 이펙트
	public GameObject[] sound; // 어쿠스틱 드럼, 심벌즈, 전자드럼
	
	public int touchNumber; // 터치 입력값
	
	public void Start() {
	}
		
	public void Update() {		
	}
	
	// ================== Check Input Object ==================
	
	public void HitObject(Transform t) {
	}
	
	public void NULLHitObject() {
	}
	
	public void DragObject(Transform t) {
	}
	
	public void ActionObject(Transform t) {
		
		// 만약 터치 대상이 UFO 일 경우에만 UFO를 키워주는 Action과 효과음, Particle 음을 발생시킴
		if(t.gameObject.tag == "UFO") {	
			
			// 사운드 Type
			switch(t.gameObject.name) {
				
				// A name outside these three keeps the previous touchNumber.
				case "cymbals_01" :
					touchNumber = 0;
					break;
				
				case "gold_guitar_02" :
					touchNumber = 1;
					break;
					
				case "gold_drum_03" :
					touchNumber = 2;
					break;
			}
			
			// UFO 확대 & 사운드 출력
			if(!((Object_lv1_Review_4th_C4) t.gameObject.GetComponent(typeof(Object_lv1_Review_4th_C4))).GetSelected() ) {
				// While the scale tween is still running, the instrument is not scaled again, but
				// sound and effect still play.
				t.gameObject.SendMessage("ScaleUp");
			}
			
			// ESD Beat 소리 출력, 다른 UFO가 호출하여도 끊키지 않도록 하기 위해 독립된
				GameObject sclass;
			//------------------- Instantiate (Prefab이긴 하나 실제로 Game Object 추가됨) -------------------
			if(touchNumber>=2) {
			// Index 2 spawns a new sound object per tap, so overlapping taps each play to the end.
			// Indices 0 and 1 reuse the scene object.
			sclass = Instantiate(sound[touchNumber], sound[touchNumber].transform.position, sound[touchNumber].transform.rotation);
			sclass.SetActive(true);
			} else {
			// 클래식(어쿠스틱 드럼)과 서스펜티드(심벌즈)는 화면 비중이 크므로 Play 버튼 클릭시에만 틀어주고 나머지 시간에는 소리가 나지 않도록 Instantiate 하지 않고도 틀 수 있음
			sound[touchNumber].SetActive(true);
			}

			
			// Particle 출력
			
			sclass	= Instantiate(effect[touchNumber], effect[touchNumber].transform.position, effect[touchNumber].transform.rotation);
			// A new effect copy is created on every tap. Nothing here destroys it.
			sclass.SetActive(true);
		}
	}
	
	
	
	
	
	// ============== Ending ==============
	public void Main() {
	}
}

using UnityEngine;
using System.Collections;

//화면 중앙 버튼 및 화면 클릭으로 이벤트가 작동, 이벤트 끝(액션 끝)나고 성공 시 다음 이벤트가 실행.
[System.Serializable]
public class onclickchange1 : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	private bool bActionStart = true;
	private float limitTime = 30;

	public Camera cam;			//마우스 Ray를 쏠 카메라
	public GameObject successActionItem;
	public GameObject myCollider;
	public bool autoPlay;
	public float delayTime;
	public bool replayMode;

	public GameObject controller;
	public float dTime;
	//Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(dTime);
		if(controller != null)
		controller.SetActive(true);
	}

	//Update is called once per frame
	public virtual void Update () {
		if(bActionStart == false) {		//해당 이벤트가 실행 중인 경우 사용자 터치 무시
			return;
		}

		// With autoPlay, ActionPlay fires once delayTime drops below zero. Without replayMode,
		// that also blocks later taps.
		if(autoPlay) {
			delayTime -= Time.deltaTime;
			if(delayTime < 0) {
				autoPlay = false;
				ActionPlay();
			}
		}
		
		// On mobile, a tap counts when the first touch ends; elsewhere, on mouse press. Raycasts
		// reach 100 units, and hits are ignored while paused (timeScale 0).
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(Input.touchCount > 0) {
				if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) {
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit, 100)) {
						if(Time.timeScale == 0) {
			                return;
			            }
			            CheckProcess(hit);
					}
				}
			}
		}
		else {
			if(Input.GetMouseButtonDown(0)) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100)) {
					if(Time.timeScale == 0) {
		                return;
		            }
		            CheckProcess(hit);
				}
			}
		}
	}

 	public virtual void CheckProcess (RaycastHit hit) {
        if(hit.transform.gameObject == myCollider){
			ActionPlay();
        }
    }

	/// <summary>
	/// Without replayMode the first play locks this script, so ActionStart is broadcast only once.
	/// </summary>
	public virtual void ActionPlay() {
		if(!replayMode) {
			bActionStart = false;
		}
		successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
}

using UnityEngine;

/*
 	본 클래스는 x-플랫폼(ios,android,web) 모바일(terblet)에서 touch시 hit된 gameObject
 	이름과 설정 gameObject이름을 체크 해 일치할 경우 
 	event(action message)를 발생시켜주는 스크립트 입니다.
 	ios, web 에서 재생 시 Input.mousePosition = Input.touches[0].position,
 	임을 감안 바랍니다.
 */
[System.Serializable]
public class CbCheckItem02_304 : CbCheckItemBase {
	public Camera cam;
	public Camera ui_cam;
	public bool bMultiMode;
	public GameObject[] checkCollisionItems;
	public GameObject eff_touch;
	private int count_CheckItem;

	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;

	/// <summary>
	/// Falls back to the camera tagged MainCamera when none is assigned.
	/// </summary>
	public override void Awake () {
		base.Awake();

		if(!cam)
			cam = Camera.main;
		if(!cam) 
			Debug.LogError("Can't find camera tagged MainCamera");
		else
			camTransform = cam.transform;
	}

	/// <summary>
	/// Clears the multi-mode counter and reactivates every item so the round can be played again.
	/// </summary>
	public override void ResetData () {
		base.ResetData();
		count_CheckItem = 0;

		for(int i=0; i<checkCollisionItems.Length; i++) {
			checkCollisionItems[i].SetActive(true);
		}
	}

	public override void Update () {
		if (bStopProcess == true) {
			return;			// 칭찬 스티커가 보여 질 동안(Invoke_progress(실행중) == true) 터치 금지
		}
			
		// The touch or held button registers on every frame it is down, not only on release, so
		// dragging across items also hits them.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(Input.touchCount > 0) {
				if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved) {
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit, 100)) {
						if (Time.timeScale == 0) {
							return;			// GamePause 상황 시 중단
						}
						CheckProcess(hit);
					}
				}
			}
		}
		else {
			if(Input.GetMouseButton(0)) {
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100)) {
					if (Time.timeScale == 0) {
						return;			// GamePause 상황 시 중단
					}
					CheckProcess(hit);
				}
			}
		}
	}
	
	/// <summary>
	/// In single mode only a hit on myGameObject counts, and nothing happens unless
	/// miniGameItemScript is set. In order mode the object must also match the current step,
	/// otherwise FailStep runs.
	/// </summary>
	public override void CheckProcess (RaycastHit hit) {
		if(!bMultiMode) {
			if(hit.transform.gameObject == myGameObject) {;
				// 컨트롤러가 있다면(현재 씬에서 클릭의 순서가 중요하다면)
				if (miniGameItemScript != null) {
					if(miniGameItemScript.bOrderMode) {
						// 해당 경우의 게임 오브젝트의 이름이 현재의 'process'와 일치할 경우
						if(miniGameItemScript.CheckOrderMode(myGameObject)) {
							SuccessStep();
						}
						else {
							FailStep();
						}
					}
					else {
						SuccessStep();
					}
				}
			}
		}
		else {
			// In multi mode each item counts once, because it is deactivated when hit. Success
			// comes when every item has been hit.
			for(int i=0;i<checkCollisionItems.Length;i++){
				if(checkCollisionItems[i].activeSelf)
				if(hit.transform.gameObject == checkCollisionItems[i]) {
					checkCollisionItems[i].SetActive(false);
					count_CheckItem++;
				}
			}
			
			if(count_CheckItem == checkCollisionItems.Length) {
				SuccessStep();
			}
		}
	}
	
	public override void SuccessStep () {
		// The effect spawns at the ray origin shifted 5 units along world z, placing it in front
		// of a camera that looks down +z.
		GameObject touchEff = Instantiate(eff_touch, new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + 5), Quaternion.identity);
		touchEff.SetActive(true);
		
		base.SuccessStep();
	}
	
	public override void FailStep () {
		base.FailStep();
	}
}

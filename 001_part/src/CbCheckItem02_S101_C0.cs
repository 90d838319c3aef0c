/*
 * A tap target that raycasts from the camera, up to 100 units, on mouse press and release. A press
 * on this object enlarges syncedIcon by 1.3 and the release shrinks it back. Success needs both
 * press and release on myGameObject, and it then hides this object. ResetData clears the count and
 * reactivates every checkCollisionItems entry.
 */
using UnityEngine;

[System.Serializable]
public class CbCheckItem02_S101_C0 : CbCheckItemBase {

	// -- public 변수
	public Camera cam;
	
	public bool bMultiMode;
	
	public GameObject[] checkCollisionItems;
	
	public GameObject syncedIcon;
	
	// -- 변수
	private int count_CheckItem;
	
	// -- 변수_transform
	private Ray ray;
	
	private RaycastHit hit;

	private GameObject hitObj		= null;
	
	// -- 변수_Transform
	private Transform	camTransform;
	
	// =============================================================
	// ***  아이템 초기화 및 제작
	// =============================================================
	
	public override void Awake() {
		
		base.Awake();

		// Falls back to the camera tagged MainCamera when none is assigned.
		if( !cam ) cam = Camera.main;
		
		if( !cam ) Debug.LogError("Can't find camera tagged MainCamera");
		else camTransform = cam.transform;
	}
	
	// 데이터를 리셋 처리 _ Error _ 2017_11_06
	public override void ResetData() {
		
		base.ResetData();
		
		count_CheckItem = 0;
		
		for (int i = 0; i < checkCollisionItems.Length; i++) 
		{
			checkCollisionItems[i].SetActive (true);
		}
	}

	// 1.1. 진행 정지
	// ******* 아이템 진행 프로세스 ***********************************	
	
	public override void Update() {
		if( bStopProcess ) return;
		
		if(Input.GetMouseButtonDown(0)) {
			ray = cam.ScreenPointToRay (Input.mousePosition);


			if( Physics.Raycast(ray , out hit, 100) ) 
			{
				// While paused, the press is ignored entirely and hitObj keeps its old value.
				if(Time.timeScale == 0) return;
				
				hitObj = hit.transform.gameObject;

				if (hitObj == transform.gameObject) {				
					// Multiplies rather than assigns, so presses and releases must pair. For
					// example, a scale of 1 becomes 1.3, then 1.0 on release.
					syncedIcon.transform.localScale = Vector3.Scale(syncedIcon.transform.localScale, new Vector3(1.3f, 1.3f, 1.3f));
					
				}
				
			}
		}
		
		if(Input.GetMouseButtonUp(0) ) 
		{
			if (hitObj != null && hitObj == transform.gameObject) {				
				syncedIcon.transform.localScale = Vector3.Scale(syncedIcon.transform.localScale, new Vector3(1/1.3f, 1/1.3f, 1/1.3f));				
			}

			ray = cam.ScreenPointToRay (Input.mousePosition);
			

			if( Physics.Raycast(ray , out hit, 100) ) 
			{
				if(Time.timeScale == 0) return;
				
				
				// Success only when the same object is under both press and release, so sliding
				// off before releasing cancels.
				if( hitObj == myGameObject && hit.transform.gameObject == myGameObject ) 
				{
					SuccessStep();
				}
			}
			// Cleared on each release that is not cut short by a pause, so the next press starts
			// fresh.
			hitObj= null;
		}
	} 

	// 1.. CbCheckItem_동물_색칠_A의 성공 처리
	public override void SuccessStep() {
	
		base.SuccessStep();
		
		// Once inactive, this object no longer runs Update, so it takes no further taps.
		myGameObject.SetActive(false);
		
		return;
	}
	
	// 1.. CbCheckItem_동물_색칠_A의 실패 처리
	public override void FailStep() {		
		base.FailStep();
	}
}

/*
 * Paints a check item when the player touches or clicks it and reports whether that hit was
 * allowed at this point. Each frame, Update casts a ray from the camera through the first touch
 * (on Android and iPhone) or through the mouse while the left button is held. It stops early while
 * bStopProcess is set or while the game is paused. A hit on one of checkCollisionItems goes to
 * CheckProcess, and the order check there sends the item to SuccessStep or FailStep. ResetData
 * turns the target objects back on for a replay.
 */
using UnityEngine;

// 체크할 오브젝트가 레이캐스트로 체크됬을때, 그 오브젝트가 일치하는지 체크한다.
[System.Serializable]
public class CbCheckItem_114c2 : CbCheckItemBase {

	public Camera cam;
	public GameObject[] checkCollisionItems;
	private int count_CheckItem;
	
	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;
	
	public override void Awake() {
		
		base.Awake();
		
		// If no camera is assigned in the inspector, the camera tagged MainCamera is used instead.
		if( !cam ) cam = Camera.main;
		
		if( !cam ) Debug.LogError("Can't find camera tagged MainCamera");
		else	camTransform = cam.transform;
	}
	
	public override void ResetData()
	{
		base.ResetData();
		
		count_CheckItem = 0;
		// All targets are reactivated so that a replay can hit them again.
		for(int i=0; i<checkCollisionItems.Length; i++) checkCollisionItems[i].SetActive( true );
	}
	
	public override void Update () 
	{		
		if( bStopProcess ) return;
		
		if( Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer ) {
			if(Input.touchCount > 0)
			{
				// A touch counts both when it starts and while it moves, so a drag across several
				// targets checks each one it passes over.
				if(Input.touches[0].phase == TouchPhase.Began ||
						Input.touches[0].phase == TouchPhase.Moved)
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray,out hit,100))
					{
						// When time is paused the hit is ignored, but only after the raycast has
						// run.
						if (Time.timeScale == 0) return;
						
						CheckProcess(hit);
					}
				}
			}
		} else {
			if(Input.GetMouseButton(0)) {
			
				ray = cam.ScreenPointToRay(Input.mousePosition);
		
				if( Physics.Raycast(ray, out hit, 100)) {	
					
					if (Time.timeScale == 0) return;
					
					CheckProcess(hit);
				}
			}
		}
	}
	
	public override void CheckProcess( RaycastHit hit )
	{
		for(int i=0; i<checkCollisionItems.Length; i++) {
			// The loop does not stop at the first match, so an object listed twice is reported
			// twice.
			if( hit.transform.gameObject == checkCollisionItems[i] ) {
				if( miniGameItemScript.CheckOrderMode(gameObject) ) SuccessStep();
				else FailStep();
			}
		}
	}
	
	public override void SuccessStep()
	{		
		Debug.Log("==== success step");
			
		base.SuccessStep();
		
		// Hides this object after the base success handling, so the item cannot be hit again until
		// ResetData.
		myGameObject.SetActive( false );
	}
	
	public override void FailStep()
	{
		Debug.Log("==== fail step");
		
		base.FailStep();
	}
}

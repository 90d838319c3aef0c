/*
 * Drives a chain of warps using camera moves, a MotionBlur component and a UFO object. The path is
 * chosen by zoomState, which SetZoomIn, SetZoomOut and SetNotWarp set before ShowStartWarp runs.
 * ZoomOut and Non each lead to one warp per call: warpCount rises, blur and start effects turn on,
 * the camera's z is tweened, and EndWarp shows the remind scene. When the remind scene's end-check
 * object becomes active, EndRemindScene sends EndSpaceWarp and snaps the camera back. ZoomIn and
 * StandStill turn blur off and move the camera or UFO to the quiz point before EndSpaceWarp is
 * sent.
 */
using UnityEngine;
using System.Collections;

public class ShowSpaceWarp_CameraBlur : MonoBehaviour {
	public enum ZOOM_STATE{
		Non,
		ZoomIn,
		ZoomOut,
		StandStill
	}
	public GameObject GameContoller;
	public ZOOM_STATE zoomState;
	public GameObject moveCamera;
	public Transform zoomInPoint;
	public Transform zoomOutPoint;
	public float moveTime = 2f;
	private Vector3 moveCamera_nowPos;
	public GameObject motionBlur;
	public float Blur_MoveTime = 2f;
	public float blurAmount_downValue = 0.01f;	//별 궤적 다운 가치
	public GameObject[] effMotionBlurStart;
	public AudioSource sndMotionBlurStart;
	public float moveCamera_BlurZ = 5f;
	public GameObject effMotionBlurEnd;
	public AudioSource sndMotionBlurMove;
	public float effMotionBlurEnd_DelayTime = 0.5f;
	/// <summary>
	/// Value 1 selects the first-warp camera targets; reaching warpMaxCount ends the chain with
	/// ActiveEndDialog instead of another warp.
	/// </summary>
	public int warpCount;
	public int warpMaxCount = 5;
	public float blurAmount_orgValue = 0.92f;
	public GameObject remindScene;
	public bool isActiveRemindScene = true;
	public GameObject remindScene_endCheck;

	public GameObject Ufo;	//The Goods to be moved
	public Transform ufoQuizPoint;	//!warp&!zoomout
	public Transform ufoBlurPoint;	//warp

	// Use this for initialization
	void Start ()
	{
		moveCamera_nowPos = moveCamera.transform.position;
		warpCount = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// EndRemindScene deactivates the end-check object again, so each activation triggers the
		// end sequence once.
		if(remindScene_endCheck.activeSelf){
			EndRemindScene();
		}
	}

	private void SetNotWarp()
	{
		zoomState = ZOOM_STATE.StandStill;
	}
	private void SetZoomIn()
	{
		zoomState = ZOOM_STATE.ZoomIn;
	}
	private void SetZoomOut()
	{
		zoomState = ZOOM_STATE.ZoomOut;
	}

	private void ActiveRemindScene()
	{
		isActiveRemindScene = true;
	}
	private void DeactiveRemindScene()
	{
		isActiveRemindScene = false;
	}

	//============================================
	// 화면 전환 - 전환 시작
	//============================================
	private void ShowStartWarp()
	{
		switch(zoomState){
		case ZOOM_STATE.Non:
			SetUfoPoint_Warp();
			ActiveMotionBlur_ZoomOut(true);
			break;

		case ZOOM_STATE.ZoomIn:
			StartCoroutine (ActiveZoomInEffect (effMotionBlurEnd_DelayTime));
			break;
		case ZOOM_STATE.StandStill:
			StartCoroutine (ActiveZoomInEffect (0.01f));
			break;
		case ZOOM_STATE.ZoomOut:
			//Camera 모션블러 설정
			motionBlur.GetComponent<MotionBlur>().enabled = true;

			// At the zoom-in x the camera goes straight to zoomOutPoint. Otherwise it keeps its x
			// and is shifted by the y and z offset between the two points. For example, zoom-in
			// (0,1,-5), zoom-out (0,3,-15) and camera (2,1,-5) give (2,3,-15).
			if(moveCamera.transform.position.x == zoomInPoint.position.x){
				Debug.Log ("ShowStartWarp :: moveCamera and zoomInPoint same in position....");
				moveCamera_nowPos = zoomOutPoint.position;
			}else{
				Debug.Log ("ShowStartWarp :: moveCamera and zoomInPoint differ in position X......");
				Vector3 pos= moveCamera.transform.position;
				pos.y += zoomOutPoint.position.y - zoomInPoint.position.y;
				pos.z += zoomOutPoint.position.z - zoomInPoint.position.z;
				moveCamera_nowPos = pos;
			}
			
			iTween.MoveTo(moveCamera, iTween.Hash(
				"position"	, moveCamera_nowPos,
				"time"		, moveTime,
				"easetype"	, iTween.EaseType.easeInOutCubic,
				"oncomplete", "EndMoveZoomOut", "oncompletetarget", this.gameObject
				));
			if(moveCamera.transform.eulerAngles != zoomOutPoint.eulerAngles){
				Debug.Log ("ShowStartWarp :: moveCamera and zoomOutPoint differ in eulerAngles......");
				moveCamera.transform.rotation = zoomOutPoint.rotation;

				// The rotation tween lasts two thirds of moveTime, about 1.33 s with the default
				// 2.
				iTween.RotateTo(moveCamera, iTween.Hash(
					"rotation"	, zoomOutPoint.eulerAngles,
					"time"		, moveTime/3*2,
					"easetype"	, iTween.EaseType.easeInOutCubic
					));
			}

			// With the default warpMaxCount of 5, this fires when warpCount is 4, the last count
			// that still starts a warp.
			if(warpCount == warpMaxCount-1){
				//Ufo에 Warp Stop Point 잡기
				iTween.MoveTo(Ufo, iTween.Hash(
					"position"	, ufoBlurPoint.localPosition,
					"time"		, moveTime,
					"islocal"	, true,
					"easetype"	, iTween.EaseType.easeInOutCubic
					));
			}


			break;
		}



	}
	private IEnumerator ActiveZoomInEffect(float delay){
		yield return new WaitForSeconds (delay);
		//Camera 모션블러 설정
		motionBlur.GetComponent<MotionBlur>().enabled = false;
		// These run after the delay, so ZoomIn waits effMotionBlurEnd_DelayTime before turning
		// blur off, while StandStill waits only 0.01 s.
		motionBlur.GetComponent<MotionBlur>().blurAmount = (0f);


		//Camera Move
		if(zoomState == ZOOM_STATE.ZoomIn){
			
			iTween.MoveTo(moveCamera, iTween.Hash(
				"position"	, zoomInPoint.position,
				"time"		, moveTime,
				"easetype"	, iTween.EaseType.easeInOutCubic,
				"oncomplete", "EndMoveZoomIn", "oncompletetarget", this.gameObject
				));

			if(warpCount == 1){
				iTween.MoveTo(Ufo, iTween.Hash(
					"position"	, ufoQuizPoint.localPosition,
					"time"		, moveTime,
					"islocal"	, true,
					"easetype"	, iTween.EaseType.easeInOutCubic
					));

			}
		}else if(zoomState == ZOOM_STATE.StandStill){
			// Before any warp the UFO glides to the quiz point and its completion sends
			// EndSpaceWarp; after warps, EndSpaceWarp is sent at once.
			if(warpCount == 0){
				iTween.MoveTo(Ufo, iTween.Hash(
					"position"	, ufoQuizPoint.localPosition,
					"time"		, moveTime,
					"islocal"	, true,
					"easetype"	, iTween.EaseType.easeInOutCubic,
					"oncomplete", "EndMoveZoomIn", "oncompletetarget", this.gameObject
					));
			}else{
				EndMoveZoomIn();
			}
		}
	}
	//Warp
	private void SetUfoPoint_Warp()
	{
		Ufo.transform.position = ufoBlurPoint.position;
	}

	private void EndMoveZoomIn(){
		if (GameContoller != null)
		{
			GameContoller.SendMessage ("EndSpaceWarp", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void EndMoveZoomOut(){
		ActiveMotionBlur_ZoomOut(true);
	}

	private void ActiveMotionBlur_ZoomOut(bool isActive){
		if(isActive){
			// Every true call counts; with warpMaxCount 5, calls one to four start warps and the
			// fifth ends the chain.
			warpCount++;
			if(warpCount < warpMaxCount){
				SetWarp();
			}else{
				SetUfoPoint_Warp();
				if (GameContoller != null)
				{
					GameContoller.SendMessage ("ActiveEndDialog", SendMessageOptions.DontRequireReceiver);
				}
			}

		}else{
			// After the first warp the camera returns to zoomOutPoint shifted by moveCamera_BlurZ
			// in z; after later warps it returns to zoomOutPoint itself.
			if(warpCount == 1){
				Vector3 pos = zoomOutPoint.position;
				pos.z += moveCamera_BlurZ;
				moveCamera.transform.position = pos;

			}else{
				moveCamera.transform.position = zoomOutPoint.position;
			}
		}
	}

	private void SetWarp(){

		//블러 설정
		motionBlur.GetComponent<MotionBlur>().blurAmount = (blurAmount_orgValue);
		motionBlur.GetComponent<MotionBlur>().enabled = true;

		for(int i=0; i< effMotionBlurStart.Length; i++){
			effMotionBlurStart[i].SetActive(true);
		}
		if(sndMotionBlurStart != null){
			sndMotionBlurStart.PlayOneShot(sndMotionBlurStart.clip);
		}
		if(sndMotionBlurMove != null){
			sndMotionBlurMove.PlayOneShot(sndMotionBlurMove.clip);
		}

		//각 화면에 맞는 선
		if(warpCount == 1){
			// Only z is tweened: to zoomInPoint's z on the first warp, and to zoomOutPoint's z
			// plus moveCamera_BlurZ on later ones.
			iTween.MoveTo(moveCamera, iTween.Hash(
				"z"			, zoomInPoint.position.z,
				"time"		, Blur_MoveTime,
				"easetype"	, iTween.EaseType.easeInOutCubic,
				"oncomplete", "EndWarp", "oncompletetarget", this.gameObject
				));
		}else{	//warp  zoomout
			iTween.MoveTo(moveCamera, iTween.Hash(
				"z"			, zoomOutPoint.position.z+moveCamera_BlurZ,
				"time"		, Blur_MoveTime,
				"easetype"	, iTween.EaseType.easeInOutCubic,
				"oncomplete", "EndWarp", "oncompletetarget", this.gameObject
				));
		}
	}

	private void EndWarp(){
		//Warp 완료 후
		if(isActiveRemindScene){
			remindScene.SetActive (true);

			//Warp Blur 효과 오프
			for(int i=0; i< effMotionBlurStart.Length; i++){
				effMotionBlurStart[i].SetActive(false);
			}

			//Warp Final 효과 온
			Instantiate (effMotionBlurEnd, effMotionBlurEnd.transform.position, effMotionBlurEnd.transform.rotation).SetActive(true);
		}else{
			EndRemindScene();
		}

		//Camera 모션블러 설정
		switch(zoomState){
			case ZOOM_STATE.Non:
				//블러 설정
				motionBlur.GetComponent<MotionBlur>().blurAmount = (blurAmount_orgValue);
				break;

			case ZOOM_STATE.ZoomIn:
			case ZOOM_STATE.StandStill:
				//블러 설정
				motionBlur.GetComponent<MotionBlur>().blurAmount = (0f);
				break;
			case ZOOM_STATE.ZoomOut:
				//블러 설정
				motionBlur.GetComponent<MotionBlur>().blurAmount = (blurAmount_orgValue);
				break;
		}
	}

	private void EndRemindScene(){
		if (GameContoller != null)
		{
			GameContoller.SendMessage ("EndSpaceWarp", SendMessageOptions.DontRequireReceiver);
		}
		ActiveMotionBlur_ZoomOut (false);
		remindScene_endCheck.SetActive (false);
		remindScene.SetActive (false);
	}


}

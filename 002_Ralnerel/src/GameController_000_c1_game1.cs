/*
 * Drives a touch quiz as a scene state machine. ActiveDialog shows a scene's dialog object, and
 * Update advances once that object has gone inactive: Start01 goes to Question01, each closed
 * success dialog goes back to Question01 until the third opens Clear, and Clear goes to GameEnd.
 * FixedUpdate times idleness in Question01 to show the Wait01 and then the AutoWait01 hint.
 * CheckTouchInput hides the hand effect when a touch is released on a TargetPoint. sceneType,
 * waitTime and the isActiveStart latch are shared by these paths.
 */
using UnityEngine;
using System.Collections;

public class GameController_000_c1_game1 : MonoBehaviour {

	private const int SUCCESS_MAX = 3;		//제작 팀장님 기획 : 성공메세지가 3개 나타낸 후 클리어

	/// <summary>
	/// Each value's int is its index into DialogData, so that array must hold the dialog objects in
	/// this order: Start01 is 0, Wait01 is 6, AutoWait01 is 7, Clear is 8 and GameEnd is 9.
	/// </summary>
	public enum SCENE_TYPE
	{
		Start01,		// 게임 시작 wait 01
		Question01,		// 퀴즈 ( 물어보기 - 아무대나 터치해보기 )
		Success01,		// 성공 01 wait
		Success02,		// 성공 02 wait
		fail01,			// 실패01 wait
		fail02,			// 실패02 wait
		Wait01,			// 10초후 반복화면 wait
		AutoWait01,		// 손가락 왔다갔다 표시. 입력 다시 받기 누르기 전 대기 wait
		Clear,			// 배경,핸드,slide 비활성 역할만. 획득->종료 -> 노력->제자리로-> 활성대화 : 큰메세지 -> 버섯비 쏟아짐-> 8초 후 재생종료
		GameEnd,		// 종료

		TheEnd,			// 아무것도 안함. 이벤트 처리 끝...
		Non
	};
	
	/// <summary>
	/// Starts as Non, which no Update case handles, so nothing advances until ActiveDialog is
	/// called.
	/// </summary>
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;
	public float NEXT_WAITTIME = 10.0f;								//10초.
	public float HINT2_WAITTIME = 5.0f;								//5초.


	public GameObject[] DialogData;
	public Camera GameCamera;

	public GameObject[] EffHandTouch;								//손 에프메트들...

	public AudioSource sndTouch;
	public AudioSource sndFail;
	public AudioSource sndSuccess;

	public int swiperCount;
	private const float SCALE_RATE = 1.1f;							//확대기준 1.1배.

	private bool isSwiperHint = false;
	public float playTime = 0.0f;
	private float waitTime = 0.0f;
	private bool isStart_WaitTime;
	public bool isInputUser;
	private int SuccessCount;
	/// <summary>
	/// One-shot latch: ActiveDialog clears it, and Update sets it again when it acts on the closed
	/// dialog, so each scene's follow-up step runs only once per dialog.
	/// </summary>
	private bool isActiveStart;
	

	// Use this for initialization
	void Start () {

		isInputUser = false;
		isActiveStart = true;
		isStart_WaitTime = true;
		
		SuccessCount = 0;
		isSwiperHint = false;

		swiperCount = 0;

		isMove = false;
		selectIndex = 0;
	}

    private void GameStart()
    {
		// Shows Start01 after 0.1 s through the ActiveWaitingDialog coroutine rather than in the
		// same frame.
		ActiveDialog( SCENE_TYPE.Start01, 0.1f );
    }

	
	// Update is called once per frame
	void Update () {

		// The GameEnd dialog switches sceneType to TheEnd, so from then on both Update and
		// FixedUpdate stop here.
		if( sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd){
			isStart_WaitTime = false;
			return;
		}


		switch (sceneType) {

			case SCENE_TYPE.Start01:	
				// Every case waits until the current scene's dialog object has been deactivated,
				// then sets the latch so its step runs once.
				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf ){
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.Question01);	//10초후 손흔드는 에니 켜기..QUSTION01이 켜지기 때문에..

				} 
				break;
			case SCENE_TYPE.Question01:

				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf ){
					selectIndex = 0;
					isActiveStart = true;
					StartCoroutine( ActiveEffHand_Touch(0.01f) );

				} 
				
				break;

			case SCENE_TYPE.Success01:
			case SCENE_TYPE.Success02:

				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf){

					isActiveStart = true;
					// Pre-increment counts this success before comparing: the first and second
					// closed success dialogs give 1 and 2 and return to Question01, while the
					// third gives 3, not below SUCCESS_MAX, and opens Clear.
					if( ++SuccessCount < SUCCESS_MAX){

						ActiveDialog(SCENE_TYPE.Question01);
					} else {

						ActiveDialog(SCENE_TYPE.Clear);
					}	
				}
				
				break;

			case SCENE_TYPE.AutoWait01:

				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf){
					isActiveStart = true;
					SwiperHintStart();
				}

				break;
			case SCENE_TYPE.Clear:

				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf){
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.GameEnd);
				} 


				break;
		}

		CheckTouchInput();
	}


	private bool isMove = false;


	//--------------
	// wait 티이?
	void FixedUpdate( ){

		if( sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd){
			isStart_WaitTime = false;
			return;
		}

		if(isStart_WaitTime) {
			
			if (sceneType == SCENE_TYPE.Question01) {
				// Idle time builds up only in Question01; in every other scene waitTime stays
				// where ActiveDialog or ResetWaitTime last left it.
				waitTime += Time.fixedDeltaTime;
				playTime += Time.fixedDeltaTime;
			}

          
			// Two-step hint cycle. With the defaults, 10 s idle in Question01 shows Wait01, which
			// keeps sceneType as Question01. Then 5 s more shows AutoWait01, which changes the
			// scene, so waitTime stops growing.
			if (isSwiperHint == false) {
				if (waitTime >= NEXT_WAITTIME) {
					switch (sceneType) {
						case SCENE_TYPE.Question01: {
							ActiveDialog (SCENE_TYPE.Wait01);
							isSwiperHint = true;				//보여줬음. 다시 Auto는 NO
							}
							break;
					}

					waitTime = 0.0f;
				}
			} else {
				
				if (waitTime >= HINT2_WAITTIME) {
					switch (sceneType) {
						case SCENE_TYPE.Question01: {
							ActiveDialog (SCENE_TYPE.AutoWait01);
							isSwiperHint = false;				//보여줬음. 다시 Auto는 NO
							}
							break;
					}
					waitTime = 0.0f;

				} 
			}

		}  
	}

	
	private RaycastHit hit;
	private RaycastHit hit2;

	private int selectIndex = 0;	//입력을 받은 인덱스..항상 0

	private void CheckTouchInput(){
		
		if( !isInputUser ){ 
			return;
		}
		
		if ( TouchAndDrag.IsTouchDown() ){
			
			Ray clickPoint = GameCamera.ScreenPointToRay (TouchAndDrag.GetScreenPoint());
			if (Physics.Raycast (clickPoint, out hit)) {

				if( Time.timeScale == 0 ){
					return;
				}
			}
			
		} else 	if ( TouchAndDrag.IsTouchUp() ){
			Ray clickPoint = GameCamera.ScreenPointToRay (TouchAndDrag.GetScreenPoint());
			if (Physics.Raycast (clickPoint, out hit)) {
				
				if( Time.timeScale == 0 ){
					return;
				}
				
				
				// The release must hit a TargetPoint-tagged collider through GameCamera and again
				// through Camera.main before the hand effect is hidden.
				if ( hit.transform.gameObject.CompareTag ("TargetPoint") ) {
					
					Ray clickPoint2 = Camera.main.ScreenPointToRay (TouchAndDrag.GetScreenPoint());
					if (Physics.Raycast(clickPoint2, out hit2) ) {

						if( hit2.transform.gameObject.CompareTag ("TargetPoint") ){

							DeActiveEffHand_Touch();

						}
					}
				}
			}
			
		}

	}



	//힌트2를 보여줌..wait..->자동.. 보여주고 입력이 없으면..
	void SwiperHintStart(){

	}



	//-----------------------게임 조정-----------------
	//손가락 에니메이션  켜고 끄기..
	public void IsActiveTouchWait( bool isAcitve ){		// true이면 보여줌.
		
		isSwiperHint = false;							// 클릭으로 왔으면 다시 swiper 재생.
		// With isSwiperHint also cleared, the next idle hint again needs the full NEXT_WAITTIME.
		ResetWaitTime();
		
		if( isAcitve ){
			StartCoroutine( ActiveEffHand_Touch(0.01f) );	// 손가락이 보이게 하고 
		} else {
			DeActiveEffHand_Touch();				// false이면 보여주기 취소..
		}
		

	}

	
	void ResetWaitTime(){
		waitTime =0;
	}


	private IEnumerator ActiveEffHand_Touch( float delay ){				//아이템 클릭했을 때....퀴즈 클릭했을 때
		
		
		yield return new WaitForSeconds( delay );
		
		Debug.Log("EffHandTouch Enable index="+selectIndex );
		if( EffHandTouch[selectIndex] != null ){
			EffHandTouch[selectIndex].SetActive (true);	
		}
	}
	
	
	//터치 했을 때 끄기..
	public void DeActiveEffHand_Touch(){
		
		if( EffHandTouch[selectIndex] != null ){
			if( EffHandTouch[selectIndex].activeSelf ){
				Debug.Log("EffHandTouch Disable Index="+selectIndex );
				EffHandTouch[selectIndex].SetActive (false);
			}
			
		} 
		
	}
	

	//---------------------------Dialog 조정------------------
	//분리시킴 : Dialog 켜고 끄기. 보여줘야 할 다이얼로그를 제외하고는 다 끄기....
	private void ActiveDialog( SCENE_TYPE type, float delayTime ){

		StartCoroutine( ActiveWaitingDialog( type, delayTime) );
	}


	//delay시간후 대화창 켜주기
	private IEnumerator ActiveWaitingDialog( SCENE_TYPE type, float delayTime ){
		
		
		yield return new WaitForSeconds( delayTime );
		ActiveDialog(type);
	}
	

	/// <summary>
	/// Types with no case here, fail01 and fail02, only reset waitTime. Wait01 shows its dialog but
	/// leaves sceneType and isActiveStart alone, so the current scene goes on underneath it.
	/// </summary>
	public void ActiveDialog( SCENE_TYPE type ){

		UnityEngine.Debug.Log( "ActiveDialog type="+type );

		isStart_WaitTime = false;
		waitTime = 0.0f;
		

		switch (type) {
			
		case SCENE_TYPE.Start01:
			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;
			break;

		case SCENE_TYPE.Question01:
			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;

			break;
		case SCENE_TYPE.Success01:
		case SCENE_TYPE.Success02:

			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;

			break;
		case SCENE_TYPE.Wait01:
			DialogData[(int)type].SetActive (true);	

			break;


		case SCENE_TYPE.AutoWait01:

			// Entering AutoWait01 hides the hand and turns touch input off before its dialog
			// shows.
			DeActiveEffHand_Touch();
			isInputUser = false;
			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;

			break;

		case SCENE_TYPE.Clear:
			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;
			
			break;
		case SCENE_TYPE.GameEnd:
			// sceneType becomes TheEnd rather than GameEnd, and the GameEnd dialog at index 9 is
			// the last one this method shows.
			sceneType = SCENE_TYPE.TheEnd;
			DialogData[(int)type].SetActive (true);	
			break;

		case SCENE_TYPE.TheEnd:
			
			UnityEngine.Debug.Log( "Game End~~~~~~~~~~~~~~~");	//게임끝..
			
			break;

		case SCENE_TYPE.Non:
			
			break;
		}
		
		isStart_WaitTime = true;
	}
}

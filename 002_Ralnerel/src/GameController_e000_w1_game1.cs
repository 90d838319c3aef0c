using UnityEngine;
using System.Collections;


/// <summary>
/// Same dialog state machine, but idle hints run during Start01 and questions enable input when
/// their dialog closes.
/// </summary>
public class GameController_e000_w1_game1 : MonoBehaviour {

	private const int SUCCESS_MAX = 3;		//제작 팀장님 기획 : 성공메세지가 3개 나타낸 후 클리어
	public enum SCENE_TYPE
	{
		Start01,		// 게임 시작 wait 01
		Question01,		// ( 콩주머니는 어디 있을까? - 클릭해보세요 )
		Question02,		// 기름솥 다시 채우기
		Success01,		// ( 콩주머니 찾기 ) 또기름 솥에 빠진다.. 성공 01 wait
		Success02,		// ( 땜쟁이 나타났어요! )  		성공 02 wait			 성공메세지를 3개 나온 후 게임 CLEAR됨.
		Success03,		// ( 기름을 다시 채워요 )	 		성공 03 wait
		Fail01,			//  10초 쉼 wait 개구리가 날라옴......	 실패01 wait
		Fail02,			//  10초 쉼 wait 기름솥 넘김...		 실패02 wait
		Wait01,			// 10초후 반복화면 wait
		AutoWait,		// 손가락 왔다갔다 표시. 입력 다시 받기 누르기 전 대기 wait
		GameEnd,		// 종료

		TheEnd,			// 아무것도 안함. 이벤트 처리 끝...

		Non
	};
	
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;
    /// <summary>
    /// Idle cycle: 10s to Wait01, then 5s more to AutoWait, alternating.
    /// </summary>
    public float NEXT_WAITTIME = 10.0f;								//10초.
    public float HINT2_WAITTIME = 5.0f;								//5초.


	public GameObject[] DialogData;
	public Camera GameCamera;

	public GameObject EffHandTouch;								//손 에프메트들...

	public AudioSource sndFail;
	public AudioSource sndClick;				//disable할때 클릭 사운드가 발생하는 것을 방지하기 위함..

	public int swiperCount;
	private const float SCALE_RATE = 1.1f;							//확대기준 1.1배.

	private bool isSwiperHint = false;
	private float waitTime = 0.0f;
	private bool isStart_WaitTime;
	private bool isInputUser;
	private int SuccessCount;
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
	}
	

	
	// Update is called once per frame
	void Update () {

		if( sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd){
			isStart_WaitTime = false;
			return;
		}


		switch (sceneType) {

			case SCENE_TYPE.Start01:	
				// Start01 only latches here; leaving it must come from outside via ActiveDialog.
				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf ){
					isActiveStart = true;

				} 
				break;

			case SCENE_TYPE.Question01:
			case SCENE_TYPE.Question02:
				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf ){
					isActiveStart = true;
					// Input opens only after the question dialog has closed, so taps during the
					// dialog are ignored.
					isInputUser = true;
				} 

				break;

			// Successes only latch; SuccessCount and SUCCESS_MAX are never used in this class.
			case SCENE_TYPE.Success01:
			case SCENE_TYPE.Success02:
			case SCENE_TYPE.Success03:
				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf){
					isActiveStart = true;
				}
				break;
			
			case SCENE_TYPE.AutoWait:

				if( !isActiveStart && !DialogData[(int)sceneType].activeSelf){
					isActiveStart = true;
					SwiperHintStart();
				}

				break;
		}

		CheckTouchInput();
	}


	private bool isMove = false;			//이벤트 1, 입력 2는 한번만 넘어가게..

	//--------------
	// wait 티이?
	void FixedUpdate( ){

		if( sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd){
			isStart_WaitTime = false;
			return;
		}

		if(isStart_WaitTime) {
			
			// Idle time accumulates only in Start01.
			if (sceneType == SCENE_TYPE.Start01) {
				waitTime += Time.fixedDeltaTime;
			}

          
			if (isSwiperHint == false) {
				if (waitTime >= NEXT_WAITTIME) {
					switch (sceneType) {
						case SCENE_TYPE.Start01: {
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
						case SCENE_TYPE.Start01: {
							ActiveDialog (SCENE_TYPE.AutoWait);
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

	private void CheckTouchInput(){
		
		if( !isInputUser ){ 
			return;
		}
		

		Ray r;
		if( SHGameBase.GetTouch( GameCamera, out r ) ){

			if ( Physics.Raycast (r, out hit) ) {
				if( Time.timeScale == 0 ){
					return;
				}	
				
				
				if ( hit.transform.gameObject.CompareTag ("TargetPoint") ) {
					
					// Input closes on the first TargetPoint hit, so one question accepts one tap;
					// isMove then waits for the release.
					isInputUser = false;
					isMove = true;
				}
			}
		} else if(isMove){
			// Release is checked only while no new touch is reported in the same frame.
			if ( SHGameBase.GetTouchRelease( GameCamera, out r ) ) {

				isMove = false;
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
		
		Debug.Log("EffHandTouch Enable");
		if( EffHandTouch != null ){
			EffHandTouch.SetActive (true);	
		}
	}
	
	
	//터치 했을 때 끄기..
	public void DeActiveEffHand_Touch(){
		
		if( EffHandTouch != null ){
			if( EffHandTouch.activeSelf ){
				Debug.Log("EffHandTouch Disable");
				EffHandTouch.SetActive (false);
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
		case SCENE_TYPE.Question02:
			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;

			break;
		case SCENE_TYPE.Success01:
		case SCENE_TYPE.Success02:
		case SCENE_TYPE.Success03:


			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;

			break;

		case SCENE_TYPE.Fail01:
		case SCENE_TYPE.Fail02:
			// Fail dialogs keep sceneType and isActiveStart unchanged, so the current state
			// continues.
			DialogData[(int)type].SetActive (true);	
			break;

		case SCENE_TYPE.Wait01:
			DialogData[(int)type].SetActive (true);	

			break;


		case SCENE_TYPE.AutoWait:

			// Also resets the hint flag and idle time and hides the hand before showing the auto
			// dialog.
			IsActiveTouchWait (false);
			DialogData[(int)type].SetActive (true);	

			isActiveStart = false;
			sceneType = type;

			break;
		case SCENE_TYPE.GameEnd:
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

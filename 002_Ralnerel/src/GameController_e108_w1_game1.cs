/*
 * Runs a touch quiz as a chain of dialog scenes: Start, then Action and Appear for the current
 * round, then a random Question, then Success or Fail. ActiveDialog shows a scene's dialog object
 * and records it in sceneType. Update moves to the next scene once that object is no longer
 * active. The state is shared through sceneType, isActiveStart, isInputUser and SuccessCount. A
 * correct touch on the Up or Down target wins the round, and after five wins the game ends.
 * FixedUpdate shows a Wait dialog whenever a question sits unanswered for the idle limit.
 */
using UnityEngine;
using System.Collections;

public class GameController_e108_w1_game1 : MonoBehaviour {
	
	//DialogData 리스트 순서
	public enum SCENE_TYPE
	{
		Start01,

		Question01,
		Question02,
		Question03,
		
		/// <summary>
		/// Action, Appear, Success and Fail members are contiguous, so adding an ActionOrders value
		/// of 0–2 to the first member picks the matching one; for example, Action01 + 2 is
		/// Action03.
		/// </summary>
		Action01,
		Action02,
		Action03,
		
		Appear01,
		Appear02,
		Appear03,
		
		SuccessUp,
		SuccessDown,
		Success01,
		Success02,
		Success03,
		
		FailOops,
		Fail01,
		Fail02,
		Fail03,
		
		Wait01,
		Wait02,
		Wait03,
		
		GameEnd,
		TheEnd,
		
		Non
	};

	/// <summary>
	/// Indexed by (int)SCENE_TYPE, so the array needs an entry at the position of each member that
	/// ActiveDialog shows.
	/// </summary>
	public GameObject[] DialogData;	

	public Camera GameCarema;
	
	public GameObject EffHandTouch;	
	public GameObject effectTouchWaitUp;
	public GameObject effectTouchWaitDown;
	
	public AudioSource sndFail;
	public AudioSource sndClick;
	
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;
	/// <summary>
	/// Round plan indexed by SuccessCount: 0 and 2 expect the Up target, 1 the Down target. Its
	/// five entries match SUCCESS_MAX, and GameEnd replaces the next round once SuccessCount
	/// reaches 5.
	/// </summary>
	int[] ActionOrders = new int[]{ 0, 1, 2, 1, 0};
		
	private const float NEXT_WAITTIME = 10.0f;	//해당 씬에 이후 반응없이 대기 상태일때 다음씬으로 넘어가는 대기시간 
	
	private float waitTime;
	private bool isStart_WaitTime;
	
	private bool isInputUser;
	
	private const int SUCCESS_MAX = 5;
	private int SuccessCount;
	
	/// <summary>
	/// False from the moment a scene's dialog is shown until Update schedules the follow-up, so
	/// each transition is started once even though the next scene arrives after a delay.
	/// </summary>
	private bool isActiveStart;
	
	private RaycastHit hit;
	private RaycastHit hit2;
	private bool isMove;
	
	// SceneType				//해당 씬 종류
	// waitTime 				//해당 씬 대기시간 체크
	// isStart_WaitTime 		//씬 대기시간 체크 플래그, 유저 입력 대기
	
	private const float SCALE_RATE = 1.1f;
		
	
	void Start()
	{
		isInputUser = false;
		isActiveStart = true;
		isStart_WaitTime = true;
		SuccessCount = 0;
		
		ActiveDialog( SCENE_TYPE.Start01, 0.1f );
	}
	
	void Update () {
		// After GameEnd, sceneType is TheEnd, so the idle timer is stopped and no transitions or
		// touches are handled.
		if( sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd ) {
			isStart_WaitTime = false;
			return;
		}
				
		switch( sceneType ) {
			case SCENE_TYPE.Start01:
		        // Each case waits until the current dialog object is inactive before scheduling
		        // the next scene.
		        if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
		        	isActiveStart = true;
		        	ActiveDialog( SCENE_TYPE.Action01 + ActionOrders[SuccessCount], 0.1f);
		        }
				break;
			case SCENE_TYPE.Action01:
			case SCENE_TYPE.Action02:
			case SCENE_TYPE.Action03:
		        if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
		        	isActiveStart = true;
		        	ActiveDialog(SCENE_TYPE.Appear01 + ActionOrders[SuccessCount], 0.1f);
		        }				
				break;
			case SCENE_TYPE.Appear01:
			case SCENE_TYPE.Appear02:
			case SCENE_TYPE.Appear03:
		        if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
		        	isActiveStart = true;
		        	// Random.Range with ints excludes the maximum, hence +1 so that Question03 can
		        	// be drawn.
		        	ActiveDialog( (SCENE_TYPE)Random.Range((int)SCENE_TYPE.Question01, (int)SCENE_TYPE.Question03+1), 0.1f);
		        }				
				break;
			case SCENE_TYPE.Question01:
			case SCENE_TYPE.Question02:
			case SCENE_TYPE.Question03:
		        // Touch input and the target effects start only after the question dialog has
		        // closed.
		        if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
					StartCoroutine(ActiveEffWait_Touch(0.1f));
		        	StartCoroutine(ActiveEffHand_Touch(0.1f));
		        	isActiveStart = true;
		        	isInputUser = true;
		        }
				break;
			case SCENE_TYPE.Success01:
			case SCENE_TYPE.Success02:
			case SCENE_TYPE.Success03:
		        if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
		        	
		        	isActiveStart = true;
		        	// Counted before the lookup. For example, with SuccessCount going from 2 to 3,
		        	// ActionOrders[3] is 1, so the next round is Action02.
		        	SuccessCount++;
		        	
		        	if( SuccessCount < SUCCESS_MAX )
		        		ActiveDialog( SCENE_TYPE.Action01 + ActionOrders[SuccessCount], 0.1f);
		        	else
		        		ActiveDialog( SCENE_TYPE.GameEnd, 0.1f);
		        }				
				break;
			case SCENE_TYPE.Fail01:
			case SCENE_TYPE.Fail02:
		        if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
		        	isActiveStart = true;
	        		// A miss replays a random question; Fail01 and Fail02 wait 2 s, Fail03 waits
	        		// 0.5 s.
	        		ActiveDialog( (SCENE_TYPE)Random.Range((int)SCENE_TYPE.Question01, (int)SCENE_TYPE.Question03+1), 2.0f);
		        }				
				break;
			case SCENE_TYPE.Fail03:
				if( !isActiveStart && DialogData[(int)sceneType].activeSelf == false ) {
		        	isActiveStart = true;
	        		ActiveDialog( (SCENE_TYPE)Random.Range((int)SCENE_TYPE.Question01, (int)SCENE_TYPE.Question03+1), 0.5f);
		        }				
				break;
			
		}
		
		CheckTouchInput();
	}
	
	void FixedUpdate()
	{
		if( sceneType == SCENE_TYPE.GameEnd || sceneType == SCENE_TYPE.TheEnd ) {
			isStart_WaitTime = false;
			return;
		}
		
		// Runs only while a scene is set. ActiveDialog zeroes waitTime, so the limit is measured
		// from the last dialog shown.
		if( isStart_WaitTime == true ) {
			waitTime += Time.fixedDeltaTime;	
			if( waitTime >= NEXT_WAITTIME ) {

				// Only an unanswered question triggers a Wait dialog. Wait leaves sceneType
				// unchanged, so one is shown again after each further idle limit until the player
				// touches.
				switch(sceneType)
				{
				case SCENE_TYPE.Question01:
				case SCENE_TYPE.Question02:
				case SCENE_TYPE.Question03:
						ActiveDialog( (SCENE_TYPE)Random.Range((int)SCENE_TYPE.Wait01, (int)SCENE_TYPE.Wait03+1 ));
						break;
				}
				waitTime = 0.0f;
			}
		}
	}
	
	void CheckTouchInput() {
		if( !isInputUser ) return;
		
		if( Input.GetMouseButtonDown(0) ) {
			Ray ray = GameCarema.ScreenPointToRay (Input.mousePosition);
			
			if( Physics.Raycast(ray, out hit) ) {
				// Clicks are ignored while time is stopped.
				if( Time.timeScale == 0.0f )
					return;
			
				if( hit.transform.gameObject.CompareTag("TargetPoint") ) {
					
					// 종복 버튼 이팩트 대기 OFF
					DeActiveEffWait_Touch();					
					DeActiveEffHand_Touch();
					// Allows one answer per question; it is re-enabled only when the next
					// question's dialog closes.
					isInputUser = false;
					
					// The expected target comes from the same ActionOrders entry that chose this
					// round's Action and Appear scenes. Any other TargetPoint-tagged object counts
					// as a miss.
					switch( ActionOrders[SuccessCount] ) {
					case 0:		// effectTouchWaitUp
					case 2:		// effectTouchWaitUp
						if( hit.transform.gameObject == effectTouchWaitUp ) {
							ActiveDialog(SCENE_TYPE.SuccessUp);						
							// SuccessUp is an overlay shown at once; the Success scene follows 0.1
							// s later and drives Update.
							ActiveDialog( (SCENE_TYPE.Success01 + ActionOrders[SuccessCount]), 0.1f );
						}
						else {
							ActiveDialog(SCENE_TYPE.FailOops);
							// FailOops shows at once, and the Fail scene for this round follows
							// after 0.5 s.
							ActiveDialog( (SCENE_TYPE.Fail01 + ActionOrders[SuccessCount]), 0.5f );
						}
						
						break;
					case 1:		// effectTouchWaitDown
						if( hit.transform.gameObject == effectTouchWaitDown ) {
							ActiveDialog(SCENE_TYPE.SuccessDown);						
							ActiveDialog( (SCENE_TYPE.Success01 + ActionOrders[SuccessCount]), 0.1f );
						}
						else {
							ActiveDialog(SCENE_TYPE.FailOops);
							ActiveDialog( (SCENE_TYPE.Fail01 + ActionOrders[SuccessCount]), 0.5f );
						}
						
						break;
					}
					
				}
				else {
					
				}
			}
		}
	}
	

	void ResetWaitTime()
	{
		waitTime = 0.0f;
	}
	
	/// <summary>
	/// The delay lets the question dialog's closing frame pass before the hand effect appears.
	/// </summary>
	IEnumerator ActiveEffHand_Touch(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Debug.Log("EffHandTouch Enable");
		if( EffHandTouch != null )
			EffHandTouch.SetActive(true);
	}
	
	public void DeActiveEffHand_Touch()
	{
		// Checks activeSelf so the log and SetActive happen only when the effect is actually on.
		if( EffHandTouch != null && EffHandTouch.activeSelf == true ){		
			Debug.Log("EffHandTouch Disable");
			EffHandTouch.SetActive(false);		
		}
	}
	
	IEnumerator ActiveEffWait_Touch(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		Debug.Log("effectTouchWaitUp&Down Enable");
		if( effectTouchWaitUp != null )
			effectTouchWaitUp.SetActive(true);
		
		if( effectTouchWaitDown != null )
			effectTouchWaitDown.SetActive(true);
	}
	
	public void DeActiveEffWait_Touch()
	{		
		if( effectTouchWaitUp != null && effectTouchWaitUp.activeSelf == true ) {
			Debug.Log("effectTouchWaitUp Disable");
			effectTouchWaitUp.SetActive(false);
		}
		
		if( effectTouchWaitDown != null && effectTouchWaitDown.activeSelf == true ) {
			Debug.Log("effectTouchWaitDown Disable");
			effectTouchWaitDown.SetActive(false);
		}		
	}

#region Dialog
	
	/// <summary>
	/// Schedules the scene through a coroutine. Several pending calls can overlap, and each applies
	/// when its own delay ends.
	/// </summary>
	void ActiveDialog(SCENE_TYPE type, float delayTime)
	{
		StartCoroutine(ActiveWaitingDialog(type, delayTime));
	}
	
	IEnumerator ActiveWaitingDialog(SCENE_TYPE type, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		ActiveDialog(type);
	}
	
	public void ActiveDialog(SCENE_TYPE type)
	{	
		Debug.Log("ActiveDialog type=" + type);
		
		// Pauses and zeroes the idle timer while the scene is switched; it is re-armed at the end.
		isStart_WaitTime = false;
		waitTime = 0.0f;
		
		switch( type )
		{
		case SCENE_TYPE.Start01:
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;	
			break;
			
		case SCENE_TYPE.Action01:
		case SCENE_TYPE.Action02:
		case SCENE_TYPE.Action03:
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
			break;
			
		case SCENE_TYPE.Appear01:
		case SCENE_TYPE.Appear02:
		case SCENE_TYPE.Appear03:
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
			break;
			
		case SCENE_TYPE.Question01:
		case SCENE_TYPE.Question02:
		case SCENE_TYPE.Question03:
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
			break;
			
		case SCENE_TYPE.Success01:
		case SCENE_TYPE.Success02:
		case SCENE_TYPE.Success03:
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
			break;
			
		case SCENE_TYPE.Fail01:
		case SCENE_TYPE.Fail02:
		case SCENE_TYPE.Fail03:
			DialogData[(int)type].SetActive(true);
			isActiveStart = false;
			sceneType = type;
			break;
			
		// Overlay dialogs leave sceneType and isActiveStart as they are, so Update does not wait
		// on them.
		case SCENE_TYPE.SuccessUp:
		case SCENE_TYPE.SuccessDown:
		case SCENE_TYPE.FailOops:
			DialogData[(int)type].SetActive(true);
			break;
			
		case SCENE_TYPE.Wait01:
		case SCENE_TYPE.Wait02:
		case SCENE_TYPE.Wait03:			
			DialogData[(int)type].SetActive(true);
			break;
			
		case SCENE_TYPE.GameEnd:
			// sceneType becomes TheEnd rather than GameEnd, but the GameEnd dialog is the one
			// shown. Update and FixedUpdate then stop at their first check.
			sceneType = SCENE_TYPE.TheEnd;
			DialogData[(int)type].SetActive(true);	
			break;
			
		case SCENE_TYPE.TheEnd:
			Debug.Log("Game End~~~~~~~~~~~~~~~");
			break;

		case SCENE_TYPE.Non:			
			break;
		}
		
		// Re-armed for every type, including TheEnd; FixedUpdate clears it again in the end
		// states.
		isStart_WaitTime = true;
	}
	
#endregion
	
	
}

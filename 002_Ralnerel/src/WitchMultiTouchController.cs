/*
 * Runs a touch game in which the player must touch target objects, with dialogs between steps and
 * timed hints while the player waits. ActiveDialog sets sceneType and shows that step's dialog
 * object; Update waits until the object is deactivated, or goes on at once if there is none, then
 * starts the next step. FixedUpdate counts idle time in TouchWait and starts first the wait step,
 * then an auto-hint that moves a hand and picks an untouched target. Each pick passes through
 * SelectItem, the Success dialog and CheckGameEnd, which returns to TouchWait until SUCCESS_MAX
 * picks are made.
 */
using UnityEngine;
using System.Collections;

public class WitchMultiTouchController : MonoBehaviour {

	//------------------
	public enum SCENE_TYPE
	{		
		Start = 0,
		TouchWait,
		Success,
		Wait01,
		AutoWait01,
		GameEnd,
		Non
	};
	public SCENE_TYPE sceneType = SCENE_TYPE.Non;

	/// <summary>
	/// Indexed by (int)SCENE_TYPE, Start 0 through GameEnd 5, so six slots cover every scene used;
	/// a null slot means that step has no dialog.
	/// </summary>
	public GameObject[] DialogData = new GameObject[6]; //진단
	public GameObject[] SuccessDialog; //정답시 진단
	public GameObject[] WaitDialog; //기다림시 진단
	
	public Camera[] GameCamera;
	
	public GameObject EffHandTouch;
	public GameObject[] EffTouchWait;
	public GameObject effectLoopSound; //정답 클릭시 해당 사운드
	
	public GameObject[] effectSelected;
	public bool isItemPosition_EffetSelected; //정답 이펙트가 클릭된 item 위치를 따름 
	
	
	public GameObject[] touchItems; //정답 후보지
	/// <summary>
	/// Created by GameStart with one entry per touch item.
	/// </summary>
	public bool[] isTouched; //정답 터치 여부

	public bool isCharacterController; //cs모드인지 아닌지
	public bool isTouchedEndDeactivate = false; //click 된것을 비할성화 할 것인지.

	public float handMoveTime = 1.0f; //정답 연습을 위해 손이 이동하는 시간
	
	public Transform pointAutoSelected; //손이 이동하는 기본 포지션.
	public float hintDelayTime = 1.0f; //정답을 보여주기전 손이 도착하고 대기하는 시간
	public AudioSource sndMoveHand;
	
	public bool isSelectIndex_Sequential = false; //배열를 순차연산으로 선택, false면 random선택
	
	public int SUCCESS_MAX = 2; //정답 Max수
	
	public int successCount = 0; //수행횟수
	public int selectIndex = 0; //선택된 TargetObject의 index

	
	private bool isSwiperHint = false; 
	
	
	public float waitTime = 0; 
	public float NEXT_WAITTIME = 10.0f; //사용자 선택 기다림 시간
	
	private bool isStart_WaitTime = false;

	public float HINT2_WAITTIME; //정답이 없음에도 다음으로 넘어가는 시간
	
	
	public bool isInputUser = false; //사용자 입력 제어
	/// <summary>
	/// False while the current step's dialog is open and not yet handled; Update sets it true once
	/// it moves on, so each step's follow-up fires only once.
	/// </summary>
	private bool isActiveStart; //진단 활성화 제어

	// 터치된 오브젝트 확인용
	private RaycastHit hit;

	private bool isMove;
	public GameObject hitObject;
	private Vector3 posHandTouch_Org;

	// Use this for initialization
	
	void Awake()
	{
		int i = 0;
		
		// Auto-filled arrays get SUCCESS_MAX entries; GameCamera is indexed by successCount, so it
		// needs one camera per pick.
		if( GameCamera == null || GameCamera.Length == 0)
		{
			GameCamera = new Camera[SUCCESS_MAX];
			
			for( i=0;i<GameCamera.Length;i++)
			{					
				GameCamera[i] = GetComponent<Camera>();
			}
		}
		
		if( touchItems == null || touchItems.Length==0)
		{
			touchItems = new GameObject[SUCCESS_MAX];
			
			for( i=0;i<touchItems.Length;i++)
			{					
				touchItems[i] = transform.FindChild("CheckBox_"+i).gameObject;
			}
		}
		
		if( EffHandTouch == null)
		{
			EffHandTouch = transform.FindChild("UI_effhand_touch").gameObject;
		}
		EffHandTouch.SetActive(false);
		
		if( EffTouchWait == null || EffTouchWait.Length==0)
		{
			EffTouchWait = new GameObject[SUCCESS_MAX];
			for( i=0;i<EffTouchWait.Length;i++)
			{					
				// Indexes touchItems with the same i, so touchItems needs at least SUCCESS_MAX
				// entries here.
				EffTouchWait[i] = touchItems[i].transform.FindChild("Dora_Touch_Wait_eff_scale").gameObject;
				
			}
		}
		
		for( i=0;i<EffTouchWait.Length;i++)
		{					
			EffTouchWait[i].SetActive(false);
		}
		
		if( effectSelected == null || effectSelected.Length==0)
		{
			effectSelected = new GameObject[SUCCESS_MAX];
			for( i=0;i<effectSelected.Length;i++)
			{					
				effectSelected[i] = touchItems[i].transform.FindChild("eff_starstamp_scale").gameObject;
			}
		}	
		
		for( i=0;i<effectSelected.Length;i++)
		{					
			effectSelected[i].SetActive(false);
		}		
		
		
	}
	
	void Start () {
		
		
		isInputUser = false;
		isActiveStart = true;
		isStart_WaitTime = true;
		isSwiperHint = false;
		
		isMove = false;
		// Overrides the inspector value, so effects spawn at their own positions unless this is
		// set again later.
		isItemPosition_EffetSelected = false;
		
		posHandTouch_Org = EffHandTouch.transform.position;
		
		successCount = 0;
		selectIndex = 0;
		
		
	}
	
	void GameStart()
	{
		// Must run before touches are checked, since isTouched is created here.
		isTouched = new bool[touchItems.Length];
		for( int i=0;i<touchItems.Length;i++)
		{
			touchItems[i].tag = "TargetPoint";
			isTouched[i] = false;
			
			if(!isCharacterController)
			{
				// Colliders are turned on only when not in character-controller mode.
				touchItems[i].GetComponent<BoxCollider>().enabled = true;
			}
		}
		
		ActiveDialog(SCENE_TYPE.Start);
	}

	
	// Update is called once per frame
	void Update () {
	
		if( sceneType == SCENE_TYPE.GameEnd)
		{
			isStart_WaitTime = false;
			return;
		}
		
		switch( sceneType )
		{
		case SCENE_TYPE.Start :
			if( isActiveStart == false )
			{
				// A null dialog slot skips the wait for a dialog to close.
				if( DialogData[(int)sceneType] == null)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchWait);
				}
				else if( DialogData[(int)sceneType].activeSelf == false)
				{
					isActiveStart = true;
					ActiveDialog(SCENE_TYPE.TouchWait);
				}
			}
			break;
		case SCENE_TYPE.TouchWait :
			if( isActiveStart == false )
			{
				if( DialogData[(int)sceneType] == null)
				{
					isActiveStart = true;
					StartCoroutine( ActiveEffHand_Touch(0.01f));
				}
				else if( DialogData[(int)sceneType].activeSelf == false)
				{
					isActiveStart = true;
					StartCoroutine( ActiveEffHand_Touch(0.01f));
				}
			}
			break;
		case SCENE_TYPE.Success :
			if( isActiveStart == false )
			{
				if( DialogData[(int)sceneType] == null)
				{
					isActiveStart = true;
					CheckGameEnd();
				}
				else if( DialogData[(int)sceneType].activeSelf == false)
				{
					isActiveStart = true;
					CheckGameEnd();
				}
			}
			break;
		// Wait01 has no case: its dialog leaves sceneType at TouchWait, so input stays open while
		// it shows.
		case SCENE_TYPE.AutoWait01 :
			if( isActiveStart == false )
			{
				if( DialogData[(int)sceneType] == null)
				{
					// With no AutoWait01 dialog, ActiveDialog has already started the hand
					// animation, which ends in SwiperHintStart.
					isActiveStart = true;
					Debug.Log("AutoHint Start..............This Scene is Null....");
				}
				else if( DialogData[(int)sceneType].activeSelf == false)
				{
					isActiveStart = true;
					SwiperHintStart();
				}
			}
			break;
		}
		
		//input
		CheckTouchInput();
		
	}
	
	void CheckGameEnd()
	{
		successCount++;
		
		// With SUCCESS_MAX 2, the first pick gives 1 and returns to TouchWait; the second gives 2
		// and ends the game after 0.1 s.
		if( successCount < SUCCESS_MAX)
		{
			//continue
			ActiveDialog(SCENE_TYPE.TouchWait);
		}
		else
		{
			//game end
			ActiveDialog(SCENE_TYPE.GameEnd,0.1f);
		}
	}
	
	void FixedUpdate() 
	{
		
		if( sceneType == SCENE_TYPE.GameEnd)
		{
			isStart_WaitTime = false;
			return;
		}

		
		if( isStart_WaitTime)
		{
			
			// Idle time grows only in TouchWait, so dialogs, Success and hints pause the count.
			if( sceneType == SCENE_TYPE.TouchWait)
			{
				waitTime += Time.fixedDeltaTime;
			}
			
			if( isSwiperHint == false)
			{
				// Example with NEXT_WAITTIME 10 and HINT2_WAITTIME 5: after 10 idle seconds the
				// wait step runs, and 5 seconds after that the auto-hint starts.
				if( waitTime >= NEXT_WAITTIME)
				{
					switch( sceneType)
					{					
					case SCENE_TYPE.TouchWait :
						
						ActiveDialog(SCENE_TYPE.Wait01);
						isSwiperHint = true;
						break;
					}
					
					waitTime = 0;
				}
			}
			else
			{
				if( waitTime >= HINT2_WAITTIME)
				{
					switch( sceneType)
					{					
					case SCENE_TYPE.TouchWait :
						
						ActiveDialog(SCENE_TYPE.AutoWait01);
						isSwiperHint = false;
						break;
					}
					
					waitTime = 0;
				}
			}
			
		}
	}
	
	private void CheckTouchInput()
	{
		
		if( isInputUser == false) return;
		
	

		// 최초 터치
		if (TouchAndDrag.IsTouchDown())
		{
			// The ray uses the camera for the current pick number.
			Ray ray = GameCamera[successCount].ScreenPointToRay(TouchAndDrag.GetScreenPoint());
			if (Physics.Raycast(ray, out hit))
			{
				// Touches that land while the game is paused are ignored.
				if( Time.timeScale==0 ) return;
				
				hitObject = hit.transform.gameObject;
				
				Debug.Log("CheckTouchInput :: Ray hit object="+hit.transform.gameObject);
				
				
				if( hit.transform.gameObject.CompareTag("TargetPoint"))
				{
					for( int i=0;i<touchItems.Length;i++)
					{
						// Items already touched are skipped, and the first untouched match is
						// taken.
						if( touchItems[i] == hitObject && isTouched[i] == false)
						{
							SelectItem(i);
							break;
						}
					}
				}
			}
		} 
		
		
	}
	
	
	//시작 터치했을시.
	void TouchStart()
	{
		ActiveDialog(WitchMultiTouchController.SCENE_TYPE.Start);
	}
	
	#region 정답 터치 항목 결정
	
	void SelectItem( int index)
	{
		DisableTouch();
		
		
		selectIndex = index;
		// Marked here so hints and wait effects leave this item out from now on.
		isTouched[index] = true;
		
		if( isItemPosition_EffetSelected)
		{
			// Spawns a copy of the effect object, so the stored one stays hidden as a template.
			Instantiate(effectSelected[selectIndex], touchItems[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
			Debug.Log("Game End :: effectSelected....Position is Item-Position");
		}
		else
		{
			Instantiate(effectSelected[selectIndex], effectSelected[selectIndex].transform.position, effectSelected[selectIndex].transform.rotation).SetActive(true);
			Debug.Log("Game End :: effectSelected....Position is effectSelected-Position");
		}

		// Set at once so FixedUpdate stops counting idle time during the 0.8 s before the dialog
		// opens; Update's Success case waits for ActiveDialog to clear isActiveStart.
		sceneType = SCENE_TYPE.Success;
		//진단
		ActiveDialog(SCENE_TYPE.Success,0.8f);
		
	}
	#endregion
	
	#region Hand Touch 오토힌트 연출
	void MoveHand()
	{
		// Stops the idle hand animation and hides its effect before the hand travels to
		// pointAutoSelected.
		EffHandTouch.transform.FindChild("UI_effhand").GetComponent<Animation>().Stop();
		EffHandTouch.transform.FindChild("UI_effhand_eff_01").gameObject.SetActive(false);
		
		if( sndMoveHand != null)
		{
			sndMoveHand.Play();
		}
		
		iTween.MoveTo(EffHandTouch, iTween.Hash("position", pointAutoSelected, "time",handMoveTime, "easetype", iTween.EaseType.linear, "oncomplete","EndMoveHand","oncompletetarget",gameObject));
		
	}
	void EndMoveHand()
	{
		DeActiveEffHand_Touch();
		
		// The hand at the hint point is a separate object there; the travelling hand has just been
		// hidden.
		pointAutoSelected.gameObject.SetActive(true);
		pointAutoSelected.FindChild("UI_effhand").gameObject.SetActive(true);
		pointAutoSelected.FindChild("UI_effhand_eff_01").gameObject.SetActive(true);
		
		StartCoroutine( SwiperHintStart_AutoHand());
	}
	IEnumerator SwiperHintStart_AutoHand()
	{
		yield return new WaitForSeconds(hintDelayTime);
		pointAutoSelected.gameObject.SetActive(false);
		// Puts the travelling hand back at its Start position for the next TouchWait.
		EffHandTouch.transform.position = posHandTouch_Org;
		
		SwiperHintStart();
	}
	
	void SwiperHintStart()
	{
		bool isSelect = false;
		float checkTime = 0;
		
		do
		{
			// Picks random indices until an untouched one turns up; the hint then selects it as if
			// the player had touched it.
			selectIndex =  Random.Range(0,touchItems.Length);
			
			if( isTouched[selectIndex] == false)
			{
				isSelect = true;
			}
			
			// checkTime grows by the same frame time on every try, since the loop runs within one
			// frame; with deltaTime 0.02 and NEXT_WAITTIME 10 it gives up after about 500 tries
			// and uses -1.
			checkTime += Time.deltaTime;
			if( checkTime > NEXT_WAITTIME)
			{
				Debug.Log("CheckSwiperHint :: random Time Out...............");
				selectIndex = -1;
				isSelect = true;
			}
			
		}while( !isSelect);
		
		if( selectIndex >= 0)
		{
			SelectItem(selectIndex);
		}
		else
		{
			Debug.Log("SwiperHintStart :: TargetPoint Index is Nothing.............selectIndex="+selectIndex);
		}
	
	}
	
	
	void ResetWaitTime()
	{
		isSwiperHint = false;
		
		waitTime=0;
	}
	
	
	
	#endregion
	
	#region Active, De_Active member
	
	IEnumerator ActiveEffHand_Touch( float delay)
	{			
		yield return new WaitForSeconds(delay);
		
		Debug.Log ("EffHandTouch Enable");
		
		
		if(EffHandTouch != null)
		{
			EffHandTouch.SetActive(true);
		}
		if(EffTouchWait != null)
		{
			for( int i=0; i<EffTouchWait.Length; i++)
			{	
				// Wait effects appear only on items not yet touched; isTouched must be at least as
				// long as EffTouchWait.
				if( isTouched[i] == false)
				{
					EffTouchWait[i].SetActive(true);
				}
			}
		}
		
		// Input opens only after the effects are shown.
		isInputUser = true;
		
	}
	
	public void DeActiveEffHand_Touch()
	{
		
		if(EffHandTouch != null)
		{
			
			if( EffHandTouch.activeSelf)
			{
				Debug.Log ("EffHandTouch Disable");
				
				EffHandTouch.SetActive(false);
			}
		}
		if(EffTouchWait != null)
		{
			Debug.Log ("EffTouchWait Disable");
			
			for( int i=0; i<EffTouchWait.Length; i++)
			{	
				EffTouchWait[i].SetActive(false);
			}
		}
		
	}
	
	private void DisableTouch()
	{
		//정답 이펙트 삭제
		if( effectLoopSound != null)
		{
			// DontRequireReceiver lets the sound object lack a DelaySoundEnd handler.
			effectLoopSound.SendMessage("DelaySoundEnd", SendMessageOptions.DontRequireReceiver);
		}
		
		isInputUser = false;
		
		DeActiveEffHand_Touch();
	}	
	
	
	
	#endregion
	
	
	
	
	#region 진단 활성화
	private void ActiveDialog( SCENE_TYPE type, float delayTime)
	{
		// Runs the one-argument overload after delayTime seconds through a coroutine.
		StartCoroutine( ActiveWaitingDialog(type, delayTime));
		
	}
	
	//정답 진단 활성화(딜레이)
	IEnumerator ActiveWaitingDialog( SCENE_TYPE type, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		ActiveDialog(type);
	}
	
	//진단 활성화
	public void ActiveDialog( SCENE_TYPE type)
	{
		
		Debug.Log("ActiveDialog type="+type);
		// Stops and clears idle counting while the new step is set up; it is switched back on at
		// the end.
		isStart_WaitTime = false; //힌트를 보여주는 타임 카운팅
		waitTime = 0;
		
		
		switch( type)
		{
		case SCENE_TYPE.Start :
		case SCENE_TYPE.TouchWait :
			Debug.Log ("Game Start~~~~~~~~~~~~~~~");
			
			if( DialogData[(int)type] != null)
			{
				DialogData[(int)type].SetActive(true);
			}
			
			isActiveStart = false; //진단 활성화 제어
			
			sceneType = type; //씬 타입 설정	
			break;
		case SCENE_TYPE.Success :
			
			DisableTouch();	//터치 can't 분기		
			
			Debug.Log ("Success~~~~~~~~~~~~~~~");

			if( isTouchedEndDeactivate)
			{
				touchItems[selectIndex].SetActive(false);
			}
			
			
			if( SuccessDialog != null && SuccessDialog.Length > 0)
			{
				if( isSelectIndex_Sequential == false)
				{
					// When isSelectIndex_Sequential is false the dialog matches the picked item;
					// otherwise it follows the pick count, which CheckGameEnd has not yet raised,
					// so the first pick uses SuccessDialog[0].
					DialogData[(int)type] = SuccessDialog[selectIndex];
				}
				else
				{
					DialogData[(int)type] = SuccessDialog[successCount];
				}
				
				DialogData[(int)type].SetActive(true);
			}
			else if( DialogData[(int)type] != null)
			{
				DialogData[(int)type].SetActive(true);
			}
			
			
			isActiveStart = false;
			
			sceneType = type; //씬 타입 설정	
			break;
		case SCENE_TYPE.Wait01 :
			
			if( WaitDialog != null && WaitDialog.Length > 0)
			{
				// Chooses one wait dialog at random; sceneType and isActiveStart are left
				// unchanged.
				DialogData[(int)type] = WaitDialog[ Random.Range(0,WaitDialog.Length)];
				DialogData[(int)type].SetActive(true);
			}
			else if( DialogData[(int)type] != null)
			{
				DialogData[(int)type].SetActive(true);
			}
			
			break;
		case SCENE_TYPE.AutoWait01 :
			
			// With a hint dialog, input closes and SwiperHintStart waits for that dialog to close;
			// without one, the hand animation starts at once.
			if( DialogData[(int)type] != null)
			{
				DisableTouch();
				DialogData[(int)type].SetActive(true);
			}
			else
			{
				isInputUser = false;
				MoveHand();
			}
			
			
			isActiveStart = false;
			
			sceneType = type;
			
			break;
			
		case SCENE_TYPE.GameEnd :
			Debug.Log ("Game End~~~~~~~~~~~~~~~");
			
			if( DialogData[(int)type] != null)
			{
				DialogData[(int)type].SetActive(true);
			}
			
			// isActiveStart is left as it was, since Update and FixedUpdate return early in
			// GameEnd.
			sceneType = type;
			break;
		}
		
		// In GameEnd, FixedUpdate clears this again on its next step.
		isStart_WaitTime = true;
	}
	#endregion
}

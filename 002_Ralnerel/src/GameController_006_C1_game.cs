/*
 * Runs a tap-to-pick game in which the player picks active laundry objects one at a time until
 * four have been found. A tap on a collider tagged TargetPoint that is an active Laundrys entry
 * starts an iTween rotate-and-move to that item's zoom point and then a push along z. The item is
 * then hidden, the camera objects swap and the matching success dialog opens. Update waits for
 * that dialog to close, counts the success, then either restores the question state or opens the
 * end dialog. FixedUpdate counts idle time in Question01, shows a hint and later an auto-pick
 * dialog, all sharing sceneType, waitTime and the input flags.
 */
using UnityEngine;
using System.Collections;

public class GameController_006_C1_game : MonoBehaviour {
	#region - CONST
	/// <summary>
	/// SuccessCount reaching this ends the game; AutoSelected stops picking at random once three
	/// items have been found.
	/// </summary>
	private const int		SUCCESS_MAX	= 4;
	private const float		SCALE_RATE	= 1.1f;
	#endregion

	/// <summary>
	/// Values double as DialogData indices for Success01 to Success04, Wait01, AutoWait and
	/// GameEnd, so the array must follow this order; Success01 to Success04 are 1 to 4, matching
	/// 1+selectIndex.
	/// </summary>
	public enum SCENE_TYPE {
		Question01,
		Success01,
		Success02,
		Success03,
		Success04,
		Wait01,		// 게임 종료가 아님.
		AutoWait,	// 게임은 클리어 했으나 무언가 다른 문제가 생김...

		GameEnd,
		TheEnd,

		Non,
	};
	// Scene Object
	public GameObject[]				DialogData;

	public Camera					GameCamera;
	/// <summary>
	/// Index 0 is shown during the question and index 1 during a success dialog; EndZoomOut and
	/// ActiveNextTouch swap them.
	/// </summary>
	public GameObject[]				moveCameraObject;
	public GameObject				EffHandTouch;
	public AudioSource				sndFail;
	public AudioSource				sndClick;
	public AudioSource				sndZoomOut;
	public AudioSource				sndZoomIn;

	/// <summary>
	/// Laundrys, Laundrys_Deco, effectSelect and zoomPoint_Laundrys are all read with the same
	/// selectIndex, so they must line up entry for entry.
	/// </summary>
	public GameObject[]				Laundrys;
	public GameObject[]				Laundrys_Deco;

	public GameObject				touchWait;
	public GameObject[]				effectSelect;	//강조 Effect
	public Transform[]				zoomPoint_Laundrys;	// 빨래들에 해당되는 좌표값

	public SCENE_TYPE				sceneType = SCENE_TYPE.Non;

	public float					zoomIn_DelayTime = 1.0f;	// 1초 늦게 줌인
	public float					zoomOut_DelayTime = 0.5f;	// 0.5초 늦게 줌아웃
	public float					zoomOutZ = 2.0f;
	public float					DecoDelayTime = 1.0f;

	public float					NEXT_WAITTIME = 10.0f;		// 10초 기다리면 Hint2 보여줄에 꺼짐...
	public float					HINT2_WAITTIME = 5.0f;		// Hint2 에서 5초 기다리면 자동으로 처리하고 다음으로 넘어감...

	/// <summary>
	/// Grows only in Question01 and is cleared by each selection and each dialog.
	/// </summary>
	float							waitTime;
	bool							isStart_WaitTime;
	bool							isActiveHint2;

	/// <summary>
	/// Kept after the tap so the iTween callbacks and ActiveNextTouch act on the same item.
	/// </summary>
	int								selectIndex = -1;
	bool							isInputUser;		// 클릭 가능 상태 plag

	RaycastHit						hit, hit2;
	int								SuccessCount = 0;
	/// <summary>
	/// False while a success or auto-wait dialog is open; Update sets it back to true on the first
	/// frame the dialog is closed, so the follow-up runs once.
	/// </summary>
	bool							isActiveStart;
	bool							isMove;
	Ray								ray;


	// Use this for initialization
	void Start ()
	{
		isActiveStart		= true;
		isStart_WaitTime	= true;
		isActiveHint2		= false;
		SuccessCount		= 0;

		ResetWaitTime();

		sceneType = SCENE_TYPE.Question01;

		IsActiveTouchWait(true);

		isInputUser = true;
	}

	// Update is called once per frame
	void Update () {

		// 게임 종료는 제외
		if( sceneType == SCENE_TYPE.GameEnd ||
			sceneType == SCENE_TYPE.TheEnd )
		{
			isStart_WaitTime = false;	// 기다리지마~~~~
			return;
		}

		switch( sceneType )
		{
		case SCENE_TYPE.Success01:
		case SCENE_TYPE.Success02:
		case SCENE_TYPE.Success03:
		case SCENE_TYPE.Success04:
			// The dialog is closed from outside; this only notices that it is no longer active.
			if( !isActiveStart &&
				!DialogData[ (int)sceneType ].activeSelf )
			{
				isActiveStart = true;

				// 성공하면 next 버튼 기다렸다가 켜고 원위치 시키기~~
				SuccessCount++;

				// For example, after the fourth success dialog closes SuccessCount becomes 4, so
				// GameEnd opens instead of a new question.
				if( SuccessCount < SUCCESS_MAX )
				{
					StartCoroutine( ActiveNextTouch( DecoDelayTime ));
				}
				else
				{
					// Game End !!!
					ActiveDialog( SCENE_TYPE.GameEnd, DecoDelayTime );
				}
			}
			break;

		case SCENE_TYPE.AutoWait:
			// Once the hint dialog has been closed, an item is picked automatically.
			if( !isActiveStart &&
				!DialogData[ (int)sceneType ].activeSelf )
			{
				isActiveStart = true;

				AutoSelected();
			}
			break;
		}

		CheckTouchInput();
	}

	// 10초 기다려도 사용자가 입력하지 않으면 Hint 처리!!!

	void FixedUpdate()
	{
		// 게임 종료는 제외
		if( sceneType == SCENE_TYPE.GameEnd ||
			sceneType == SCENE_TYPE.TheEnd )
		{
			isStart_WaitTime = false;	// 기다리지마~~~~
			return;
		}

		if( isStart_WaitTime )
		{
			if( sceneType == SCENE_TYPE.Question01 )
			{
				waitTime += Time.fixedDeltaTime;
			}

			// Two stages: with defaults, 10 idle seconds show the Wait01 hint, which leaves
			// sceneType at Question01 so counting goes on, and 5 more open AutoWait, 15 seconds in
			// all.
			if( !isActiveHint2 )
			{
				if( waitTime >= NEXT_WAITTIME )
				{
					switch( sceneType )
					{
					case SCENE_TYPE.Question01:
						ActiveDialog( SCENE_TYPE.Wait01 );
						isActiveHint2 = true;
						break;
					}

					waitTime = 0f;
				}
			}
			else
			{
				if( waitTime >= HINT2_WAITTIME )
				{
					switch( sceneType )
					{
					case SCENE_TYPE.Question01:
						ActiveDialog( SCENE_TYPE.AutoWait );
						isActiveHint2 = false;
						break;
					}

					waitTime = 0f;
				}
			}
		}
	}

	void CheckTouchInput()
	{
		if( !isInputUser ) {
			return;
		}


		// 사용자 클릭시
		if( SHGameBase.GetTouch( GameCamera, out ray ))
		{
			if( Physics.Raycast( ray, out hit ))
			{
				// While the game is paused with timeScale at 0, taps are dropped before any state
				// changes.
				if( Time.timeScale == 0 )
				{
					return;
				}

				{
					// Only tagged colliders count; the hint and idle timer are cleared before the
					// item is looked up.
					if( hit.transform.gameObject.CompareTag("TargetPoint") )
					{
						isActiveHint2 = false;
						ResetWaitTime();

						IsActiveTouchWait( false );

						// Input is re-enabled only by ActiveNextTouch, after the success dialog
						// for this pick has closed.
						isInputUser = false;	// 이펙트 발동때까지 입력을 막아줌~~~

						for( int i=0; i<Laundrys.Length; i++ )
						{
							if( Laundrys[i].activeSelf &&
								hit.transform.gameObject == Laundrys[i] )
							{
								SelectObject( i, hit.point );
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Both tweens start after zoomIn_DelayTime; the move lasts 0.8s against the rotation's 0.5s,
	/// so its EndZoomIn callback comes after both have finished.
	/// </summary>
	void SelectObject( int index, Vector3 posEffect )
	{
		selectIndex = index;

		effectSelect[ selectIndex ].SetActive( true );

		if( sndZoomIn != null )
		{
			sndZoomIn.PlayDelayed( zoomIn_DelayTime);
		}

		// 0.5초 후에 이펙트 발동하고 0.5초 후에 줌인~~~
		iTween.RotateTo( Laundrys[selectIndex], iTween.Hash(	"rotation", zoomPoint_Laundrys[selectIndex].eulerAngles,
																"time", .5f,
																"delay", zoomIn_DelayTime,
																"looptype", iTween.LoopType.none,
																"easetype", iTween.EaseType.linear	));

		iTween.MoveTo( Laundrys[selectIndex], iTween.Hash(		"position", zoomPoint_Laundrys[selectIndex].position,
																"time", .8f,
																"delay", zoomIn_DelayTime,
																"looptype", iTween.LoopType.none,
																"easetype", iTween.EaseType.linear,
																"oncomplete", "EndZoomIn",
																"oncompletetarget", gameObject	));
	}

	void AutoSelected()
	{
		// 10초 타이머 리셋
		ResetWaitTime();

		// 제일 상층의 활성화 되어있는 빨래로 선택~~~

		bool	isFind = false;
		int		selectOnlyOne = -1;

		// With SuccessCount 0 to 2 an active item is drawn by retrying random indices; at 3 the
		// first active entry in array order is taken.
		if( SuccessCount < SUCCESS_MAX - 1 )
		{
			// 일단 클릭할 수 있는 Object로 선택하기 랜덤으로 선택한다~~
			do
			{
				selectOnlyOne = Random.Range( 0, Laundrys.Length );

				if( Laundrys[selectOnlyOne].activeSelf )
				{
					isFind = true;
				}
			}
			while( !isFind );
		}
		else
		{
			// 마지막 하나 남은 빨래는 상층부터 선택하기~~
			for( int i=0; i<Laundrys.Length; i++ )
			{
				if( Laundrys[i].activeSelf )
				{
					selectOnlyOne = i;
					break;
				}
			}
		}

		// Stays -1 when the ordered search finds no active item.
		if( selectOnlyOne < 0 )
		{
			Debug.Log("AutoSelected :: Not Selected...................");
		}
		else
		{
			SelectObject (selectOnlyOne, Laundrys[selectOnlyOne].transform.position );
		}
	}


	void EndZoomIn()
	{
		sndZoomOut.PlayDelayed( 0.5f );

		// 줌인이 끝나면 다시 줌아웃 해야한다....
		iTween.MoveTo( Laundrys[selectIndex], iTween.Hash(		"z", Laundrys[selectIndex].transform.position.z + zoomOutZ,
																"time", 1f,
																"delay", zoomOut_DelayTime,
																"looptype", iTween.LoopType.none,
																"easetype", iTween.EaseType.linear,
																"oncomplete", "EndZoomOut",
																"oncompletetarget", gameObject	));
	}

	void EndZoomOut()
	{
		// A hidden item no longer matches in CheckTouchInput or AutoSelected, so it cannot be
		// chosen again.
		Laundrys[selectIndex].SetActive( false );
		moveCameraObject[0].SetActive( false );
		moveCameraObject[1].SetActive( true );

		// For example, selectIndex 2 opens Success03 after 0.1s.
		ActiveDialog( (GameController_006_C1_game.SCENE_TYPE)(1+selectIndex), 0.1f );
	}

	/// <summary>
	/// Undoes the camera swap from EndZoomOut, hides the matching decoration and returns to
	/// Question01 with taps allowed again.
	/// </summary>
	IEnumerator ActiveNextTouch( float delay )
	{
		yield return new WaitForSeconds( delay );

		moveCameraObject[1].SetActive( false );
		moveCameraObject[0].SetActive( true );

		Laundrys_Deco[selectIndex].SetActive( false );

		ResetWaitTime();

		sceneType = SCENE_TYPE.Question01;

		IsActiveTouchWait(true);
		isInputUser = true;
	}


	//++ 터치 가능한 상태 Display!
	void IsActiveTouchWait( bool isAcitve )
	{
		if( touchWait == null )
		{
			Debug.Log("IsActiveTouchWait :: touchWait is Null...........");
			return;
		}

		touchWait.SetActive( isAcitve );

		if( isAcitve )
		{
			// The hand effect appears after a short coroutine delay, while hiding it happens at
			// once.
			StartCoroutine( ActiveEffHand_Touch(0.01f));
		}
		else
		{
			DeActiveEffHand_Touch();
		}
	}

	//++ 기다림 Timer Reset
	void ResetWaitTime()
	{
		waitTime		= 0f;
	}

	IEnumerator ActiveEffHand_Touch( float delay )
	{
		yield return new WaitForSeconds( delay );

		Debug.Log( "EffHandTouch Enable" );
		if( EffHandTouch != null )
		{
			EffHandTouch.SetActive( true );
		}
	}

	public void DeActiveEffHand_Touch()
	{
		if( EffHandTouch != null &&
			EffHandTouch.activeSelf )
		{
			Debug.Log( "EffHandTouch Disable" );
			EffHandTouch.SetActive( false );
		}
	}



	//++ Dialog Activating!!!!
	void ActiveDialog( SCENE_TYPE type, float delayTime )
	{
		StartCoroutine( ActiveWaitingDialog( type, delayTime ));
	}

	/// <summary>
	/// Lets callers open a dialog after a delay without blocking the frame.
	/// </summary>
	IEnumerator ActiveWaitingDialog( SCENE_TYPE type, float delayTime )
	{
		yield return new WaitForSeconds( delayTime );

		ActiveDialog( type );
	}

	public void ActiveDialog( SCENE_TYPE type )
	{
		Debug.Log("ActiveDialog type=" + type);

		//++ 외부에서 접근해서 해당 Dialog의 타입에 따라서 기다리는 시간을 정해줌~
		isStart_WaitTime = false;
		waitTime = 0f;

		switch( type )
		{
		case SCENE_TYPE.Success01:
		case SCENE_TYPE.Success02:
		case SCENE_TYPE.Success03:
		case SCENE_TYPE.Success04:
			{
				DialogData[ (int)type ].SetActive( true );

				isActiveStart	= false;

				sceneType = type;
			}
			break;

		case SCENE_TYPE.Wait01:
			{
				// The hint leaves sceneType and isActiveStart unchanged, so Update does nothing
				// when it closes.
				DialogData[ (int)type ].SetActive( true );
			}
			break;

		case SCENE_TYPE.AutoWait:
			{
				// Taps are blocked so the player cannot pick while the automatic pick is pending.
				IsActiveTouchWait(false);

				isInputUser = false;

				DialogData[ (int)type ].SetActive( true );
				isActiveStart	= false;

				sceneType = type;
			}
			break;

		case SCENE_TYPE.GameEnd:
			{
				// TheEnd makes Update and FixedUpdate return early from here on, which also stops
				// the idle timer.
				sceneType = SCENE_TYPE.TheEnd;
				DialogData[ (int)type ].SetActive( true );
			}
			break;

		case SCENE_TYPE.TheEnd:
			{
				Debug.Log("Game End~~~~~~~~~~~~~~~");
			}
			break;
		}

		isStart_WaitTime = true;
	}
}

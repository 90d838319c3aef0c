using UnityEngine;

public class EP213_C1_Game02_GameManager : MonoBehaviour
{
		public GameObject DialogManager;
		public GameObject DoraObj;
		public GameObject[] TreeObjs;
		public GameObject[] CS_CameraMove;
		public GameObject CurrentTreeObj;
		public GameObject BasketObj;
		public GameObject DefaultDoraPosition;

		public int nClearCount = 10;							//색색의 콩을 진화해줄 필요가 있는 총 개수, 가슴에 게이지는 별도
		public int nStepClearCount = 3;
		public string o___________o2 = "------------------------";
		public bool isClear = false;							//Game Clear
		public int nSuccessCheckCount = 0;						//게임 진행중 하나의 나무를 진화 했는가 Falg, 값은 진화시켜야할 총 숫자 갯수와 일치 해야한다.
		public bool isPlaying = false;		//콩의 숫자를 카운트한다 != (진화)
		public float fHintWaitTime = 10f;						//장시간 터치 하지 않을시 힌트 오브젝트 표시 등장
		public GameObject TouchHand;

		public string strNaviMapTag = "TouchAble";
		public string strTreeObjTag = "CollisionBox";
		public string strStarBerryName = "star_ep105";

			//카메라 커스터마징
		public Camera TouchCamera;
		private GameObject HitObj;
		public bool isTouchEnable;
		private Vector3 scrSpace;
		private Vector3 offset;
		private Vector3 LastPosition;			//	Swipe
		private Touch CurrentTouch;
		private bool isDrag = false;			//	Swipe And Drop
		
			//카메라 시야에서 보여질 시점 범위 좌표(vector3)
		public Vector3 vMinViewPort = Vector3.zero;
		public Vector3 vMaxViewPort = Vector3.one;

		private float fWait_Time = 0.1f;
		// Use this for initialization
		void Start ()
		{
	
		}
	

	// 도라를 디폴트 위치에 설정합니다.
	public void GoDefaultDoraPosition() {
			// The ray goes from the camera through the default point, so SetDestination gets a hit
			// as if that spot were tapped. If nothing is hit, Dora does not move.
			Ray ray = new Ray(TouchCamera.gameObject.transform.position, DefaultDoraPosition.transform.position - TouchCamera.gameObject.transform.position);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				DoraObj.GetComponent<EP213_C1_Game02_DoraAgent>().SetDestination(hit);
			}
	}
	
	public void GameStart() {
			Debug.Log ("GameStart");
			// Once cleared, GameStart leaves touch off.
			if (!isClear) {
				isTouchEnable = true;
				isDrag = false;
				HitObj = null;
				isClear = false;
					

					if(TouchHand != null) TouchHand.SetActive(true);
					foreach (var TreeObj in TreeObjs) {
						TreeObj.SendMessage("EnableTree", SendMessageOptions.DontRequireReceiver);
					}
			}
	}

	
	public void GameClear () {
				
			// 기본 위치로 이동합니다.
			GoDefaultDoraPosition();
			if(TouchHand != null) TouchHand.SetActive(false);
			
			isTouchEnable = false;
			isDrag = false;
			HitObj = null;
			isClear = true;
			
			// GoDefaultDoraPosition has just turned ActorChar off for the walk; this turns it back
			// on right away.
			DoraObj.GetComponent<ActorChar>().enabled = true;
		
		DialogManager.SendMessage("Play_CS_ReadyCount", SendMessageOptions.DontRequireReceiver);
	
	}
	
	//다시 터치가 가능하게 설정해주는 메서드
	public void SetTouchAble() {
		if (!isClear) {
				isTouchEnable = true;
				isDrag = false;
				HitObj = null;
				isClear = false;
		}
	}
		// Update is called once per frame
		void Update ()
		{
				if (isTouchEnable) {
						// Only the newest touch can start a tap, and only on its Began frame.
						if (Application.isEditor == false && 0 < Input.touchCount) {					//디바이스일 경우
								if (Input.touches [Input.touchCount - 1].phase.Equals (TouchPhase.Began)) {
										TouchCheck (Input.touches [Input.touchCount - 1].position); 	//터치 이벤트는 처음에만..
								}
						} else if (Application.isEditor == true && Input.GetMouseButtonDown (0)) {		//에디터일 경우
				TouchCheck (Input.mousePosition);
						}
			
			
						if (Application.isEditor == false) {
								for (int i = 0; i < Input.touchCount; i++) {
										if (Input.touches [i].fingerId == CurrentTouch.fingerId) {
												if (Input.touches [i].phase.Equals (TouchPhase.Ended) || Input.touches [i].phase.Equals (TouchPhase.Canceled)) {
														TouchEnd ();
												}
												break;
										}
								}
						} else if (Application.isEditor == true && Input.GetMouseButtonUp (0)) {		//에디터일 경우
								TouchEnd ();
						}
		

						// This is the idle hint. The timer advances only while touch is enabled.
						// It resets to 0 on any tap that hits a collider and to 0.1 after a hint,
						// so with the default 10 a hint repeats about every 9.9 seconds without
						// taps.
						if(fWait_Time >= fHintWaitTime) {
				fWait_Time = 0.1f;
				DialogManager.SendMessage("Play_CS_Hints", SendMessageOptions.DontRequireReceiver);
				if(TouchHand!=null) TouchHand.SetActive(true);
						}
				fWait_Time += Time.deltaTime;
				} //touch
		}
	
	
		void TouchCheck (Vector3 TouchPos)
		{			
				HitObj = null;
				Ray ray = TouchCamera.ScreenPointToRay (TouchPos);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
			fWait_Time = 0;
			// Star berry taps are checked first, by name substring, and are handled in every mode.
			if(hit.collider.gameObject.name.Contains(strStarBerryName)) {
				hit.collider.gameObject.SendMessage("PlayAction", SendMessageOptions.DontRequireReceiver);
				return;
			}
			
						if (isPlaying) {
								//터치한 곳이 숲인지 확인, 숲이라면 색색이 진화 콩 침대축구 시작
								if (hit.collider.gameObject.tag.Contains (strTreeObjTag)) {
										// Touch is locked for each harvest tap. SetTouchAble
										// reopens it unless the game is cleared.
										isTouchEnable = false;
									HitObj = hit.collider.gameObject;
									BasketObj.SendMessage("HarvestBerry", HitObj, SendMessageOptions.DontRequireReceiver);
								}
								} else {
										//터치한 곳이 네비맵인지 확인
					if (hit.collider.gameObject.tag.Contains (strNaviMapTag)) {
										DoraObj.GetComponent<EP213_C1_Game02_DoraAgent>().SetDestination(hit);			
									} else if(hit.collider.gameObject.tag.Contains(strTreeObjTag)) {
										//터치한 곳이 숲인지 확인, 숲이라면 색색의 콩 진화 게임 설정
										CurrentTreeObj = hit.collider.gameObject;
							DoraObj.GetComponent<EP213_C1_Game02_DoraAgent>().SetDestination(hit);
									} 	
					}
				} 
		}
	
	
		void TouchEnd ()
		{
		}
	
	
	
	// 도라가 나무에 도착해 SendMessage(ReciveMessage) 받음
	public void ReciveMessage(GameObject obj) {
	// Every tree is disabled on arrival. CS_CameraMove[i+1] is the camera for tree i, and [0] is
	// used after a tree clears, so CS_CameraMove needs TreeObjs.Length + 1 entries.
	for(int i=0 ; i < TreeObjs.Length ; i++) {    //현 인덱스 클릭시 터치 막고, 나머지 다시 터치 가능하게 설정
			if(obj.name.Contains(TreeObjs[i].name)) {
				isTouchEnable = false;
				CS_CameraMove[i+1].SetActive(true);    //나무별 카메라를 호출
			} 
			TreeObjs[i].SendMessage("DisableTree", SendMessageOptions.DontRequireReceiver);
			}
	}
	

			//진화 게임 설정, 진화 시킬 숫자 선정
	public void StartBlueBerryGame (string strIndex)
	{
		isPlaying = true;
		isTouchEnable = true;
		// strIndex is this round's target, and it is subtracted from the remaining total. For
		// example, 10 with rounds of 3, 3 and 4 reaches 0 on the third tree.
		nStepClearCount = int.Parse(strIndex);

		if ((nClearCount - TreeObjs.Length) >= TreeObjs.Length) {
			nClearCount = nClearCount - nStepClearCount;
		} else {
			nClearCount = nClearCount - nStepClearCount;
		}

		// CurrentTreeObj must have been set by a tree tap before this call.
		CurrentTreeObj.SendMessage("StartBlueBerryGame", SendMessageOptions.DontRequireReceiver);
		BasketObj.SendMessage("StartBlueBerryGame", nStepClearCount, SendMessageOptions.DontRequireReceiver);
	}
	
	//진화 콩 게임 clear
	public void ClearBlueBerryGame () {
		for(int i=0 ; i < TreeObjs.Length ; i++) {  //세개의 나무중 진화콩게임을 클리어한 나무 해제
			if(CurrentTreeObj.name.Contains(TreeObjs[i].name)) {
				CurrentTreeObj.SendMessage("TreeClear", SendMessageOptions.DontRequireReceiver);        
			}
		}  
		
		isPlaying = false;
		isTouchEnable = false;
		CurrentTreeObj = null;
		HitObj = null;
		
		//진화콩 게임을 모든 나무를 클리어 했다면 게임 종료
		if(nClearCount <= 0) {
			Debug.Log("clear");
			GameClear();
		} else {
			CS_CameraMove[0].SetActive(true);
		}   
	}
}

using UnityEngine;

/// <summary>
/// Moves one board with the mouse and switches the painter on and off with mouse input. The board
/// stays at Z = -1 while dragged.
/// </summary>
[System.Serializable]
public class GameController_lv1_Review_4th_C2 : MonoBehaviour {
	
	public 	WaitingMessage2		waitingMessageObject; // 반응을 하지 않을대 자동 진행 판넬
	
	public	GameObject		questionManager; // Question Manager 참조
	
	public	GameObject		moveTargetObject; // 마우스에 반응 하는 대상 오브젝트
	
	public 	Camera			targetCamera; // 대상 오브젝트 5개를 조정 하기 위한 카메라
	
	public 	int				totalStageCount; // 총 Stage 수
		
	// =============== Fail Animation Dialog =============== 
	public 	GameObject[] 	failDialog; // 실패 메세지 오브젝트
	

	// =============== Complete Animation & Next Stage =============== 	
	public	GameObject		endDialog; // 모두 정답을 맞추었을 때 나오는 Dialog
	public	GameObject[]	completeAction; // 한개 이상의 바람개비가 붙었을때 나오는 동물들
		
	// =============== Painter =============== 
	public	GameObject[] 	paintPlan; // 레벨 별 Paint Target
	
	public 	GameObject 		painter; // Painter 오브젝트
	
//------------------- (For Private) -------------------
	private	Ray ray; // 대상 오브젝트 이동을 위한 RaycastHit
	private	RaycastHit hit; // 대상 오브젝트 이동을 위한 RaycastHit
	
 	private	bool			setTargetObjectPosition = false; // Z축을 -1로 맟추는 체크
	private	float			targetYpos = -8.0f; // 대상 오브젝트가 움직일 수 있는 최저 Y 좌표
	private	bool			enableInput = false; // InputListener 반응 여부
	private	bool			onMouseDrag = false; // HitObject 머무름 체크
	private	Vector3 		targetScreenPos; // 대상 오브젝트가 반응 할 수 있는 최저 Z 좌표
	private	Vector3 		targetOffset; // 대상 오브젝트와 카메라와의 Offset
	
	private int	completeCount = 0;	// 완료 Check 변수
	
	//============= Game Progressing =============
	public void Start() {
		
		DisableInput(); // 대상 오브젝트, 마우스 반응 차단
				
	}
	
	//============= Game Progressing =============
	public void Update() {
		
		bool  TMP_TF; // (Boo) 임시 변수
 // InputListener runs only while input is enabled, so DisableInput freezes both dragging and
 // painting.
 TMP_TF = true;		
		// Input Enable이 활성화 되어 있으면 마우스 반응 체크
		if(enableInput == TMP_TF)	InputListener();
		
	}
	
	// ========== Input Listener & Action ==========
	public void InputListener() {	// 마우스 입력 체크
		
		// Pressing stops the auto-progress message and captures the board's screen depth. The drag
		// then converts the mouse at that same depth.
		if(Input.GetMouseButtonDown(0)) {
			
			onMouseDrag = true; // HitObject 머물러 있는 상태
			
			waitingMessageObject.WaitingStop(); // WaitingMessag 생성 중지
			
			targetScreenPos = targetCamera.WorldToScreenPoint(moveTargetObject.gameObject.transform.position); // 대상 오브젝트 좌표를, World 좌표 -> Screen 좌표로 변환
			
			targetOffset = moveTargetObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint(new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z ) ); // 대상 오브젝트와 Main Camera의 Offset
		}
		
		// Releasing restarts the auto-progress message, so it only counts idle time while nothing
		// is held.
		if(Input.GetMouseButtonUp(0)) {
			
			onMouseDrag = false; // HitObject 머무름 이 해제 됨
			
			waitingMessageObject.WaitingStart(); // WaitingMessage 생성
		}
		
		
		// While held, X and Y follow the mouse in world space every frame, whatever the board was
		// hit or not.
		if(onMouseDrag == true) { // onMouseDrag가 활성화 되었다면
						
			Vector3 currentVector = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z); // 인게임 좌표 지시 마우스 포지션(Vector3)
			
			// ==================== Fix ====================
			Vector3 mouseToWorldPos = targetCamera.ScreenToWorldPoint(currentVector);
			// ==================== Fix ====================			
			
			// ==================== Fix ====================
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			// ==================== Fix ====================
			
			// ====================== Vector3 Fix ======================
			float fix_position_x 		= mouseToWorldPos.x;		// Vector3 X 축 값 받기
			float fix_position_y 		= mouseToWorldPos.y;		// Vector3 Y 축 값 받기
			Vector3 fix_targetPosition;								// Vector3 참조 받기
			// ====================== Vector3 Fix ======================						
			
			fix_targetPosition 						= moveTargetObject.gameObject.transform.position; 			// Vector3 참조 문제 해결
			fix_targetPosition.x 					= fix_position_x;											// Vector3 참조 문제 해결하면서 X 축 값 넣어주기
			moveTargetObject.gameObject.transform.position 		= fix_targetPosition;								// Vector3 참조 문제 해결하면서 X 축 값을 참조 받은 값에 넣기
			
			fix_position_y 							= mouseToWorldPos.y;										// Vector3 참조 문제 해결
			fix_targetPosition 						= moveTargetObject.gameObject.transform.position; 			// Vector3 참조 문제 해결
			fix_targetPosition.y 					= fix_position_y;											// Vector3 참조 문제 해결하면서 Y 축 값 넣어주기
			moveTargetObject.gameObject.transform.position 		= fix_targetPosition;								// Vector3 참조 문제 해결하면서 Y 축 값을 참조 받은 값에 넣기
			
			// Z is forced to -1 on every drag frame, whatever depth the mouse conversion gives.
			int fix_zAmount = 							-1; 
						
			fix_targetPosition 						= moveTargetObject.gameObject.transform.position; 			// Vector3 참조 문제 해결			
			fix_targetPosition.z 					= fix_zAmount;												// Vector3 참조 문제 해결하면서 Z 값 넣어주기
			moveTargetObject.gameObject.transform.position 		= fix_targetPosition;								// Vector3 참조 문제 해결하면서 Z 값을 참조 받은 값에 넣기
			
		}
				
	}
	
		// ================ (Game Progressing Function) ================
		public void EnableInput() {	// 마우스 반응 활성화
			// Painting is enabled together with input, so the two are always switched as a pair.
			enableInput						= true;
			painter.SendMessage("SetPaintable", true);
		}
		
		public void DisableInput() {	// 마우스 반응 비활성화
			// Clearing onMouseDrag here stops a drag that is in progress, not only future presses.
			onMouseDrag						= false;
			enableInput						= false;
			painter.SendMessage("SetPaintable", false);
		}
		
		// 혹시 모를 일을 대비 하여 변수 리셋
		public void ReEnableInput() { 	
			// Starts a drag without waiting for a press. The screen depth is recomputed from the
			// board's current position so the next frame does not use a stale value.
			onMouseDrag						= true;
			enableInput						= true;
			
			ray = targetCamera.ScreenPointToRay(Input.mousePosition); // 첫 터치 했을때의 Mouse Position을 받기
			
			targetScreenPos = targetCamera.WorldToScreenPoint(moveTargetObject.gameObject.transform.position); // 대상 오브젝트 좌표를, World 좌표 -> Screen 좌표로 변환			
			
			targetOffset 					= moveTargetObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint(new Vector3( Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z ) ); // 대상 오브젝트와 Main Camera의 Offset
			
			painter.SendMessage("SetPaintable", true);		
		}
		
		// 그림을 그리는데 사용 되는 Painter를 Question Manager에서 관리
		public void ChangePaintPlan(string s) {		// 그릴 그림 타입 변환
			
			// paintPlan must hold at least three entries in the order owl, pig, rabbit. Any other
			// string leaves the painter's target unchanged.
			switch(s) {
				case "owl" :
					
					// Paint Target Object 변경
					painter.SendMessage("SetTargetObject", paintPlan[0]);
					
					break;
				
				case "pig" :
					
					// Paint Target Object 변경
					painter.SendMessage("SetTargetObject", paintPlan[1]);
					
					break;
					
				case "rabbit" :
					
					// Paint Target Object 변경
					painter.SendMessage("SetTargetObject", paintPlan[2]);
					
					break;

			}
					
		}
		
		
		public void AddCompleteCount() {		// 조정 완로 체크
			
			// Counting starts at 0, so the first call activates nothing. Counts 2, 3 and 4
			// activate completeAction[2], [3] and [4]. Later counts do nothing, and the array
			// needs at least five entries.
			completeCount++;
			
			switch (completeCount) {
				
				case 2 :
					completeAction[2].SetActive(true);
					break;
					
				case 3 :
					completeAction[3].SetActive(true);
					break;
					
				case 4 :
					completeAction[4].SetActive(true);
					break;
				
			}
			
		}
		
		public void NextStage() {

		}
		
		public void CreateQuestion() {	// 문제 만들기
			
		}
				

		public void End() {
			
			// 모든 문제가 종료 되면서, 인터페이스 정리
			endDialog.SetActive(true);
			
		}
		
		
		public void Main() {
		}
		
		
}

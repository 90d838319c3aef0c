using UnityEngine;

[System.Serializable]
public class GameController_lv1_Review_4th_C3 : MonoBehaviour {
	
	public 	float 		DISTANCEVALUE;
	public 	int			COMPLETECOUNT;
	
	public 	Transform	distancePoint;
	
	public 	GameObject	endDialog;
	
	public 	GameObject	failDialog;
	
	public 	GameObject[]	successAction;
	
	public 	GameObject	hitObject;
	
	public 	GameObject	soundFail;
	
	private int		successCount = 0;
	
	private bool	isHit;
	
	private bool	isScaleAnimation;
	
	// =============== Game Progressing ===============
	
	
	// =============== Game Progressing (One Time) ===============
	public void Start() {
		
	}
	
	
	// =============== Game Progressing (Runtime) ===============
	public void Update() {
		
		// While a board is held, its distance to the answer spot is checked every frame.
		if(isHit)	 ScaleAnimation();
		
	}
	
	
	
	// ============== Check Functions ==============
	
	public void HitObject(Transform t) {
		
		hitObject 	= t.gameObject;
		isHit		= true;
		
	}
	
	public void NULLHitObject() {
		
	}
	
	public void DragObject(Transform t) {
		
	}
	
	
	public void ActionObject(Transform t) {
		
		// Release ends the hover check. Only objects tagged Player are judged.
		isHit 		= false;

		hitObject.SendMessage("ActionScaleAnimation", false); // 확대 되었던 것을 다시 원래대로
		
		if (t.gameObject.tag == "Player" ) IsSuccess(t);
	
	}
	
	
	public void ScaleAnimation() {
		
		if(Vector3.Distance(hitObject.transform.position, distancePoint.position) <= DISTANCEVALUE) {		// 정답 위치 근처 입장
			
			// The flag makes PlayAction and StopAction fire once per crossing of the radius, not
			// every frame.
			if(!isScaleAnimation) {
				
				hitObject.SendMessage("ActionScaleAnimation", true); // 확대
				
				isScaleAnimation = true;
				
			}
			
		} else {																								// 정답 위치 근처 이탈
			
			if(isScaleAnimation) {
				
				hitObject.SendMessage("ActionScaleAnimation", false); // 확대 되었던 것을 다시 원래대로
				
				isScaleAnimation = false;
				
			}
		
		}
		
	}
	
	public void IsSuccess(Transform t) {
		
		// Success needs both conditions: within DISTANCEVALUE of distancePoint, and marked as the
		// correct answer.
		if(Vector3.Distance(t.position, distancePoint.position) <= DISTANCEVALUE	
				&& ((AzzleBox_lv1_Review_4th_C3) t.gameObject.GetComponent(typeof(AzzleBox_lv1_Review_4th_C3))).GetIsCorrectAnswer() ) { // 정답 범위에 있는지
			
					int  TMP_INT1; // (Boo) 임시 변수
					// The correct board is raised 10 world units on Y.
					float fix_position_y 	= t.position.y + 10;										// Vector3 Y 축 값 받기
					Vector3 fix_targetPosition;															// Vector3 참조 받기
			
					fix_targetPosition 		= t.position; 												// Vector3 참조 문제 해결
					fix_targetPosition.y 	= fix_position_y;											// Vector3 참조 문제 해결하면서 Y 축 값 넣어주기
					t.position		 		= fix_targetPosition;										// Vector3 참조 문제 해결하면서 Y 축 값을 참조 받은 값에 넣기
			
							
					
					// Each success activates the next successAction entry, so the array needs one
					// entry per expected success.
					successAction[TMP_INT1 = successCount++].SetActive(true);
					
		} else {															// 만약 정답 위치가 아닌경우 Action Fail
			
			ActionFail(t);
		
		}
		
	}
	
	public void ActionFail(Transform target) {
		
		// The fail dialog appears only for a wrong board. A correct board dropped out of range
		// only plays the fail sound and is sent back.
		if (!((AzzleBox_lv1_Review_4th_C3) target.gameObject.GetComponent(typeof(AzzleBox_lv1_Review_4th_C3))).GetIsCorrectAnswer())	failDialog.SetActive(true); 	//오류 메세지 출력
		soundFail.SetActive(true);
			
		target.gameObject.SendMessage("GotoBasePosition");

	}
	
	
	
	// =============== Ending ===============
	public void End() { 	// 문제가 해소 될 시
		
		endDialog.SetActive(true);
				
	}
	
	
	public void Main () {
	}
}

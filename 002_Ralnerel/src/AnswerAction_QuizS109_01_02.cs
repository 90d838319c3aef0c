/*
 * Runs an answer step that can swing a camera toward a target point with iTween while the answer
 * object appears partway through the move. ActionAnswerStart records the camera's starting pose
 * and starts the tweens. After moveTime/2 seconds it shows the answer and arms Update. Update ends
 * the step when the answer object deactivates itself or, if answerItemWaitTime is positive, once
 * that many seconds have passed. It then sends EndAnswer to the controller after
 * endSceneDelayTime.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_QuizS109_01_02 : MonoBehaviour {
	public GameObject GameContoller;
	public GameObject moveCamera;
	public Transform moveCameraPoint;
	public float moveTime = 0.5f;
	public GameObject quizItem;
	public GameObject answerItem;
	public float answerItemWaitTime;
	public float endSceneDelayTime = 0.3f;
	private bool isActionAnswer;
	private Vector3 moveCamera_OrgPos;
	private Vector3 moveCamera_OrgAngle;
	private float waitTime;
	
	// Use this for initialization
	void Start () {
		isActionAnswer = false;
		waitTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActionAnswer){
			// A zero or negative answerItemWaitTime disables the timeout, so only the answer
			// object's own deactivation can end the step.
			if(answerItemWaitTime > 0f){
				waitTime += Time.deltaTime;
			}

			// On timeout the answer object is switched off here, so both ending paths leave it
			// inactive before EndAnswer is scheduled.
			if(!answerItem.activeSelf || (answerItem.activeSelf && answerItemWaitTime > 0f && waitTime >= answerItemWaitTime)){
				isActionAnswer = false;
				if(answerItem.activeSelf){
					answerItem.SetActive(false);
				}

				if (GameContoller != null)
				{
					StartCoroutine(ActiveEndScene());
				}
			}
		}
	}
	
	private IEnumerator ActiveEndScene(){
		yield return new WaitForSeconds (endSceneDelayTime);
		GameContoller.SendMessage ("EndAnswer", SendMessageOptions.DontRequireReceiver);
	}
	
	//퀴즈 애니메이션 플레이
	private void ActionQuizStart(){
		if(quizItem != null){
			quizItem.SetActive (true);
		}else{
			Debug.Log ("AnswerAction_QuizS109_01_02 :: QuizItem is Null.........");
		}
	}

	private void EndMoveCamera(){
		Debug.Log ("AnswerAction_QuizS109_01_02 :: EndMoveCamera.........");
	}

	private void SetOriginalPos_MoveCamera(){
		Debug.Log ("AnswerAction_QuizS109_01_02 :: SetOriginalPos_MoveCamera.........");
		moveCamera.transform.position = moveCamera_OrgPos;
		// Angles are restored only when they differ from the target point's, which is the same
		// condition under which ActionAnswerStart rotated the camera.
		if(moveCamera_OrgAngle != moveCameraPoint.eulerAngles){
			moveCamera.transform.eulerAngles = moveCamera_OrgAngle;
		}
	}

	//퀴즈 정답 처리
	private void ActionAnswerStart(){
		waitTime = 0f;
		
		if (moveCamera != null)
		{
			moveCamera_OrgPos = moveCamera.transform.position;
			moveCamera_OrgAngle = moveCamera.transform.eulerAngles;
			if(moveCamera_OrgAngle != moveCameraPoint.eulerAngles){
				// The rotation finishes 0.1 s before the move, for example 0.4 s against 0.5 s
				// with the default moveTime.
				iTween.RotateTo(moveCamera, iTween.Hash(
					"rotation"	, moveCameraPoint.eulerAngles,
					"time"		, moveTime-0.1f,
					"easetype"	, iTween.EaseType.easeInOutCubic
					));
			}
			iTween.MoveTo(moveCamera, iTween.Hash(
				"position"	, moveCameraPoint.position,
				"time"		, moveTime,
				"easetype"	, iTween.EaseType.easeInOutCubic,
				"oncomplete", "EndMoveCamera", "oncompletetarget", this.gameObject
				));
		}

		if(answerItem != null){
			// With the default moveTime of 0.5, the answer appears 0.25 s into the camera move.
			StartCoroutine(ActiveAnswer(moveTime/2));
		}else{
			Debug.Log ("AnswerAction_QuizS109_01_02 :: answerItem is Null.........");
		}
	
	}
	private IEnumerator ActiveAnswer(float delay){
		yield return new WaitForSeconds (delay);

		isActionAnswer = true;
		
		answerItem.SetActive (true);
	}
}

/*
 * Runs one quiz's answer step. ActionQuizStart shows the quiz object, and ActionAnswerStart shows
 * the answer object and sets a flag. Update then waits until that object is gone or inactive, and
 * sends EndAnswer to the controller after endSceneDelayTime seconds.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_QuizS109_01_01 : MonoBehaviour {
	public GameObject GameContoller;
	public GameObject quizItem;
	public GameObject answerItem;
	private bool isActionAnswer;
	public float endSceneDelayTime = 0.3f;

	// Use this for initialization
	void Start () {
		isActionAnswer = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared before the coroutine starts, so EndAnswer is sent once per answer
		// even while the answer object stays hidden.
		if(isActionAnswer && (answerItem == null || !answerItem.activeSelf)){
			isActionAnswer = false;

			if (GameContoller != null)
			{
				StartCoroutine(ActiveEndScene());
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
			Debug.Log ("AnswerAction_QuizS109_01_01 :: QuizItem is Null.........");
		}
	}

	//퀴즈 정답 처리
	private void ActionAnswerStart(){
		isActionAnswer = true;

		if(answerItem != null){
			answerItem.SetActive (true);
		}else{
			Debug.Log ("AnswerAction_QuizS109_01_01 :: answerItem is Null.........");
		}
	}
}

/*
 * Shows a quiz item, then a chain of answer objects. Each answer is switched on only after the one
 * before it has gone inactive. Once the last answer has gone inactive, the script waits
 * endSceneDelayTime seconds and sends "EndAnswer" to GameContoller. ActionAnswerStart has to run
 * first, because it sets the flag that Update polls.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_Quiz118_01_01 : MonoBehaviour {
	public GameObject	GameContoller;
	public GameObject 	quizItem;
	public GameObject[]	answerItem;

	public float		endSceneDelayTime = 0.3f;

	bool				isActionAnswer;
	int					answerCount;

	void Start(){
		isActionAnswer = false;
	}
	void Update(){
		if(isActionAnswer){
			// Polling each frame: with three answers, answerCount steps 0→1→2→3, and reaching 3
			// stops the polling and starts the end delay.
			if( !answerItem[answerCount].activeSelf ){
				answerCount += 1;
				if(answerCount < answerItem.Length){
					answerItem[answerCount].SetActive(true);
				}
				else{
					isActionAnswer = false;
					if(GameContoller != null){
						StartCoroutine( ActiveEndScene() );
					}
				}
			}
		}
		
	}
	
	IEnumerator ActiveEndScene(){

		yield return new WaitForSeconds(endSceneDelayTime);
				GameContoller.SendMessage ("EndAnswer", SendMessageOptions.DontRequireReceiver);

	}

	void ActionQuizStart(){
		if(quizItem != null){
			quizItem.SetActive(true);
		}
		else{
			Debug.Log("AnswerAction_QuizS109_01_01 :: QuizItem is Null.........");
		}
	}
	void ActionAnswerStart(){
		answerCount = 0;
		if(answerItem.Length > 0){
			if(answerItem[answerCount] != null){
				answerItem[answerCount].SetActive(true);
			}
		}
		else{
			Debug.Log("AnswerAction_QuizS109_01_01 :: answerItem is Null.........");
		}
		isActionAnswer = true;
	}
}

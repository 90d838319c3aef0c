/*
 * Shows a chosen quiz and its answer in sequence. ActionQuizStart(index) stores index as
 * rightIndex and shows that quiz item. ActionAnswerStart shows answerItems[rightIndex], then
 * ActionAnswerNext waits answerItems_delayTime, shows the last answerItems entry and arms
 * isActionAnswer. On the next frame Update starts ActiveEndScene, which sends "EndAnswer" after
 * endSceneDelayTime.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_Quiz135_03 : MonoBehaviour {

	// common
	public GameObject GameContoller;
	public GameObject[] quizItems;
	public GameObject[] answerItems;
	public float answerItems_delayTime=0.5f;
	public float endSceneDelayTime = 0.5f;
	public int rightIndex=0;
	private bool isActionAnswer=false;
	private int answerCount=0;

	// Use this for initialization
	void Start () {
		isActionAnswer = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isActionAnswer) 
		{
			// Cleared first so the end coroutine starts once per arming.
			isActionAnswer=false;
			if (GameContoller != null)
			{
				StartCoroutine(ActiveEndScene());
			}
		}
	}
	
	IEnumerator ActiveEndScene()
	{
		yield return new WaitForSeconds(endSceneDelayTime);
		GameContoller.SendMessage("EndAnswer",SendMessageOptions.DontRequireReceiver);
	}
	public void ActionQuizStart(int index)
	{
		// ActionAnswerStart reuses rightIndex, so ActionQuizStart must run first for the matching
		// answer to show.
		rightIndex = index;
		if (quizItems != null) 
		{
			quizItems[rightIndex].SetActive(true);
		}
		else 
		{
			Debug.Log ("AnswerAction_QuizS109_01_01 :: QuizItem is Null.........");
		}
	}
	
	void ActionAnswerStart()
	{		
		answerCount=0;
		if (answerItems.Length > 0) 
		{
			if(answerItems[rightIndex]!=null)
			{
				answerItems[rightIndex].SetActive(true);
			}
			// The flag is armed only after this coroutine's delay, so the end comes
			// answerItems_delayTime + endSceneDelayTime after the answer starts, 1 s with
			// defaults.
			StartCoroutine(ActionAnswerNext());
		}
		else 
		{
			Debug.Log ("AnswerAction_Quiz135_03 :: Start01 answerItem is Null.........");
		}
	}
	

	IEnumerator ActionAnswerNext()
	{
		yield return new WaitForSeconds(answerItems_delayTime);
		// The last entry is shown whatever rightIndex is; if rightIndex is the last index, it is
		// the same object.
		answerItems[answerItems.Length-1].SetActive(true);
		isActionAnswer = true;
	}
}

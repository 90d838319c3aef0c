/*
 * Runs one answer phase of a quiz. ActionQuizStart shows quizItem. ActionAnswerStart01 shows
 * answer objects and arms isActionAnswer. Update then waits: at once if isEndCheck_delayTime is
 * set, otherwise until the last shown answer object is inactive. After that it starts
 * ActiveEndScene, which waits endSceneDelayTime and then sends "EndAnswer" to GameContoller.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_Quiz135_01_01 : MonoBehaviour {

	// common
	public GameObject GameContoller;
	public GameObject quizItem;
	public GameObject[] answerItem;
	public float endSceneDelayTime = 0.3f;
	/// <summary>
	/// When true, the phase ends on the first frame after arming, without watching any answer
	/// object.
	/// </summary>
	public bool isEndCheck_delayTime=false;
	public int rightIndex=0;
	/// <summary>
	/// Cleared before the end coroutine starts, so each arming sends EndAnswer at most once.
	/// </summary>
	private bool isActionAnswer=false;
	/// <summary>
	/// Index of the last answer object that ActionAnswerStart01 showed; Update watches this object.
	/// </summary>
	private int answerCount=0;


	// Use this for initialization
	void Start () {
		isActionAnswer = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (isActionAnswer) 
		{
			if(isEndCheck_delayTime)
			{
				isActionAnswer=false;
				if (GameContoller != null)
				{
					StartCoroutine(ActiveEndScene());
				}
			}
			else
			{
				// Example: if entries 0 and 1 were both shown, answerCount is 1, so the phase ends
				// once answerItem[1] is deactivated.
				if(answerItem[answerCount].activeSelf==false)
				{
					isActionAnswer=false;
					if (GameContoller != null)
					{
						StartCoroutine(ActiveEndScene());
					}
				}
			}
		}
	}
	
	IEnumerator ActiveEndScene()
	{
		yield return new WaitForSeconds(endSceneDelayTime);
		Debug.Log ("AnswerAction_QuizS109_01_01 :: ActiveEndScene......");
		GameContoller.SendMessage("EndAnswer",SendMessageOptions.DontRequireReceiver);
	}
	void ActionQuizStart()
	{
		if (quizItem != null) 
		{
			quizItem.SetActive(true);
		}
		else 
		{
			Debug.Log ("AnswerAction_QuizS109_01_01 :: QuizItem is Null.........");
		}
	}

	void ActionAnswerStart01()
	{	
		answerCount=0;
		Debug.Log ("AnswerAction_QuizS109_01_01 :: ActionAnswerStart01.........11");
		if (answerItem.Length > 0) 
		{
			// Only entries 0 and 1 are checked. An entry is shown only if its parent object is
			// active; if none qualifies, answerCount stays 0.
			for(int i=0; i<2; i++)
			{
				if(answerItem[i]!=null && answerItem[i].transform.parent.gameObject.activeSelf==true)
				{
					answerItem[i].SetActive(true);
					answerCount=i;
					Debug.Log ("AnswerAction_QuizS109_01_01 :: ActionAnswerStart01.........22");
				}
			}
		}
		else 
		{
			Debug.Log ("AnswerAction_Quiz135_01_01 :: Start01 answerItem is Null.........");
		}
		// The flag is armed even when no answer object was shown.
		isActionAnswer = true;
	}
}

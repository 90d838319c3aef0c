/*
 * Controls a quiz's answer phase. ActionQuizStart activates quizItem. ActionAnswerStart02
 * activates the answer objects whose parents are active and sets isActionAnswer. Each frame,
 * Update ends the phase either immediately (isEndCheck_delayTime) or once the last activated
 * answer object turns inactive. It then runs ActiveEndScene, which sends "EndAnswer" to
 * GameContoller after endSceneDelayTime.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_Quiz135_01_02 : MonoBehaviour {

	// common
	public GameObject GameContoller;
	public GameObject quizItem;
	public GameObject[] answerItem;
	public float endSceneDelayTime = 0.3f;
	/// <summary>
	/// Set this to end the phase without waiting for the watched answer object to be hidden.
	/// </summary>
	public bool isEndCheck_delayTime=false;
	public int rightIndex=0;
	/// <summary>
	/// Reset as soon as the end is detected, so only one end coroutine starts per
	/// ActionAnswerStart02 call.
	/// </summary>
	private bool isActionAnswer=false;
	/// <summary>
	/// Holds the highest index that ActionAnswerStart02 activated; 0 if none qualified.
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
				// Example: if only answerItem[0] was shown, the phase ends when answerItem[0]
				// becomes inactive.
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
		Debug.Log ("AnswerAction_Quiz135_01_02 :: ActiveEndScene......");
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
			Debug.Log ("AnswerAction_Quiz135_01_02 :: QuizItem is Null.........");
		}
	}
	
	void ActionAnswerStart02()
	{	
		answerCount=0;
		Debug.Log ("AnswerAction_Quiz135_01_02:: ActionAnswerStart01.........11");
		if (answerItem.Length > 0) 
		{
			// The loop covers indices 0 and 1 only. A later qualifying entry overwrites
			// answerCount, so the higher index is the one watched.
			for(int i=0; i<2; i++)
			{
				if(answerItem[i]!=null && answerItem[i].transform.parent.gameObject.activeSelf==true)
				{
					answerItem[i].SetActive(true);
					answerCount=i;
					Debug.Log ("AnswerAction_Quiz135_01_02 :: ActionAnswerStart01.........22");
				}
			}
		}
		else 
		{
			Debug.Log ("AnswerAction_Quiz135_01_02 :: Start01 answerItem is Null.........");
		}
		// Set unconditionally, even when the array is empty.
		isActionAnswer = true;
	}
}

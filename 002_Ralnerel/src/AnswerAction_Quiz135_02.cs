/*
 * Handles a quiz answer phase. ActionQuizStart turns on quizItem. ActionAnswerStart turns on
 * answer objects under active parents and arms isActionAnswer. Update waits either no frames
 * (isEndCheck_delayTime) or until the last turned-on answer object is inactive. Then
 * ActiveEndScene delays endSceneDelayTime and sends "EndAnswer" to GameContoller.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_Quiz135_02 : MonoBehaviour {

	// common
	public GameObject GameContoller;
	public GameObject quizItem;
	public GameObject[] answerItem;
	public float endSceneDelayTime = 0.3f;
	/// <summary>
	/// If true, Update ends the phase on the next frame regardless of the answer objects' state.
	/// </summary>
	public bool isEndCheck_delayTime=false;
	public int rightIndex=0;
	/// <summary>
	/// Armed by ActionAnswerStart and cleared when the end is detected, giving a single EndAnswer
	/// per start.
	/// </summary>
	private bool isActionAnswer=false;
	/// <summary>
	/// Index of the answer object Update watches, taken from the last one ActionAnswerStart showed.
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
				// Example: answerCount 1 means the phase ends when answerItem[1] is deactivated.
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
		Debug.Log ("AnswerAction_Quiz135_02 :: ActiveEndScene......");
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
			Debug.Log ("AnswerAction_Quiz135_02 :: QuizItem is Null.........");
		}
	}
	
	void ActionAnswerStart()
	{	
		answerCount=0;
		Debug.Log ("AnswerAction_Quiz135_02 :: ActionAnswerStart01.........11");
		if (answerItem.Length > 0) 
		{
			// Checks indices 0 and 1 only, and skips any entry whose parent is inactive.
			for(int i=0; i<2; i++)
			{
				if(answerItem[i]!=null && answerItem[i].transform.parent.gameObject.activeSelf==true)
				{
					answerItem[i].SetActive(true);
					answerCount=i;
					Debug.Log ("AnswerAction_Quiz135_02 :: ActionAnswerStart01.........22");
				}
			}
		}
		else 
		{
			Debug.Log ("AnswerAction_Quiz135_02 :: Start01 answerItem is Null.........");
		}
		// Armed whether or not any answer object was activated.
		isActionAnswer = true;
	}
}

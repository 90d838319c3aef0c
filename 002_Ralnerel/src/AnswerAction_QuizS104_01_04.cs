/*
 * Runs a two-stage quiz answer with a small and a big variant. The quiz prop is posed, looped and
 * lowered as in ActionQuizStart and ActionQuizStop, while the SetQuiz and SetAnswer methods pick
 * index 0 or 1 for later calls to read. ActionAnswerStart moves the answer prop with iTween to the
 * chosen marker. When the move completes, EndMoveAnswerItem swaps the lit success circle and
 * starts the answer action. Update then spawns timed effect copies, and after the last one it
 * stops the action, hides the completion objects and, after a delay, sends EndAnswer to the game
 * controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AnswerAction_QuizS104_01_04 : MonoBehaviour
{
	public GameObject GameContoller;
	
	public GameObject quizItem;
	public Transform quizItem_movePoint;
	public int quizItem_actionIndex;
	public float quizItem_moveDownY = -0.6f;
	public float quizItem_moveDownTime = 0.5f;
	private Vector3 quizItem_OrgPosition;
	private Quaternion quizItem_OrgRotation;
	
	public GameObject answerItem;
	public int[] answerItem_actionIndexes;
	public Transform[] answerItem_movePoint;
	public float answerItem_moveTime = 1.5f;
	public float actionAnswerDelayTime = 0.2f;
	
	public GameObject[] effAnswerItem;
	public float[] effAnswerItemTimes;
	public float endSceneDelayTime = 0.5f;
	
	public GameObject[] completeItem;
	public GameObject[] successCircle;

	/// <summary>
	/// Update spawns effects only while both flags are set: isMove from ActionAnswerStart, and
	/// isAction once the move has finished.
	/// </summary>
	private bool isMove;
	private bool isAction;
	private float actionTime;
	private int actionCount;
	private int quizIndex;
	private int answerIndex;
	
	// Use this for initialization
	void Start()
	{
		isAction = false;
		isMove = false;
		
		actionCount = 0;
		
		quizIndex = 0;
		answerIndex = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isMove == true && isAction == true)
		{
			actionTime += Time.deltaTime;
			// The timetable is shared by both variants; only the effect prefab depends on
			// answerIndex.
			if(actionTime >= effAnswerItemTimes[actionCount])
			{
				if(effAnswerItem[answerIndex] != null)
				{
					GameObject tmpEffObj = Instantiate(effAnswerItem[answerIndex], effAnswerItem[answerIndex].transform.position, effAnswerItem[answerIndex].transform.rotation);
					tmpEffObj.SetActive(true);
				}
				
				actionCount++;
				if(actionCount == effAnswerItemTimes.Length)
				{
					isAction = false;
					isMove = false;
					actionTime = 0;
					answerItem.GetComponent<Animator>().SetBool("Action", false);
					
					if(GameContoller != null)
					{
						// The coroutine waits endSceneDelayTime (0.5 s by default) before sending
						// the message, and DontRequireReceiver means a controller without an
						// EndAnswer method raises no error.
						StartCoroutine(ActiveEndScene());
					}
					
					for(int i=0; i<completeItem.Length; i++)
					{
						completeItem[i].SetActive(false);
					}
				}
			}
		}
	}
	
	private IEnumerator ActiveEndScene()
	{
		yield return new WaitForSeconds(endSceneDelayTime);
		GameContoller.SendMessage("EndAnswer", SendMessageOptions.DontRequireReceiver);
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void ActionQuizStart()
	{	
		quizItem_OrgPosition = quizItem.transform.position;
		quizItem_OrgRotation = quizItem.transform.rotation;
		
		quizItem.transform.position = quizItem_movePoint.position;
		quizItem.transform.rotation = quizItem_movePoint.rotation;
		
		// quizIndex chooses which success circle lights, so SetQuizSmall or SetQuizBig must be
		// called before this.
		successCircle[quizIndex].SetActive(true);
		
		quizItem.GetComponent<Animator>().SetFloat("LoopActionType", quizItem_actionIndex);
		quizItem.GetComponent<Animator>().SetBool("LoopAction", true);
	}
	
	private void ActionQuizStop()
	{
		quizItem.GetComponent<Animator>().SetBool("LoopAction", false);
		
		iTween.MoveTo(quizItem, iTween.Hash("y", quizItem.transform.position.y + quizItem_moveDownY, "time", quizItem_moveDownTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndDownQuizItem", "oncompletetarget", this.gameObject));
	}
	
	private void EndDownQuizItem()
	{
		quizItem.transform.position = quizItem_OrgPosition;
		quizItem.transform.rotation = quizItem_OrgRotation;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	private void SetQuizSmall()
	{
		quizIndex = 0;
	}
	
	private void SetQuizBig()
	{
		quizIndex = 1;
	}
	
	private void SetAnswerSmall()
	{
		answerIndex = 0;
	}
	
	private void SetAnswerBig()
	{
		answerIndex = 1;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void ActionAnswerStart()
	{
		isMove = true;
		actionTime = 0;
		actionCount = 0;
		
		Debug.Log("ActionAnswerStart 01.......");
		
		// Entry 0 of answerItem_actionIndexes is the loop played during the move; entry 1 is the
		// action played on arrival.
		answerItem.GetComponent<Animator>().SetFloat("LoopActionType", answerItem_actionIndexes[0]);
		answerItem.GetComponent<Animator>().SetBool("LoopAction", true);
		
		// answerItem_movePoint needs an entry for each answerIndex in use, which means two for
		// small and big.
		iTween.MoveTo(answerItem, iTween.Hash ("position", answerItem_movePoint[answerIndex], "time", answerItem_moveTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndMoveAnswerItem", "oncompletetarget", this.gameObject));
		
		Debug.Log("ActionAnswerStart 02......");
	}
	
	private void EndMoveAnswerItem()
	{
		actionTime = 0;
		actionCount = 0;
		isAction = true;
		
		// When the quiz and answer indices match, the same circle is switched off and then on
		// again, so it stays lit.
		successCircle[quizIndex].SetActive(false);
		successCircle[answerIndex].SetActive(true);
		
		Debug.Log("EndMoveAnswerItem 01.......");
		answerItem.GetComponent<Animator>().SetBool("LoopAction", false);
		answerItem.GetComponent<Animator>().SetFloat("ActionType", answerItem_actionIndexes[1]);
		answerItem.GetComponent<Animator>().SetBool("Action", true);
		
		Debug.Log("EndMoveAnswerItem 02.......");
	}
}

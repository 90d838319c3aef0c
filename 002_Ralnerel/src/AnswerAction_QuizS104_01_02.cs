/*
 * Stages a quiz prop and a set of answer objects. ActionQuizStart saves the prop's pose, snaps it
 * to a marker and starts its looping Animator action. ActionQuizStop ends the loop and slides the
 * prop down with iTween, whose completion callback EndDownQuizItem puts the saved pose back, so
 * ActionQuizStart must run first for that pose to be valid. ActionAnswerStart shows an optional
 * effect and gives every answer object the same rotation.
 */
using UnityEngine;

public class AnswerAction_QuizS104_01_02 : MonoBehaviour
{
	public GameObject quizItem;
	public Transform quizItem_movePoint;
	public int quizItem_actionIndex;
	public float quizItem_moveDownY = -0.5f;
	public float quizItem_moveDownTime = 0.5f;
	private Vector3 quizItem_OrgPosition;
	private Quaternion quizItem_OrgRotation;
	
	public GameObject[] answerItems;
	public Vector3 rotateAngle;
	
	public GameObject effAnswerItem;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void ActionQuizStart()
	{	
		quizItem_OrgPosition = quizItem.transform.position;
		quizItem_OrgRotation = quizItem.transform.rotation;
		
		quizItem.transform.position = quizItem_movePoint.position;
		quizItem.transform.rotation = quizItem_movePoint.rotation;
		
		quizItem.GetComponent<Animator>().SetFloat("LoopActionType", quizItem_actionIndex);
		quizItem.GetComponent<Animator>().SetBool("LoopAction", true);
	}
	
	private void ActionQuizStop()
	{
		quizItem.GetComponent<Animator>().SetBool("LoopAction", false);
		
		// The target height is relative to the current one: from y 1.2 with the default -0.5 the
		// prop drops to 0.7 over 0.5 seconds.
		iTween.MoveTo(quizItem, iTween.Hash("y", quizItem.transform.position.y + quizItem_moveDownY, "time", quizItem_moveDownTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndDownQuizItem", "oncompletetarget", this.gameObject));
	}
	
	private void EndDownQuizItem()
	{
		quizItem.transform.position = quizItem_OrgPosition;
		quizItem.transform.rotation = quizItem_OrgRotation;
	}
	
	private void ActionAnswerStart()
	{
		if(effAnswerItem != null)
		{
			effAnswerItem.SetActive(true);
		}
		
		
		for(int i=0; i<answerItems.Length; i++)
		{
			answerItems[i].transform.eulerAngles = rotateAngle;
		}
	}
}

/*
 * Plays an answer animation and spawns effect copies on a timetable. ActionAnswerStart resets the
 * clock and starts the Animator action. Update then clones the effect each time the elapsed time
 * passes the next entry of effAnswerItemTimes, and after the last entry it stops the action and
 * hides completeItem.
 */
using UnityEngine;
using System;

public class AnswerAction_QuizS104_01_03 : MonoBehaviour
{
	public int actionIndex;
	public GameObject answerItem;
	
	public GameObject effAnswerItem;
	public float[] effAnswerItemTimes;
	
	public GameObject completeItem;

	private bool isAction;
	private float actionTime;
	private int actionCount;
	
	// Use this for initialization
	void Start()
	{
		isAction = false;
		actionCount = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(isAction == true)
		{
			actionTime += Time.deltaTime;
			// At most one entry is used per frame; with times {0.2, 0.5}, clones appear once 0.2
			// and 0.5 seconds have passed, and the second clone ends the run.
			if(actionTime >= effAnswerItemTimes[actionCount])
			{
				if(effAnswerItem != null)
				{
					GameObject tmpEffObj = Instantiate(effAnswerItem, effAnswerItem.transform.position, effAnswerItem.transform.rotation);
					tmpEffObj.SetActive(true);
				}
				
				actionCount++;
				if(actionCount == effAnswerItemTimes.Length)
				{
					isAction = false;
					actionTime = 0;
					answerItem.GetComponent<Animator>().SetBool("Action", false);
					completeItem.SetActive(false);
				}
			}
		}
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	
	private void ActionAnswerStart()
	{
		actionTime = 0;
		actionCount = 0;
		isAction = true;
		answerItem.GetComponent<Animator>().SetFloat("ActionType", actionIndex);
		answerItem.GetComponent<Animator>().SetBool("Action", true);
	}
}

/*
 * Steps through playMotionTarget, showing one entry every delayTime seconds and hiding the next.
 * TimeCheck waits delayTime once bActionStart is set, then sets bPlay. FixedUpdate swaps the
 * objects and sets bActionStart again to start the next wait.
 */
using UnityEngine;
using System.Collections;

public class ep207C3_Tickle_hand_motion : MonoBehaviour {

	int count = 0;

	bool bActionStart;

	public GameObject[] playMotionTarget;

	public float delayTime;

	bool bPlay;

	public bool bAutoPlay;

	// Use this for initialization
	void Start () {
		if(bAutoPlay)
			ActionStart();
	}
	
	void FixedUpdate () {

		if(bPlay)
		{
			Debug.Log("update");
			playMotionTarget[count%(playMotionTarget.Length)].SetActive(true);
			// For example, with 3 targets and count 2, index 2 is shown and index 0 is hidden.
			playMotionTarget[(count%(playMotionTarget.Length)+1)%playMotionTarget.Length].SetActive(false);
			
			bActionStart = true;
			bPlay = false;
			
			count += 1;
		}
	}
	
	public void ActionStart()
	{
		bActionStart = true;
		StartCoroutine("TimeCheck");
	}

	public void ActionStop()
	{
		bActionStart = false;
		StopCoroutine("TimeCheck");
	}

	IEnumerator TimeCheck()
	{
		while(true)
		{
			if(bActionStart == true)
			{
				Debug.Log("timecheck11");

				bActionStart = false;

				yield return new WaitForSeconds(delayTime);
				
				Debug.Log("timecheck22");
				bPlay = true;
			}
			
			yield return null;
		}
	}
}

/*
 * Front controller for the quiz scene. It picks a random background and forwards question actions
 * and failures to the question manager. The active state of isTouchEnable serves as the touch
 * lock, which cards and the manager read through GetTouchState.
 */
using UnityEngine;

public class GameController_quiz111 : MonoBehaviour
{
	public TimeManager_quiz111 timeMng;
	public QuestionManager_quiz111 questionMng;
	public HeartIconManager_quiz111 heartMng;
	public GameObject isTouchEnable;
	public GameObject bigNumberCharacter;
	public GameObject smallNumberCharacter;
	public GameObject[] backGround;
	private int correctAnswer;

	// Use this for initialization
	void Start ()
	{
		// Random.Range with int bounds excludes the maximum, so any one of the backgrounds can be
		// chosen.
		backGround [Random.Range (0, backGround.Length)].SetActive (true);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void ActionQuestion ()
	{
		questionMng.ActionQuestion ();
	}

	public void ReActionQuestion ()
	{
		questionMng.ReActionQuestion ();
	}

	public void SelectedFail ()
	{
		isTouchEnable.SetActive (false);
		// The message is sent with DontRequireReceiver, so nothing fails if no method by that name
		// is found.
		questionMng.SendMessage ("SelectedFail", SendMessageOptions.DontRequireReceiver);
	}

	public void TimeOverFail ()
	{
		isTouchEnable.SetActive (false);
		questionMng.TimeOverFail ();
	}

	public void EnalbeTouch ()
	{
		isTouchEnable.SetActive (true);
	}

	public void DisableTouch ()
	{
		isTouchEnable.SetActive (false);
	}

	public bool GetTouchState ()
	{
		// This uses activeSelf, so the lock reflects only this object's own flag, not whether its
		// parents are active.
		return isTouchEnable.activeSelf;
	}
}

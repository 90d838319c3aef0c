/*
 * Passes calls between the timer and question managers and owns the touch gate. The active state
 * of isTouchEnable is the flag that decides whether card taps are accepted. Both fail paths turn
 * that gate off before passing the failure on.
 */
using UnityEngine;

public class GameController_quiz106 : MonoBehaviour {
	public TimeManager_quiz106 timeMng;
	public QuestionManager_quiz106 questionMng;

	public GameObject isTouchEnable;

	public GameObject bigNumberCharacter;
	public GameObject smallNumberCharacter;

	public GameObject[] backGround;

	private int correctAnswer;

	void Start () {
		// The int overload of Random.Range excludes the upper bound, so any index from 0 to
		// Length-1 can be chosen.
		backGround [Random.Range (0,backGround.Length)].SetActive (true);
	}

	void Update () {
	
	}

	public void ActionQuestion(){
		questionMng.ActionQuestion ();
	}

	public void ReActionQuestion(){
		questionMng.ReActionQuestion ();
	}

	public void SelectedFail(){
		isTouchEnable.SetActive (false);
		questionMng.SendMessage ("SelectedFail", SendMessageOptions.DontRequireReceiver);
	}

	public void TimeOverFail(){
		isTouchEnable.SetActive (false);
		questionMng.TimeOverFail ();
	}

	public void EnalbeTouch(){
		isTouchEnable.SetActive (true);
	}

	public void DisableTouch(){
		isTouchEnable.SetActive (false);
	}

	public bool GetTouchState(){
		return isTouchEnable.activeSelf;
	}

}

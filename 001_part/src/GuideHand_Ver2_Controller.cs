/*
 * Runs a guide-hand demo as a state machine that advances once per frame. Each pass from eStart
 * places the hand at the start point. With clickAnimation it plays a press flip, tweens the hand
 * to the end point, then plays a release flip; without it, the hand just moves with the finger
 * down. Coroutines and the iTween completion callback set the next state, while GameState parks it
 * at eNothing in between. After repeatCount passes, or on a click when touchToDestroy is set, End
 * activates onComplete, restores the count and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public enum guideHandVer2GameSTATE
{
	eNothing = 0,
	eStart,
	eUpToDownAni,
	eMoveAni,
	eDownToUpAni,
	eEnd
};

[System.Serializable]
public class GuideHand_Ver2_Controller : MonoBehaviour {
	/// <summary>
	/// Starts at eStart, so the first Update begins a pass; eNothing means a coroutine or tween
	/// will set the next state.
	/// </summary>
	private guideHandVer2GameSTATE gameSTATE = guideHandVer2GameSTATE.eStart;
	public float speed = 1;
	public int repeatCount = 2;
	public bool clickAnimation = true;
	public bool touchToDestroy;
	public GameObject onComplete;
	public string doNotTouch = "----------------"; 
	
	public GameObject startPointObject;
	public GameObject endPointObject;
	
	public GameObject moveHandObject;
	public GameObject upFingerObject;
	public GameObject downFingerObject;

	/// <summary>
	/// Start copies repeatCount here; End restores repeatCount from it so a re-activated object
	/// plays the full number of passes again.
	/// </summary>
	private int backupRepeatCount;
	//Use this for initialization
	public virtual void Start () {
		backupRepeatCount = repeatCount;
	}
	
	//Update is called once per frame
	public virtual void Update () {
		GameState();
		if(Input.GetMouseButtonDown(0) && touchToDestroy) {
			End();
		}
	}
	
	public virtual void GameState () {
		guideHandVer2GameSTATE state = gameSTATE;
		switch(state) {
		case guideHandVer2GameSTATE.eNothing :
			return;
		case guideHandVer2GameSTATE.eStart :
			// repeatCount is the number of passes left: with the default 2, two passes play and
			// the third visit to eStart goes to eEnd.
			if(repeatCount > 0){
				repeatCount--;
				
				startPointObject.SetActive(false);
				endPointObject.SetActive(false);
				
				moveHandObject.transform.position = startPointObject.transform.position;
				
				if(clickAnimation) {
					upFingerObject.SetActive(true);
					gameSTATE = guideHandVer2GameSTATE.eUpToDownAni;
				}
				else {
					downFingerObject.SetActive(true);
					gameSTATE = guideHandVer2GameSTATE.eMoveAni;
				}
			}
			else {
				gameSTATE = guideHandVer2GameSTATE.eEnd;
			}
			break;
		case guideHandVer2GameSTATE.eUpToDownAni :
			// The coroutine starts once and the state is parked right away, so later frames don't
			// start it again; AniDown sets eMoveAni after 0.2 s.
			StartCoroutine_Auto(AniDown());
			gameSTATE = guideHandVer2GameSTATE.eNothing;
			break;
		case guideHandVer2GameSTATE.eMoveAni :
			MoveGuideHand();
			gameSTATE = guideHandVer2GameSTATE.eNothing;
			break;
		case guideHandVer2GameSTATE.eDownToUpAni :
			StartCoroutine_Auto(AniUp());
			gameSTATE = guideHandVer2GameSTATE.eNothing;
			break;
		case guideHandVer2GameSTATE.eEnd :
			// End sets eStart for the next enable, so it comes after eNothing.
			gameSTATE = guideHandVer2GameSTATE.eNothing;
			End();
			break;
		}
	}
	
	public virtual void MoveGuideHand () {
		moveHandObject.transform.position = startPointObject.transform.position;
		// Tweens linearly over speed seconds after a 0.5 s delay, so a larger speed is slower;
		// iTween calls MoveComplete on this object on arrival.
		iTween.MoveTo(moveHandObject.gameObject, iTween.Hash("position", endPointObject.transform.position, "time", speed,  "delay", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "MoveComplete", "oncompletetarget", gameObject));
	}
	
	public virtual IEnumerator MoveComplete () {
		if(clickAnimation)
			gameSTATE = guideHandVer2GameSTATE.eDownToUpAni;
		else {
			yield return new WaitForSeconds(0.2f);
			gameSTATE = guideHandVer2GameSTATE.eStart;
		}
	}
	
	/// <summary>
	/// Shows the pressed finger for 0.2 s and the raised finger for 0.2 s, then returns to eStart
	/// for the next pass.
	/// </summary>
	public virtual IEnumerator AniUp () {
		upFingerObject.SetActive(false);
		downFingerObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		upFingerObject.SetActive(true);
		downFingerObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		gameSTATE = guideHandVer2GameSTATE.eStart;
	}
	
	public virtual IEnumerator AniDown () {
		upFingerObject.SetActive(true);
		downFingerObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		upFingerObject.SetActive(false);
		downFingerObject.SetActive(true);
		gameSTATE = guideHandVer2GameSTATE.eMoveAni;
	}
	
	public virtual void End () {
		if(onComplete)
			onComplete.SetActive(true);
		// Resetting the count and eStart before deactivating means the next activation begins a
		// fresh run from the first pass.
		repeatCount = backupRepeatCount;
		gameSTATE = guideHandVer2GameSTATE.eStart;
		gameObject.SetActive(false);
	}
}

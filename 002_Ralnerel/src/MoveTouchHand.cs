/*
 * Animates a guide hand. SetTouchHand puts it at its start position and plays its tap animation.
 * MoveHand stops the tap, plays a sound and tweens the hand to pointAutoSelected. EndMoveHand taps
 * again, then after handHitDelayTime tells GameController EndAutoMoveHand and hides the hand back
 * at its start.
 */
using UnityEngine;
using System.Collections;

public class MoveTouchHand : MonoBehaviour {

	public GameObject GameController;

	public AudioSource sndMoveHand;

	public GameObject handTouch;

	public Transform pointAutoSelected;
	private Vector3 posHandTouch_Org;

	public float handMoveTime = 1.0f;
	public float handHitDelayTime = 1.0f;

	
	void Start () {
		if (handTouch == null) {
			handTouch = this.gameObject;
		}
		
		if( sndMoveHand == null ){
			sndMoveHand = this.gameObject.GetComponent<AudioSource> ();
		}

		// Captured once, after handTouch falls back to this object; every reset returns the hand
		// here.
		posHandTouch_Org = handTouch.transform.position;
	}
	
	void Update () {

	}

	public void SetTouchHand(){

		handTouch.transform.position = posHandTouch_Org;

		// Needs children of handTouch named UI_effhand, carrying an Animation, and
		// UI_effhand_eff_01.
		handTouch.transform.FindChild("UI_effhand").GetComponent<Animation>().Play ();
		handTouch.transform.FindChild("UI_effhand_eff_01").gameObject.SetActive( true );
		
	}


	//손을 움직인다.
	public void MoveHand() {

		handTouch.transform.FindChild ("UI_effhand").GetComponent<Animation> ().Stop ();
		handTouch.transform.FindChild ("UI_effhand_eff_01").gameObject.SetActive (false);
		
		if( sndMoveHand != null ){
			sndMoveHand.Play ();
		}
		
		iTween.MoveTo (handTouch, iTween.Hash ( "position", pointAutoSelected.position, "time", handMoveTime, 
		               "easetype", iTween.EaseType.linear, "oncomplete", "EndMoveHand", "oncompletetarget", this.gameObject));
	}

	//이동끝
	public void EndMoveHand() {
		
		handTouch.transform.FindChild("UI_effhand").GetComponent<Animation>().Play ();
		handTouch.transform.FindChild("UI_effhand_eff_01").gameObject.SetActive( true );
		
		StartCoroutine( EndHitHand( ) );
		
	}


	//일정시간 쉰다음 , 손 숨기기...
	private IEnumerator EndHitHand( ){
		
		
		// With the defaults the hand hides 2 s after MoveHand: 1 s of travel plus 1 s of tapping.
		yield return new WaitForSeconds( handHitDelayTime );
		
		if( GameController != null ){
			Debug.Log( "EndHitHand :: SendMessage EndAutoMoveHand ==> GameController~~~~~~" );
			// DontRequireReceiver means no error when GameController has no EndAutoMoveHand
			// method.
			GameController.SendMessage( "EndAutoMoveHand", SendMessageOptions.DontRequireReceiver);
		}
		
		handTouch.gameObject.SetActive( false );
		handTouch.transform.position = posHandTouch_Org;
	}
}

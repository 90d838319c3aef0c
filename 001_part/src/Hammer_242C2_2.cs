/*
 * Animates the hammer for one nail. GotoTargetPosition eases it to the nail's point, then
 * PushObject plays two swings while PushNail, timed with Invoke, drives the stored nail down at
 * each strike. The last rotation's completion calls the controller's FinishPushNail, so
 * SetNailObject must run before the move starts.
 */
using UnityEngine;

public class Hammer_242C2_2 : MonoBehaviour {

	public GameController_242C2_2 gameController;

	public float moveSpeed = 0.5f;
	public GameObject nailObject;

	public GameObject soundHammer;
	public GameObject soundMove;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void GotoTargetPosition( Transform go ){
		soundMove.SetActive(true);
		iTween.MoveTo( this.gameObject, iTween.Hash("position", go.transform.position, "time",moveSpeed,
													"easeType", iTween.EaseType.easeOutCirc,
													"oncomplete", "PushObject", "oncompletetarget", this.gameObject ) );
		
	}

	public void SetNailObject( GameObject go ){
		nailObject = go;
	}
		
	public void PushObject(){
		// With moveSpeed 0.5 the swings reach 70 degrees by 0.5 s, return by 1.25 s, reach 95 by
		// 1.75 s and return by 2.25 s; PushNail fires at 0.5 s and 1.75 s.
		iTween.RotateTo( this.gameObject, iTween.Hash("z", (70), "easeType", iTween.EaseType.easeOutCirc, "delay",(0f), "time",moveSpeed) );
		iTween.RotateTo( this.gameObject, iTween.Hash("z", (0), "easeType", iTween.EaseType.easeOutCirc, "delay",(moveSpeed * 1.5f), "time",moveSpeed) );
		
		iTween.RotateTo( this.gameObject, iTween.Hash("z", (95), "easeType", iTween.EaseType.easeOutCirc, "delay",(moveSpeed * 2.5f), "time",moveSpeed) );
		iTween.RotateTo( this.gameObject, iTween.Hash("z", (0), "easeType", iTween.EaseType.easeOutCirc, "delay",(moveSpeed * 3.5f), "time",moveSpeed
													  ,"oncomplete", "FinishPushNail", "oncompletetarget", this.gameObject) );
		
		Invoke("PushNail", moveSpeed);
		Invoke("PushNail", moveSpeed * 3.5f);
	}
	
	public void PushNail (){
		if (nailObject) {
			nailObject.SendMessage("PlayPush");
			
			soundHammer.SetActive(true);
		}
	}
	
	public void FinishPushNail(){
		gameController.FinishPushNail();
	}
	
	
}

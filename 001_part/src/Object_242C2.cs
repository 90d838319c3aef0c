/*
 * Moves a puzzle piece on messages from the controller. GotoBasePosition tweens it home with its
 * collider off until arrival. GotoTargetPosition marks it successful, tweens it to targetPoint,
 * and then PushObject moves it to z 10.65. isSuccess keeps PlayWaitingMessage from showing the
 * guide hand.
 */
using UnityEngine;

public class Object_242C2 : MonoBehaviour {

	public float moveSpeed = 0.3f;
	public Transform basePosition;
	public Transform targetPoint;
	
	public GameObject guideHand;

	private bool isSuccess;


	void Start () {
	
	}
	
	void Update () {
	
	}


	
	public void GotoBasePosition(){
		SetCollider(false);
		iTween.MoveTo( this.gameObject, iTween.Hash("position",basePosition.position, "time",moveSpeed,
													"oncomplete", "CompleteGotoBasePosition", "oncompletetarget", this.gameObject ) );
	}
	
	public void CompleteGotoBasePosition(){
		SetCollider(true);
	}
	
	
	public void GotoTargetPosition(){
		isSuccess = true;
		// Nothing here turns the collider back on after a move to the target, unlike the base
		// path.
		SetCollider(false);
		iTween.MoveTo( this.gameObject, iTween.Hash("position", targetPoint.position, "time",moveSpeed,
													"easeType", iTween.EaseType.easeOutCirc,
													"oncomplete", "PushObject", "oncompletetarget", this.gameObject ) );
	}
	
	public void PushObject(){
		iTween.MoveTo( this.gameObject, iTween.Hash("z", (10.65f), "time", moveSpeed) );
	}

	public void SetCollider( bool b){
		if( this.gameObject.GetComponent<SphereCollider>() )
			this.gameObject.GetComponent<SphereCollider>().enabled = b;
		
		else if( this.gameObject.GetComponent<BoxCollider>() )
			this.gameObject.GetComponent<BoxCollider>().enabled = b;
	}
	
	public Transform GetTargetPoint(){
		return targetPoint;
	}
	
	public void PlayWaitingMessage(){
		if( !isSuccess ) guideHand.SetActive(true);
	}
}

/*
 * A tappable ingredient that runs one timed sequence. A tap plays the click sound, moves the
 * object to the center at twice its normal speed, plays its animation and sends its ID to the
 * frying pan. Six seconds later it leaves for the end position, and at the same time the game
 * controller is told to go to the next stage. GotoBasePosition is the only move that turns the
 * collider back on.
 */
using UnityEngine;

[System.Serializable]
public class Source_e109W1G3 : MonoBehaviour {

	public GameObject gameController;
	public GameObject fryingpan;
	public Transform basePosition;
	public float moveSpeed;
	public Transform centerPosition;
	public Transform endPosition;
	public GameObject makeEffect;
	public GameObject touchEffect;
	public GameObject clickSound;
	public GameObject waitMessage;
	public int id;
	public GameObject dropSound;
	
	public Source_e109W1G3 () {}
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void SetBasePosition () {}
	
	public virtual void GotoBasePosition () {
		SetCollider(false);
		// The collider stays off until the move ends and the oncomplete callback on this object
		// turns it back on.
		iTween.MoveTo(gameObject, iTween.Hash("position", basePosition.position, "time", moveSpeed, "oncomplete", "CompleteGotoBasePosition", "oncompletetarget", gameObject));
	}
	
	public virtual void CompleteGotoBasePosition () {
		SetCollider(true);
	}
	
	public virtual void SuccessAction () {
		GotoTargetPosition(centerPosition.position);
		OnDishAnimation();
		dropSound.SetActive(true);
	}
	
	public virtual void GotoTargetPosition (Vector3 v) {
		SetCollider(false);
		// No completion callback is set, so the collider stays off after this move and
		// OnMouseDown, which needs a collider, no longer fires.
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed*0.5f, "easeType", iTween.EaseType.linear));
	}
	
	public virtual void OnDishAnimation () {
		((Animation)GetComponent(typeof(Animation))).animation.Play();
		SetFood();
	}
	
	public virtual void SetFood () {
		fryingpan.SendMessage("SetFood", id);
		// This six-second wait matches the one in OnMouseDown, so the object leaves as the next
		// stage is requested.
		Invoke("GetOut", 6);
	}
	
	public virtual void GetOut () {
		makeEffect.SetActive(false);
		iTween.MoveTo(gameObject, iTween.Hash("position", endPosition.position, "time", 1.0f, "easeType", iTween.EaseType.linear));
	}
	
	public virtual void SetCollider (System.Boolean  b) {
		if(((SphereCollider)gameObject.GetComponent(typeof(SphereCollider)))) {
			((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).enabled = b;
		}
		else if(((BoxCollider)gameObject.GetComponent(typeof(BoxCollider)))) {
			((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = b;
		}
		else if(((MeshCollider)gameObject.GetComponent(typeof(MeshCollider)))) {
			((MeshCollider)gameObject.GetComponent(typeof(MeshCollider))).enabled = b;
		}
	}
	
	public virtual System.Int32 GetID () {
		return id;
	}
	
	public virtual void OnMouseDown () {
		clickSound.SetActive(true);
		touchEffect.SetActive(false);
		SuccessAction();
		waitMessage.SetActive(false);
		Invoke("SuccessSendMessage", 6);
	}
	
	public virtual void SuccessSendMessage () {
		gameController.SendMessage("NextStage");
	}
}

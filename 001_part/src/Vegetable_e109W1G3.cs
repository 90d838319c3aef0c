/*
 * An ingredient that is moved to the center, gives the frying pan its ID and then leaves.
 * SuccessAction moves the object at twice its normal speed while turning it a fifth of a turn.
 * When the turn ends, SetFood hides the food, passes the ID to the pan, shows two success objects
 * and sends the ingredient out. On the way out it turns back and moves to the end position in one
 * second.
 */
using UnityEngine;

[System.Serializable]
public class Vegetable_e109W1G3 : MonoBehaviour {

	public GameObject fryingpan;
	public Transform basePosition;
	public float moveSpeed;
	public GameObject food;
	public Transform centerPosition;
	public Transform endPosition;
	public int id;
	public GameObject[] successEnableFood;
	
	public Vegetable_e109W1G3 () {}
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void SetBasePosition () {}
	
	public virtual void GotoBasePosition () {
		SetCollider(false);
		iTween.MoveTo(gameObject, iTween.Hash("position", basePosition.position, "time", moveSpeed, "oncomplete", "CompleteGotoBasePosition", "oncompletetarget", gameObject));
	}
	
	public virtual void CompleteGotoBasePosition () {
		SetCollider(true);
	}
	
	public virtual void SuccessAction () {
		GotoTargetPosition(centerPosition.position);
		OnDishRotate();
	}
	
	public virtual void GotoTargetPosition (Vector3 v) {
		SetCollider(false);
		// No completion callback is set, so the collider stays off after this move.
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed*0.5f, "easeType", iTween.EaseType.linear));
	}
	
	public virtual void OnDishRotate () {
		// iTween's RotateBy treats the amount as fractions of a full turn, so 0.2 turns 72 degrees
		// in 0.3 s and then calls SetFood on this object.
		iTween.RotateBy(gameObject, iTween.Hash("y", 0.2f, "time", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "SetFood", "oncompletetarget", gameObject));
	}
	
	public virtual void SetFood () {
		food.SetActive(false);
		fryingpan.SendMessage("SetFood", id);
		// Needs at least two entries in successEnableFood; only the first two are switched on.
		successEnableFood[0].SetActive(true);
		successEnableFood[1].SetActive(true);
		GetOut();
	}
	
	public virtual void GetOut () {
		// Turns back by the same 72 degrees while moving to endPosition.
		iTween.RotateBy(gameObject, iTween.Hash("y", -0.2f, "time", 0.3f, "easeType", iTween.EaseType.linear));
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
}

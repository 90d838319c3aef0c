/*
 * Shared base for movable board items: it keeps an ID and an assigned base transform, and moves
 * the object by iTween with its collider off until the move finishes.
 */
using UnityEngine;

[System.Serializable]
public class ItemBase_e109W2G1 : MonoBehaviour {

	public int id;
	public float moveSpeed ;
	public Transform baseTransform;
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void GotoBasePosition () {
		
		GotoTargetPosition(baseTransform.position);
	}
	
	public virtual void GotoTargetPosition (Vector3  v) {
		
		SetCollider(false);
		// The oncomplete callback goes to this same object and calls CompleteGotoPosition, which
		// turns the collider back on, so the item cannot be hit while it is moving.
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "CompleteGotoPosition", "oncompletetarget", gameObject));
	}
	
	public virtual void CompleteGotoPosition () {
		
		SetCollider(true);
	}
	
	public virtual System.Int32 GetID () {
		
		return id;
	}
	
	public virtual Transform GetBasePosition () {
		return baseTransform;
	}
	
	public virtual void SetBasePosition (Transform  t) {
		baseTransform = t;
	}
	
	public virtual void SetCollider (System.Boolean  b) {
		// Only the first collider found is toggled, checked in the order sphere, box, mesh; an
		// object with none is left as it is.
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
}

/*
 * Animates a brick. Ready turns it to y 270 when grabbed. GotoBasePosition tweens position, scale
 * and local rotation back to baseTransform and re-enables the collider only when the move
 * finishes. GotoTargetPosition moves the brick to the point stored by SetTargetPoint, then
 * PushObject slides it to x 1.875 and shrinks it to 0.9.
 */
using UnityEngine;

public class Object_242C3 : MonoBehaviour {

	public float moveSpeed = 0.3f;
	public Transform baseTransform;
	
	public int type;
 
	private Vector3 targetPoint;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	
	
	public void GotoBasePosition(){
		print("Object_GotoBasePosition");
		SetCollider(false);
		
		iTween.MoveTo( this.gameObject, iTween.Hash("position",baseTransform.position, "time",moveSpeed,
													"oncomplete", "CompleteGotoBasePosition", "oncompletetarget", this.gameObject ) );
		iTween.ScaleTo( this.gameObject, iTween.Hash("scale",baseTransform.localScale, "time",moveSpeed, 
													 "easetype", iTween.EaseType.easeOutCirc) );
		iTween.RotateTo( this.gameObject, iTween.Hash( "rotation", baseTransform.rotation.eulerAngles, "islocal",true, "time",moveSpeed,
													   "easeType", iTween.EaseType.easeOutCirc) );
	}
	
	public void CompleteGotoBasePosition(){
		SetCollider(true);
	}
	
	public void GotoTargetPosition(){
		SetCollider(false);
		// The move to the slot takes a tenth of moveSpeed, 0.03 s by default, so the brick snaps
		// almost at once before PushObject's slower tweens.
		iTween.MoveTo( this.gameObject, iTween.Hash("position", targetPoint, "time",(moveSpeed*0.1f),
													"easeType", iTween.EaseType.easeOutCirc,
													"oncomplete", "PushObject", "oncompletetarget", this.gameObject ) );
	}
	
	public void PushObject(){
		iTween.MoveTo( this.gameObject, iTween.Hash("x", (1.875f), "time", moveSpeed) );
		iTween.ScaleTo( this.gameObject, iTween.Hash("x", (0.9f), "y", (0.9f), "z",(0.9f), "time", moveSpeed ) );
	}

	public void Ready(){
			iTween.RotateTo( this.gameObject, iTween.Hash( "x", (0), "y", (270), "z",(0), "time",(0.15f), "easeType", iTween.EaseType.easeOutCirc ) );
	}
	

	
	public void SetCollider( bool b){
		if( this.gameObject.GetComponent<SphereCollider>() )
			this.gameObject.GetComponent<SphereCollider>().enabled = b;
		
		else if( this.gameObject.GetComponent<BoxCollider>() )
			this.gameObject.GetComponent<BoxCollider>().enabled = b;
	}
	
	/// <summary>
	/// Must be set before GotoTargetPosition, which reads targetPoint exactly as stored here.
	/// </summary>
	public void SetTargetPoint( Vector3 v ){
		targetPoint = v;
	}
	
	public Vector3 GetTargetPoint(){
		return targetPoint;
	}
	
	public Transform GetBaseTransform(){
		return baseTransform;
	}
	
}

/*
 * Represents one nail: PlayPush lowers it 0.05 in y and marks it successful, and SetCollider
 * switches its touch effect together with its sphere or box collider.
 */
using UnityEngine;

public class Nail_242C2_2 : MonoBehaviour {

	public GameObject touchEffect;
	public Transform myPoint;
	public bool isSuccess = false;
	
	
	void Start () {
	
	
	}
	
	void Update () {
	
	}
	
	
	public void PlayPush(){
		print("____PlayPush()____");
		Vector3 basePosition = this.gameObject.transform.position;
		basePosition.y = this.gameObject.transform.position.y - 0.05f; 
		this.gameObject.transform.position = basePosition;
		
		isSuccess = true;
	}

	
	public void SetCollider( bool b ){
		this.touchEffect.SetActive(b);
		
		// A sphere collider takes priority; if neither is present, only the touch effect changes.
		if( this.gameObject.GetComponent<SphereCollider>() )
			this.gameObject.GetComponent<SphereCollider>().enabled = b;
		
		else if( this.gameObject.GetComponent<BoxCollider>() )
			this.gameObject.GetComponent<BoxCollider>().enabled = b;
	}
	
	public Transform GetPoint(){
		return myPoint;
	}
	
	public bool GetSuccessBoolean(){
		return isSuccess;
	}
}

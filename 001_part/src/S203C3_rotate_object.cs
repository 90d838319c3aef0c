/*
 * Spins its own object about the z axis at speed_rotation degrees per second, from the first frame
 * until StopRotation is called.
 */
using UnityEngine;

public class s203C3_rotate_object : MonoBehaviour {
	
	public float speed_rotation = 1.0f;
	public string axis;
	
	Transform myTransform;
	
	bool bActionStart = true;
	
	// Use this for initialization
	void Start () {
		myTransform = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!bActionStart) return;
				
		// The angle grows by elapsed time times speed; at speed 90, a 0.5 s frame adds 45 degrees.
		float rParam = myTransform.rotation.eulerAngles.z + Time.deltaTime * speed_rotation;
		
		Quaternion tempRotation = myTransform.rotation;
		Vector3 temEulerAngles = tempRotation.eulerAngles;
		temEulerAngles.z = rParam;
		tempRotation.eulerAngles = temEulerAngles;
		myTransform.rotation = tempRotation;
	}
	
	public void StopRotation ()
	{
		bActionStart = false;
	}
}

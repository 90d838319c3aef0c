/*
 * Turns target to face lookatPosition only around the vertical axis: ActionStart replaces the aim
 * point's height with the target's own, so the target never tilts up or down.
 */
using UnityEngine;

public class s203C3_lookat_object : MonoBehaviour {
	public GameObject target, lookatPosition;
	
	// Use this for initialization
	void Start () {
	
	}
	void Update () {
	
	}	
	
	public void ActionStart ()
	{
		Vector3 targetPos;
		
		targetPos = lookatPosition.transform.position;
		targetPos.y = target.transform.position.y;
		
		target.transform.LookAt(targetPos);
	}
}

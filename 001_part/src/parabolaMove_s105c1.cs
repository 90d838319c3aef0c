/*
 * After delayTime, moves the parent linearly to targetPosition over lobTime while the core rises
 * by lobHeight on rotationAxis and falls back, tracing an arc.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class parabolaMove_s105c1 : MonoBehaviour {

	public	GameObject	parentObject;
	public	GameObject	core;

	public	GameObject	targetPosition;
	public	float	lobHeight = 1;					// 포물선 범위
	public	float	lobTime = 0.7f;					// 움직이는 시간
	public	string	rotationAxis = "y";

	public	float	delayTime;

	public	IEnumerator	ActionStart()
	{
		yield return new WaitForSeconds(delayTime);
		iTween.MoveBy(core, iTween.Hash(rotationAxis,lobHeight, "time", lobTime/2, "easeType", iTween.EaseType.easeOutQuad));
		// With lobTime 0.7 the core rises for 0.35 s, then this delayed fall runs for the other
		// 0.35 s.
		iTween.MoveBy(core, iTween.Hash(rotationAxis, -lobHeight, "time", lobTime/2,"delay",lobTime/2,"easeType", iTween.EaseType.easeInCubic));

		iTween.MoveTo (parentObject, iTween.Hash("position", targetPosition.transform.position, "time", lobTime, "easeType", iTween.EaseType.linear));
	}
}

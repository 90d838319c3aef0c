/*
 * Moves a star between transforms with iTween. The MoveToActivePos overloads tween it to a given
 * target or to its own ActivePos. MoveToBasePos and MoveToCardBasePos both end by calling Init,
 * which reactivates the star and snaps it to BasePos.
 */
using UnityEngine;

public class Star_with111 : ObjectBaseClass_with111 {
	public Transform cardBasePos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Init()
	{
		gameObject.SetActive(true);
		gameObject.transform.position = BasePos.position;
	}
	public override void MoveToBasePos()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",BasePos.transform.position,"time",0.3f, "easeType",iTween.EaseType.linear,"oncomplete","Init","oncompletetarget", gameObject));
	}
	public override void MoveToActivePos(Transform targetPos)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",targetPos.transform.position, "delay", 0.15f ,"time", 0.30f ,"easeType",iTween.EaseType.linear));
	}
	public void MoveToActivePos()
	{
		iTween.MoveTo(gameObject, ActivePos.transform.position, 0.30f);
	}
	public void MoveToCardBasePos()
	{
		// Because Init runs on completion, the star only passes through cardBasePos and then lands
		// on BasePos.
		iTween.MoveTo(gameObject, iTween.Hash("position",cardBasePos.transform.position,"time",0.3f, "easeType",iTween.EaseType.linear, "oncomplete","Init", "oncompletetarget", gameObject));
	}
}

/*
 * Pulses this object's scale between its starting localScale and that scale times scale, with each
 * half taking playTime and using easeInSine. The two completion callbacks start each other, so the
 * loop runs until ActionStop clears the flag, stops the tweens and restores the starting scale.
 */
using UnityEngine;

public class ep207C3_Zoom_in_out_motion : MonoBehaviour {

	public float scale;

	public float playTime;

	bool bActionStart;


	Vector3 value_MinScale, value_MaxScale;

	// Use this for initialization
	void Start () {
	
		value_MinScale = this.gameObject.transform.localScale;
		// For example, a start scale of (1,1,1) with scale 1.2 gives a peak of (1.2,1.2,1.2);
		// Start must run before ActionStart so that both bounds are set.
		value_MaxScale = value_MinScale * scale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActionStart()
	{
		bActionStart = true;

		ZoomInComplete();
	}

	void ZoomInComplete()
	{
		if(bActionStart == false) return;

		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", value_MaxScale,
		                                            "time", playTime,
		                                            "oncomplete","ZoomOutComplete",
		                                            "oncompletetarget", this.gameObject,
		                                            "easetype", iTween.EaseType.easeInSine));
	}

	void ZoomOutComplete()
	{
		if(bActionStart == false) return;

		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", value_MinScale, 
	                                            "time", playTime,
		                                            "oncomplete","ZoomInComplete",
		                                            "oncompletetarget", this.gameObject,
		                                            "easetype", iTween.EaseType.easeInSine));
	}
	
	public void ActionStop()
	{
		bActionStart = false;

		iTween.Stop(this.gameObject);

		this.gameObject.transform.localScale = value_MinScale;
	}
}

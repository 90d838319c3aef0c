/*
 * Pulses its object between its starting localScale and that scale times scale. Update reacts to
 * the bZoomIn and bZoomOut flags and starts a 0.5 s iTween. Each tween's completion callback sets
 * the opposite flag, so the pulse loops until bPlayOnce ends it after a zoom-out, or until Stop
 * resets it.
 */
using UnityEngine;

public class s203C3_scale_object : MonoBehaviour {
	
	public float playTime = 1.0f;
	public float scale = 1.1f;
	public bool bPlayOnce = false;
	
	Vector3 value_MinScale, value_MaxScale;
	
	GameObject myGameObject;
	
	public bool bZoomIn = false;
	public bool bZoomOut = false;
	
	public void Start () {
		myGameObject = this.gameObject;
		
		value_MinScale = myGameObject.transform.localScale;
		// With scale 1.1 and a start of (1,1,1), the maximum is (1.1,1.1,1.1); both values are
		// fixed here, so later edits to scale have no effect.
		value_MaxScale = value_MinScale * scale;
	}
	
	public void Update () {
		
		if(bZoomIn){
			// The flag is cleared first so the tween starts once, not every frame.
			bZoomIn = false;
			
			iTween.ScaleTo(
				myGameObject, 
				iTween.Hash(
					"scale", value_MaxScale, 
					"time", 500 * 0.001f, 
					"oncomplete", "ZoomInComplete", 
					"oncompletetarget", gameObject, 
					"easetype", iTween.EaseType.easeInSine
				)
			);
		}
		
		if(bZoomOut){
			bZoomOut = false;
			
			iTween.ScaleTo(
				myGameObject, 
				iTween.Hash(
					"scale", value_MinScale, 
					"time", 500 * 0.001f, 
					"oncomplete", "ZoomOutComplete", 
					"oncompletetarget", gameObject, 
					"easetype", iTween.EaseType.easeInSine
				)
			);
		}
	}	
	
	public void ZoomInComplete()
	{
		bZoomIn = false;
		bZoomOut = true;
	}
	
	public void ZoomOutComplete()
	{
		if(bPlayOnce){
			bZoomIn = false;
			bZoomOut = false;
		}
		else{
			bZoomIn = true;
			bZoomOut = false;
		}
	}
	
	public void StartZoomInMood()
	{
		bZoomIn = true; 
		bZoomOut = false;
	}
	
	public void StartZoomOutMood()
	{
		bZoomIn = false; 
		bZoomOut = true;
	}
	
	public void Stop()
	{
		bZoomIn = false;
		bZoomOut = false;
		iTween.Stop(gameObject);
		// Kills the running tween and snaps the object back to its start size.
		myGameObject.transform.localScale = value_MinScale;
	}
}

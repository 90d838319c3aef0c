/*
 * Pulses the object's scale evenly on all three axes between value_MinScale and value_MaxScale.
 * Start works out the limits and the first direction, and when bLoop is false it resets to the
 * minimum after playTime. Update then grows or shrinks the scale each frame and turns around at
 * each limit. StopEffect freezes the object at the minimum; StartEffect resumes from the current
 * scale.
 */
using UnityEngine;
using System.Collections;

//"Zoom In"->"Zoom Out"을 반복하는 함수
[System.Serializable]
public class Effect_ZoomInOut : MonoBehaviour 
{
	public float speed = 1;
	public bool bLoop = true; //false면 Stop될 때 까지 한번만 진행한다.
	
	public bool bRateMode;//Zoom In, Zoom Out시 min, max Scale을 절대값이 아닌 비율로 적용시킨다.
	
	public float playTime;//bLoop가 false일 때 진행하는 시간
	
	public float value_MinScale = 1;//Scale 최소비율
	public float value_MaxScale = 1.2f;//Scale 최대비율
		
	public bool bStartZoomInMood = true;//최초 시작을 In으로 할지 Out으로 할지
	
	GameObject myGameObject;
	
	/// <summary>
	/// Current direction; when both are false, Update leaves the scale alone.
	/// </summary>
	bool bZoomIn = true, bZoomOut;

	public IEnumerator Start()
	{
		myGameObject = gameObject;
		
		// Rate mode takes the minimum from the current x scale and multiplies the maximum by it:
		// an x scale of 2 with a max of 1.2 gives a range of 2 to 2.4.
		if (bRateMode)
		{
			this.value_MinScale = gameObject.transform.localScale.x;
			value_MaxScale *= value_MinScale;
		}
		//Start값
		if (bStartZoomInMood)
		{
			bZoomIn = true;
			bZoomOut = false;
		}
		else
		{
			// Starting with zoom out first sets every axis to the maximum, so the shrink begins
			// from the top.
			bZoomIn = false;
			bZoomOut = true;
			
			float temp_MaxScale = value_MaxScale;
			Vector3 temp_scale = myGameObject.transform.localScale;
			temp_scale.x = temp_MaxScale;
			myGameObject.transform.localScale = temp_scale;
			
			temp_MaxScale = value_MaxScale;
			temp_scale = myGameObject.transform.localScale;
			temp_scale.y = temp_MaxScale;
			myGameObject.transform.localScale = temp_scale;
			
			temp_MaxScale = value_MaxScale;
			temp_scale = myGameObject.transform.localScale;
			temp_scale.z = temp_MaxScale;
			myGameObject.transform.localScale = temp_scale;
		}
		
		// This timer runs only once, at Start. A later StartEffect keeps looping until StopEffect,
		// even with bLoop false.
		if (!bLoop)
		{
			yield return new WaitForSeconds(playTime);
			
			float temp_MinScale = value_MinScale;
			Vector3 temp_scale = myGameObject.transform.localScale;
			temp_scale.x = temp_MinScale;
			myGameObject.transform.localScale = temp_scale;
			
			temp_MinScale = value_MinScale;
			temp_scale = myGameObject.transform.localScale;
			temp_scale.y = temp_MinScale;
			myGameObject.transform.localScale = temp_scale;
			
			temp_MinScale = value_MinScale;
			temp_scale = myGameObject.transform.localScale;
			temp_scale.z = temp_MinScale;
			myGameObject.transform.localScale = temp_scale;
			
			bZoomIn = false;
			bZoomOut = false;
		}
	}
	
	public void Update()
	{
		// Only the x scale is compared, and all three axes change by the same deltaTime * speed
		// step, so y and z follow x. With speed 1, min 1 and max 1.2, each leg takes about 0.2
		// seconds.
		if (bZoomIn)
			if (myGameObject.transform.localScale.x <= value_MaxScale)
				myGameObject.transform.localScale = myGameObject.transform.localScale + new Vector3(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed);
			else
			{
				// Any overshoot is clamped back to the exact limit, so the pulse doesn't drift
				// over many cycles.
				float temp_MaxScale = value_MaxScale;
				Vector3 temp_scale = myGameObject.transform.localScale;
				temp_scale.x = temp_MaxScale;
				myGameObject.transform.localScale = temp_scale;
				
				temp_MaxScale = value_MaxScale;
				temp_scale = myGameObject.transform.localScale;
				temp_scale.y = temp_MaxScale;
				myGameObject.transform.localScale = temp_scale;
				
				temp_MaxScale = value_MaxScale;
				temp_scale = myGameObject.transform.localScale;
				temp_scale.z = temp_MaxScale;
				myGameObject.transform.localScale = temp_scale;

				bZoomIn = false;
				bZoomOut = true;
			}
		
		// This check comes after the zoom-in block, so a switch to zoom out made there also takes
		// its first shrink step in the same frame.
		if (bZoomOut)
			if (myGameObject.transform.localScale.x > value_MinScale)
				myGameObject.transform.localScale = myGameObject.transform.localScale - new Vector3(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed);
			else
			{
				float temp_MinScale = value_MinScale;
				Vector3 temp_scale = myGameObject.transform.localScale;
				temp_scale.x = temp_MinScale;
				myGameObject.transform.localScale = temp_scale;
				
				temp_MinScale = value_MinScale;
				temp_scale = myGameObject.transform.localScale;
				temp_scale.y = temp_MinScale;
				myGameObject.transform.localScale = temp_scale;
				
				temp_MinScale = value_MinScale;
				temp_scale = myGameObject.transform.localScale;
				temp_scale.z = temp_MinScale;
				myGameObject.transform.localScale = temp_scale;
				
				bZoomIn = true;
				bZoomOut = false;
			}
	}

	public void StopEffect()
	{
		//다 멈추고 minSize로 돌림
		bZoomOut = false;
		bZoomIn = false;
		myGameObject.transform.localScale = new Vector3(value_MinScale, value_MinScale, value_MinScale);
	}

	/// <summary>
	/// Only the direction flags are reset; the scale carries on from wherever StopEffect or the
	/// last frame left it.
	/// </summary>
	public void StartEffect()
	{
		if (bStartZoomInMood)
		{
			bZoomIn = true;
			bZoomOut = false;
		}
		else
		{
			bZoomIn = false;
			bZoomOut = true;
		}
	}
}

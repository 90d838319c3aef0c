/*
 * Shakes obj_Target about Y, or about Z after RotateZChange, in bursts of alternating swings.
 * SetEnable (re)starts TimeCheck. TimeCheck waits startDelayTime, then takes one swing every speed
 * seconds, and pauses delayTime between bursts. bDelayTime is the shared switch between the pause
 * and the swinging. count tracks the swing within a burst, and each burst ends back at the rest
 * angle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Effect_Shake_104c1 : MonoBehaviour {
	
	public GameObject 	obj_Target;
	public float 		speed 				= 0.5f;
	public float 		rotation;
	public float 		delayTime 			= 2;
	public int 			totalCount 			= 10;
	public float 		startDelayTime;
	private bool 		bSpeedCheck;
	private bool 		bDelayTime 			= true;
	private bool 		bStartAction 		= true;
	private bool 		bStart;
	private bool 		bRotateZ;
	private int 		count;
	
	public void SetEnable ()
	{
		bStartAction 	= true;
		bDelayTime 		= true;
		bSpeedCheck 	= false;
		bStart 			= true;
		// A burst cut short leaves the target off its rest angle; turn it back before the count restarts.
		if(count > 0)
		{
			// For example, count 3 means the last swing had index 2, which left the target at
			// -rotation, so back is +rotation.
			float back = count%2 == 1 ? rotation : -rotation;
			if(bRotateZ)
				obj_Target.transform.Rotate(0,0, back);
			else
				obj_Target.transform.Rotate(0, back,0);
		}
		count 			= 0;
		// Restarting makes the start delay run again and leaves only one loop driving the target.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public void SetDisable ()
	{
		// This only blocks swings; TimeCheck keeps its timing running.
		bStart = false;
	}
	
	public void RotateZChange ()
	{
		bRotateZ = true;
	}
	
	public void Start ()
	{
		 // Each count step is one swing, so an inspector value of 10 becomes 20 swings.
		 totalCount *= 2;
	}
	public void UpdateMotion ()
	{
		if(bStart)
		{
			if(bSpeedCheck)
			{
				if(!bDelayTime)
				{
					// The first swing goes to -rotation, and later swings of 2×rotation alternate,
					// so after swing c the offset is -rotation when c is even and +rotation when
					// it is odd.
					if(count == 0)
						obj_Target.transform.Rotate(0, -rotation,0);
					else if(count%2 == 0)
						obj_Target.transform.Rotate(0, -rotation*2,0);
					else
						obj_Target.transform.Rotate(0, rotation*2,0);
					// totalCount is even after doubling, so the offset here is -rotation, and
					// adding rotation brings the target back to rest; setting -1 then incrementing
					// makes count 0.
					if(totalCount <= count)
					{
						obj_Target.transform.Rotate(0, rotation,0);
						count = -1;
						bDelayTime = true;
					}
					count++;
				}
			}
		}
	}
	
	/// <summary>
	/// This mirrors UpdateMotion on the Z axis.
	/// </summary>
	public void UpdateMotion_z ()
	{
		if(bStart)
		{
			if(bSpeedCheck)
			{
				if(!bDelayTime)
				{
					if(count == 0)
						obj_Target.transform.Rotate(0,0, -rotation);
					else if(count%2 == 0)
						obj_Target.transform.Rotate(0,0, -rotation*2);
					else
						obj_Target.transform.Rotate(0,0, rotation*2);
					if(totalCount <= count)
					{
						obj_Target.transform.Rotate(0,0, rotation);
						count = -1;
						bDelayTime = true;
					}
					count++;
				}
			}
		}
	}
	
	public IEnumerator TimeCheck ()
	{
		while(true)
		{
			if(bStartAction)
			{
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;
			}
			else
			{
				if(!bDelayTime)
				{ 
					yield return new WaitForSeconds(speed);
					bSpeedCheck = true;
					if(bRotateZ)
						UpdateMotion_z();
					else	
						UpdateMotion();
				}
				else
				{
					yield return new WaitForSeconds(delayTime);
					bDelayTime = false;
				}
			}
			yield return null;
		}
	}
}

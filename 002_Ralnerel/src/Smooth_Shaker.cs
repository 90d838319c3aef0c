/*
 * Rocks a target object back and forth about one Euler axis, or about all three at once when Axis
 * is "a", for a set number of swings and then puts it back. A start method reads the current
 * angle, plays the sound and tweens half a swing to one side. Each tween's completion callback
 * raises a flag, and Update turns that flag into the next tween to the other side. OnCompleteLeft
 * counts the swings down and at zero tweens back to the start angle, then calls ActionStop, which
 * restores the rotation and rotateValue and tells GameController the shake has ended.
 */
using UnityEngine;

public class Smooth_Shaker : MonoBehaviour {
	
	public GameObject GameController;
	
	public GameObject shaker; 

	public int shakeCount = 3;
	public float rotateValue;
	public Vector3  rotateValueVector;
	
	public float cycleTime;
	public string Axis;
	public AudioSource sndShake;
	
	private string ITWEEN_NAME = "shakeAnimation";
	
	/// <summary>
	/// Rotation read in Start; both stop methods snap the shaker back to it, not to the angle
	/// captured when the shake began.
	/// </summary>
	private Vector3 originRotate;
	
	private bool bActionStart;
	
	private bool bRightActionPlay = false;
	private bool bLeftActionPlay = false;
	/// <summary>
	/// Swings still to go; -1 makes the shake run until it is stopped.
	/// </summary>
	private int count = 0;
	private float shakeAngle = 0;
	private Vector3 shakeAngleVector = Vector3.zero;
	
	/// <summary>
	/// Holds rotateValue while ActionStartBigShaker overrides it, so the stop methods can put it
	/// back.
	/// </summary>
	private float orgRotateValue;
	
	
	// Use this for initialization
	void Start () {
		
		originRotate = shaker.transform.eulerAngles;
		
		count = 0;
		shakeAngle = 0f;
		shakeAngleVector = Vector3.zero;
		
		orgRotateValue = rotateValue;		
	}
	
	// Update is called once per frame
	void Update () {
	
		// The callbacks only set bRightActionPlay or bLeftActionPlay; the next tween starts here,
		// on a later frame, and only while a shake is running.
		if( bActionStart == false)
		{
			return;
		}
		
		
		if( bRightActionPlay ){
			
			bRightActionPlay = false;
			
			
			if( Axis == "a")
			{
				// A full swing goes from one extreme to the other, twice the amplitude, in the whole
				// cycleTime. For example, with a start of 10 and rotateValue 5, the first swing
				// reaches 15 and the full swings go between 15 and 5.
				iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, "rotation",shakeAngleVector+rotateValueVector,"time",cycleTime,"oncomplete","OnCompleteRight","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));	
			}
			else
			{
				// Single-axis mode passes Axis itself ("x", "y" or "z") as the iTween key, with
				// one angle value.
				iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, Axis,shakeAngle+rotateValue,"time",cycleTime,"oncomplete","OnCompleteRight","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));	
			}
		}
		
		if( bLeftActionPlay ){
			
			bLeftActionPlay = false;
			
			if( Axis == "a")
			{
				iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, "rotation",shakeAngleVector-rotateValueVector,"time",cycleTime,"oncomplete","OnCompleteLeft","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));	
			}
			else
			{
				iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, Axis,shakeAngle-rotateValue,"time",cycleTime,"oncomplete","OnCompleteLeft","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));							
			}
		}
		
		
	}
	
	//중간 시작
	public void ActionStartBigShaker(int cnt, float angle)
	{
		// Ignored while a shake is running; otherwise cnt sets the swing count and angle replaces
		// rotateValue for this shake only. In "a" mode angle has no effect, since those swings use
		// rotateValueVector.
		if (bActionStart == true)
		{
			return;
		}
		Debug.Log("ActionStartBigShaker :: Start.......");
		
		bActionStart = true;		
		
		count = cnt;
		
		orgRotateValue = rotateValue;
		
		rotateValue = angle;
		
		
		// The start angle is read at the moment the shake begins; an Axis other than x, y, z or a
		// leaves the previous value in place.
		switch(Axis)
		{
		case "x" :
			shakeAngle = shaker.transform.eulerAngles.x;
			break;
		case "y" :
			shakeAngle = shaker.transform.eulerAngles.y;
			break;
		case "z" :
			shakeAngle = shaker.transform.eulerAngles.z;
			break;
		case "a" :
			shakeAngleVector = shaker.transform.eulerAngles;
			break;
		}
		
		if( sndShake != null)
		{
			sndShake.Play();
		}
		
		if( Axis == "a")
		{
			// The first move is half a cycle, from rest to one extreme.
			iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, "rotation", shakeAngleVector+rotateValueVector, "time",cycleTime/2,"oncomplete","OnCompleteRight","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, Axis, shakeAngle+rotateValue, "time",cycleTime/2,"oncomplete","OnCompleteRight","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));		
		}
		
	}
	
	private void ActionStartShaker()
	{
		if (bActionStart == true)
		{
			return;
		}
		Debug.Log("ActionStartShaker :: Start.......");
		
		bActionStart = true;		
		
		// Uses the inspector's shakeCount and keeps the current rotateValue.
		count = shakeCount;
		
		orgRotateValue = rotateValue;
	

		switch(Axis)
		{
		case "x" :
			shakeAngle = shaker.transform.eulerAngles.x;
			break;
		case "y" :
			shakeAngle = shaker.transform.eulerAngles.y;
			break;
		case "z" :
			shakeAngle = shaker.transform.eulerAngles.z;
			break;
		case "a" :
			shakeAngleVector = shaker.transform.eulerAngles;
			break;
		}
		
		if( sndShake != null)
		{
			sndShake.Play();
		}
		
		if( Axis == "a")
		{
			iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, "rotation", shakeAngleVector+rotateValueVector, "time",cycleTime/2,"oncomplete","OnCompleteRight","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));
		}
		else
		{
			iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, Axis, shakeAngle+rotateValue, "time",cycleTime/2,"oncomplete","OnCompleteRight","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));		
		}
		
	}
	
	void OnCompleteRight() 
	{
		bLeftActionPlay = true;
	}
	
	void OnCompleteLeft() 
	{
		
		// Trace with count 3: +A, then -A (3→2), +A, -A (2→1), +A, -A (1→0), then back to the
		// start angle, so three full left swings. A count of 0 becomes -1 here and from then on
		// keeps shaking as -1 does.
		if( count == -1)
		{
			bRightActionPlay = true;
		}
		else if(--count == 0)
		{
			if( Axis == "a")
			{
				// The return leg is half a cycle, back to the angle captured when the shake began.
				iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, "rotation",shakeAngleVector,"time",cycleTime/2,"oncomplete","ActionStop","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));	
			}
			else
			{
				iTween.RotateTo(shaker, iTween.Hash("name", ITWEEN_NAME, Axis, shakeAngle, "time",cycleTime/2,"oncomplete","ActionStop","oncompletetarget",gameObject, "easetype", iTween.EaseType.linear));		
			}
		}
		else
		{
			bRightActionPlay = true;
		}
		
		
	}
	
	void ActionStop()
	{
		bActionStart = false;

		shaker.transform.eulerAngles = originRotate;
		
		rotateValue = orgRotateValue;
		
		if( GameController != null )
		{
			// DontRequireReceiver lets GameController lack an EndShake handler without an error.
			GameController.SendMessage("EndShake",SendMessageOptions.DontRequireReceiver);
		}
	}
	void ActionStop_Big()
	{
		bActionStart = false;
	
		// This also stops the swing still running on the shaker, which the normal ending does not do.
		iTween.Stop(shaker);
		
		shaker.transform.eulerAngles = originRotate;
		
		rotateValue = orgRotateValue;
		
		if( GameController != null )
		{
			GameController.SendMessage("EndShake",SendMessageOptions.DontRequireReceiver);
		}
	}


}

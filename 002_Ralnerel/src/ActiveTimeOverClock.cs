/*
 * Runs a countdown clock in three phases. ActiveTimerStart slides the clock by timerDownY over
 * timerMoveTime, then EndMoveTimer shows the warning objects and starts counting fixed steps. Once
 * timeoverDelayTime passes, DeactiveTimer slides it back, and when that tween ends the clock snaps
 * to its recorded position, GameController gets StartTimeOver, and the clock is deactivated.
 */
using UnityEngine;

public class ActiveTimeOverClock : MonoBehaviour
{
	public GameObject timeOverClock;
	
	public GameObject GameController;
	
	
	public GameObject effWarning;
	public GameObject sndWarning;
	
	
	bool isActive = false;
	
	float waitTime = 0;
	
	Vector3 timeOverClock_orgPos;
	
	
	public float timeoverDelayTime = 3f;
	public float timerMoveTime = 0.5f;
	
	public float timerDownY = -0.3f;
	
	// Use this for initialization
	void Awake () 
	{
		if(timeOverClock == null)
		{
			timeOverClock = this.gameObject;
		}
	}
	
	void OnEnable()
	{
		timeOverClock_orgPos = timeOverClock.transform.position;
	}
	
	void OnDisable()
	{
		Debug.Log("ActiveTimeOverClock :: OnDisable - Call DeactiveTimer..");
		DeactiveTimer();
	}
	
	void FixedUpdate () 
	{
		if(isActive)
		{
			// Time is counted in fixed steps. With overTime 3, the time-over fires on the first
			// physics step at or after 3 s from the end of the slide.
			waitTime += Time.fixedDeltaTime;
			
			if(waitTime >= timeoverDelayTime)
			{
				
				Debug.Log("ActiveTimeOverClock :: FixedUpdate - Call DeactiveTimer..");
				DeactiveTimer();
			}

		}
	}
	

	public void ActiveTimerStart(float moveTime, float overTime)
	{
		timeoverDelayTime = overTime;
		
		timerMoveTime = moveTime;

		ActiveSelfTimerStart();
	}
	
	private void ActiveSelfTimerStart()
	{
		timeOverClock_orgPos = timeOverClock.transform.position;
		
		iTween.MoveTo(timeOverClock, iTween.Hash("y", timeOverClock.transform.position.y + timerDownY , "time", timerMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndMoveTimer", "oncompletetarget", gameObject));
	}
	
	
	private void EndMoveTimer()
	{
		isActive = true;
		
		waitTime = 0;
		
		if(effWarning != null) effWarning.SetActive(true);
		if(sndWarning != null) sndWarning.SetActive(true);
		
	}
	

	public void DeactiveTimer()
	{
		isActive = false;
		
		waitTime = 0;
		
		
		// If the clock is already inactive, for example when deactivating this object triggers
		// OnDisable, only the flags are cleared. No return tween or time-over message follows.
		if(timeOverClock.activeSelf)
		{
			
			if(effWarning != null) effWarning.SetActive(false);
			if(sndWarning != null) sndWarning.SetActive(false);
		
			iTween.MoveTo(timeOverClock, iTween.Hash("y", timeOverClock.transform.position.y - timerDownY , "time", timerMoveTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndDeactiveTimer", "oncompletetarget", gameObject));
		}
	}
	
	
	private void EndDeactiveTimer()
	{
		
		// Snapping back removes any drift left by the two relative tweens before the object is
		// hidden.
		timeOverClock.transform.position = timeOverClock_orgPos;
		
		if(GameController != null)
		{
			
			Debug.Log("ActiveTimeOverClock :: Start  TimeOver~~~~~~~~~~~~");
			
			GameController.SendMessage("StartTimeOver", SendMessageOptions.DontRequireReceiver);
		}
		
		timeOverClock.SetActive(false);
	}
	
	
	
}

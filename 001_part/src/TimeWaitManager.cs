/*
 * While enabled and running, broadcasts ActionStart to waitActionItem every delayTime seconds;
 * TimerStop pauses the countdown, and TimerStart restarts it from a full interval.
 */
using UnityEngine;

public class TimeWaitManager : MonoBehaviour
{
	public GameObject waitActionItem = null;
	public float delayTime = 1.0f;


	bool bActionStart = false;

	float limitTime = 0.0f;

	void OnDisable()
    {
        bActionStart = false;
    }
    void OnEnable()
    {
        bActionStart = true;
    }
		
	void Start ()
	{
		limitTime = delayTime;
	
	}

	void Update()
	{
		if(bActionStart==false)
			return;

		limitTime -= Time.deltaTime;

		// Disabling and re-enabling keeps the remaining time, so the first broadcast after
		// enabling may come sooner than delayTime.
		if(limitTime<0)
		{
			ActionPlay();
			limitTime=delayTime;
		}
	
	}
	
	void ActionStart()
	{
		bActionStart = true;
	}

	public void ActionPlay()
	{
		waitActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

    public void TimerStop()
    {
        bActionStart = false;
    }

    public void TimerStart()
    {
        limitTime=delayTime;
        bActionStart = true;
    }
}

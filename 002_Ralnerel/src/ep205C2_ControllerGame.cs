/*
 * Runs the step sequence of the fishing game by sending "ActionStart" to scene objects: once at
 * start, on success, and on each matching failure. The rod reports SuccessStep and FailStep by
 * message. A failure also starts an idle timer that replays the wait action every waitDelayTime
 * seconds until a success stops it.
 */
using UnityEngine;

public class ep205C2_ControllerGame : MonoBehaviour
{
    public GameObject startActionItem;
    public GameObject successActionItem;
    public GameObject[] failActionItem;
    public GameObject endActionItem;
    public GameObject waitActionItem;
    public float waitDelayTime = 10;
    public string[] failObjName;
    private bool bWaitTimeCheck = false;
    private float limitTime;
	void Start ()
    {
        limitTime = waitDelayTime;
        startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

    }
	
	void Update ()
    {
        if (!bWaitTimeCheck)
            return;
        limitTime -= Time.deltaTime;
        // After each reminder the countdown restarts, so the wait action repeats for as long as
        // the timer runs.
        if(limitTime < 0)
        {
            limitTime = waitDelayTime;
            waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
	}

    void StartTimer()
    {
        limitTime = waitDelayTime;
        bWaitTimeCheck = true;
    }
    void StopTimer()
    {
        bWaitTimeCheck = false;
    }
    void SuccessStep()
    {
        StopTimer();
        successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }
    void FailStep(string hitTargetName)
    {
        StartTimer();
        // failObjName and failActionItem are paired by index. Every name equal to hitTargetName
        // fires its item, and a name with no match fires none.
        for (int index = 0; index < failObjName.Length; index++)
        {
            if(hitTargetName == failObjName[index])
            {
                failActionItem[index].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

/*
 * Runs a tapping race for gameRunningTime seconds. Each tap plays a sound, spawns a touch effect
 * where the UI camera ray hits, raises curSpeed by 0.2 up to speed_max_run and pushes the swiper.
 * Without taps, curSpeed eases back and then drops to speed_min_run. Each frame the characters
 * walk below speed 2 and run from 2 up. The wait action repeats after waitDelayTime seconds
 * without a tap, and the game stops for good when the running time is used up.
 */
using UnityEngine;

public class ep205C3_Controller_running_game : MonoBehaviour
{
    public float waitDelayTime = 10;
    public float speed_min_run = 1;
    public float speed_max_run = 4;
    public float speedRefreshTime = 3;
    public float gameRunningTime = 30;
    public GameObject startActionItem;
    public GameObject successActionItem;
    public GameObject endActionItem;
    public GameObject waitActionItem;
    public GameObject controller_charactor;
    public GameObject controller_background;
    public GameObject controller_swiper_moving;
	public GameObject soundTouch;
	public GameObject effectTouch;
	public Camera camUI;
    private float curSpeed;
    private float limitTime;
    private float refreshTime;
    private float runningTime;
    private bool bGameEnd = false;
    private bool bActionStart = false;
	// Use this for initialization
	void Start ()
    {
        limitTime = waitDelayTime;
        curSpeed = speed_min_run;
        refreshTime = speedRefreshTime;
        runningTime = gameRunningTime;
        startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        
        // The Inspector value of soundTouch is replaced by the scene object found by this name.
        // Both sends to it use RequireReceiver, which logs an error if it lacks PlaySound or
        // DestoryRecordingSound.
        soundTouch = GameObject.Find("RecordObjectTarget");
	}

	// Update is called once per frame
	void Update ()
    {
        if (bGameEnd) return;
        if (Input.GetMouseButtonDown(0))
        {
			soundTouch.SendMessage("PlaySound",SendMessageOptions.RequireReceiver);
			RaycastHit hit;
			Ray ray = camUI.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				// effectTouch is cloned at the hit point and activated. Only hits within 100 units
				// spawn one, but the tap counts either way.
				GameObject touchEffect = Instantiate(effectTouch, hit.point, new Quaternion(0,0,0,0));
				touchEffect.SetActive(true);
			}
			
            limitTime = waitDelayTime;
            refreshTime = speedRefreshTime;
            // From the default minimum of 1, it takes about five taps to reach 2 and start
            // running, and about fifteen to reach the maximum of 4.
            curSpeed += 0.2f;
            if (curSpeed > speed_max_run)
                curSpeed = speed_max_run;
            successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            controller_background.SendMessage("SetSpeed", curSpeed, SendMessageOptions.DontRequireReceiver);
            controller_swiper_moving.SendMessage("Move", 0.05f, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Only frames without a tap count down, and each tap resets refreshTime. With the
            // default of 3 seconds, speed holds for one second, eases for two, then snaps to the
            // minimum.
            refreshTime -= Time.deltaTime;
            if (refreshTime < 0)
            {
                refreshTime = speedRefreshTime;
                curSpeed = speed_min_run;
                controller_background.SendMessage("SetSpeed", curSpeed, SendMessageOptions.DontRequireReceiver);
            }
            else if (refreshTime < 2)
            {
                // Each frame removes the frame time's share of the gap above the minimum. For
                // example, speed 3, minimum 1 and a 0.02-second frame give 3 - 2 × 0.02 = 2.96.
                curSpeed -= (curSpeed - speed_min_run) * Time.deltaTime;
                controller_background.SendMessage("SetSpeed", curSpeed, SendMessageOptions.DontRequireReceiver);
            }
        }

        runningTime -= Time.deltaTime;
        if (runningTime < 0)
        {
            // Update returns at its top from the next frame on. This frame still sends Walk or Run
            // and checks the wait timer.
            bGameEnd = true;
            endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            //Stop Sound
            soundTouch.SendMessage("DestoryRecordingSound",SendMessageOptions.RequireReceiver);
        }

        if (curSpeed < 2)
            controller_charactor.SendMessage("Walk",SendMessageOptions.DontRequireReceiver);
        else
            controller_charactor.SendMessage("Run",SendMessageOptions.DontRequireReceiver);

        limitTime -= Time.deltaTime;
        if (limitTime < 0)
        {
            limitTime = waitDelayTime;
            waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
	}

    void ActionStart()
    {
        bActionStart = true;
    }
}

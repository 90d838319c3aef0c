/*
 * Runs the pet play scene. A click on checkItem triggers its action, a click on the exit button
 * ends the scene, and while the button is held elsewhere the pet turns toward the pointer through
 * the dummy. Update also runs two countdowns: a repeating reminder after waitDelayTime seconds
 * without a pet click, and a one-time button guide after buttonAppearTime seconds. AddActionCount,
 * sent by the pet for each action, can show the guide earlier. bButtonAppear keeps the guide to
 * one showing.
 */
using UnityEngine;

public class ep205C3_Controller_play_pet : MonoBehaviour
{
    public Camera cam;
    public GameObject checkItem;
    public GameObject exitButton;
    public GameObject dummy;
    public GameObject waitActionItem;
    public float waitDelayTime;
    public GameObject successActionItem;
    public GameObject buttonGuideActionItem;
    public GameObject endActionItem;
    public float buttonAppearTime = 60;
    public int buttonAppearCount = 5;
    private Ray ray;
    private RaycastHit hit;
    private bool bMouseDown = false;
    private bool bCheckItem = false;
    private bool bButtonAppear = false;
    private float limitTime;
    private float buttonLimitTime;
    private int count = 0;
	// Use this for initialization
	void Start ()
    {
        limitTime = waitDelayTime;
        buttonLimitTime = buttonAppearTime;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            bMouseDown = true;
            ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1000.0f))
            {
                // While paused, the click is ignored and the rest of this frame's update,
                // including both timers, is skipped.
                if (Time.timeScale == 0) return;
				CheckProcess(hit);
            }
            else
            {
                // Only a click that hits nothing clears bCheckItem. A hit on the exit button or
                // another object leaves it as it was.
                bCheckItem = false;
            }
        }
        else if (Input.GetMouseButtonUp(0))
            bMouseDown = false;
        if (bMouseDown && !bCheckItem)
        {
            // Check Item을 스크린에 맞춰 이동하게,,,
            Vector3 viewportPos = cam.ScreenToViewportPoint(new Vector3(cam.transform.position.x + Input.mousePosition.x, Input.mousePosition.y, cam.transform.position.z + 0.7f));
            // The viewport x is shifted by the camera's x minus half its rect width, and the
            // result is used directly as the dummy's world position.
            Vector3 fixedViewPort = new Vector3(viewportPos.x + cam.transform.position.x - cam.rect.width/2, viewportPos.y, viewportPos.z);
            dummy.transform.position = fixedViewPort;
            checkItem.SendMessage("LookAtPosition", dummy.transform.position, SendMessageOptions.DontRequireReceiver);
        }
        limitTime -= Time.deltaTime;
        buttonLimitTime -= Time.deltaTime;
        if(limitTime < 0)
        {
            limitTime = waitDelayTime;
            waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        if(buttonLimitTime < 0 && !bButtonAppear)
        {
            bButtonAppear = true;
            buttonGuideActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
	}

    private void CheckProcess(RaycastHit hit)
    {
        if (hit.transform.gameObject == checkItem)
        {
            // A pet click restarts the reminder countdown, but the button guide countdown keeps
            // running.
            limitTime = waitDelayTime;
            bCheckItem = true;
            successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            checkItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        else if (hit.transform.gameObject == exitButton)
            endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }

   
    void AddActionCount()
    {
        count++;
        // The guide appears on the action after buttonAppearCount. With the default of 5, that is
        // the sixth action.
        if (count > buttonAppearCount && !bButtonAppear)
        {
            bButtonAppear = true;
            buttonGuideActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
    }

   
}

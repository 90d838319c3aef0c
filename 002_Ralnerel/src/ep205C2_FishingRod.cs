/*
 * Drives the fishing rod: sideways moves within limits, then an automatic drop and return during
 * which hits are decided. AutoMoveDown sets bAutoMove and OnMoveUpComplete clears it, and Move is
 * blocked while it is set, so only one drop-and-return cycle runs at a time. iTween calls back
 * OnMoveDownComplete, OnMoveUpStart and OnMoveUpComplete on this object. OnTriggerEnter reports
 * collision boxes as FailStep and finish boxes as SuccessStep to the controller, and either one
 * cuts the drop short by starting the return.
 */
using UnityEngine;

public class ep205C2_FishingRod : MonoBehaviour
{
    public GameObject controller;
    public GameObject fishingRod;
    public Transform finishBoxPos;
    public float limitLeft;
    public float limitRight;
    public AudioSource soundRodDown;
    public AudioSource soundRodUp;


    //private
    private Vector3 originPos;
    private GameObject hitTarget;
    private bool bAutoMove = false;
	void Start ()
    {
        // originPos records the start height that every return goes back to.
        originPos = fishingRod.transform.position;
	}
	
	void Update ()
    {
	
	}

    public void Move(float distance)
    {
        if (bAutoMove) return; //if true autoMove
        Vector3 pos = fishingRod.transform.position;
        // A step that would reach or pass a limit is dropped whole rather than clamped, so the rod
        // can stop a little short. For example, at x 4.95 with limitRight 5, a step of 0.1 is
        // skipped.
        if ((distance > 0 && (pos.x + distance) < limitRight)
            || (distance < 0 && (pos.x + distance) > limitLeft))
        {
            pos.x += distance;
        }

       
        fishingRod.transform.position = pos;
    }

    public void AutoMoveDown()
    {
        if (bAutoMove) return;

        if(!soundRodDown.isPlaying)
            soundRodDown.Play();
        bAutoMove = true;
        // The drop is relative: 10.5 units below the current height, over 1.5 seconds.
        iTween.MoveTo(fishingRod, iTween.Hash("y", fishingRod.transform.position.y - 10.5f,
                                               "time", 1.5f,
                                               "easetype", iTween.EaseType.easeOutSine,
                                               "oncomplete", "OnMoveDownComplete",
                                               "oncompletetarget", this.gameObject));
    }
    void OnMoveDownComplete()
    {
        AutoMoveUp();
    }
    void AutoMoveUp()
    {
        if (!soundRodUp.isPlaying)
            soundRodUp.Play();
        // Stopping first cancels a drop that is still running, as when a trigger ends it early.
        iTween.Stop(fishingRod);
        iTween.MoveTo(fishingRod, iTween.Hash("y", originPos.y,
                                               "delay", 0.2f,
                                               "time", 1.5f,
                                               "easetype", iTween.EaseType.easeInBack,
                                               "onstart", "OnMoveUpStart",
                                               "onstarttarget", this.gameObject,
                                               "oncomplete", "OnMoveUpComplete",
                                               "oncompletetarget", this.gameObject));
    }

    void OnMoveUpStart()
    {
        // The collider is off during the return so the rising rod can't register hits again.
        gameObject.collider.enabled = false;
    }
    void OnMoveUpComplete()
    {
        gameObject.collider.enabled = true;
        bAutoMove = false;
    }

    void OnTriggerEnter(Collider other)
    {
        hitTarget = other.gameObject;
        {
            if (hitTarget.tag == "CollisionBox")
            {
                controller.SendMessage("FailStep", hitTarget.name, SendMessageOptions.DontRequireReceiver);
                hitTarget.SendMessage("MoveOutScreen", SendMessageOptions.DontRequireReceiver);
                AutoMoveUp();
            }
            else if (hitTarget.tag == "Finish")
            {
                controller.SendMessage("SuccessStep", SendMessageOptions.DontRequireReceiver);
                // After a success the rod's collider stays off until OnMoveUpComplete turns it
                // back on at the top.
                GetComponent<Collider>().enabled = false;
                hitTarget.GetComponent<Collider>().enabled = false;
                // The caught box is parented to finishBoxPos and snapped onto it, so it follows
                // that transform from now on.
                hitTarget.transform.parent = finishBoxPos;
                hitTarget.transform.position = finishBoxPos.position;
                AutoMoveUp();
            }
        }
    }
}

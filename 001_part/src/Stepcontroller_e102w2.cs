/*
 * Waits for a tap or click on myCollider, or for an autoplay countdown to run out, and then runs
 * the action: it activates controller and broadcasts ActionStart to successActionItem. Start hides
 * the collider for the first three seconds. While bActionStart holds, Update raycasts from cam and
 * passes each hit to CheckProcess, which calls ActionPlay only when the hit object is myCollider.
 * Unless replayMode is set, ActionPlay clears bActionStart, and every later Update then returns at
 * once. Each active frame also starts timeCHK, which acts at most once per five seconds: it waits
 * time seconds and then shows dialog.
 */
using System;
using UnityEngine;
using UnityScript;
using Boo.Lang.Runtime;

[Serializable]
public class Stepcontroller_e102w2 : MonoBehaviour
{
    private Ray ray;

    private RaycastHit hit;

    private bool bActionStart;

    private float limitTime;

    public Camera cam;

    public GameObject successActionItem;

    public GameObject myCollider;

    public bool autoPlay;

    public float delayTime;

    public bool replayMode;

    public GameObject controller;

    public float time;

    public float oldTime;

    public GameObject dialog;

    public Stepcontroller_e102w2()
    {
        // Starts true so input is handled from the first frame; ActionPlay is the only code that
        // clears it.
        bActionStart = true;
        limitTime = 30f;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        oldTime = Time.time;
        // Keeps raycasts from hitting the collider until the three-second wait is over.
        myCollider.SetActive(false);
        yield return new WaitForSeconds(3);
        myCollider.SetActive(true);
    }

    public virtual void Update()
    {
        if (!bActionStart)
            return;
        if (autoPlay)
        {
            // Counts down by frame time. The first frame it goes below zero, autoplay fires once,
            // because autoPlay is cleared before ActionPlay runs.
            delayTime -= Time.deltaTime;
            if (!(delayTime >= 0))
            {
                autoPlay = false;
                ActionPlay();
            }
        }
        // On Android and iOS a press counts when the first touch is released or cancelled; on
        // every other platform it counts on the mouse press.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
                if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    ray = cam.ScreenPointToRay(Input.touches[0].position);
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        // While paused (timeScale 0) the hit is ignored and Update returns, so
                        // timeCHK is not started on that frame.
                        if (Time.timeScale == 0)
                            return;
                        CheckProcess(hit);
                    }
                }
        }
        else
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log(RuntimeServices.op_Addition("mouse button down : ", cam));
                ray = cam.ScreenPointToRay(Input.mousePosition);
                Debug.Log(RuntimeServices.op_Addition("ray : ", ray));
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (Time.timeScale == 0)
                        return;
                    Debug.Log("hit ");
                    CheckProcess(hit);
                }
            }
        // Started on every active frame; the five-second check inside timeCHK keeps all but one
        // call per window from doing anything.
        StartCoroutine_Auto(timeCHK());
    }

    public virtual void CheckProcess(RaycastHit hit)
    {
        Debug.Log(RuntimeServices.op_Addition("hit : ", hit.transform.gameObject));
        if (hit.transform.gameObject == myCollider)
        {
            Debug.Log("hitcollider");
            ActionPlay();
        }
    }

    public virtual void ActionPlay()
    {
        // With replayMode, bActionStart stays true, so the action can be triggered again and
        // again.
        if (!replayMode)
            bActionStart = false;
        Debug.Log("ActionPlayEnter");
        controller.SetActive(true);
        successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }

    public virtual System.Collections.IEnumerator timeCHK()
    {
        // Example: with oldTime 10 and Time.time 15.2, 15 is not greater than 15.2, so oldTime
        // becomes 15.2, the coroutine waits time seconds and then shows dialog. A call at 15.3
        // ends at once.
        if (!(oldTime + 5 > Time.time))
        {
            oldTime = Time.time;
            yield return new WaitForSeconds(time);
            dialog.SetActive(true);
        }
    }

    public virtual void Main()
    {
    }
}

/*
 * Turns a click or first-touch tap into game moves: the hit object is looked up in checkItem, and
 * its index goes to the boat and, half a second later, to every croc. AttachHuddle, which
 * ep207C1_CheckNextMap sends on each player trigger, counts checkpoints and asks controller_huddle
 * to place obstacles. ChangeCrocPosition routes fail, success and jump results to the crocs and
 * the action items. StartFollowing toggles croc following.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ep207C1_Controller_game : MonoBehaviour
{
    public Camera cam;
    public GameObject[] checkItem;
    public GameObject controller_boat;
    public GameObject controller_huddle;
    public GameObject[] controller_croc;

    public GameObject startActionItem;
    public GameObject successActionItem;
    public GameObject failActionItem;
    public GameObject endActionItem;
    int attachCount;

    Ray ray;
    RaycastHit hit;

    bool bGameEnd;

    Vector3 prePos;

    // Use this for initialization
    public void Start()
    {
        startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }

    // Update is called once per frame
    public void Update()
    {
        // On Android and iPhone only the first touch's Began phase counts; elsewhere a left mouse
        // press does. Both rays reach at most 100 units.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    ray = cam.ScreenPointToRay(Input.touches[0].position);

                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        StartCoroutine_Auto(CheckProcess(hit));
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                ray = cam.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit, 100))
                {
                    StartCoroutine_Auto(CheckProcess(hit));
                }
            }
        }
    }

    /// <summary>
    /// Returns early when the hit object isn't in checkItem; otherwise the crocs get the same index
    /// 0.5 s after the boat.
    /// </summary>
    public IEnumerator CheckProcess(RaycastHit hit)
    {
        int index = CheckClickItem(hit.transform.gameObject);

        if (index < 0)
        {
            yield break;
        }
        //boat가 이동하면 croc가 보트쪽으로 이동
        controller_boat.SendMessage("Move", index, SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < controller_croc.Length; i++)
        {
            controller_croc[i].SendMessage("Move", index, SendMessageOptions.DontRequireReceiver);
        }            
    }

    /// <summary>
    /// Returns obj's index in checkItem, or -1; if obj appears twice the later index wins, since
    /// the loop does not stop at a match.
    /// </summary>
    public int CheckClickItem(GameObject obj)
    {
        int index = -1;
        for (int i = 0; i < checkItem.Length; i++)
        {
            if (checkItem[i] == obj)
                index = i;
        }
        return index;
    }

    public void EnableCheckItem(bool bEnable)
    {
        for (int i = 0; i < checkItem.Length; i++)
        {
            checkItem[i].collider.enabled = bEnable;
        }
    }

    /// <summary>
    /// The first six calls increment attachCount; the seventh and every later call find it above 5
    /// and start endActionItem instead. Obstacles are placed when prePos.x is 0, as on the first
    /// call, or when the player moved more than 10 units right since the last call; e.g. prePos.x
    /// 28.9 and pos.x 57.8 place two, at x 57.8 and 72.8.
    /// </summary>
    public void AttachHuddle(Vector3 pos)
    {
        if (attachCount > 5)
        {
            bGameEnd = true;
            endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            attachCount++;
            Debug.Log( "pos.x : " + pos.x+", prePos.x : " + prePos.x );

            if ( prePos.x == 0 || (pos.x - prePos.x) > 10 )
            {
                controller_huddle.SendMessage("AttachHuddle", pos, SendMessageOptions.DontRequireReceiver);
                controller_huddle.SendMessage("AttachHuddle", new Vector3(pos.x+15, pos.y, pos.z), SendMessageOptions.DontRequireReceiver);
            }
            prePos = pos;
        }
    }

    public void ChangeCrocPosition(int state)
    {
        if (state == ep207C1_huddle_info.FAIL)
        {
            for (int i = 0; i < controller_croc.Length; i++)
            {
                controller_croc[i].SendMessage("ChangePosition", state, SendMessageOptions.DontRequireReceiver);
            }
			failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        else if (state == ep207C1_huddle_info.SUCCESS || state == ep207C1_huddle_info.JUMP)
        {
            // SUCCESS and JUMP reach the success item only as state % 2; ActionStart is broadcast
            // to its children too.
            successActionItem.SendMessage("SetIndex", state%2, SendMessageOptions.DontRequireReceiver);  
            successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);  
            
        }        
    }

    public void StartFollowing(bool bStart)
    {
        for (int i = 0; i < controller_croc.Length; i++)
        {
            controller_croc[i].SendMessage("StartFollowing", bStart, SendMessageOptions.DontRequireReceiver);
        }
    }
}

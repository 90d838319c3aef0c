/*
 * Reads taps on the six star stairs and, only while touch is enabled, forwards each one to the
 * game manager object as a Jump_Stair message with index 0 to 5. It also keeps an idle timer:
 * every hit restarts a 10-second repeating call that asks the game manager to show a wait dialog,
 * so a dialog appears after each 10 seconds without a hit.
 */
using System;
using UnityEngine;

[Serializable]
public class epS204C1_JumpInput_Manager : MonoBehaviour
{
    private RaycastHit hit;
    private GameObject hitGameObject;
    private Ray ray;
    private bool onTouch;
    public GameObject game_Manager;
    public Camera targetCamera;

    public epS204C1_JumpInput_Manager()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Get_Touch())
        {
            Touch_Listener();
        }
    }

    public virtual void Touch_Listener()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = targetCamera.ScreenPointToRay(Input.mousePosition);
            if (UnityEngine.Physics.Raycast(ray, out hit, 100f))
            {
                // A zero time scale means pause, so the tap is dropped before the timer is reset.
                if (Time.timeScale == 0) return;
                hitGameObject = hit.transform.gameObject;
                // Any raycast hit, star or not, counts as activity and restarts the idle
                // countdown.
                ReSetTimer();
                switch (hitGameObject.name)
                {
                    case "star_number01":
                        {
                            // SendMessage calls Jump_Stair on the game manager object by name; the
                            // game manager decides whether the index is the next stair.
                            game_Manager.SendMessage("Jump_Stair", 0);
                            break;
                        }

                    case "star_number02":
                        {
                            game_Manager.SendMessage("Jump_Stair", 1);
                            break;
                        }

                    case "star_number03":
                        {
                            game_Manager.SendMessage("Jump_Stair", 2);
                            break;
                        }

                    case "star_number04":
                        {
                            game_Manager.SendMessage("Jump_Stair", 3);
                            break;
                        }

                    case "star_number05":
                        {
                            game_Manager.SendMessage("Jump_Stair", 4);
                            break;
                        }

                    case "star_number06":
                        {
                            game_Manager.SendMessage("Jump_Stair", 5);
                            break;
                        }
                }


            }
        }
    }

    public virtual void Set_Touch_Enable()
    {
        onTouch = true;
    }

    public virtual void Set_Touch_Disable()
    {
        onTouch = false;
    }

    public virtual bool Get_Touch()
    {
        return onTouch;
    }

    public virtual void ReSetTimer()
    {
        End_WaitTimer_Listener();
        // CancelInvoke on the line before leaves nothing pending, so this check passes and the
        // 10-second countdown starts over.
        if (!IsInvoking("WaitTime_Listener")) Start_WaitTimer_Listener();
    }

    public virtual void Start_WaitTimer_Listener()
    {
        // First call after 10 seconds, then every 10 seconds until cancelled.
        InvokeRepeating("WaitTime_Listener", 10, 10);
    }

    public virtual void End_WaitTimer_Listener()
    {
        CancelInvoke("WaitTime_Listener");
    }

    public virtual void WaitTime_Listener()
    {
        game_Manager.SendMessage("Play_Wait_Dialog");
    }

    public virtual void Main()
    {
    }
}

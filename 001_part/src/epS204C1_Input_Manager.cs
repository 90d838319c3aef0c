/*
 * Turns taps on two touch pads into lane changes among three lanes indexed 0 to 2, starting at 1.
 * A tap is read only while onTouch is set. Each accepted move plays a sound, disables touch and
 * tweens dora, boots and the collider to the new lane's markers over 0.25 seconds, with the dora
 * tween re-enabling touch when it completes. The game manager reads the lane through
 * Get_nowPosition to pick the ending target.
 */
using System;
using UnityEngine;

[Serializable]
public class epS204C1_Input_Manager : MonoBehaviour
{
    private RaycastHit hit;
    private GameObject hitGameObject;
    private Ray ray;
    /// <summary>
    /// Lane index used to pick from doraPosition, bootsPosition and ColliderPosition, so each needs
    /// at least three entries.
    /// </summary>
    private int nowPosition;
    /// <summary>
    /// Defaults to false, so taps are ignored until Set_Touch_Enable runs.
    /// </summary>
    private bool onTouch;
    public GameObject dora;
    public GameObject boots;
    public GameObject t_collider;
    public GameObject t_collider_Warning;
    public GameObject[] doraPosition;
    public GameObject[] bootsPosition;
    public GameObject[] ColliderPosition;

    public Camera targetCamera;
    public GameObject[] touch_Button;

    public AudioClip move_SE;


    public epS204C1_Input_Manager()
    {
        nowPosition = 1;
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
            // Only hits within 100 units count, and the hit object's name decides the direction.
            if (UnityEngine.Physics.Raycast(ray, out hit, 100f))
            {
                // A zero time scale means the game is paused, so the tap is dropped.
                if (Time.timeScale == 0) return;

                hitGameObject = hit.transform.gameObject;
                switch (hitGameObject.name)
                {
                    case "left_TouchPad":
                        {
                            Input_Left_Touch();
                            break;
                        }

                    case "right_TouchPad":
                        {
                            Input_Right_Touch();
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
        }
    }

    public virtual void Input_Left_Touch()
    {
        // At lane 0 a left tap does nothing; from lane 1 it moves to lane 0.
        if (nowPosition > 0)
        {
            audio.PlayOneShot(move_SE);

            // Disabling before the tweens stops a second tap from starting another move mid-slide;
            // the oncomplete on the dora tween below turns touch back on.
            Set_Touch_Disable();
            nowPosition--;
            iTween.MoveTo(dora.gameObject, iTween.Hash("position", doraPosition[nowPosition].gameObject.transform.position, "time", 0.25f, "easeType", iTween.EaseType.linear, "oncomplete", "Set_Touch_Enable", "oncompletetarget", gameObject));
            iTween.MoveTo(boots.gameObject, iTween.Hash("position", bootsPosition[nowPosition].gameObject.transform.position, "time", 0.25f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(t_collider.gameObject, iTween.Hash("position", ColliderPosition[nowPosition].gameObject.transform.position, "time", 0.25f, "easeType", iTween.EaseType.linear));
            // The warning object follows only on x, keeping its own y and z.
            iTween.MoveTo(t_collider_Warning.gameObject, iTween.Hash("x", ColliderPosition[nowPosition].gameObject.transform.position.x, "time", 0.25f, "easeType", iTween.EaseType.linear));

        }
    }

    public virtual void Input_Right_Touch()
    {
        // Lane 2 is the right edge, so a right tap there is ignored.
        if (nowPosition < 2)
        {
            audio.PlayOneShot(move_SE);

            Set_Touch_Disable();
            nowPosition++;
            iTween.MoveTo(dora.gameObject, iTween.Hash("position", doraPosition[nowPosition].gameObject.transform.position, "time", 0.25f, "easeType", iTween.EaseType.linear, "oncomplete", "Set_Touch_Enable", "oncompletetarget", gameObject));
            iTween.MoveTo(boots.gameObject, iTween.Hash("position", bootsPosition[nowPosition].gameObject.transform.position, "time", 0.25f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(t_collider.gameObject, iTween.Hash("position", ColliderPosition[nowPosition].gameObject.transform.position, "time", 0.25f, "easeType", iTween.EaseType.linear));
            iTween.MoveTo(t_collider_Warning.gameObject, iTween.Hash("x", ColliderPosition[nowPosition].gameObject.transform.position.x, "time", 0.25f, "easeType", iTween.EaseType.linear));

        }
    }

    public virtual void Set_Touch_Enable()
    {
        onTouch = true;
        touch_Button[0].SetActive(true);
        touch_Button[1].SetActive(true);
    }

    /// <summary>
    /// Also hides both touch buttons; the game manager calls this at the ending so lanes can no
    /// longer change.
    /// </summary>
    public virtual void Set_Touch_Disable()
    {
        onTouch = false;
        touch_Button[0].SetActive(false);
        touch_Button[1].SetActive(false);
    }

    public virtual bool Get_Touch()
    {
        return onTouch;
    }

    public virtual int Get_nowPosition()
    {
        return nowPosition;
    }

    public virtual void Main()
    {
    }
}

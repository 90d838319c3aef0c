/*
 * Places the character (tico) and the acorn for each round, and moves the character between three
 * slots when soundInputOn is received. SettingPosition picks a random slot from ticoPosition,
 * lines the acorn up with the character at a fixed start height and tells mgr to start the fall.
 * ReStartPosition does the same for the current slot and also reactivates acorn and m_sound.
 * onTouch is set by the game manager and cleared when a move starts. Touch_Listener separately
 * forwards clicks on TouchScreenCollider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class e102w2_InputManager : MonoBehaviour
{
    public Camera targetCamera;

    private RaycastHit hit;

    private GameObject hitGameObject;

    public GameObject tico;

    public GameObject[] ticoPosition;

    private Ray ray;

    private int nowPosition;

    private bool onTouch;

    public GameObject SuccessActionItem;

    public GameObject TimeWaitActionItem;

    public GameObject InputSoundscene;

    public GameObject mgr;

    public bool settingbool;

    public GameObject acorn;

    public GameObject ticocollider;

    public float movespeed;

    public GameObject[] cutscene;

    public GameObject m_sound;

    public GameObject TouchScreenActionItem;

    public bool moveEnable;

    public e102w2_InputManager()
    {
        // moveEnable starts true; only SetMoveDisable and SetMoveEnable change it.
        movespeed = 4f;
        moveEnable = true;
    }

    public virtual void Update()
    {
        // While the acorn is at or above y -2.29344 and a round has been set up, an enabled touch
        // flag shows InputSoundscene on every frame.
        if (!(acorn.transform.position.y < -2.29344f) && settingbool)
            if (Get_Touch())
                InputSoundscene.SetActive(true);
        Touch_Listener();
    }

    public virtual void Touch_Listener()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = targetCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100f))
            {
                if (Time.timeScale == 0)
                    return;
                hitGameObject = hit.transform.gameObject;
                string a = hitGameObject.name;
                // Only a raycast hit on the object named exactly TouchScreenCollider is forwarded;
                // other hits are ignored.
                if (a == "TouchScreenCollider")
                    TouchScreenActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual System.Collections.IEnumerator Sound_Listener()
    {
        Debug.Log("<===== Sound On");
        // The collider is turned off before the wait, so ticocollider gives no trigger contacts
        // until SettingPosition or ReStartPosition turns it back on.
        ticocollider.collider.enabled = false;
        yield return new WaitForSeconds(0.1f);
        // Checked again after the 0.1 s wait, because SetMoveDisable may arrive from the collider
        // listener in the meantime.
        if (moveEnable)
        {
            Debug.Log("<===== Sound On Move");
            MoveToPosition();
            TimeWaitActionItem.SendMessage("OnDisable", SendMessageOptions.DontRequireReceiver);
            SuccessActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Slots are 0, 1 and 2: an edge slot steps inward and the middle steps left or right at
    /// random. Example: 2 becomes 1, and 1 becomes 0 or 2. The character's transform is not moved
    /// here; only nowPosition changes and the matching cutscene entry is activated, so cutscene
    /// needs three entries.
    /// </summary>
    public virtual void MoveToPosition()
    {
        // Clearing onTouch stops Update from showing InputSoundscene again until the manager
        // re-enables touch.
        Set_Touch_Disable();
        if (nowPosition == 0)
            nowPosition++;
        else if (nowPosition == 2)
                nowPosition--;
            else if (nowPosition == 1)
                {
                    int rnd = default(int);
                    rnd = UnityEngine.Random.Range(0, 2);
                    if (rnd == 0)
                        nowPosition--;
                    else
                        if (rnd == 1)
                            nowPosition++;
                }
        cutscene[nowPosition].SetActive(true);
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

    public virtual void SettingPosition()
    {
        int rndPosition = default(int);
        // Range(0, 3) yields 0, 1 or 2, so ticoPosition needs at least three entries.
        rndPosition = UnityEngine.Random.Range(0, 3);
        nowPosition = rndPosition;
        tico.transform.position = ticoPosition[rndPosition].gameObject.transform.position;
        ticocollider.collider.enabled = true;
        float x;
        x = tico.transform.position.x;
        // The acorn takes the character's x and z and a fixed start height, set one axis at a
        // time.
        acorn.transform.position = new Vector3(x, acorn.transform.position.y, acorn.transform.position.z);
        float y;
        y = -0.8120914f;
        acorn.transform.position = new Vector3(acorn.transform.position.x, y, acorn.transform.position.z);
        float z;
        z = tico.transform.position.z;
        acorn.transform.position = new Vector3(acorn.transform.position.x, acorn.transform.position.y, z);
        // Makes the manager set acornMove, so its FixedUpdate starts lowering the acorn.
        mgr.SendMessage("AcornDownCheck", SendMessageOptions.DontRequireReceiver);
        settingbool = true;
    }

    public virtual void ReStartPosition()
    {
        // Undoes the collider switch-off made in Sound_Listener.
        ticocollider.collider.enabled = true;
        float x;
        // x comes from the slot reached by the last move, since MoveToPosition leaves tico's
        // transform where it was; z still comes from tico.
        x = ticoPosition[nowPosition].transform.position.x;
        acorn.transform.position = new Vector3(x, acorn.transform.position.y, acorn.transform.position.z);
        float y;
        y = -0.8120914f;
        acorn.transform.position = new Vector3(acorn.transform.position.x, y, acorn.transform.position.z);
        float z;
        z = tico.transform.position.z;
        acorn.transform.position = new Vector3(acorn.transform.position.x, acorn.transform.position.y, z);
        // Both collision handlers in the manager deactivated the acorn, so it has to be turned
        // back on here.
        acorn.SetActive(true);
        m_sound.SetActive(true);
        mgr.SendMessage("AcornDownCheck", SendMessageOptions.DontRequireReceiver);
        settingbool = true;
    }

    public virtual void SetMoveDisable()
    {
        moveEnable = false;
        Debug.Log(RuntimeServices.op_Addition("SetMoveDisable : ", moveEnable));
    }

    public virtual void SetMoveEnable()
    {
        moveEnable = true;
        Debug.Log(RuntimeServices.op_Addition("SetMoveEnable : ", moveEnable));
    }

    public virtual void soundInputOn()
    {
        // Also checked here, so a coroutine is only started while moving is allowed.
        if (moveEnable)
            StartCoroutine_Auto(Sound_Listener());
    }

    public virtual void Main()
    {
    }
}

/*
 * Runs the lane-dodging game as a per-frame state machine. After setup it shows the guide dialog
 * and waits until Set_eStartInvokeRepeating is called. It then spawns a star or a snow object at
 * one of three start lanes every few seconds. Stars collected through Get_Star count down from
 * six, and at zero the eEndding state stops all scheduled calls, locks input and tweens dora and
 * boots toward the end marker for the lane the input manager reports. After 180 seconds of play,
 * auto-play steers moving stars into the player's collider lane.
 */
using System;
using UnityEngine;

[Serializable]
public enum epS204C1GameState
{
    eStart,
    eGuide,
    eStartInvokeRepeating,
    eStandBy,
    eEndding
}


[Serializable]
public class epS204C1_Game_Manager : MonoBehaviour
{
    /// <summary>
    /// Each transient state does its work once and then falls to eStandBy, so only outside calls
    /// such as Set_eStartInvokeRepeating or Get_Star move the game on.
    /// </summary>
    private epS204C1GameState gameState;

    private epS204C1_Input_Manager Input_Manager;

    /// <summary>
    /// Holds the three spawn points filled in eStart; entries come back untyped and are cast to
    /// Vector3 when read.
    /// </summary>
    private UnityScript.Lang.Array start_Position;

    private bool OnAutoPlay;
    public GameObject dora;
    public GameObject boots;
    public GameObject t_collider;
    public GameObject[] snow_Object;
    public GameObject[] star_Object;
    public GameObject[] ui_Star_Number;
    private int total_Get_Star;
    public GameObject guide_Dialog;
    public GameObject ending_Dialog;
    public GameObject[] end_Position;
    public AudioClip end_SE;


    public epS204C1_Game_Manager()
    {
        gameState = epS204C1GameState.eStart;
        start_Position = new UnityScript.Lang.Array();
        // Stars left to collect; Get_Star counts it down and the ending starts when it reaches
        // zero.
        total_Get_Star = 6;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        GameState();
        // Auto_Play runs after the state step, every frame, once Set_AutoPlay has fired.
        if (OnAutoPlay) Auto_Play();
    }

    public virtual void GameState()
    {
        switch (gameState)
        {
            case epS204C1GameState.eStart:
                {
                    OnAutoPlay = false;

                    Get_Input_Manager();

                    // Same y and z with three x values one and a half units apart: the three lanes
                    // objects start in.
                    start_Position.Push(new Vector3(-0.5f, 0.7f, -205));
                    start_Position.Push(new Vector3(1, 0.7f, -205));
                    start_Position.Push(new Vector3(2.5f, 0.7f, -205));

                    gameState = epS204C1GameState.eGuide;
                    break;
                }

            case epS204C1GameState.eGuide:
                {
                    guide_Dialog.SetActive(true);
                    gameState = epS204C1GameState.eStandBy;
                    break;
                }

            case epS204C1GameState.eStartInvokeRepeating:
                {
                    // First spawn after 4 seconds, then one every 6 seconds, until CancelInvoke in
                    // the ending stops it.
                    InvokeRepeating("Random_Object", 4f, 6f);
                    // Auto-play turns on 180 seconds after play begins, unless the ending cancels
                    // the call first.
                    Invoke("Set_AutoPlay", 180f);
                    gameState = epS204C1GameState.eStandBy;
                    break;
                }

            case epS204C1GameState.eEndding:
                {
                    Endding_Run_Dora_Boots();
                    gameState = epS204C1GameState.eStandBy;
                    break;
                }

            case epS204C1GameState.eStandBy:
                {
                    break;
                }

            default:
                {
                    break;
                }
        }

    }

    public virtual void Set_eStartInvokeRepeating()
    {
        gameState = epS204C1GameState.eStartInvokeRepeating;
    }

    public virtual void Get_Input_Manager()
    {
        GameObject Temp = null;
        Temp = GameObject.Find("Input_Manager");
        Input_Manager = (epS204C1_Input_Manager)Temp.GetComponent("epS204C1_Input_Manager");
    }

    public virtual void Random_Object()
    {
        // Integer Range excludes its upper bound, so this is an even choice between star and snow.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            Set_Start_Star();
        }
        else
        {
            Set_Start_Snow();
        }
    }

    public virtual void Set_Start_Snow()
    {
        int i = 0;
        // Takes the first snow object in array order that is not moving; if every one is moving,
        // nothing spawns this time.
        for (i = 0; i < snow_Object.Length; i++)
        {
            if (!snow_Object[i].GetComponent<epS204C1_Object>().Get_isMoving())
            {
                int Position = UnityEngine.Random.Range(0, start_Position.length);
                snow_Object[i].gameObject.SetActive(true);
                snow_Object[i].gameObject.transform.position = (Vector3)start_Position[Position];
                snow_Object[i].gameObject.SendMessage("Set_isMoving", true);
                break;
            }
        }
    }

    /// <summary>
    /// Picks stars at random until it finds one neither moving nor collected; after 1000 misses it
    /// gives up, which is how it returns once all stars are collected or in flight.
    /// </summary>
    public virtual void Set_Start_Star()
    {
        bool OnStart = false;
        int SafeNumber = 0;
        while (!OnStart && SafeNumber < 1000)
        {
            int i = UnityEngine.Random.Range(0, star_Object.Length);
            if (!star_Object[i].GetComponent<epS204C1_Object>().Get_isMoving() && !star_Object[i].GetComponent<epS204C1_Object>().Get_isComplate())
            {
                int Position = UnityEngine.Random.Range(0, start_Position.length);
                star_Object[i].gameObject.transform.position = (Vector3)start_Position[Position];
                // Stores the star's index in star_Object on the star itself.
                star_Object[i].GetComponent<epS204C1_Object>().Set_nowPosition(i);
                star_Object[i].gameObject.SendMessage("Set_isMoving", true);
                OnStart = true;
            }
            else
            {
                SafeNumber++;
            }
        }
    }

    /// <summary>
    /// i is the star's index in star_Object, and the same index selects its counter in
    /// ui_Star_Number. Deactivating the star runs its OnDisable, which switches on its number sound
    /// object.
    /// </summary>
    public virtual void Get_Star(int i)
    {
        star_Object[i].GetComponent<epS204C1_Object>().Set_isComplate(true);
        star_Object[i].SetActive(false);
        total_Get_Star--;
        if (total_Get_Star >= 0)
        {
            // Sets the counter's local z to 30 while keeping its x and y.
            ui_Star_Number[i].gameObject.transform.localPosition = new Vector3(ui_Star_Number[i].gameObject.transform.localPosition.x, ui_Star_Number[i].gameObject.transform.localPosition.y, 30);
        }
        if (total_Get_Star == 0)
        {
            gameState = epS204C1GameState.eEndding;
        }
    }

    public virtual void Endding()
    {
        ending_Dialog.SetActive(true);
    }

    public virtual bool Get_AutoPlayMode()
    {
        return OnAutoPlay;
    }

    public virtual void Set_AutoPlay()
    {
        OnAutoPlay = true;
    }

    public virtual void Auto_Play()
    {
        bool Get_OnMoving = true;
        int i = 0;
        for (i = 0; i < star_Object.Length; i++)
        {
            // Get_OnMoving is fixed at true, so this matches stars in flight that are not yet
            // collected.
            if (star_Object[i].GetComponent<epS204C1_Object>().Get_isMoving() == Get_OnMoving && !star_Object[i].GetComponent<epS204C1_Object>().Get_isComplate())
            {
                // Only x is replaced with the collider's x, so the star keeps its track and height
                // but lines up with the player's lane.
                star_Object[i].gameObject.transform.position = new Vector3(t_collider.gameObject.transform.position.x, star_Object[i].gameObject.transform.position.y, star_Object[i].gameObject.transform.position.z);
            }
        }
    }

    public virtual void Endding_Run_Dora_Boots()
    {
        // Stops both the spawn timer and a still-pending Set_AutoPlay call.
        CancelInvoke();
        Input_Manager.Set_Touch_Disable();
        audio.PlayOneShot(end_SE);
        // Both tweens read the lane at this moment and move only z over 12 seconds, so dora and
        // boots run straight ahead in their current lane.
        iTween.MoveTo(dora.gameObject, iTween.Hash("z", end_Position[Input_Manager.Get_nowPosition()].gameObject.transform.position.z, "time", 12, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(boots.gameObject, iTween.Hash("z", end_Position[Input_Manager.Get_nowPosition()].gameObject.transform.position.z, "time", 12, "easeType", iTween.EaseType.linear));
        // The ending dialog appears 3 seconds in, while the 12-second run is still playing.
        Invoke("Endding", 3);
    }

    public virtual void Main()
    {
    }
}

/*
 * Runs the star-stair jumping scene. After setup it flies every stair in from a random point,
 * shows the guide and waits for Set_ePlay. In play, stairs must be touched in order; each accepted
 * touch disables input and moves dora to that stair's jump position along an arc made by raising
 * and lowering core. JumpSuccess then either re-enables input and moves the highlight to the next
 * stair or, on the last jump position, ends the game. Touch effects mark which stair to touch
 * next.
 */
using System;
using UnityEngine;

[Serializable]
public enum epS204C1JumpGameState
{
    eStart,
    eCreateStair,
    eGuide,
    ePlay,
    eStandBy
}


[Serializable]
public class epS204C1_JumpGame_Manager : MonoBehaviour
{
    private epS204C1JumpGameState gameState;

    private epS204C1_JumpInput_Manager Input_Manager;

    /// <summary>
    /// Index of the last stair reached; -1 means none, so stair 0 is the first one Jump_Stair
    /// accepts.
    /// </summary>
    private int nowStairPosition;
    /// <summary>
    /// With lobTime 0.8 and lobHeight 1.3, core rises 1.3 over 0.4 seconds and falls back over the
    /// next 0.4, matching dora's 0.8-second move.
    /// </summary>
    private float lobHeight;
    private float lobTime;
    public GameObject dora;
    public GameObject core;
    public GameObject guide_Dialog;
    public GameObject ending_Dialog;
    public GameObject dora_Rot230;
    public GameObject jump_Start_Ani;
    public GameObject jump_End_Ani;
    public GameObject[] wait_Dialog;
    public GameObject[] star_Stair;
    public GameObject[] star_Dialog;
    public GameObject[] touch_Effect;
    public GameObject[] jumpPosition;
    public AudioClip create_Star_Stair_SE;


    public epS204C1_JumpGame_Manager()
    {
        gameState = epS204C1JumpGameState.eStart;
        nowStairPosition = -1;
        lobHeight = 1.3f;
        lobTime = 0.8f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        GameState();
    }

    public virtual void GameState()
    {
        switch (gameState)
        {
            case epS204C1JumpGameState.eStart:
                {
                    Get_Input_Manager();

                    gameState = epS204C1JumpGameState.eCreateStair;
                    break;
                }

            case epS204C1JumpGameState.eCreateStair:
                {
                    // The state moves on at once, so the delayed stair build is scheduled only
                    // once.
                    Invoke("Create_Stair", 1.50f);
                    gameState = epS204C1JumpGameState.eStandBy;
                    break;
                }

            case epS204C1JumpGameState.eGuide:
                {
                    guide_Dialog.SetActive(true);
                    gameState = epS204C1JumpGameState.eStandBy;
                    break;
                }

            case epS204C1JumpGameState.ePlay:
                {
                    // Clears every touch effect, then lights only the first stair's, so the player
                    // sees where to start.
                    Star_Touch_Effect(-1, false);

                    // Starts the input manager's idle timer, which shows a wait dialog after each
                    // 10 seconds without a hit.
                    Input_Manager.Start_WaitTimer_Listener();
                    Input_Manager.Set_Touch_Enable();
                    Star_Touch_Effect(0, true);

                    gameState = epS204C1JumpGameState.eStandBy;
                    break;
                }

            case epS204C1JumpGameState.eStandBy:
                {
                    break;
                }

            default:
                {
                    break;
                }
        }

    }

    public virtual void Set_eGuide()
    {
        gameState = epS204C1JumpGameState.eGuide;
    }

    public virtual void Set_ePlay()
    {
        gameState = epS204C1JumpGameState.ePlay;
    }

    public virtual void Get_Input_Manager()
    {
        GameObject Temp = null;
        Temp = GameObject.Find("Input_Manager");
        Input_Manager = (epS204C1_JumpInput_Manager)Temp.GetComponent("epS204C1_JumpInput_Manager");
    }

    public virtual void Create_Stair()
    {
        Vector3 Temp_Vector3 = default(Vector3);
        audio.PlayOneShot(create_Star_Stair_SE);
        foreach (GameObject ui in star_Stair)
        {
            ui.gameObject.SetActive(true);
            // Random start point with x in -8.08 to 3.75, y an integer from 7 to 12, z 44.8;
            // MoveFrom moves the stair from there back to its placed position.
            Temp_Vector3 = new Vector3(UnityEngine.Random.Range(-8.08f, 3.75f), UnityEngine.Random.Range(7, 13), 44.8f);
            // Each stair calls StairSuccess when it lands, so every touch effect is lit again each
            // time one arrives.
            iTween.MoveFrom(ui.gameObject, iTween.Hash("position", Temp_Vector3, "time", 5, "delay", UnityEngine.Random.Range(0, 1.00f), "oncomplete", "StairSuccess", "oncompletetarget", gameObject));
        }
        // The guide is requested 1 second after the build starts, while stairs are still flying
        // in.
        Invoke("Set_eGuide", 1);
    }

    public virtual void StairSuccess()
    {
        Star_Touch_Effect(-1, true);
    }

    public virtual void Jump_Stair(int i)
    {
        // Accepts only the stair after the current one: at -1 only 0, at 0 only 1; any other touch
        // is ignored.
        if (nowStairPosition == i - 1)
        {
            nowStairPosition++;
            Play_Jump(jumpPosition[i].gameObject.transform.position);
        }
    }

    public virtual void Play_Jump(Vector3 targetPos)
    {
        Input_Manager.Set_Touch_Disable();
        // nowStairPosition has already been advanced, so this shows the dialog for the stair being
        // jumped to.
        star_Dialog[nowStairPosition].SetActive(true);
        jump_Start_Ani.SetActive(true);
        iTween.MoveBy(core, iTween.Hash("y", lobHeight, "time", (lobTime / 2), "easeType", iTween.EaseType.easeOutQuad));
        iTween.MoveBy(core, iTween.Hash("y", (-lobHeight), "time", (lobTime / 2), "delay", (lobTime / 2), "easeType", iTween.EaseType.easeInCubic));
        iTween.MoveTo(dora, iTween.Hash("position", targetPos, "time", lobTime, "easeType", iTween.EaseType.linear, "oncomplete", "JumpSuccess", "oncompletetarget", gameObject));
    }

    public virtual void Endding()
    {
        Input_Manager.End_WaitTimer_Listener();
        Input_Manager.Set_Touch_Disable();
        ending_Dialog.SetActive(true);
    }

    public virtual void JumpSuccess()
    {
        jump_End_Ani.SetActive(true);
        // Reaching index 3 turns on dora_Rot230.
        if (nowStairPosition == 3)
        {
            dora_Rot230.SetActive(true);
        }

        // The last index of jumpPosition ends the game; with six positions, reaching index 5 ends
        // it.
        if (nowStairPosition >= (jumpPosition.Length - 1))
        {
            Input_Manager.Set_Touch_Disable();
            Star_Touch_Effect(nowStairPosition, false);
            Endding();
        }
        else
        {
            Input_Manager.Set_Touch_Enable();
            Star_Touch_Effect(nowStairPosition, false);
            // Star_Touch_Effect ignores indices outside touch_Effect, so a next index past its end
            // lights nothing.
            Star_Touch_Effect(nowStairPosition + 1, true);
        }
    }

    public virtual void Play_Wait_Dialog()
    {
        wait_Dialog[UnityEngine.Random.Range(0, wait_Dialog.Length)].SetActive(true);
    }

    /// <summary>
    /// A negative i sets every effect to b, an index in range sets just that one, and anything else
    /// does nothing.
    /// </summary>
    public virtual void Star_Touch_Effect(int i, bool b)
    {
        if (i < 0)
        {
            foreach (GameObject ui in touch_Effect)
            {
                ui.gameObject.SetActive(b);
            }
        }
        else if (i >= 0 && i < touch_Effect.Length)
        {
            touch_Effect[i].SetActive(b);
        }
    }

    public virtual void Main()
    {
    }
}

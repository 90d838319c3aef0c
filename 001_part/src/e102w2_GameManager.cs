/*
 * Runs repeated rounds of a falling-acorn game through a small state machine that Update polls
 * every frame. eStart finds the InputManager and places the character at random, reStart reuses
 * the current slot, ePlaying enables touch and the wait item, and eStandBy then waits. Both eStart
 * and reStart increment playCnt. After AcornDownCheck, FixedUpdate lowers the acorn by acornSpeed
 * on each physics step. The two collision coroutines hide the acorn and then either set reStart
 * after a delay or, from the fifth round on, show endScene and deactivate mgrOff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class e102w2_GameManager : MonoBehaviour
{
    private e102w2GameState gameState;

    private e102w2_InputManager InputManager;

    private object start_Position;

    public GameObject acorn;

    public bool acornMove;

    public float acornSpeed;

    private int playCnt;

    public GameObject FailActionItem;

    public GameObject TimeWaitActionItem;

    public GameObject f_sound;

    public GameObject endScene;

    public GameObject mgrOff;

    public GameObject InputSoundscene;

    public e102w2_GameManager()
    {
        gameState = e102w2GameState.eStart;
        // Distance per FixedUpdate; at Unity's default 0.02 s fixed step this is 0.1 units per
        // second.
        acornSpeed = 0.002f;
    }

    public virtual void Update()
    {
        GameState();
    }

    public virtual void FixedUpdate()
    {
        if (acornMove)
            AcornDown();
    }

    public virtual void GameState()
    {
        e102w2GameState state_ = gameState;
        if (state_ == e102w2GameState.eStart)
        {
            // Counts rounds started, so the first frame makes it 1.
            playCnt++;
            Debug.Log(RuntimeServices.op_Addition("playcnt : ", playCnt));
            Get_Input_Manager();
            // SettingPosition sends AcornDownCheck back to this manager, which starts the fall.
            InputManager.SettingPosition();
            gameState = e102w2GameState.ePlaying;
        }
        else if (state_ == e102w2GameState.reStart)
        {
            playCnt++;
            Debug.Log(RuntimeServices.op_Addition("playcnt : ", playCnt));
            // Relies on InputManager having been found in eStart, because reStart does not look it
            // up again.
            InputManager.ReStartPosition();
            gameState = e102w2GameState.ePlaying;
        }
        else if (state_ == e102w2GameState.ePlaying)
        {
            // Runs one frame after a start or restart. The next frame moves to eStandBy, which
            // stays until a collision coroutine sets reStart.
            TimeWaitActionItem.SendMessage("OnEnable", SendMessageOptions.DontRequireReceiver);
            InputManager.Set_Touch_Enable();
            gameState = e102w2GameState.eStandBy;
        }
        else if (state_ == e102w2GameState.eStandBy)
        {
        }
    }

    public virtual void Get_Input_Manager()
    {
        GameObject obj_ = GameObject.Find("InputManager");
        // GameObject.Find only finds an active object named exactly "InputManager".
        InputManager = ((e102w2_InputManager)obj_.GetComponent("e102w2_InputManager"));
    }

    public virtual void AcornDownCheck()
    {
        acornMove = true;
    }

    public virtual void AcornDown()
    {
        acorn.transform.position = acorn.transform.position - new Vector3(0f, acornSpeed, 0f);
    }

    public virtual System.Collections.IEnumerator AcornCollisionCheck()
    {
        acorn.SetActive(false);
        // Example: rounds 1 to 4 restart 2 s after the acorn lands; after round 5, playCnt is 5,
        // so endScene appears after 0.5 s instead.
        if (playCnt < 5)
        {
            yield return new WaitForSeconds(2);
            gameState = e102w2GameState.reStart;
        }
        else
        {
            if (playCnt >= 5)
            {
                yield return new WaitForSeconds(0.5f);
                endScene.SetActive(true);
                mgrOff.SetActive(false);
            }
        }
    }

    public virtual System.Collections.IEnumerator CollisionCheck()
    {
        // Unlike the ground case, this path also runs the fail action and shows f_sound, which is
        // hidden again only before a restart.
        FailActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        acorn.SetActive(false);
        f_sound.SetActive(true);
        if (playCnt < 5)
        {
            yield return new WaitForSeconds(2);
            f_sound.SetActive(false);
            gameState = e102w2GameState.reStart;
        }
        if (playCnt >= 5)
        {
            yield return new WaitForSeconds(0.5f);
            endScene.SetActive(true);
            mgrOff.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}

/*
 * Scrolls two map pieces toward negative z by a fixed step each physics update and moves whichever
 * piece passes z -257.75 back to z -202.4, so the two pieces loop. Speed starts at
 * base_Move_Speed. Pause_Map stops the scroll for 0.6 seconds, and ReStart_Map restores the base
 * speed. The Update state machine only fills in the recycle position once and then idles.
 */
using System;
using UnityEngine;

[Serializable]
public enum epS204C1MapState
{
    eStart,
    eSetMoveTween,
    eStandBy
}


[Serializable]
public class epS204C1_Map_Manager : MonoBehaviour
{
    private epS204C1MapState gameState;

    private epS204C1_Game_Manager GameManager;
    /// <summary>
    /// Current distance per step; zero or less stops scrolling in Set_Move_Map.
    /// </summary>
    private float _MOVE_SPEED;
    private float base_Move_Speed;
    public GameObject moveMap01;
    public GameObject moveMap02;
    public bool isMoving;
    private Vector3 movePosition01;
    private Vector3 movePosition02;
    private Vector3 movePosition03;


    public epS204C1_Map_Manager()
    {
        gameState = epS204C1MapState.eStart;
        base_Move_Speed = 0.15f;
    }

    public virtual void Start()
    {
        _MOVE_SPEED = base_Move_Speed;
        Get_GameManager();
    }

    public virtual void Get_GameManager()
    {
        GameObject Temp = null;
        Temp = GameObject.Find("Game_Manager");
        GameManager = (epS204C1_Game_Manager)Temp.GetComponent("epS204C1_Game_Manager");
    }

    public virtual void Update()
    {
        GameState();
    }

    public virtual void FixedUpdate()
    {
        Set_Move_Map();
    }

    public virtual void GameState()
    {
        switch (gameState)
        {
            case epS204C1MapState.eStart:
                {
                    movePosition01 = new Vector3(3, 1.57f, -202.4f);
                    movePosition02 = new Vector3(3, 1.57f, -230);
                    // Only movePosition01 is read below, as the point a recycled piece jumps back
                    // to.
                    movePosition03 = new Vector3(3, 1.57f, -257.75f);

                    gameState = epS204C1MapState.eSetMoveTween;
                    break;
                }

            case epS204C1MapState.eSetMoveTween:
                {
                    // Moves the maps one extra step on top of the FixedUpdate steps, on the frame
                    // after setup.
                    Set_Move_Map();
                    gameState = epS204C1MapState.eStandBy;
                    break;
                }

            case epS204C1MapState.eStandBy:
                {
                    break;
                }

            default:
                {
                    break;
                }
        }

    }

    public virtual void Set_Move_Map()
    {
        if (Get_Move_Speed() > 0)
        {
            moveMap01.gameObject.transform.position = new Vector3(moveMap01.gameObject.transform.position.x, moveMap01.gameObject.transform.position.y, moveMap01.gameObject.transform.position.z - _MOVE_SPEED);
            moveMap02.gameObject.transform.position = new Vector3(moveMap02.gameObject.transform.position.x, moveMap02.gameObject.transform.position.y, moveMap02.gameObject.transform.position.z - _MOVE_SPEED);

            // Because of the else, at most one piece is recycled per step, and each piece's own z
            // decides.
            if (moveMap01.gameObject.transform.position.z <= -257.75f)
            {
                Set_Position_Map(moveMap01.gameObject);
            }
            else if (moveMap02.gameObject.transform.position.z <= -257.75f)
            {
                Set_Position_Map(moveMap02.gameObject);
            }
        }
    }

    public virtual void Set_Position_Map(GameObject setTarget)
    {
        // Jumping from -257.75 back to -202.4 moves the piece 55.35 units up the -z path.
        setTarget.gameObject.transform.position = movePosition01;
    }

    public virtual float Get_Move_Speed()
    {
        return _MOVE_SPEED;
    }

    public virtual void Set_Move_Speed(float f)
    {
        // ReStart_Map later resets the speed to base_Move_Speed, not to this value.
        _MOVE_SPEED = f;
    }

    public virtual void Pause_Map()
    {
        _MOVE_SPEED = 0;
        // After 0.6 seconds ReStart_Map sets the speed back to base_Move_Speed, whatever it was
        // before the pause.
        Invoke("ReStart_Map", 0.6f);
    }

    public virtual void ReStart_Map()
    {
        _MOVE_SPEED = base_Move_Speed;
    }

    public virtual void Main()
    {
    }
}

/*
 * Moves a single snow or star object along -z each physics step while isMoving is set and spins it
 * every step. Once z reaches -235 it returns the object to a fixed base point and stops it. The
 * game manager starts it through Set_isMoving and reads Get_isMoving and Get_isComplate to pick
 * free objects. A star also switches on its number sound object when it is disabled.
 */
using System;
using UnityEngine;

[Serializable]
[Flags]
public enum objectType
{
    eNone = 0,
    /// Number 0x0001
    eSnow = 1,
    /// Number 0x0002
    eStar = 2
}


[Serializable]
public class epS204C1_Object : MonoBehaviour
{
    public objectType myType;
    private float mySpeed;
    public int myNumber;
    /// <summary>
    /// Index assigned by the game manager through Set_nowPosition; -1 until then.
    /// </summary>
    private int nowPosition;
    private ep202C3_Game_Manager GameManager;
    private bool isMoving;
    private bool isComplate;
    private Vector3 basePosition;
    private Vector3 rotateSpeed;

    public GameObject snow_Move_SE;
    public GameObject[] number_SE;

    public epS204C1_Object()
    {
        mySpeed = 0.15f;
        nowPosition = -1;
    }

    public virtual void Start()
    {
        isMoving = false;
        isComplate = false;
        // Reset point used by Endding after an object passes the end line.
        basePosition = new Vector3(1, 0.7f, -200);
        switch (myType)
        {
            case objectType.eSnow:
                {
                    rotateSpeed = new Vector3(-200, 0, 0);
                    // Snow always uses myNumber 0, whatever the Inspector set.
                    myNumber = 0;
                    break;
                }

            case objectType.eStar:
                {
                    rotateSpeed = new Vector3(0, 80, 0);
                    break;
                }
        }
    }

    public virtual void OnDisable()
    {
        if (myType == objectType.eStar)
        {
            // Runs when the game manager deactivates a collected star, so number_SE needs an entry
            // at myNumber.
            number_SE[myNumber].SetActive(true);
        }
    }

    public virtual void FixedUpdate()
    {
        if (isMoving)
        {
            switch (myType)
            {
                case objectType.eNone:
                    {
                        break;
                    }

                case objectType.eSnow:
                    {
                        // Snow moves 1.5 times faster: 0.225 units per step at the default speed,
                        // against 0.15 for a star.
                        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - mySpeed * 1.5f);
                        break;
                    }

                case objectType.eStar:
                    {
                        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - mySpeed);
                        break;
                    }
            }
        }

        // Checked even when not moving, so an object placed past z -235 is pulled back to the base
        // point.
        End_Move();
        // Scaled by deltaTime, so a star turns 80 degrees per second around y and snow -200 around
        // x.
        transform.Rotate(rotateSpeed * Time.deltaTime);
    }

    public virtual void End_Move()
    {
        // From a spawn z of -205 this is 30 units: 200 steps for a star and about 134 for snow.
        if (gameObject.transform.position.z <= -235)
        {
            Endding();
        }
    }

    public virtual void Endding()
    {
        // Set_isMoving turns the snow sound object on even when passed false, so it is switched
        // off after that call, not before.
        Set_isMoving(false);
        gameObject.transform.position = basePosition;
        if (myType == objectType.eSnow) snow_Move_SE.SetActive(false);
    }

    public virtual void Set_Moving()
    {
        isMoving = true;
    }

    public virtual void Set_Stop()
    {
        isMoving = false;
    }

    public virtual void Set_isMoving(bool b)
    {
        if (myType == objectType.eSnow) snow_Move_SE.SetActive(true);
        isMoving = b;
    }

    public virtual bool Get_isMoving()
    {
        return isMoving;
    }

    public virtual bool Get_isComplate()
    {
        return isComplate;
    }

    public virtual void Set_isComplate(bool b)
    {
        isComplate = b;
    }

    public virtual void Set_Speed(float f)
    {
        mySpeed = f;
    }

    public virtual float Get_Speed()
    {
        return mySpeed;
    }

    public virtual void Set_nowPosition(int i)
    {
        nowPosition = i;
    }

    public virtual int Get_nowPosition()
    {
        return nowPosition;
    }

    public virtual void Main()
    {
    }
}

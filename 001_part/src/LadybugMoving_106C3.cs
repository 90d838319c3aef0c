/*
 * Moves a ladybug up and down between y -110 and -90 at a speed drawn once in Start from 0.001 to
 * 0.004 units per Update. Start picks the heading at random and sets the rotation's z component to
 * 0 for up or 180 for down, and RangeOfMoving keeps that pairing whenever it reverses.
 */
using System;
using UnityEngine;


[Serializable]
public class LadybugMoving_106C3 : MonoBehaviour
{
    public enumLadybugDirection Direction;

    public float YPosMovingValue;


    public LadybugMoving_106C3()
    {
    }

    public virtual void Start()
    {
        YPosMovingValue = UnityEngine.Random.Range(0.001f, 0.004f);
        if((UnityEngine.Random.Range(0, 2) == 0))
        {
        Quaternion tmpRot = gameObject.transform.rotation;
        tmpRot.z = 0;
        gameObject.transform.rotation = tmpRot;
            Direction = enumLadybugDirection.up;
        }
        else
        {
        Quaternion tmpRot = gameObject.transform.rotation;
        tmpRot.z = 180;
        gameObject.transform.rotation = tmpRot;
            Direction = enumLadybugDirection.down;
        }
    }

    public virtual void Update()
    {
        thisMoving();
        RangeOfMoving();
    }

    public virtual void thisMoving()
    {
        // Any value other than down moves the ladybug up.
        if((Direction == enumLadybugDirection.down))
        {
            float tmpPosValue = gameObject.transform.position.y - YPosMovingValue;
            Vector3 tmpPos = gameObject.transform.position;
            tmpPos.y = tmpPosValue;
            gameObject.transform.position = tmpPos;
        }
        else
        {
            float tmpPosValue2 = gameObject.transform.position.y + YPosMovingValue;
            Vector3 tmpPos = gameObject.transform.position;
            tmpPos.y = tmpPosValue2;
            gameObject.transform.position = tmpPos;
        }
    }

    public virtual void RangeOfMoving()
    {
        // A y of -110 or below turns it upward, and -90 or above turns it downward; e.g. y -89.998
        // while moving up switches to down and steps back on the next frame. A ladybug that starts
        // outside the band is pointed toward it every frame until it enters.
        if((gameObject.transform.position.y <= -110))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.z = 0;
            gameObject.transform.rotation = tmpRot;
            Direction = enumLadybugDirection.up;
        }
        else if((gameObject.transform.position.y >= -90))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.z = 180;
            gameObject.transform.rotation = tmpRot;
            Direction = enumLadybugDirection.down;
        }
    }


    public virtual void Main()
    {
    }
}

/*
 * Drives a vehicle back and forth across x from -11.3 to 11.3 at a speed drawn once in Start from
 * 0.01 to 0.03 units per Update. Start also picks the heading. Every Update moves first and then
 * checks the bounds, and reaching either edge sets the rotation's y component and the opposite
 * direction together.
 */
using System;
using UnityEngine;


[Serializable]
public class CarAndTruckMoving_106C3 : MonoBehaviour
{
    public enumCarDirection Direction;

    public float XPosMovingValue;
    public float YPosMaxValue;


    public CarAndTruckMoving_106C3()
    {
    }

    public virtual void Start()
    {
        // The float Random.Range includes both ends, and the speed stays fixed for this object's
        // lifetime.
        XPosMovingValue = UnityEngine.Random.Range(0.01f, 0.03f);
        if((UnityEngine.Random.Range(0, 2) == 0))
            Direction = enumCarDirection.right;
        else
        {
        Quaternion tmpRot = gameObject.transform.rotation;
        tmpRot.y = 180;
        gameObject.transform.rotation = tmpRot;
            Direction = enumCarDirection.left;
        }
    }

    public virtual void Update()
    {
        thisMoving();
        RangeOfMoving();
    }

    public virtual void thisMoving()
    {
        // YPosMaxValue is added to y every frame; nothing here assigns it, so it keeps its default
        // or serialized value.
        float tmpPosValue = gameObject.transform.position.y + YPosMaxValue;
        Vector3 tmpPos = gameObject.transform.position;
        tmpPos.y = tmpPosValue;
        gameObject.transform.position = tmpPos;
        if((Direction == enumCarDirection.left))
        {
            float tmpPosValue2 = gameObject.transform.position.x - XPosMovingValue;
            tmpPos = gameObject.transform.position;
            tmpPos.x = tmpPosValue2;
            gameObject.transform.position = tmpPos;
        }
        else
        {
            float tmpPosValue3 = gameObject.transform.position.x + XPosMovingValue;
            tmpPos = gameObject.transform.position;
            tmpPos.x = tmpPosValue3;
            gameObject.transform.position = tmpPos;
        }
    }

    public virtual void RangeOfMoving()
    {
        // The checks use <= and >=, so a vehicle sitting exactly on an edge turns on that frame;
        // e.g. at x 11.31 while heading right it switches to left and moves back on the next
        // Update.
        if((gameObject.transform.position.x <= -11.3f))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.y = 0;
            gameObject.transform.rotation = tmpRot;
            Direction = enumCarDirection.right;
        }
        else if((gameObject.transform.position.x >= 11.3f))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.y = 180;
            gameObject.transform.rotation = tmpRot;
            Direction = enumCarDirection.left;
        }
    }


    public virtual void Main()
    {
    }
}

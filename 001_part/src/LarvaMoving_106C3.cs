/*
 * Walks a larva horizontally between x -11.3 and 11.3 at a speed drawn once in Start from 0.001 to
 * 0.004 units per Update, with YPosMaxValue added to y each frame. Start picks the heading, and
 * choosing left sets the rotation's y component to 180. At the edges RangeOfMoving sets it to 0
 * when turning right and to 180 when turning left.
 */
using System;
using UnityEngine;


[Serializable]
public class LarvaMoving_106C3 : MonoBehaviour
{
    public enumLarvaDirection Direction;

    public float XPosMovingValue;
    public float YPosMaxValue;


    public LarvaMoving_106C3()
    {
    }

    public virtual void Start()
    {
        XPosMovingValue = UnityEngine.Random.Range(0.001f, 0.004f);

        if((UnityEngine.Random.Range(0, 2) == 0))
            Direction = enumLarvaDirection.right;
        else
        {
        Quaternion tmpRot = gameObject.transform.rotation;
        tmpRot.y = 180;
        gameObject.transform.rotation = tmpRot;
            Direction = enumLarvaDirection.left;
        }
    }

    public virtual void Update()
    {
        thisMoving();
        RangeOfMoving();
    }

    public virtual void thisMoving()
    {
        // YPosMaxValue is not assigned here, so the vertical step is its default or serialized
        // value.
        float tmpPosValue = gameObject.transform.position.y + YPosMaxValue;
        Vector3 tmpPos = gameObject.transform.position;
        tmpPos.y = tmpPosValue;
        gameObject.transform.position = tmpPos;
        if((Direction == enumLarvaDirection.left))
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
        // Crossing either edge flips the heading, and a larva beyond an edge is sent back toward
        // the band; e.g. x -11.4 makes it head right.
        if((gameObject.transform.position.x <= -11.3f))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.y = 0;
            gameObject.transform.rotation = tmpRot;
            Direction = enumLarvaDirection.right;
        }
        else if((gameObject.transform.position.x >= 11.3f))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.y = 180;
            gameObject.transform.rotation = tmpRot;
            Direction = enumLarvaDirection.left;
        }
    }


    public virtual void Main()
    {
    }
}

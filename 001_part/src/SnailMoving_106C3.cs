/*
 * Moves a snail horizontally between x -13 and 13 at a speed drawn once in Start from 0.001 to
 * 0.004 units per Update, with no vertical motion. Its headings use enumLarvaDirection. Here,
 * right pairs with the rotation's y component at 180 and turning left sets it to 0, the reverse of
 * the larva script.
 */
using System;
using UnityEngine;


[Serializable]
public class SnailMoving_106C3 : MonoBehaviour
{
    public enumLarvaDirection Direction;

    public float XPosMovingValue;



    public SnailMoving_106C3()
    {
    }

    public virtual void Start()
    {
        // The float Random.Range includes both ends, and the speed is never changed afterwards.
        XPosMovingValue = UnityEngine.Random.Range(0.001f, 0.004f);
        if((UnityEngine.Random.Range(0, 2) == 0))
        {
        Quaternion tmpRot = gameObject.transform.rotation;
        tmpRot.y = 180;
        gameObject.transform.rotation = tmpRot;
            Direction = enumLarvaDirection.right;
        }
        else
            Direction = enumLarvaDirection.left;
    }

    public virtual void Update()
    {
        thisMoving();
        RangeOfMoving();
    }

    public virtual void thisMoving()
    {
        // Any heading other than left moves the snail right.
        if((Direction == enumLarvaDirection.left))
        {
            float tmpPosValue = gameObject.transform.position.x - XPosMovingValue;
            Vector3 tmpPos = gameObject.transform.position;
            tmpPos.x = tmpPosValue;
            gameObject.transform.position = tmpPos;
        }
        else
        {
            float tmpPosValue2 = gameObject.transform.position.x + XPosMovingValue;
            Vector3 tmpPos = gameObject.transform.position;
            tmpPos.x = tmpPosValue2;
            gameObject.transform.position = tmpPos;
        }
    }

    public virtual void RangeOfMoving()
    {
        // These bounds are wider than those of the other walkers; e.g. x 13.002 while heading
        // right switches to left and sets the rotation's y component to 0.
        if((gameObject.transform.position.x <= -13))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.y = 180;
            gameObject.transform.rotation = tmpRot;
            Direction = enumLarvaDirection.right;
        }
        else if((gameObject.transform.position.x >= 13))
        {
            Quaternion tmpRot = gameObject.transform.rotation;
            tmpRot.y = 0;
            gameObject.transform.rotation = tmpRot;
            Direction = enumLarvaDirection.left;
        }
    }


    public virtual void Main()
    {
    }
}

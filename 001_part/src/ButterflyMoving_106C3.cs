/*
 * Moves a butterfly sideways by a fixed 0.01 units per Update and drifts it up or down by
 * YPosMaxValue, which keeps being randomized again. Start picks left or right at random. Each
 * Update starts setMovingValue, applies fly, then runs RangeOfMoving, which reverses direction at
 * x ±11.3 and clamps y between -58 and -41.5.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ButterflyMoving_106C3 : MonoBehaviour
{
    public enumButterflyDirection Direction;

    public float XPosMovingValue;
    public float YPosMaxValue;


    public ButterflyMoving_106C3()
    {
        XPosMovingValue = 0.1f;
    }

    public virtual void Start()
    {
        if((UnityEngine.Random.Range(0, 2) == 0))
            Direction = enumButterflyDirection.right;
        else
            Direction = enumButterflyDirection.left;
    }

    public virtual void Update()
    {
        // A fresh coroutine starts every frame, so YPosMaxValue is rewritten again and again as
        // earlier waits expire.
        StartCoroutine(setMovingValue());
        fly();
        RangeOfMoving();
    }

    public virtual IEnumerator setMovingValue()
    {
        // Waits a random 0 to 1.5 s, then picks a vertical step between -0.025 and 0.025 per
        // frame.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, 1.5f));

        YPosMaxValue = UnityEngine.Random.Range(0, 0.05f) - 0.025f;
    }

    public virtual void fly()
    {
        float tmpPosValue = gameObject.transform.position.y + YPosMaxValue;
        Vector3 tmpPos = gameObject.transform.position;
        tmpPos.y = tmpPosValue;
        gameObject.transform.position = tmpPos;
        if((Direction == enumButterflyDirection.left))
        {
            float tmpPosValue2 = gameObject.transform.position.x - 0.01f;
            tmpPos = gameObject.transform.position;
            tmpPos.x = tmpPosValue2;
            gameObject.transform.position = tmpPos;
        }
        else
        {
            float tmpPosValue3 = gameObject.transform.position.x + 0.01f;
            tmpPos = gameObject.transform.position;
            tmpPos.x = tmpPosValue3;
            gameObject.transform.position = tmpPos;
        }
    }

    /// <summary>
    /// The horizontal bounds only flip direction, so the butterfly can pass ±11.3 by one step
    /// before turning back. The vertical bounds snap the position instead; e.g. y -41.49 becomes
    /// -41.5.
    /// </summary>
    public virtual void RangeOfMoving()
    {
        if((gameObject.transform.position.x <= -11.3f))
        {
            Direction = enumButterflyDirection.right;
        }
        else if((gameObject.transform.position.x >= 11.3f))
        {
            Direction = enumButterflyDirection.left;
        }
        if((gameObject.transform.position.y > -41.5f))
        {
        Vector3 tmpPos = gameObject.transform.position;
        tmpPos.y = -41.5f;
        gameObject.transform.position = tmpPos;
        }
        if((gameObject.transform.position.y < -58))
        {
        Vector3 tmpPos = gameObject.transform.position;
        tmpPos.y = -58;
        gameObject.transform.position = tmpPos;
        }
    }


    public virtual void Main()
    {
    }
}

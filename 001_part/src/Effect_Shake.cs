/*
 * Wobbles one target about its Y axis in repeating cycles after an initial wait. TimeCheck waits
 * startDelayTime once, then alternates a delayTime pause with swings spaced speed seconds apart.
 * UpdateMotion does each swing and sets bDelayTime to end a cycle. OnEnable undoes any swing left
 * by a disable mid-cycle and restarts the loop, and OnDisable stops it.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Effect_Shake : MonoBehaviour
{
    public GameObject obj_Target;

    public float speed = 0.5f;
    public float rotation; 
    public float delayTime = 2;
    public int totalCount = 10;
    public float startDelayTime; //시작시, 대기시간.

    private bool bSpeedCheck;
    private bool bDelayTime = true;
    private bool bStartAction = true;

    private int count;

    void OnEnable()
    {
        bStartAction = true;
        bDelayTime = true;
        bSpeedCheck = false;
        // count holds the next step, so an odd count means the target sits at -rotation and an
        // even nonzero count means +rotation; e.g. count 3 follows step 2, which left -rotation,
        // so turning by +rotation restores zero.
        if (count % 2 == 1)
            obj_Target.transform.Rotate(0, rotation, 0);
        else if (count > 0)
            obj_Target.transform.Rotate(0, -rotation, 0);
        count = 0;

        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
        Debug.Log("awake");
    }

    void OnDisable()
    {
        StopCoroutine("TimeCheck");
    }

    void Start()
    {
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
        // Start runs after the first OnEnable, so TimeCheck is restarted here; doubling keeps each
        // cycle's step count even so it ends level.
        totalCount *= 2;
    }

    void Update()
    {
        
    }

    void UpdateMotion()
    {

        if (!bSpeedCheck || bDelayTime)
            return;

        if (count == 0)
            obj_Target.transform.Rotate(0, -rotation, 0);
        else if (count % 2 == 0)
            obj_Target.transform.Rotate(0, -rotation * 2, 0);
        else
            obj_Target.transform.Rotate(0, rotation * 2, 0);

        
        if (totalCount <= count)
        {
            obj_Target.transform.Rotate(0, rotation, 0);
            count = -1;
            bDelayTime = true;
        }
        count++;

    }

    IEnumerator TimeCheck()
    {
        while (true)
        {

            if(bStartAction)
            {
                yield return new WaitForSeconds(startDelayTime);
                bStartAction = false;
            }
            else if (!bDelayTime)
            {
                yield return new WaitForSeconds(speed);
                bSpeedCheck = true;

                UpdateMotion();
            }
            else
            {
                yield return new WaitForSeconds(delayTime);
                bDelayTime = false;
            }

            yield return null;
        }
    }
}

/*
 * Picks a random target whose matching collision object is still active and wobbles it about its Y
 * axis as a hint, repeating until no item is left. TimeCheck is the single looping coroutine.
 * After delayTime it awaits SetRandomValue, which sets selectedID and clears bDelayTime. It then
 * calls UpdateMotion once every speed seconds until the cycle ends and bDelayTime is set again.
 * CheckEnableItem sets bGameEnd once every collision object is inactive, which idles the loop.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class Effect_SelectLeading : MonoBehaviour
{
    public GameObject[] obj_Target;
    public GameObject[] obj_Collision;
    
    public float speed = 0.5f;
    public float rotation;
    public float delayTime = 2;
    public int totalCount = 10;

    private bool bSpeedCheck;
    private bool bDelayTime = true;

    private bool bGameEnd;
    private int count;    
    private int selectedID;
    private int disable_Item_Count = 0;

    void OnAwake()
    {
        Debug.Log("----------awake");
    }

    void OnStop()
    {
        Debug.Log("----------stop");

    }

    void OnDisable()
    {
        Debug.Log("---------disable");
    }

    void OnEnable()
    {
        Debug.Log("-------------enable");
    }

    void Start()
    {
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
        // Doubling keeps the step count even so a cycle ends back at the starting angle; 10
        // becomes 20.
        totalCount *= 2;
    }

    void UpdateMotion()
    {

        if (!bSpeedCheck || bDelayTime)
            return;
        
        if (count == 0)
            obj_Target[selectedID].transform.Rotate(0, -rotation, 0);
        else if (count % 2 == 0)
            obj_Target[selectedID].transform.Rotate(0, -rotation * 2, 0);
        else
            obj_Target[selectedID].transform.Rotate(0, rotation * 2, 0);

        // With totalCount 20, step 0 turns by -rotation, odd steps by +2×rotation and even steps
        // by -2×rotation, so step 20 leaves the target at -rotation and this extra turn returns it
        // to zero; the -1 becomes 0 below for the next cycle.
        if (totalCount <= count)
        {
            obj_Target[selectedID].transform.Rotate(0, rotation, 0);
            count = -1;
            bDelayTime = true;
        }
        count++;
    }
    
    IEnumerator TimeCheck()
    {
        while(true)
        {
            // Once the game has ended, the loop only waits one frame per pass and never moves a
            // target again.
            if (bGameEnd)
            {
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
                // Waits for the pick, so that a pick still looking cannot change selectedID mid-shake.
                yield return StartCoroutine(SetRandomValue());
            }

            yield return null;
        }
    }

    IEnumerator SetRandomValue()
    {   
        selectedID = UnityEngine.Random.Range(0, obj_Target.Length);
        
        // obj_Collision is indexed by target index, so it needs at least obj_Target.Length
        // entries.
        while(!CheckEnableItem(selectedID))
        {
            yield return new WaitForSeconds(1);
            selectedID = UnityEngine.Random.Range(0, obj_Target.Length);

            if(bGameEnd)
            {
                break;
            }

            yield return null;
        }

        bDelayTime = false;
    }


    public bool CheckEnableItem(int index)
    {
        // A failed check ends the hint once every item is disabled.
        bool bEnable = obj_Collision[index].active;
        
        if (!bEnable)
        {
            disable_Item_Count = 0;
            for (int i = 0; i < obj_Target.Length; i++) if (!obj_Collision[i].active) disable_Item_Count++;
            if (disable_Item_Count >= obj_Target.Length)
                bGameEnd = true;
        }

        return bEnable;
    }
}

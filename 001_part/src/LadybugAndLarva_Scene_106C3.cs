/*
 * Runs a tap-to-stamp activity with one pool of bug prefabs. Each accepted click, while fewer than
 * TOTALSELECTSCOUNT picks have been made, spawns a random prefab near the pointer ray's origin,
 * counts the pick, drops the stamp there and shows a dialogue chosen by the same index. Index
 * pairs 0–1, 2–3 and 4–5 share a spawn offset and a dialogue set, and indexes above 5 spawn
 * nothing and show no dialogue. Touch is cleared on each pick and restored only through
 * EnableTouch, and after every click isEnding decides whether to show the end scene three seconds
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LadybugAndLarva_Scene_106C3 : MonoBehaviour
{
    public GameObject[] arrBugObject;

    public Camera effect2DCamera;
    public Camera TouchEffectCamera;

    public uint TOTALSELECTSCOUNT;
    public uint nowSelectCounter;

    public bool TouchEnable; // 터치 영역 활성화

    public GameObject ActiveEndScene; // 마지막 씬 활성화
    public GameObject[] LadybugDialogue;
    public GameObject[] LarvaDialogue;
    public GameObject[] SnailDialogue;

    public GameObject[] TouchEffect01;
    public GameObject stampObject; // 도장 오브젝트

    public AudioClip stampSound;

    private Ray ray;
    private Ray ray3D;


    public LadybugAndLarva_Scene_106C3()
    {
        TOTALSELECTSCOUNT = 9;
        TouchEnable = true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0) && (GetTouch()))
        {
            // The limit is checked before anything else, so clicks made after it is reached only
            // start isEnding again.
            if ((nowSelectCounter < TOTALSELECTSCOUNT))
            {
                DisableTouch();
                ray = effect2DCamera.ScreenPointToRay(Input.mousePosition);
                ray3D = TouchEffectCamera.ScreenPointToRay(Input.mousePosition);

                // The same index picks the prefab and, through setDialogue, the dialogue group, so
                // the creature and its speech stay matched.
                int rndNum = UnityEngine.Random.Range(0, arrBugObject.Length);
                // Sets the chosen prefab's scale to 15 on each axis before it is cloned, so the
                // new instance starts at that scale.
                Vector3 tmpScale = arrBugObject[rndNum].gameObject.transform.localScale;
                tmpScale.x = 15;
                arrBugObject[rndNum].gameObject.transform.localScale = tmpScale;
                tmpScale = arrBugObject[rndNum].gameObject.transform.localScale;
                tmpScale.y = 15;
                arrBugObject[rndNum].gameObject.transform.localScale = tmpScale;
                tmpScale = arrBugObject[rndNum].gameObject.transform.localScale;
                tmpScale.z = 15;
                arrBugObject[rndNum].gameObject.transform.localScale = tmpScale;

                // Each pair has its own spawn offset from the ray origin; e.g. index 2 with an
                // origin of (1, -95) spawns at (-1, -94.75, 10). The stamp always lands on the
                // origin itself at z 10.
                switch(rndNum)
                {
                    case 0 :
                    case 1 :
                {
                    Instantiate(arrBugObject[rndNum], new Vector3(ray.origin.x, ray.origin.y + 0.4f, 10.0f), Quaternion.identity);
                    stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10.0f);
                    break;
                }
                    case 2:
                    case 3 :
                {
                    Instantiate(arrBugObject[rndNum], new Vector3(ray.origin.x - 2.0f, ray.origin.y + 0.25f, 10.0f), Quaternion.identity);
                    stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10.0f);
                    break;
                }
                    case 4 :
                    case 5 :
                {
                    Instantiate(arrBugObject[rndNum], new Vector3(ray.origin.x - 0.2f, ray.origin.y - 0.1f, 10.0f), Quaternion.identity);
                    stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y, 10.0f);
                    break;
                }
                }
                            
                // The counter rises here, so nowSelectCounter minus one is this pick's slot for
                // SetTouchEffect01.
                nowSelectCounter += 1;

                stampObject.active = true;
                // MoveFrom jumps the stamp to y -10 and eases it back to its set position over 0.3
                // s, then calls setStampObject on this object.
                iTween.MoveFrom(
                    stampObject,
                    iTween.Hash("y", -10f,
                        "time", 0.3f,
                        "delay", 0,
                        "easeType", "easeOutCubic",
                        "oncomplete", "setStampObject",
                        "oncompletetarget", gameObject));
                setDialogue(rndNum);
            }
            StartCoroutine(isEnding());
        }
    }

    /// <summary>
    /// Shows the effect slot for the latest pick at ray3D's origin with z 5. At least one pick must
    /// have been made, because at zero the uint subtraction wraps.
    /// </summary>
    public virtual void SetTouchEffect01()
    {
        TouchEffect01[nowSelectCounter - 1].gameObject.transform.position = new Vector3(ray3D.origin.x, ray3D.origin.y, 5.0f);
        TouchEffect01[nowSelectCounter - 1].active = true;
    }

    /// <summary>
    /// Plays the stamp sound once, waits half a second, then lifts the stamp 20 units over 0.3 s.
    /// </summary>
    public virtual IEnumerator setStampObject()
    {
        audio.PlayOneShot(stampSound);
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(
            stampObject,
            iTween.Hash("y", stampObject.gameObject.transform.position.y + 20,
                        "time", 0.3f,
                        "delay", 0,
                        "easeType", "linear"));
    }

    /// <summary>
    /// Shows one random dialogue from the set that matches the prefab index. The int Random.Range
    /// excludes its upper bound, and an index outside 0 to 5 shows none.
    /// </summary>
    public virtual void setDialogue(int tmp)
    {
        switch(tmp)
        {
            case 0:
                case 1:
            {
                int rndNum = UnityEngine.Random.Range(0, LadybugDialogue.Length);
                LadybugDialogue[rndNum].active = true;
                break;
            }
            case 2:
                case 3:
            {
                int rndNum = UnityEngine.Random.Range(0, LarvaDialogue.Length);
                LarvaDialogue[rndNum].active = true;
                break;
            }
            case 4:
                case 5:
            {
                int rndNum = UnityEngine.Random.Range(0, SnailDialogue.Length);
                SnailDialogue[rndNum].active = true;
                break;
            }
        }
    }

    public virtual IEnumerator isEnding()
    {
        // Ends at once until the limit is reached; after that, waits three seconds and activates
        // the end scene.
        if ((nowSelectCounter >= TOTALSELECTSCOUNT))
        {
            yield return new WaitForSeconds(3);
            ActiveEndScene.active = true;
        }
    }


    public virtual void EnableTouch()
    {
        Debug.Log("==== EnableTouch");
        TouchEnable = true;
    }

    public virtual void DisableTouch()
    {
        Debug.Log("==== DisableTouch");
        TouchEnable = false;
    }

    public virtual bool GetTouch()
    {
        return TouchEnable;
    }
    
    public virtual void Main()
    {
    }
}

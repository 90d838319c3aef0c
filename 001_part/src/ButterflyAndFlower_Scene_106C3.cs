/*
 * Runs a tap-to-stamp activity. Each accepted click, while fewer than TOTALSELECTSCOUNT picks have
 * been made, turns the pointer into a world ray through effect2DCamera and uses the ray's height
 * to choose a butterfly or a flower. It then spawns a random prefab of that kind, shows a random
 * matching dialogue and drops the stamp. Touch is switched off on every accepted pick; EnableTouch
 * turns it back on, and nothing in this class calls it. The stamp tween names setStampObject as
 * its completion callback, and after each click isEnding shows the end scene three seconds after
 * the counter reaches the total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ButterflyAndFlower_Scene_106C3 : MonoBehaviour
{
    public GameObject[] arrButterflyObject;
    public GameObject[] arrFlowerObject;

    public Camera effect2DCamera;
    public Camera TouchEffectCamera;

    /// <summary>
    /// Number of picks allowed before the end scene; the constructor sets it to 9, and
    /// nowSelectCounter counts up toward it.
    /// </summary>
    public uint TOTALSELECTSCOUNT;
    public uint nowSelectCounter;

    public bool TouchEnable; // 터치 영역 활성화

    public GameObject ActiveEndScene; // 마지막 씬 활성화
    public GameObject[] ButterflyDialogue;
    public GameObject[] FlowerDialogue;

    public GameObject[] TouchEffect01;
    public GameObject stampObject; // 도장 오브젝트

    public AudioClip stampSound;

    /// <summary>
    /// Pointer rays saved on each click: ray places the spawn and the stamp, and ray3D is read
    /// later by SetTouchEffect01.
    /// </summary>
    private Ray ray;
    private Ray ray3D;


    public ButterflyAndFlower_Scene_106C3()
    {
        TOTALSELECTSCOUNT = 9;
        TouchEnable = true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // A click is handled only while TouchEnable is true; it is cleared on each pick below, so
        // further clicks are ignored until EnableTouch runs.
        if (Input.GetMouseButtonDown(0) && (GetTouch()))
        {
            ray = effect2DCamera.ScreenPointToRay(Input.mousePosition);
            ray3D = TouchEffectCamera.ScreenPointToRay(Input.mousePosition);

            if ((nowSelectCounter < TOTALSELECTSCOUNT))
            {
                // A ray origin y of -50 or above selects a butterfly, and below -50 a flower; e.g.
                // an origin y of -60 puts a flower at (x+0.8, -60.8, 10) and the stamp at (x,
                // -60.5, 10).
                if (!(ray.origin.y < -50))
                {
                    DisableTouch();
                    // Random.Range with int arguments excludes the upper bound, so arrNum is a
                    // valid index for any non-empty array.
                    int arrNum = UnityEngine.Random.Range(0, arrButterflyObject.Length);
                    // Sets the chosen prefab's scale to 15 on each axis before it is cloned, so
                    // the new instance starts at that scale.
                    Vector3 tmpScale = arrButterflyObject[arrNum].gameObject.transform.localScale;
                    tmpScale.x = 15;
                    arrButterflyObject[arrNum].gameObject.transform.localScale = tmpScale;
                    tmpScale = arrButterflyObject[arrNum].gameObject.transform.localScale;
                    tmpScale.y = 15;
                    arrButterflyObject[arrNum].gameObject.transform.localScale = tmpScale;
                    tmpScale = arrButterflyObject[arrNum].gameObject.transform.localScale;
                    tmpScale.z = 15;
                    arrButterflyObject[arrNum].gameObject.transform.localScale = tmpScale;

                    Instantiate(arrButterflyObject[arrNum], new Vector3(ray.origin.x - 1.0f, ray.origin.y - 0.8f, 10.0f), Quaternion.identity);

                    int rndNum = UnityEngine.Random.Range(0, ButterflyDialogue.Length);
                    ButterflyDialogue[rndNum].active = true;

                    stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y - 0.7f, 10.0f);
                    stampObject.active = true;
                    // MoveFrom jumps the stamp to y -10 and eases it back to the position set
                    // above over 0.3 s, then calls setStampObject on this object.
                    iTween.MoveFrom(
                        stampObject,
                        iTween.Hash("y", -10f,
                            "time", 0.3f,
                            "delay", 0,
                            "easeType", "easeOutCubic",
                            "oncomplete", "setStampObject",
                            "oncompletetarget", gameObject));
                    nowSelectCounter += 1;
                }
                else
                {
                    DisableTouch();
                    // Same steps as the butterfly branch, with the flower arrays, an x offset of
                    // +0.8 instead of -1.0 and the stamp 0.5 below the origin instead of 0.7.
                    int arrNum = UnityEngine.Random.Range(0, arrFlowerObject.Length);
                    Vector3 tmpScale = arrFlowerObject[arrNum].gameObject.transform.localScale;
                    tmpScale.x = 15;
                    arrFlowerObject[arrNum].gameObject.transform.localScale = tmpScale;
                    tmpScale = arrFlowerObject[arrNum].gameObject.transform.localScale;
                    tmpScale.y = 15;
                    arrFlowerObject[arrNum].gameObject.transform.localScale = tmpScale;
                    tmpScale = arrFlowerObject[arrNum].gameObject.transform.localScale;
                    tmpScale.z = 15;
                    arrFlowerObject[arrNum].gameObject.transform.localScale = tmpScale;

                    Instantiate(arrFlowerObject[arrNum], new Vector3(ray.origin.x + 0.8f, ray.origin.y - 0.8f, 10.0f), Quaternion.identity);

                    int rndNum = UnityEngine.Random.Range(0, FlowerDialogue.Length);
                    FlowerDialogue[rndNum].active = true;
                    
                    stampObject.gameObject.transform.position = new Vector3(ray.origin.x, ray.origin.y - 0.5f, 10.0f);
                    stampObject.active = true;
                    iTween.MoveFrom(
                        stampObject,
                        iTween.Hash("y", -10f,
                            "time", 0.3f,
                            "delay", 0,
                            "easeType", "easeOutCubic",
                            "oncomplete", "setStampObject",
                            "oncompletetarget", gameObject));
                            
                    nowSelectCounter += 1;
                }
            }
            // Started on every click that passes the touch check, including clicks after the
            // limit; isEnding itself decides whether the end scene is due.
            StartCoroutine(isEnding());
        }
    }

    /// <summary>
    /// Places the effect slot for the latest pick at ray3D's origin with z 5 and shows it. The
    /// index is nowSelectCounter minus one, so at least one pick must have been made; at zero the
    /// uint subtraction wraps.
    /// </summary>
    public virtual void SetTouchEffect01()
    {
        TouchEffect01[nowSelectCounter - 1].gameObject.transform.position = new Vector3(ray3D.origin.x, ray3D.origin.y, 5.0f);
        TouchEffect01[nowSelectCounter - 1].active = true;
    }

    /// <summary>
    /// Plays the stamp sound once, waits half a second, then moves the stamp 20 units above its
    /// current y over 0.3 s.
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


    public virtual IEnumerator isEnding()
    {
        // Ends at once when the limit is not reached; once it is reached, waits three seconds
        // before activating the end scene.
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

/*
 * Clears any objects tagged to survive scene loads, then loads the first configured scene half a
 * second later. Unity runs Start as a coroutine, so the clean-up always happens before the wait
 * and the load.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Controller_GoToStart : MonoBehaviour
{
    public string GoToScene_01;

    public string GoToScene_02;

    public string GoToDevVersion;

    /// <summary>
    /// Inspector-serialized values replace these constructor defaults on scene objects.
    /// </summary>
    public Controller_GoToStart()
    {
        this.GoToScene_01 = "SOLVEREL_Landing_Korea";
        this.GoToScene_02 = "SOLVEREL_Landing_English";
        this.GoToDevVersion = "SelectEpisode_Download";
    }

    public new virtual IEnumerator Start()
    {
        // Runs first so the tagged objects are gone before the next scene loads.
        this.DestroyObject();
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(this.GoToScene_01);
        yield break;
    }

    public new virtual void DestroyObject()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("DontDestroyObject");
        if (!RuntimeServices.EqualityOperator(array, null))
        {
            int num = 0;
            GameObject[] array2 = array;
            for (int length = array2.Length; num < length; num++)
            {
                UnityEngine.Object.Destroy(array2[num].gameObject);
                MonoBehaviour.print("Destroy==");
            }
        }
    }

    /// <summary>
    /// Empty; nothing in this class calls it.
    /// </summary>
    public new virtual void Main()
    {
    }
}

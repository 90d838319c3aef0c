/*
 * At start, gets the Animator on obj by its type name, waits time seconds and then enables it, so
 * an animator that was disabled elsewhere begins playing after that delay.
 */
using System;
using UnityEngine;
using UnityScript;

[Serializable]
public class animatorOn : MonoBehaviour
{
    private Animator ani;

    public GameObject obj;

    public float time;

    public animatorOn()
    {
    }

    public virtual System.Collections.IEnumerator Start()
    {
        ani = ((Animator)obj.GetComponent("Animator"));
        yield return new WaitForSeconds(time);
        ani.enabled = true;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

/*
 * At start, gets the Animator on obj by its type name and disables it, which stops that object's
 * animation until something turns it back on.
 */
using System;
using UnityEngine;
using UnityScript;

[Serializable]
public class animatorOff : MonoBehaviour
{
    private Animator ani;

    public GameObject obj;

    public animatorOff()
    {
    }

    public virtual void Start()
    {
        ani = ((Animator)obj.GetComponent("Animator"));
        ani.enabled = false;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

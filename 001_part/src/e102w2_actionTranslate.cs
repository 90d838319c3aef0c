/*
 * Adds an extra downward push to acorn. ActionStart waits 0.2 s and then sets acornbool, and from
 * then on every FixedUpdate subtracts yTrans from the acorn's y, on top of any other movement.
 * AcornSpeedorigin, sent by the collider listener on ground contact, clears the flag. Start only
 * waits time seconds and then does nothing more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class e102w2_actionTranslate : MonoBehaviour
{
    public GameObject acorn;

    public float time;

    public bool acornbool;

    public float yTrans;

    public e102w2_actionTranslate()
    {
    }

    public virtual System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(time);
    }

    public virtual void FixedUpdate()
    {
        if (acornbool)
            AcornspeedDown();
    }

    public virtual System.Collections.IEnumerator ActionStart()
    {
        yield return new WaitForSeconds(0.2f);
        acornbool = true;
    }

    public virtual void AcornspeedDown()
    {
        acorn.transform.position = acorn.transform.position - new Vector3(0, yTrans, 0);
    }

    public virtual void AcornSpeedorigin()
    {
        acornbool = false;
    }

    public virtual void Main()
    {
    }
}

/*
 * Plays snow_drop01 on targetObject_02 and, a quarter second later, snow_drop02 on
 * targetObject_01. playAni is a coroutine, so it must be started with StartCoroutine for the
 * second animation to run.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class s204C2_Animation_Snow : MonoBehaviour
{
#region Fields

    public GameObject targetObject_01;
    public GameObject targetObject_02;

#endregion

    public s204C2_Animation_Snow()
    {
    }

#region Methods

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator playAni()
    {
        targetObject_02.animation.Play("snow_drop01");
        yield return new WaitForSeconds(0.25f);
        targetObject_01.animation.Play("snow_drop02");
    }

    public virtual void Main()
    {
    }

#endregion
}

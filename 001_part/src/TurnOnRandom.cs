/*
 * When sent ActionStart, picks index 0 or 1 at random (integer Range excludes its upper bound) and
 * activates that entry of obj, so obj needs at least two entries.
 */
using System;
using UnityEngine;
using UnityScript;

[Serializable]
public class TurnOnRandom : MonoBehaviour
{
    public GameObject[] obj;

    public int Rnum;

    public TurnOnRandom()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void ActionStart()
    {
        Rnum = UnityEngine.Random.Range(0, 2);
        obj[Rnum].SetActive(true);
    }

    public virtual void Main()
    {
    }
}

/*
 * Holds a step's numeric ID, set after it is created, and two jump targets, jumpPos[0] for the
 * character and jumpPos[1] for the lamp, so jumpPos needs at least two entries.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Step_227C1 : MonoBehaviour
{
	public Transform[] jumpPos;
	int id;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual int GetID()
	{
		return id;
	}

	public virtual void  SetID(int i)
	{
		id = i;
	}

	public virtual Transform GetDoraJumpPos()
	{
		return jumpPos[0];
	}

	public virtual Transform GetLampJumpPos()
	{
		return jumpPos[1];
	}

	public virtual void  Main()
	{
	}
}

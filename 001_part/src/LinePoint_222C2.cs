/*
 * Holds a colour tag of type ep222C2_LinePoint that defaults to none, with no behaviour of its
 * own.
 */
using System;
using UnityEngine;

[Serializable]
public class LinePoint_222C2 : MonoBehaviour
{
	public ep222C2_LinePoint color;

	public LinePoint_222C2()
	{
		color = ep222C2_LinePoint.none;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

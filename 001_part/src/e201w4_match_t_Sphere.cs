/*
 * Carries only a public integer, myNumber, for other code to read.
 */
using System;
using UnityEngine;

[Serializable]
public class e201w4_match_t_Sphere
	: MonoBehaviour
{
	public int myNumber= 0;
	 public virtual void Start()
		{
		return;
		}
	 public virtual void Update()
		{
		return;
		}
	 public virtual void Main()
		{
		return;
		}
}

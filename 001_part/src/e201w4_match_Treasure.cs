/*
 * Holds per-object data: a success flag that Set_Success turns on and nothing here turns off, a
 * camera number with getter and setter, and a public letter string.
 */
using System;
using UnityEngine;

[Serializable]
public class e201w4_match_Treasure
	: MonoBehaviour
{
	 private bool onSuccess= false;
	public int myCamera_Number= 0;
	public String myAlphabet= null;
	 public virtual void Start()
		{
		return;
		}
	 public virtual void Update()
		{
		return;
		}
	 public virtual bool Get_Success()
		{
		return onSuccess;
		}
	 public virtual void Set_Success()
		{
		onSuccess = true;
		return;
		}
	 public virtual void Set_myCamera_Number(int i)
		{
		myCamera_Number = i;
		return;
		}
	 public virtual int Get_myCamera_Number()
		{
		return myCamera_Number;
		}
	 public virtual void Main()
		{
		return;
		}
}

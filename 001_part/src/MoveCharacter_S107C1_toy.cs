/*
 * Holds a flag that clicks raise; the manager polls it each frame to start one hop.
 */
using UnityEngine;

public class MoveCharacter_S107C1_toy : MonoBehaviour 
{
	public bool moveEnable;

	public virtual void SetBool()
	{		
		moveEnable = true;
	}
	
	public virtual void SetBoolFalse()
	{		
		moveEnable = false;
	}
	
	public virtual bool GetBool()
	{
		return moveEnable;
	}

	public virtual void Main() {}
}

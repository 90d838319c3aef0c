/*
 * Moves an object along world z by the game manager's _MOVE_SPEED on each physics step while
 * isMovingObject is true. The game manager is found in Start by looking up the object named
 * "GameManager". When isEndDestroy is set, the object destroys itself as soon as its local z is 0
 * or more.
 */
using System;

using UnityEngine;
using Boo.Lang;

[Serializable]

public class ep202C3_ConfigMoveObject : MonoBehaviour
{
	private ep202C3_Game_Manager GameManager;	
	public Boolean 		isMovingObject;
	public Boolean 		isEndDestroy;
	
	public ep202C3_ConfigMoveObject ()
	{
	}
	
	public virtual void  Start()
	{
		isMovingObject = false;		
		Get_GameManager();
	}
	
	public virtual void  Get_GameManager()
	{
		GameObject gmg = GameObject.Find("GameManager");
		GameManager = (ep202C3_Game_Manager) gmg.GetComponent("ep202C3_Game_Manager");
	}
	
	public virtual void  FixedUpdate()
	{
		if(isMovingObject){			
			this.gameObject.transform.position = (this.gameObject.transform.position + new Vector3(0.0f, 0.0f, GameManager._MOVE_SPEED) );
		}
		
		// The destroy check runs even when the object is not moving.
		if(this.gameObject.transform.localPosition.z >= 0 && isEndDestroy) UnityEngine.Object.Destroy(this.gameObject);
	}
	public virtual void  Set_Enable_MovingObject()
	{
		isMovingObject = true;
	}
	public virtual void  Set_isMovingObject(bool b)
	{
		isMovingObject = b;
	}
	public virtual bool  Get_isMovingObject()
	{
		return isMovingObject;
	}
	
	public virtual void  Main()
	{
	}
}

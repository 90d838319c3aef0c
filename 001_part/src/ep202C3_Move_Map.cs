/*
 * Scrolls two map pieces toward positive z by the game manager's _MOVE_SPEED on each physics step.
 * When a piece reaches z 8.92, it jumps to (0, 0, -19.13), so the two pieces loop. Start looks up
 * the object named "GameManager" and reads its ep202C3_Game_Manager component; the scene needs
 * both. Nothing moves while the speed is 0 or below.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ep202C3_Move_Map : MonoBehaviour
{
	private ep202C3GameState gameState;
	
	public ep202C3_Move_Map()
	{
		// On the first Update, eStart sets the positions, eSetMoveTween moves the maps once more
		// on the next frame, then the state rests in eStandBy.
		gameState = ep202C3GameState.eStart;
	}
	
	private ep202C3_Game_Manager GameManager;
	
	[HideInInspector]
	public GameObject moveMap01;
	
	[HideInInspector]
	public GameObject moveMap02;
	
	[HideInInspector]
	public bool isMoving    = false;
	
	private Vector3 movePosition01;
	
	private Vector3 movePosition02;
	
	private Vector3 movePosition03;
	
	public virtual void Start()
	{
		Get_GameManager();
	}
	
	public virtual void Get_GameManager()
	{
		GameObject temp_Manager = GameObject.Find("GameManager");
		this.GameManager = (ep202C3_Game_Manager)temp_Manager.GetComponent("ep202C3_Game_Manager");
	}
	
	public virtual void Update()
	{
		GameState();
	}
	
	public virtual void FixedUpdate()
	{
		Set_Move_Map();
	}
	
	public virtual void GameState()
	{
		switch (gameState)
		{
			case ep202C3GameState.eStart:
			// Of these three fields, only movePosition03 is read, by Set_Position_Map;
			// Set_Move_Map uses locals of the other two names.
			movePosition01 = new Vector3(0f, 0f, 8.92f);
			movePosition02 = new Vector3(0f, 0f, -5.13f);
			movePosition03 = new Vector3(0f, 0f, -19.13f);
			gameState = ep202C3GameState.eSetMoveTween;
			break;
			case ep202C3GameState.eSetMoveTween:
			Set_Move_Map();
			gameState = ep202C3GameState.eStandBy;
			break;
			case ep202C3GameState.eStandBy:
			break;
		}
	}
	
	public virtual void Set_Move_Map()
	{
		if (this.GameManager._MOVE_SPEED <= 0f)
		{
		}
		else
		{
			float tmpZ = this.moveMap01.gameObject.transform.position.z + this.GameManager._MOVE_SPEED;
			Vector3 movePosition01 = this.moveMap01.gameObject.transform.position;
			float z;
			movePosition01.z = z = tmpZ;
			this.moveMap01.gameObject.transform.position = movePosition01;
			float tmpZ2 = this.moveMap02.gameObject.transform.position.z + this.GameManager._MOVE_SPEED;
			Vector3 movePosition02 = this.moveMap02.gameObject.transform.position;
			float z2;
			movePosition02.z = z2 = tmpZ2;
			this.moveMap02.gameObject.transform.position = movePosition02;
			// At most one piece resets per step, moveMap01 checked first. At speed 0.04, a piece
			// at z 8.90 moves to 8.94 and is placed at (0, 0, -19.13), which also resets its x and
			// y to 0.
			if (this.moveMap01.gameObject.transform.position.z >= 8.92f) this.Set_Position_Map(this.moveMap01.gameObject); else if (this.moveMap02.gameObject.transform.position.z >= 8.92f) this.Set_Position_Map(this.moveMap02.gameObject);
		}
	}
	
	public virtual void Set_Position_Map(GameObject setTarget)
	{
		setTarget.gameObject.transform.position = movePosition03;
	}
}

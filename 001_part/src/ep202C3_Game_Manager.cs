/*
 * Launches logs and animals down the lanes toward the player on a repeating timer, and reacts when
 * the player hits one. Other scripts request scheduling through the Set_ methods. Update then
 * starts the Random_Start_Object timer, and each tick launches either a log or an animal not yet
 * used, together with its paired rock. Once every animal has been used, the jaguar comes out with
 * both logs and the timer is cancelled. The collision handlers set _MOVE_SPEED to zero, which
 * ep202C3_Move_Map reads each physics step, and send input-lock messages to touch_Mng.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ep202C3_Game_Manager : MonoBehaviour
{
	/// <summary>
	/// Starts at eStart, which moves to eStandBy on the first frame. The two scheduling states are
	/// entered only through the Set_ methods, and each returns to eStandBy after one frame, so a
	/// request schedules the timer once.
	/// </summary>
	private ep202C3GameManagerState gameState;
	
	public ep202C3_Game_Manager()
	{
		gameState = ep202C3GameManagerState.eStart;
		// Per-step scroll distance that other scripts read; Global_Stop sets it to 0 and
		// Global_Resume restores this same 0.04.
		_MOVE_SPEED = 0.04f;
		move_Objects = new UnityScript.Lang.Array();
	}
	
	public float _MOVE_SPEED;
	
	public GameObject map_Controll;
	
	public Camera touch_Mng;
	
	public GameObject object_Log;
	
	public GameObject object_Log1;
	
	public GameObject[] start_Position;
	
	public GameObject[] end_Position;
	
	public GameObject[] other_Animal;
	
	public GameObject[] save_Animal_Path;
	
	/// <summary>
	/// Start fills this pool and random_Rock from other_Animal and rock in the same order, so index
	/// n of one pairs with index n of the other. Set_Start_Animal reads both at one index, which
	/// needs rock to have at least as many entries as other_Animal.
	/// </summary>
	public UnityScript.Lang.Array random_Animal = new UnityScript.Lang.Array();
	
	public GameObject jaguar;
	
	public GameObject[] rock;
	
	public UnityScript.Lang.Array random_Rock = new UnityScript.Lang.Array();
	
	public GameObject jaguar_Rock;
	
	public int animal_Show_Number;
	
	public GameObject successEffect;
	
	public GameObject failDialog;
	
	public GameObject successDialog;
	
	public GameObject save_Jaguar;
	
	public GameObject jaguar_Object;
	
	private GameObject now_Animal;
	
	private GameObject now_Rock;
	
	private UnityScript.Lang.Array move_Objects;
	
	private bool log_Coll;
	
	public virtual void Start()
	{
		Resources.UnloadUnusedAssets();
		int num = 0;
		num = 0;
		for (; num < other_Animal.Length; num++)
		{
			random_Animal.Push(other_Animal[num].gameObject);
		}
		num = 0;
		for (; num < rock.Length; num++)
		{
			random_Rock.Push(rock[num].gameObject);
		}
	}
	
	public virtual void Update()
	{
		GameState();
		EndMove_Object();
	}
	
	public virtual void GameState()
	{
		switch (gameState)
		{
			case ep202C3GameManagerState.eStart:
			gameState = ep202C3GameManagerState.eStandBy;
			break;
			case ep202C3GameManagerState.eStartInvokeRepeating:
			// First launch after 4 seconds, then one every 9 seconds.
			InvokeRepeating("Random_Start_Object", 4, 9);
			gameState = ep202C3GameManagerState.eStandBy;
			break;
			case ep202C3GameManagerState.eReStartInvokeRepeating:
			// Cancelling first stops a second repeating timer from stacking on the running one;
			// the restart waits 6 seconds instead of 4.
			CancelInvoke("Random_Start_Object");
			InvokeRepeating("Random_Start_Object", 6, 9);
			gameState = ep202C3GameManagerState.eStandBy;
			break;
			case ep202C3GameManagerState.eStandBy:
			break;
		}
	}
	
	public virtual void Set_eStartInvokeRepeating()
	{
		gameState = ep202C3GameManagerState.eStartInvokeRepeating;
	}
	
	public virtual void Set_eReStartInvokeRepeating()
	{
		Debug.Log("=======Set_eReStartInvokeRepeating==========");
		gameState = ep202C3GameManagerState.eReStartInvokeRepeating;
	}
	
	public virtual void ReSet_eStartInvokeRepeating()
	{
	}
	
	public virtual void Random_Start_Object()
	{
		// The integer Range excludes its upper bound, so ran_Type is 0, 1 or 2: a log one time in
		// three, an animal otherwise.
		int ran_Type = UnityEngine.Random.Range(0, 3);
		if (ran_Type == 0)
		{
			Set_Start_Log();
		}
		else
		{
			Set_Start_Animal();
		}
	}
	
	public virtual void EndMove_Object()
	{
		// Logs travel toward positive z; once one reaches z 1 it is parked at the first start
		// position and stopped until launched again. Both logs are checked every frame.
		if (object_Log.gameObject.transform.position.z < 1f)
		{
		}
		else
		{
			object_Log.gameObject.transform.position = start_Position[0].gameObject.transform.position;
			object_Log.SendMessage("Set_isMovingObject", false);
		}
		if (object_Log1.gameObject.transform.position.z < 1f)
		{
		}
		else
		{
			object_Log1.gameObject.transform.position = start_Position[0].gameObject.transform.position;
			object_Log1.SendMessage("Set_isMovingObject", false);
		}
	}
	
	public virtual void ReSet_Rock()
	{
	}
	
	public virtual void Set_Start_Log()
	{
		// Only object_Log is launched here; object_Log1 is only launched in the jaguar wave.
		int ranindex = UnityEngine.Random.Range(0, start_Position.Length);
		object_Log.gameObject.transform.position = start_Position[ranindex].gameObject.transform.position;
		object_Log.SendMessage("Set_isMovingObject", true);
	}
	
	public virtual void Set_Start_Animal()
	{
		// Animals are drawn without replacement; once the pool is empty, the next tick runs the
		// jaguar finale in the else branch.
		if (random_Animal.length > 0)
		{
			int ranType = UnityEngine.Random.Range(0, random_Animal.length);
			int i = UnityEngine.Random.Range(0, start_Position.Length);
			GameObject tmpObject = (GameObject)random_Animal[ranType];
			GameObject tmpObjectRock = (GameObject)random_Rock[ranType];
			now_Animal = tmpObject;
			now_Rock = tmpObjectRock;
			random_Animal.RemoveAt(ranType);
			random_Rock.RemoveAt(ranType);
			float xPos;
			// The animal keeps its own y and z and takes only the lane's x, while the rock takes
			// the whole lane start with y forced to 0; a lane start at (1.2, 0.5, -10) puts the
			// rock at (1.2, 0, -10).
			Vector3 v = tmpObject.gameObject.transform.position;
			xPos = start_Position[i].gameObject.transform.position.x;
			v.x = xPos;
			tmpObject.gameObject.transform.position = v;
			tmpObjectRock.gameObject.transform.position = start_Position[i].gameObject.transform.position;
			int yPos = 0;
			Vector3 v2 = tmpObjectRock.gameObject.transform.position;
			yPos = 0;
			v2.y = yPos;
			tmpObjectRock.gameObject.transform.position = v2;
			Vector3 endPosition = end_Position[i].gameObject.transform.position;
			endPosition.y = endPosition.y + 0.15f;
			Debug.Log("tmpObjectRock : " + ranType);
			tmpObject.SendMessage("Set_isMovingObject", true);
			tmpObjectRock.SendMessage("Set_isMovingObject", true);
		}
		else
		{
			// The jaguar uses start index 1 and the logs use 0 and 2, so start_Position needs at
			// least three entries; both logs are set 0.5 further along z.
			jaguar_Rock.gameObject.transform.position = start_Position[1].gameObject.transform.position;
			int yPos = 0;
			Vector3 v3 = jaguar_Rock.gameObject.transform.position;
			yPos = 0;
			v3.y = yPos;
			jaguar_Rock.gameObject.transform.position = v3;
			now_Animal = jaguar.gameObject;
			float xPos2;
			Vector3 v4 = jaguar.gameObject.transform.position;
			xPos2 = start_Position[1].gameObject.transform.position.x;
			v4.x = xPos2;
			jaguar.gameObject.transform.position = v4;
			jaguar.SendMessage("Set_isMovingObject", true);
			jaguar_Rock.SendMessage("Set_isMovingObject", true);
			object_Log.gameObject.transform.position = start_Position[0].gameObject.transform.position;
			float z = this.object_Log.gameObject.transform.position.z + 0.5f;
			Vector3 v5 = this.object_Log.gameObject.transform.position;
			float z2;
			v5.z = z2 = z;
			object_Log.gameObject.transform.position = v5;
			object_Log1.gameObject.transform.position = start_Position[2].gameObject.transform.position;
			float z3 = this.object_Log1.gameObject.transform.position.z + 0.5f;
			Vector3 v6 = this.object_Log1.gameObject.transform.position;
			float z4;
			v6.z = z4 = z3;
			object_Log1.gameObject.transform.position = v6;
			object_Log.SendMessage("Set_isMovingObject", true);
			object_Log1.SendMessage("Set_isMovingObject", true);
			// With no method name, this cancels every pending Invoke on this component, including
			// the launch timer, so nothing further launches until a Set_ method schedules it
			// again.
			CancelInvoke();
		}
	}
	
	public virtual void Log_Colleder()
	{
		// Shows the fail dialog, halts scrolling and locks input; one second later Aboid_Log has
		// the touch manager step the hero out of the lane.
		failDialog.SetActive(true);
		Global_Stop();
		touch_Mng.SendMessage("Set_Touch_Disable");
		Invoke("Aboid_Log", 1);
	}
	
	public virtual void Animal_Colleder(int animalType)
	{
		// Type 10 is the jaguar and does not reschedule launches; every other type restarts the
		// timer with the 6-second delay.
		if (animalType != 10)
		{
			Set_eReStartInvokeRepeating();
		}
		Success_Effect();
		Global_Stop();
		touch_Mng.SendMessage("Set_Touch_Disable");
		// Types 0 to 9 enable the matching save_Animal_Path entry and 10 enables save_Jaguar; any
		// other value enables no path.
		switch (animalType)
		{
			case 0:
			save_Animal_Path[0].SetActive(true);
			break;
			case 1:
			save_Animal_Path[1].SetActive(true);
			break;
			case 2:
			save_Animal_Path[2].SetActive(true);
			break;
			case 3:
			save_Animal_Path[3].SetActive(true);
			break;
			case 4:
			save_Animal_Path[4].SetActive(true);
			break;
			case 5:
			save_Animal_Path[5].SetActive(true);
			break;
			case 6:
			save_Animal_Path[6].SetActive(true);
			break;
			case 7:
			save_Animal_Path[7].SetActive(true);
			break;
			case 8:
			save_Animal_Path[8].SetActive(true);
			break;
			case 9:
			save_Animal_Path[9].SetActive(true);
			break;
			case 10:
			save_Jaguar.SetActive(true);
			break;
		}
	}
	
	public virtual void Success_Effect()
	{
		GameObject clone = null;
		// Places the effect at the most recently launched animal or jaguar, 0.25 lower in z, so an
		// animal must have been launched before this runs.
		Vector3 pos = now_Animal.gameObject.transform.position;
		pos.z -= 0.25f;
		clone = UnityEngine.Object.Instantiate(successEffect, pos, Quaternion.identity);
		clone.SetActive(true);
		Destroy(now_Rock);
		successDialog.SetActive(true);
	}
	
	public virtual void Aboid_Log()
	{
		touch_Mng.SendMessage("Aboid_Log");
	}
	
	public virtual void Exit_Colleder()
	{
		// Restores scrolling only; touch input is not re-enabled here.
		Global_Resume();
	}
	
	public virtual void Global_Stop()
	{
		_MOVE_SPEED = 0;
	}
	
	public virtual void Global_Resume()
	{
		_MOVE_SPEED = 0.04f;
	}
}

/*
 * Spawns obstacles at startPoint at random gaps of 1.5 to 3 seconds, tags each "UFO" and sends it
 * "moveOn", until completeCount have been made, then activates endingScene. StartCreateObstacle
 * begins a chain in which each CreateObstacle schedules the next through SetCreateTimer, so
 * StopCreateObstacle ends it by cancelling the pending Invoke. StopObstacleAll sends "moveOff" to
 * every object tagged UFO.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Create_227C2 : MonoBehaviour
{
	public Transform startPoint;
	public Transform endPoint;
	public GameObject[] obstacle;
	public GameObject[] soundCreate;
	public GameObject endingScene;
	public int completeCount = 20;
	int createCount;
	float minTime = 1.5f;
	float maxTime = 3;
	float minY;
	float maxY = 0.9f;
	float _MOVESPEED = 7;

	public virtual void  CreateObstacle()
	{
		// One index picks both the prefab and its soundCreate entry, so soundCreate needs at least
		// as many entries as obstacle.
		int rand = UnityEngine.Random.Range(0, obstacle.Length);
		GameObject ufo = null;
		switch (rand)
		{
			case 0:
				ufo = Instantiate(obstacle[rand], new Vector3(startPoint.position.x, startPoint.position.y, startPoint.position.z), Quaternion.Euler(new Vector3(270, 0, 0)));
				soundCreate[rand].SetActive(true);
				break;
			case 1:
				// Prefab 1 appears 2.3 units left of and 1 unit below startPoint; the other
				// indices appear at startPoint itself.
				ufo = Instantiate(obstacle[rand], new Vector3(startPoint.position.x - 2.3f, startPoint.position.y - 1f, startPoint.position.z), Quaternion.Euler(new Vector3(270, 0, 0)));
				soundCreate[rand].SetActive(true);
				break;
			default:
				ufo = Instantiate(obstacle[rand], new Vector3(startPoint.position.x, startPoint.position.y, startPoint.position.z), Quaternion.Euler(new Vector3(270, 0, 0)));
				soundCreate[rand].SetActive(true);
				break;
		}
		createCount++;
		ufo.gameObject.SendMessage("moveOn");
		ufo.tag = "UFO";
		// With completeCount 20, the twentieth spawn makes createCount 20, so no further timer is
		// set and the ending is shown instead.
		if (createCount < completeCount)
		{
			SetCreateTimer();
		}
		else
		{
			endingScene.SetActive(true);
		}
	}

	public virtual void  StartCreateObstacle()
	{
		SetCreateTimer();
	}

	public virtual void  StopCreateObstacle()
	{
		if (IsInvoking("CreateObstacle"))
		{
			CancelInvoke("CreateObstacle");
		}
	}

	public virtual void  SetCreateTimer()
	{
		float _time = UnityEngine.Random.Range(minTime, maxTime);
		Invoke("CreateObstacle", _time);
	}

	public virtual void  StopObstacleAll()
	{
		GameObject[] ufoAll = GameObject.FindGameObjectsWithTag("UFO");
		foreach (GameObject ufo in ufoAll)
		{
			ufo.gameObject.SendMessage("moveOff");
		}
	}

	public virtual void  Main()
	{
	}
}

/*
 * Scrolls two map segments left at speed units per second while StartScrollMap has enabled it, and
 * leapfrogs them. When this object's trigger meets c_SwapPoint01, map2 moves to map1's end point;
 * at c_SwapPoint02, map1 moves to map2's end point and map1Data is activated. StopScrollMap halts
 * the movement.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ScrollMap_223C3 : MonoBehaviour
{
	public float speed;
	public GameObject map1;
	public GameObject map1Data;
	public Transform map1EndPoint;
	public GameObject map2;
	public Transform map2EndPoint;
	bool isScrollMap;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (isScrollMap)
		{
			ScrollMap();
		}
	}

	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "c_SwapPoint01")
		{
			map2.transform.position = map1EndPoint.position;
		}
		else if (other.gameObject.name == "c_SwapPoint02")
		{
			map1.transform.position = map2EndPoint.position;
			map1Data.SetActive(true);
		}
	}

	public virtual void  ScrollMap()
	{
		Vector3 map1Position = map1.transform.position;
		// Scaling by Time.deltaTime makes the speed per second: at speed 10 and 0.02 s per frame
		// each map moves 0.2 units.
		map1Position.x = (map1.transform.position.x - speed * Time.deltaTime);
		map1.transform.position = map1Position;
		Vector3 map2Position = map2.transform.position;
		map2Position.x = (map2.transform.position.x - speed * Time.deltaTime);
		map2.transform.position = map2Position;
	}

	public virtual void  StopScrollMap()
	{
		isScrollMap = false;
	}

	public virtual void  StartScrollMap()
	{
		isScrollMap = true;
	}

	public virtual void  Main()
	{
	}
}

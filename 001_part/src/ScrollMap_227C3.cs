/*
 * While scrolling is on, two map pieces move toward negative z at speed. Swap point 1 entering the
 * trigger puts map2 at map1's end point. Swap point 2 puts map1 at map2's end point, so the pieces
 * leapfrog into an endless track.
 */
using UnityEngine;

[System.Serializable]
public class ScrollMap_227C3 : MonoBehaviour
{
	public float speed;
	public GameObject map1;
	public Transform  map1EndPoint;
	public GameObject map2;
	public Transform  map2EndPoint;
	
	bool isScrollMap;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{		
		if(isScrollMap)
		{
			ScrollMap();
		}
	}

  	public virtual void OnTriggerEnter(Collider other)
  	{
		 switch(other.gameObject.name)
		 {
		 case "c_SwapPoint01":
		 	map2.transform.position = map1EndPoint.position;
		 	break;
		 	
		 case "c_SwapPoint02":
		 	map1.transform.position = map2EndPoint.position;
		 	break;
		 }
	}
	
	public virtual void ScrollMap ()
	{
		Vector3 map1Position = map1.transform.position;
		map1Position.z -= speed * Time.deltaTime;
		map1.transform.position = map1Position;
		Vector3 map2Position = map2.transform.position;
		map2Position.z -= speed * Time.deltaTime;
		map2.transform.position = map2Position;
	}
	
	public virtual void StopScrollMap ()
	{
		isScrollMap = false;
	}
	
	public virtual void StartScrollMap ()
	{
		isScrollMap = true;
	}
}

using UnityEngine;

/// <summary>
/// The river that runs under the magic carpet: both map pieces slide left at speed units a second,
/// and when a swap point reaches this trigger the piece behind is moved to the end of the one in
/// front, so the river never runs out. The game slows it with SetSpeed while the carpet is down.
/// </summary>
[System.Serializable]
public class ScrollMap_222C1 : MonoBehaviour
{
	public float speed = 5;
	public GameObject map1;
	public Transform map1EndPoint;
	public GameObject map2;
	public Transform map2EndPoint;
	
	void Update ()
	{
		Vector3 map1Position = map1.transform.position;
		map1Position.x -= speed * Time.deltaTime;
		map1.transform.position = map1Position;
		Vector3 map2Position = map2.transform.position;
		map2Position.x -= speed * Time.deltaTime;
		map2.transform.position = map2Position;
	}
	
	public virtual void OnTriggerEnter (Collider other)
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
	
	public virtual void SetSpeed (float s)
	{
		speed = s;
	}
}

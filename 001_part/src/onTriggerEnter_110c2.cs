/*
 * When this object's trigger meets an object named g_collider, hat jumps back to originPos's x,
 * keeping its y and z.
 */
using UnityEngine;

public class onTriggerEnter_110c2 : MonoBehaviour
{
	public GameObject hat;
	public GameObject originPos;

	void Start()
	{
	
	}

	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "g_collider")
		{
			hat.transform.position = new Vector3(originPos.transform.position.x, hat.transform.position.y , hat.transform.position.z);		
		}
	}
}

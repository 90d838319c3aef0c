/*
 * Fires once for a Player-tagged entrant by disabling its own collider, shows guide, sends
 * MoveDisable to mgr if this object is named chicken, and sends ActionStart to an entrant named
 * sponge_bubble.
 */
using UnityEngine;

public class onTriggerEnter_110c2_start : MonoBehaviour
{
	public GameObject guide;
	public GameObject mgr;

	void Start()
	{
	
	}

	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			gameObject.collider.enabled = false;
			
			if(guide != null)
				guide.SetActive(true);
			
			if(gameObject.name == "chicken")
				mgr.SendMessage("MoveDisable", SendMessageOptions.DontRequireReceiver);
				
			if(other.gameObject.name == "sponge_bubble")
				other.gameObject.SendMessage("ActionStart");
		}
	}
}

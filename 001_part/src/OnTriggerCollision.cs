/*
 * When col enters this trigger, waits delayTime seconds, then activates sound and deactivates
 * gameOff, skipping whichever is unassigned.
 */
using UnityEngine;
using System.Collections;

public class OnTriggerCollision : MonoBehaviour
{

	public GameObject col;
	public GameObject gameOff;
	public GameObject sound;

	public float delayTime;

	void Awake()
	{	
	}
	
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if(other.gameObject == col )
		{
			yield return new WaitForSeconds(delayTime);

			if( sound != null)
				sound.SetActive(true);

			if( gameOff != null)
				gameOff.SetActive(false);
		}
	}
}

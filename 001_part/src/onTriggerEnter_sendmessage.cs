/*
 * When targetObj enters this trigger, it waits deleyTime, sends stringMessage to sendMessageObj,
 * turns on eff, plays sound and may deactivate itself. When a collider leaves, eff is turned off
 * and the sound stops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class onTriggerEnter_sendmessage : MonoBehaviour
{
	public float	deleyTime;

	public string	stringMessage = string.Empty;
	
	public GameObject sendMessageObj;
	
	public GameObject targetObj;

	public GameObject eff;
	
	public bool 	selfDisable;
	
	public AudioSource sound;
	
	public bool 	requireReceiver;
	
	public void Start ()
	{
		
	}
	
	public void Update ()
	{
		
	}
	
	public IEnumerator OnTriggerEnter (Collider other)
	{
		yield return new WaitForSeconds(deleyTime);
		// The match is checked after the delay, against the collider that entered.
		if(other.gameObject == targetObj)
		{
			// Otherwise the object is passed as the message argument, using SendMessage's default
			// option, which requires a receiver.
			if(!requireReceiver)
				sendMessageObj.SendMessage(stringMessage , SendMessageOptions.DontRequireReceiver);
			else
				sendMessageObj.SendMessage(stringMessage, gameObject);
			if(eff != null)
				 eff.SetActive(true);
			if(sound != null)
				sound.Play();
			if(selfDisable)
				gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// This runs for any collider leaving, not only targetObj.
	/// </summary>
	public void OnTriggerExit (Collider other)
	{
		if(eff != null)
			eff.SetActive(false);
		if(sound != null)
			sound.Stop();
	}
}

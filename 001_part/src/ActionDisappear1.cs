/*
 * Once ActionStart runs, waits the configured number of seconds and then deactivates the assigned
 * object.
 */
using UnityEngine;
using System.Collections;

public class ActionDisappear1 : MonoBehaviour
{
	public GameObject obj = null;
	public float time = 0;

	 
	void Start ()
	{

	}

	void Update ()
	{
	
	}

	IEnumerator ActionStart()
	{
		yield return new WaitForSeconds(time);

		obj.SetActive(false);

		yield return null;
	}
}

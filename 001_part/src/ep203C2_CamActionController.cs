/*
 * Each frame, finds how close baseCharacter is to the nearest crossroads point and sends
 * "SetCamMode" to targetCamera: true switches to rotating mode within 4.5 units, false switches to
 * fixed mode outside that range. BootsBackClick forces rotating mode for 3 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ep203C2_CamActionController : MonoBehaviour
{
	public Camera targetCamera;
	
	public GameObject baseCharacter;
	
	public GameObject[] crossRoads_Point;
	
	private float distance;
	
	private float nearestDis;
	
	private bool isRotateCam = false;
	
	private bool bBootsBackClick = false;
	
	public virtual void Start()
	{
		isRotateCam = false;
		bBootsBackClick = false;
	}
	
	public virtual void Update()
	{
		process_CrossRoads();
	}
	
	public virtual void process_CrossRoads()
	{
		// With no crossroads points, nearestDis stays at 1000 and the camera stays fixed.
		nearestDis = 1000f;
		distance = 0;
		int i = 0;
		GameObject[] data = crossRoads_Point;
		for (i = 0; i < data.Length; i++)
		{
			distance = Vector3.Distance(baseCharacter.transform.position, data[i].transform.position);
			if (nearestDis > distance)
			{
				nearestDis = distance;
			}
		}
		// && binds before ||: rotate when near and not already rotating, or on every frame while
		// the boots flag is set. At 4.4 units the mode switches once to rotating; at 4.6 units it
		// switches back once.
		if (nearestDis < 4.5f && !isRotateCam || bBootsBackClick)
		{
			SetRotateCamSetup();
		}
		else if (nearestDis >= 4.5f && isRotateCam)
		{
			SetFixedCamSetup();
		}
	}
	
	public virtual void SetFixedCamSetup()
	{
		targetCamera.SendMessage("SetCamMode", false);
		isRotateCam = false;
	}
	
	public virtual void SetRotateCamSetup()
	{
		targetCamera.SendMessage("SetCamMode", true);
		isRotateCam = true;
	}
	
	public virtual IEnumerator BootsBackClick()
	{
		bBootsBackClick = true;
		yield return new WaitForSeconds(3);
		bBootsBackClick = false;
	}
}

/*
 * Keeps this launcher aimed at lookTarget. In DebugMode, each click fires a clone of a randomly
 * chosen template along the launcher's forward axis with a random spin.
 */
using UnityEngine;

public class ShootingMachine : MonoBehaviour 
{
	public GameObject[] shootObject;
	public float force;
	public Transform lookTarget;
	public Vector3 tourque;
	public bool DebugMode;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		transform.LookAt(lookTarget);
		
		if(Input.GetMouseButtonDown(0) && DebugMode)
		{
			Shoot();
		}
	}

	private void Shoot()
	{
		int index = 0;
		
		
		if(shootObject.Length > 1)
		{
			// The integer Random.Range excludes its upper bound, so index runs from 0 to Length -
			// 1.
			index = Random.Range(0, shootObject.Length);
		}
		
		GameObject item = Instantiate(shootObject[index]);
		
		item.SetActive(true);
		
		item.transform.position = shootObject[index].transform.position;
		
		item.rigidbody.useGravity = true;
		item.rigidbody.AddForce( transform.forward * force);
		
		Vector3 newTorque;
		
		// Each torque axis is drawn independently between the negative and positive configured
		// value.
		newTorque.x = Random.Range(-tourque.x, tourque.x);
		newTorque.y = Random.Range(-tourque.y, tourque.y);
		newTorque.z = Random.Range(-tourque.z, tourque.z);
		
		item.rigidbody.AddTorque(newTorque);
		
	}
}

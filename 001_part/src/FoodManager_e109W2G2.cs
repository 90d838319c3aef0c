/*
 * Spawns food on a timer: Play calls CreateCopyFoodObject every createInterval seconds, first
 * after one interval, until Stop cancels it.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FoodManager_e109W2G2 : MonoBehaviour
{
	public float createInterval;

	public GameObject[] food;

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{}

	public virtual void Play()
	{
		InvokeRepeating("CreateCopyFoodObject", createInterval, createInterval);
	}

	public virtual void Stop()
	{
		if (IsInvoking ("CreateCopyFoodObject"))
			CancelInvoke ("CreateCopyFoodObject");
	}

	public virtual void CreateCopyFoodObject()
	{
		int i = Random.Range (0, food.Length);
		// Clones a random template at its own pose, activates the copy and sends it MoveStart.
		GameObject g = Instantiate (food [i].gameObject, food [i].gameObject.transform.position, food [i].gameObject.transform.rotation);
		g.gameObject.SetActive (true);
		
		g.SendMessage ("MoveStart");
	}
}

/*
 * Floats a text object 0.5 upward over 1 second with a random tilt of -30 to 30 degrees, then
 * destroys it. Enabling the object starts the motion.
 */
using System;
using UnityEngine;

[Serializable]
public class SuccessText_222C3 : MonoBehaviour
{
	public GameObject outline;

	public WaitingMessage waitMessage;

	public Transform textPoint;

	public GameObject[] successText;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		StartAction();
	}

	public virtual void StartAction()
	{
		int angle = UnityEngine.Random.Range(-30, 31);
		// The upward move's oncomplete ends the object's life, and the rotation takes the same 1
		// second.
		iTween.MoveBy(gameObject, iTween.Hash("y", 0.5f, "time", 1f, "easetype", "linear", "oncomplete", "SelfDestroy", "oncompletetarget", gameObject));
		iTween.RotateTo(gameObject, iTween.Hash("z", angle, "easeType", "linear", "delay", 0f, "time", 1f));
	}

	public virtual void SelfDestroy()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}

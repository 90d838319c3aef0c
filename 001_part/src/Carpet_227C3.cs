/*
 * Marks a wrong answer when an object named "foot" enters this trigger: it plays the wrong
 * animation and notifies the controller.
 */
using UnityEngine;

[System.Serializable]
public class Carpet_227C3 : MonoBehaviour 
{
	public GameController_227C3 gameController;
	public GameObject wrongAni;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
	
	public virtual void OnTriggerEnter(Collider other)
  	{
  		if(other.gameObject.name == "foot")
		{
			wrongAni.SetActive(true);
			gameController.WrongAnswer();
		}
	}
}

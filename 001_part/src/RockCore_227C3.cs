/*
 * When the core touches the carpet or the success collider, it reports its name to the controller
 * and disables its collider so it fires once. It then swaps the rock for its blast object and
 * turns off the create sound. A carpet hit also calls Boom on the parent's MoveRock.
 */
using UnityEngine;

[System.Serializable]
public class RockCore_227C3 : MonoBehaviour 
{
	public GameController_227C2 GameController;
	public float speed = 0;
	public GameObject parentObject;
	public GameObject rockCube;
	public GameObject rockBoom;
	
	public GameObject soundCreate;
	

	
	bool moveSwitch; 
	float jumpHeight = 1.85f; 
	float jumpTime = 3;
	
	void Start ()
	{
	}
	
	void Update ()
	{		
	}
	
	public virtual void OnTriggerEnter(Collider other)
  	{
		switch(other.gameObject.name.ToString())
		{
		case "npc_carpet":
			GameController.ColliderFailAction(gameObject.name.ToString());
			gameObject.GetComponent<SphereCollider>().enabled = false;
			
			rockCube.SetActive(false);
			rockBoom.SetActive(true);
			
			parentObject.gameObject.GetComponent<MoveRock_227C2>().Boom();
			
			soundCreate.SetActive(false);
			
		break;
		
		case "isSuccessCollider":
			GameController.ColliderSuccessAction(gameObject.name.ToString());
			gameObject.GetComponent<SphereCollider>().enabled = false;
		
			rockCube.SetActive(false);
			rockBoom.SetActive(true);
			
			soundCreate.SetActive(false);
		break;
		}
	}
}

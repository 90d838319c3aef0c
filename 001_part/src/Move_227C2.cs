/*
 * After moveOn, the obstacle moves left along x and is destroyed past x -2.5, and it can bob
 * between its start height and y -1. On hitting the carpet or the success collider, it sends its
 * own name to the controller, which picks the dialog. It then disables its sphere collider, so
 * each obstacle reports once.
 */
using UnityEngine;

[System.Serializable]
public class Move_227C2 : MonoBehaviour 
{

	public GameController_227C2 GameController;
	public float speed = 0;
	public float aniSpeed = 0.75f;
	public bool setUpDownAnimation;
	 
	bool moveSwitch; 
	float oldYpos;
	bool upDirection = false;
	
	void Start ()
	{
		// The start height is the top of the bobbing range.
		oldYpos = gameObject.transform.position.y;
	}
	
	void Update ()
	{		
		if(moveSwitch)
		{
			Vector3 position = gameObject.transform.position;
			position.x -= speed * Time.deltaTime;
			gameObject.transform.position = position;
			if(gameObject.transform.position.x > -2.5f)
			{		
			}else
			{
				
				Destroy(gameObject);
			}
		}
		
		if(setUpDownAnimation)
		{
			SetUpDownAnimation();
		}
	}
	
	public virtual void moveOn ()
	{	
		moveSwitch = true;
	}
	
	public virtual void moveOff ()
	{
		moveSwitch = false;		
	}
	
	public virtual void OnTriggerEnter(Collider other)
  	{
		
  		switch(other.gameObject.name.ToString())
		{
		case "npc_carpet":
			GameController.ColliderFailAction(gameObject.name.ToString());
			gameObject.GetComponent<SphereCollider>().enabled = false;
		break;
		
		case "isSuccessCollider":
			GameController.ColliderSuccessAction(gameObject.name.ToString());
			gameObject.GetComponent<SphereCollider>().enabled = false;
		break;
		}
		
		
	}
	
	public virtual void SetUpDownAnimation ()
	{
		Vector3 position;
		// The obstacle moves down until y reaches -1, then up until it is back at the start
		// height. At aniSpeed 0.75 and a start of 0.5, each leg takes 2 s.
		if(!upDirection)
		{		
			position = gameObject.transform.position;
			position.y -= aniSpeed * Time.deltaTime;
			gameObject.transform.position = position;
			if(gameObject.transform.position.y > -1)
			{		
			}else
			{
				upDirection = true;
			}
		}else
		{
			position = gameObject.transform.position;
			position.y += aniSpeed * Time.deltaTime;
			gameObject.transform.position = position;
			if(gameObject.transform.position.y < oldYpos)
			{		
			}else
			{
				upDirection = false;
			}
		}
	}
}

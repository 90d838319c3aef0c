/*
 * After moveOn, the rock moves left along x at speed each frame and is destroyed past x -2.5. Its
 * core rises jumpHeight along z and falls back over jumpTime seconds. Boom swaps the solid rock
 * for its explosion object.
 */
using UnityEngine;

[System.Serializable]
public class MoveRock_227C2 : MonoBehaviour 
{
	public float speed = 0;
	
	public GameObject core;
	
	public GameObject rockCube;
	public GameObject rockBoom;
	
	bool moveSwitch; 
	float jumpHeight = 3;
	float jumpTime = 3.1f;
	
	void Start ()
	{		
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
	}
	
	public virtual void moveOn ()
	{	
		moveSwitch = true;
		
		iTween.MoveBy(core, iTween.Hash("z", jumpHeight, "time", jumpTime/2, "easeType", iTween.EaseType.easeOutQuad));
		// The fall waits half of jumpTime so it begins as the rise ends: 1.55 s up, then 1.55 s
		// down.
		iTween.MoveBy(core, iTween.Hash("z", -jumpHeight, "time", jumpTime/2,"delay", jumpTime/2, "easeType", iTween.EaseType.easeInCubic));
	}
	
	public virtual void moveOff ()
	{
		moveSwitch = false;		
	}
	
	public virtual void Boom ()
	{
		rockCube.SetActive(false);
		rockBoom.SetActive(true);
	}
}

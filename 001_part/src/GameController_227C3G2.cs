/*
 * Handles taps in the rock-breaking stage. When input is enabled, a click is raycast from the game
 * camera. Hitting the fail zone restarts the wait message and plays the fail sound. Hitting a rock
 * spawns a brief hand near the tap and forwards the tap to that rock. After four BreakSuccess
 * calls, input stops and the completion scene appears.
 */
using UnityEngine;

[System.Serializable]
public class GameController_227C3G2 : MonoBehaviour 
{
	public GameObject completeScene;
	public WaitingMessage waitMessage;
	public GameObject soundFail;
	
	public Camera targetCamera;
	public Camera UICamera;
	public GameObject doraHand;
	
	int completeCount = 4;
	
	bool enableTouchInput;
	
	RaycastHit hit;
	GameObject hitGameObj;
	Ray ray;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{		
		if(GetTouchInput())
		{
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 100))
			{						
				hitGameObj = hit.transform.gameObject;	
				
				switch(hitGameObj.name)
				{
				case "failZoon":
					waitMessage.WaitingRestart();
					soundFail.SetActive(true);
				break;
				
				case "magic_banana_rock01":
				case "magic_banana_rock02":
				case "magic_banana_rock03":
				case "magic_banana_rock04":
					CreateHand(Input.mousePosition);
					hitGameObj.GetComponent<BananaRock_227C3G2>().SetMouseDown();
				break;
				}
			}
		}
	}
	
	public virtual void CreateHand (Vector3 target)
	{
		// The hand is shifted 60 to 99 pixels toward the screen centre and -60 to 59 vertically.
		// On a screen 1000 pixels wide, a tap at x 100 puts it at 160 to 199.
		if(target.x <= Screen.width*0.5f)
		{
			target.x += Random.Range(60,100);
		}else
		{
			target.x -= Random.Range(60,100);
		}
		
		target.y += Random.Range(-60,60);
		
		Vector3 tempPosition = UICamera.ScreenToWorldPoint(target);		
		GameObject tempHand;
		tempHand = Instantiate(doraHand, 
									new Vector3(tempPosition.x, tempPosition.y, 1), 
									Quaternion.Euler(new Vector3(0,0,0)));
		
		
		tempHand.SetActive(true);
		
		Destroy(tempHand, 0.4f);
	}
	
	public virtual void BreakSuccess ()
	{
		completeCount--;
		if(completeCount <= 0)
		{
			DisableTouchInput();
			completeScene.SetActive(true);
		}
	}
	
	public virtual void EnableTouchInput ()
	{
		enableTouchInput = true;
	}
	public virtual void DisableTouchInput ()
	{
		enableTouchInput = false;
	}
	
	public virtual bool GetTouchInput ()
	{
		return enableTouchInput;
	}
}

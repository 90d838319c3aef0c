/*
 * Runs a dodging stage on three lanes: 0 is left, 1 is middle, 2 is right. A click on the left or
 * right button moves the carpet one lane and blocks input until the move tween calls CompleteMove.
 * CreateDragonFoot re-invokes itself every footCreateTime seconds and stomps two lanes each round,
 * leaving one blank; after completeCount rounds, End runs. A foot hitting the carpet calls
 * WrongAnswer, which forces the carpet onto the blank lane. EndFootAction shows a success dialog
 * only if no wrong answer cleared isSuccess that round.
 */
using UnityEngine;

[System.Serializable]
public class GameController_227C3 : MonoBehaviour 
{
	public GameObject doraCarpet;
	public GameObject CameraWrap; 
	public Camera targetCamera; 
	public GameObject[] dragonFoot;	
	public Transform[] doraPosition;
	public float footCreateTime = 2;
	public float timeSpeed = 0.5f;
	public GameObject[] dialogFail;
	public GameObject[] dialogSuccess;
	public GameObject effectFail;	
	public int completeCount = 20;
	public GameObject endScene;
	
	RaycastHit hit;
	GameObject hitGameObject;
	Ray ray;
	int createFootCount;
	bool enableTouchInput;
	/// <summary>
	/// nowPosition is the lane used by input and spawning; oldPosition keeps the last target only
	/// to choose the tilt direction.
	/// </summary>
	int nowPosition=1;
	int oldPosition=1;
	int blankSpace;
	UnityScript.Lang.Array footCreateType = new UnityScript.Lang.Array(2, 1, 0); 
	bool isSuccess;
	
	void Start ()
	{
	}
	
	void Update ()
	{		
		if(enableTouchInput)
		{
			TouchListener();
		}
	}
	
	public virtual void TouchListener ()
	{		
		if(Input.GetMouseButtonDown(0))
		{
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100))
			{
				hitGameObject = hit.transform.gameObject;	
				switch(hitGameObject.name)
				{
				case "LeftButton":
					if(enableTouchInput)
					{	
						if(nowPosition > 0)
						{
							nowPosition--;
							MovePosition(nowPosition);
						}
					}
					// The button flashes whether or not the carpet could move.
					hitGameObject.GetComponent<UiButton_227C3>().OpaqueButton();
				break;
				
				case "RightButton":
					if(enableTouchInput)
					{
						if(nowPosition < 2)
						{
							nowPosition++;
							MovePosition(nowPosition);
						}
					}
					
					hitGameObject.GetComponent<UiButton_227C3>().OpaqueButton();
				break;
				}
			}
		}
	} 
	
	public virtual void MovePosition (int targetPos )
	{	
		float temp;
		
		
		DisableTouchInput();
		
		// The carpet tilts +0.15 toward a lower lane, -0.15 toward a higher one and 0 when
		// staying, and is levelled again over the second half of timeSpeed.
		if(oldPosition > targetPos)
		{
			temp = 0.15f;			
		}else if(oldPosition < targetPos)
		{
			temp = -0.15f;
		}else
		{
			temp = 0;
		}
		
		oldPosition = targetPos;
		
		iTween.RotateBy(doraCarpet.gameObject, iTween.Hash("z", temp, "easeType", iTween.EaseType.linear, "delay", 0f, "time", timeSpeed * 0.5f));
		iTween.RotateTo(doraCarpet.gameObject, iTween.Hash("z", 0, "easeType", iTween.EaseType.linear, "delay", timeSpeed * 0.5f, "time", timeSpeed * 0.5f));
		// Input stays off until this tween's CompleteMove callback turns it back on.
		iTween.MoveTo(doraCarpet.gameObject, iTween.Hash("position", doraPosition[targetPos].position, 
														"easeType", "easeOutQuad", 
														"time", timeSpeed,
														"oncomplete", "CompleteMove", 
														"oncompletetarget", gameObject
														));
	}
	
	public virtual void CompleteMove ()
	{
		EnableTouchInput();
	}
	
	public virtual void CreateDragonFoot ()
	{			
		int temp1;
		int temp2;
		int temp3;
		
		temp1 = -1;
		temp2 = -1;	
		temp3 = -1;
		GameObject tempObject1 = null;
		GameObject tempObject2 = null;
		
		// Pre-increment: with completeCount 20, calls 1 to 20 spawn feet and the 21st call runs
		// End.
		if((createFootCount+=1) > completeCount)
		{
			End();
		}else
		{		
			isSuccess = true;
		
			// The blank lane stays within one step of the carpet: from lane 0 it is 0 or 1, from
			// lane 2 it is 1 or 2, from lane 1 it is any lane.
			switch(nowPosition)
			{
			case 0:
				blankSpace = Random.Range(0,2);
			break;
			
			case 1:
				blankSpace = Random.Range(0,3);
			break;
			
			case 2:
				blankSpace = Random.Range(1,3);
			break;
			}
			
			// Puts the two non-blank lanes into temp2 and temp3 in ascending order; for example,
			// blankSpace 1 gives 0 and 2.
			for(temp1 = 0; temp1 < 3; temp1++)
			{
				if(temp1 != blankSpace)
				{	
					if(temp2 < 0)
					{
						temp2 = temp1;
					}else
					{
						temp3 = temp1;
					}
				}
			}
			
			// Each foot copy starts at its template's position, is activated and is then sent
			// StartAction to begin its stomp.
			tempObject1 = Instantiate(dragonFoot[temp2], 
									new Vector3(dragonFoot[temp2].transform.position.x,dragonFoot[temp2].transform.position.y,dragonFoot[temp2].transform.position.z), 
									Quaternion.Euler(new Vector3(0,0,0)));
									
			tempObject1.SetActive(true);	
			
			tempObject1.gameObject.SendMessage("StartAction");	
			
			tempObject2 = Instantiate(dragonFoot[temp3], 
									new Vector3(dragonFoot[temp3].transform.position.x,dragonFoot[temp3].transform.position.y,dragonFoot[temp3].transform.position.z), 
									Quaternion.Euler(new Vector3(0,0,0)));
									
			tempObject2.SetActive(true);	
			
			tempObject2.gameObject.SendMessage("StartAction");				
		
			Invoke("CreateDragonFoot", footCreateTime );
		}	
		
	}
	
	public virtual void WrongAnswer ()
	{
		isSuccess = false;
		
		DisableTouchInput();
		dialogFail[Random.Range(0,dialogFail.Length)].SetActive(true);
		
		WrongEffectOn();
		Invoke("WrongEffectOff", 1);	
		
		// Moves the carpet to the lane left free this round. MovePosition disables input, and the
		// 0.5 s invoke turns it back on.
		nowPosition = blankSpace;
		
		MovePosition(blankSpace);
		
		Invoke("EnableTouchInput", 0.5f);	
	}
	
	public virtual void WrongEffectOn ()
	{
		// Cancelling a pending off call restarts the 1 s window, so overlapping failures keep the
		// effect visible for a full second.
		if(IsInvoking("WrongEffectOff"))
		{
			CancelInvoke("WrongEffectOff");
		}
		effectFail.SetActive(true);
	}
	
	public virtual void WrongEffectOff ()
	{
		effectFail.SetActive(false);
	}
	
	public virtual void EndFootAction ()
	{
		if(isSuccess)
		{
			dialogSuccess[Random.Range(0,dialogSuccess.Length)].SetActive(true);
				isSuccess = false;	
		}					
	}
	
	public virtual void StopCreateDragonFoot ()
	{
		if(IsInvoking("CreateDragonFoot"))
		{
			CancelInvoke("CreateDragonFoot");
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
	
	public virtual void ReSetCameraTrasform ()
	{
		iTween.RotateTo(CameraWrap.gameObject, iTween.Hash("x", -6, "easeType", iTween.EaseType.linear, "delay", 0f, "time", 1f));
		iTween.MoveBy(CameraWrap.gameObject, iTween.Hash("y", -1.3f, "easeType", iTween.EaseType.linear, "time", 1f));
	}
	
	public virtual void End ()
	{
		StopCreateDragonFoot();
		DisableTouchInput();
		MovePosition(1);
		ReSetCameraTrasform();
		
		endScene.SetActive(true);
	}
}

/*
 * Runs a tap-to-answer pumpkin quiz and moves a ghost between pickup and arrival points.
 * CreateQuestion moves on to the next pair of pumpkins, marks one of them as the right answer and
 * shows its question. Update hands each frame to TouchListener, but only while isInput is set.
 * TouchListener records the tapped object in hitGameObject. MovePickupPosition and the Pickup
 * methods then use that object, so they rely on an earlier hit. The tween's oncomplete calls
 * LookAtPumpkin on this object, and that method has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class CameController_s210C1 : MonoBehaviour
{
	public GameObject[] map;
	public Transform[] mapPosition;
	public GameObject ghostDirect;
	public GameObject ghost;
	public Transform ghostPickupHierarchy;	
	public Transform daisyPickupHierarchy;
	public Transform daisyPickupPosition;
	public Transform farmerPickupHierarchy;
	public Transform farmerPickupPosition;
	public Transform ticoPickupHierarchy;
	public Transform ticoPickupPosition;
	
	public Camera targetCamera;
	public GameObject[] pumpkin;
	public GameObject[] questionDialog;
	public GameObject[] successDialog;
	
	public GameObject ghostQuestionDialog;
	public GameObject[] ghostSuccessDialog;
	
	
	public GameObject[] failDialog;
	public Transform[] pickupPosition;
	public Transform[] arrivalPosition;
	public GameObject[] finalSuccessDialog;
	
	/// <summary>
	/// Starts at -2 so that the first CreateQuestion call lifts it to 0. Each call advances it by
	/// 2, so the current pair is at indices 0/1, then 2/3, and so on.
	/// </summary>
	int successCount = - 2;
	int goodAnswerCount;
	
	int mapNumber;
	
	RaycastHit hit;
	GameObject hitGameObject;
	
	Ray ray;
	bool isInput;

	/// <summary>
	/// Input starts disabled, which also sends EndEffect to every pumpkin.
	/// </summary>
	public virtual void Start () {InputDisable();}
		
	public virtual void Update () 
	{
		if(isInput)	TouchListener();		
	}
	
	/// <summary>
	/// Casts a ray from targetCamera through the pointer on a press and tests hits up to 100 units
	/// away. The result is chosen by the hit object's name, and names not listed here are ignored.
	/// tempBool is always true, so each test is just whether the pumpkin reports itself as the
	/// right answer.
	/// </summary>
	public virtual void TouchListener()
	{
		bool tempBool = true;
		
		if(Input.GetMouseButtonDown(0))
		{
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			if (  Physics.Raycast (ray, out hit, 100f))
			{
				hitGameObject = hit.transform.gameObject;
				switch (hitGameObject.name)
				{
					case "pumpkin_daisy_01":
					// A right answer turns input off and shows one of the two success dialogs of
					// the current pair. Random.Range on ints excludes the upper bound, so with
					// successCount 2 the index is 2 or 3. A wrong answer shows a random fail
					// dialog and plays the pumpkin's effect, and input stays on.
					if(hitGameObject.GetComponent<Pumpkin_s210C1>().GetRightAnswer() == tempBool)
					{
						InputDisable();
						successDialog[Random.Range(successCount, successCount + 2)].SetActive(true);
					}
					
					else	
					{
						failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
						hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					}
					break;
					
					case "pumpkin_daisy_03":
					if(hitGameObject.GetComponent<Pumpkin_s210C1>().GetRightAnswer() == tempBool)
					{
						InputDisable();
						successDialog[Random.Range(successCount, successCount + 2)].SetActive(true);
					}
					
					else	
					{
						failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
						hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					}
					break;
					
					case "pumpkin_farmer_01":
					if(hitGameObject.GetComponent<Pumpkin_s210C1>().GetRightAnswer() == tempBool)
					{
						InputDisable();
						successDialog[Random.Range(successCount, successCount + 2)].SetActive(true);
					}
					
					else	
					{
						failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
						hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					}
					break;
					
					case "pumpkin_farmer_03":
					if(hitGameObject.GetComponent<Pumpkin_s210C1>().GetRightAnswer() == tempBool)
					{
						InputDisable();
						successDialog[Random.Range(successCount, successCount + 2)].SetActive(true);
					}
					
					else	
					{
						failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
						hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					}
					break;
					
					case "pumpkin_tico_01":
					if(hitGameObject.GetComponent<Pumpkin_s210C1>().GetRightAnswer() == tempBool)
					{
						InputDisable();
						successDialog[Random.Range(successCount, successCount + 2)].SetActive(true);
					}
					
					else	
					{
						failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
						hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					}
					break;
					
					case "pumpkin_tico_03":
					if(hitGameObject.GetComponent<Pumpkin_s210C1>().GetRightAnswer() == tempBool)
					{
						InputDisable();
						successDialog[Random.Range(successCount, successCount + 2)].SetActive(true);
					}
					
					else	
					{
						failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
						hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					}
					break;
					
					// The three ghost pumpkins each open a fixed final dialog, so
					// finalSuccessDialog needs at least three entries. Input is not disabled in
					// these cases.
					case "pumpkin_ghost_boots":
					finalSuccessDialog[0].SetActive(true);
					break;
					
					case "pumpkin_ghost_dora":
					finalSuccessDialog[1].SetActive(true);
					break;
					
					case "pumpkin_ghost_ghost":
					finalSuccessDialog[2].SetActive(true);
					break;
					
					// This pumpkin is never tested for the right answer and always counts as a
					// miss.
					case "pumpkin_02":
					
					failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
					hitGameObject.GetComponent<Pumpkin_s210C1>().NaverPlayEffect();
					break;
				}
				
				
			}
		}
	}

	/// <summary>
	/// Sets goodAnswerCount to one of the two indices of the new pair. Example: on the second call
	/// successCount becomes 2 and goodAnswerCount is 2 or 3. The same index selects the question
	/// dialog, the pumpkin and later the pickup position, so these arrays must line up.
	/// </summary>
	public virtual void CreateQuestion()
	{
		successCount +=2;
		goodAnswerCount = Random.Range(successCount, successCount + 2);
		questionDialog[goodAnswerCount].SetActive(true);
		pumpkin[goodAnswerCount].GetComponent<Pumpkin_s210C1>().SetRightAnswer();
		
	}

	public virtual void SwapGhost()
	{
		ghost.transform.position = ghostDirect.transform.position;
		ghost.transform.rotation = ghostDirect.transform.rotation;
		
		ghostDirect.SetActive(false);
	}
	
	/// <summary>
	/// Aims the ghost at the last tapped object. It then tweens only x and z toward the pickup
	/// point of the current answer, over 1.5 s after a 0.2 s delay, and leaves height unchanged.
	/// </summary>
	public virtual void MovePickupPosition()
	{
		ghost.SendMessage("SetTargetObject", hitGameObject.transform);
		
		iTween.MoveTo(ghost, iTween.Hash("x", pickupPosition[goodAnswerCount].transform.position.x, "z", pickupPosition[goodAnswerCount].transform.position.z, "time", 1.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "LookAtPumpkin", "oncompletetarget",this.gameObject));
	}
	
	public virtual void LookAtPumpkin(){}

	/// <summary>
	/// Targets the daisy hierarchy and tweens the ghost on all three axes to the daisy pickup point
	/// over 2 s. The farmer and tico versions below do the same with their own transforms.
	/// </summary>
	public virtual void MoveDaisyPickupPosition()
	{
		ghost.SendMessage("SetTargetObject", daisyPickupHierarchy.transform);
		
		iTween.MoveTo(ghost, iTween.Hash("x", daisyPickupPosition.transform.position.x, "y", daisyPickupPosition.transform.position.y, "z", daisyPickupPosition.transform.position.z, "time", 2.0f, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public virtual void MoveFarmerPickupPosition()
	{
		ghost.SendMessage("SetTargetObject", farmerPickupHierarchy.transform);
		
		iTween.MoveTo(ghost, iTween.Hash("x", farmerPickupPosition.transform.position.x, "y", farmerPickupPosition.transform.position.y, "z", farmerPickupPosition.transform.position.z, "time", 2.0f, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	public virtual void MoveTicoPickupPosition()
	{
		ghost.SendMessage("SetTargetObject", ticoPickupHierarchy.transform);
		
		iTween.MoveTo(ghost, iTween.Hash("x", ticoPickupPosition.transform.position.x, "y", ticoPickupPosition.transform.position.y, "z", ticoPickupPosition.transform.position.z, "time", 2.0f, "easetype", iTween.EaseType.easeOutQuad));
	}
	
	/// <summary>
	/// Only retargets the ghost and does not move it. arrivalPosition is read at indices 0 to 3, so
	/// it needs four entries.
	/// </summary>
	public virtual void MoveToFarmer()	{  	ghost.SendMessage("SetTargetObject", arrivalPosition[0].transform);	}
	
	public virtual void MoveToTico()	{  	ghost.SendMessage("SetTargetObject", arrivalPosition[1].transform);	}

	public virtual void MoveToGhost()
	{
		ghost.SendMessage("SetTargetObject", arrivalPosition[2].transform);
	}
	
	public virtual void MoveToFinalGhost()
	{
		ghost.SendMessage("SetTargetObject", arrivalPosition[3].transform);
	}

	/// <summary>
	/// Reparenting makes the tapped object move with the pickup hierarchy. This uses hitGameObject
	/// from the last raycast hit.
	/// </summary>
	public virtual void PickupGhost()
	{
			hitGameObject.transform.parent = ghostPickupHierarchy.transform;
	}
	
	public virtual void PickupDaisy()
	{
		hitGameObject.transform.parent = daisyPickupHierarchy.transform;
	}
	
	public virtual void PickupFarmer()
	{
		hitGameObject.transform.parent = farmerPickupHierarchy.transform;
	}
	
	public virtual void PickupTico()
	{
		hitGameObject.transform.parent = ticoPickupHierarchy.transform;
	}

	/// <summary>
	/// Each pumpkin is messaged, so every entry in pumpkin must be assigned.
	/// </summary>
	public virtual void InputEnable()
	{
		isInput = true;

		int i = 0;
		for(i = 0; i < pumpkin.Length;	i++) pumpkin[i].SendMessage("StartEffect");
	}
	
	public virtual void InputDisable()
	{
		isInput = false;
		
		int i = 0;
		for(i = 0; i < pumpkin.Length;	i++) pumpkin[i].SendMessage("EndEffect");
	}
	
	public virtual void Main () {}
}

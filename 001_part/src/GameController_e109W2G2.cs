/*
 * Handles touch results for food: HitObject marks a food selected, and ActionObject, on release,
 * uses SuccessFoodSelect to decide whether it landed at the right table. SuccessFoodSelect stores
 * the matched table index in tableNumber, which ActionObject then uses to send the food, its
 * parent and the eating commands to that table.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GameController_e109W2G2 : MonoBehaviour
{
	public Touch_Controller_Multi touchController;

	public GameObject[] table;
	
	public Transform[] tableSelectPoint;
	public Transform[] tableCenterPoint;
		
	public GameObject[] dialogSuccess;
	public GameObject[] dialogFail;
	public GameObject dialogEnd;
	
	public GameObject soundFly;
	public GameObject soundSelect;
	
	public GameObject tableFeedback;

	/// <summary>
	/// Set by SuccessFoodSelect and read right after by ActionObject; it keeps the last near point
	/// even when the food did not match.
	/// </summary>
	int tableNumber;
		
	public virtual void Start()
	{}
	
	public virtual void Update()
	{}

	public virtual void HitObject(Transform t)
	{
		t.transform.gameObject.SendMessage("SetSelectedBoolean", true);

		if(t.gameObject.tag == "UFO")
		{
			tableFeedback.SendMessage("PlayAction");
			
			soundSelect.SetActive(true);
		}
	}

	public virtual void NULLHitObject()
	{}

	public virtual void TouchPositionFeedback(Vector3 v)
	{}

	public virtual void DragObject(Transform t)
	{}

	public virtual IEnumerator ActionObject(Transform t)
	{
		if(t.gameObject.tag == "UFO")
		{
			if(SuccessFoodSelect(t.transform))
			{
				dialogSuccess[Random.Range(0, dialogSuccess.Length)].SetActive(true);
				
				Transform parentObject = ((FoodItem_e109W2G2)t.transform.gameObject.GetComponent(typeof(FoodItem_e109W2G2))).GetMyParent();
				
				if(parentObject != null)
				{
					parentObject.SendMessage("MoveStop");
					
					table[tableNumber].SendMessage("SetMyFoodParentObject", parentObject);
				}
				
				soundFly.SetActive(true);
				
				t.transform.gameObject.SendMessage("SetCollider", false);
				
				t.transform.gameObject.SendMessage("GotoTablePosition", tableCenterPoint[tableNumber].transform.position);
				
				table[tableNumber].SendMessage("EatingAnimation");
				
				table[tableNumber].SendMessage("SetFoodOnTable", true);
			}
			else
			{
				// On a wrong table or no table, a random fail dialog shows and the food is
				// deselected and sent back to its local origin.
				dialogFail[Random.Range(0, dialogFail.Length)].SetActive(true);
				
				t.transform.gameObject.SendMessage("SetSelectedBoolean", false);
		
				t.transform.gameObject.SendMessage("ReturnBasePosition");
			}
		}

		// The stop is sent three times, 0.1 seconds apart, for UFO and non-UFO objects alike.
		tableFeedback.SendMessage("StopAction");

		yield return new WaitForSeconds(0.1f);
		tableFeedback.SendMessage("StopAction");
		
		yield return new WaitForSeconds(0.1f);
		tableFeedback.SendMessage("StopAction");
	}

	public virtual bool SuccessFoodSelect(Transform t)
	{
		foreach(Transform ui in tableSelectPoint)
		{
			// Points within 0.25 units count, and the first one whose table wants this object's
			// name wins.
			if(Vector3.Distance(ui.transform.position, t.transform.position) <= 0.25f)
			{
				tableNumber = ((TablePoint_e109W2G2)ui.transform.gameObject.GetComponent(typeof(TablePoint_e109W2G2))).GetTableNumber();
				
				if(((Table_e109W2G2)table[tableNumber].GetComponent(typeof(Table_e109W2G2))).GetMyFood() == t.transform.gameObject.name.ToString())
				{
					// Clears the table's request so the same food cannot satisfy it twice.
					table[tableNumber].SendMessage("SetMyFood", "none");
					
					return true;
				}
			}
		}
		
		return false;
	}

	public virtual void EndSitDown()
	{
		print ("EndSitDown");
	}
}

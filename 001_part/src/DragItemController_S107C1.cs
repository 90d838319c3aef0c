/*
 * Relays touches to other objects by SendMessage. ActionStart toggles onclick. The first call and
 * every odd call after it start touchActionItem, and also start FailActionItem once
 * CheckEnableDrag has run. Even calls send StopProcess to dragItem. DragOn sets dragOn and
 * forwards ClickProcess to dragItem.
 */
using UnityEngine;

public class DragItemController_S107C1 : MonoBehaviour
{
	public bool onclick;
	public GameObject dragItem; 
	public float clickTime;
	public GameObject touchActionItem;
	public bool dragOn;
	public bool CheckEnabledrag;
	public GameObject FailActionItem;

	public virtual void Start()
	{
		// onclick starts true, so the first ActionStart takes the starting branch.
		clickTime = Time.time;	
		onclick = true;
		dragOn = false;
	}

	public virtual void Update()
	{
		
	}

	public virtual void ActionStart()
	{	
		if(onclick == true){
			onclick = false;
			// dragOn is cleared just before the test, so touchActionItem gets ActionStart on every
			// odd call.
			dragOn = false;
			
			if( dragOn == false)	touchActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			if(FailActionItem != null && CheckEnabledrag == true)		FailActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}

		else{
			onclick = true;
			dragItem.SendMessage("StopProcess",SendMessageOptions.DontRequireReceiver);
			if(dragOn == false && CheckEnabledrag == true)
			Debug.Log("&&&&&ClickSuccess");
		}
		
		
	}
	
	public virtual void DragStart(){
		if(dragOn == true) 	dragItem.SendMessage("ClickProcess",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void DragOn()
	{
		dragOn = true;
		DragStart();
	}

	public virtual void CheckEnableDrag()
	{
		CheckEnabledrag = true;
	}
}

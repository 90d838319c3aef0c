/*
 * Game item that reports to a parent action item by message; Awake starts the TimeCheck_GameItem
 * coroutine by name, and neither step override calls the base handler.
 */
using UnityEngine;


[System.Serializable]
public class CbGameItem_Sub : CbGameItemBase
{

	public GameObject parentActionItem;
	
	
	public override void Awake () 
	{
		this.CurrentCount	= 0;
		this.bProcessNextStep = false;
		this.EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");	
	}
   
   	public override void SendSuccessStep ()
	{
		Debug.Log("ActionItem GameItem Success " + this.gameObject);
		if(parentActionItem!=null)
			parentActionItem.SendMessage("SuccessActionItem", SendMessageOptions.DontRequireReceiver);	
	}
	
	public override void SendFailStep ()
	{
		Debug.Log("ActionItem GameItem Fail " + this.gameObject);
		// In replay mode the item resets itself and the parent is never told of the failure.
		if(bReplayModeOnFailure)
		{
			ResetData();
		}
		else
		{
			if(parentActionItem!=null)
				parentActionItem.SendMessage("FailActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}
	
}

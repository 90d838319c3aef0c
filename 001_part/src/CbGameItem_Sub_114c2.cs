/*
 * Runs a nested mini game item that reports to a parent action object instead of to the mini game
 * manager. It uses SendMessage with SuccessActionItem or FailActionItem on parentActionItem. On
 * failure with bReplayModeOnFailure set, it resets itself and does not notify the parent. FailStep
 * fires the matching fail interaction item and disables input.
 */
using UnityEngine;

[System.Serializable]
public class CbGameItem_Sub_114c2 : CbGameItemBase
{
	public GameObject parentActionItem;
	
	public override void Awake() {
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems( false );
		
		StartCoroutine("TimeCheck_GameItem");
		
		Debug.Log("======= awake");
	}
	
	public override void SendSuccessStep()
	{
		Debug.Log("ActionItem GameItem Success "+gameObject);
		
		if( parentActionItem != null ) {
			parentActionItem.SendMessage("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public override void SendFailStep()
	{
		Debug.Log("ActionItem GameItem Fail "+gameObject);
		
		if( bReplayModeOnFailure ) ResetData();
		else {
			if( parentActionItem != null ) {
				parentActionItem.SendMessage("FailActionItem", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public override void FailStep( int index_checkitem )
	{
		Debug.Log("GameItem FailStep "+gameObject);
		Debug.Log("CurrentCount "+CurrentCount);
		Debug.Log("fail_InteractionItems.Count "+fail_InteractionItems.Count);
		
		// index_checkitem is treated as 1-based, so index 1 fires fail_InteractionItems[0].
		fail_InteractionItems[index_checkitem-1].BroadcastMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
		bFailStep = true;
		
		EnableItems(false);
	}
}

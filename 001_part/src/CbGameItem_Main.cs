/*
 * Links a game item to the mini-game manager found by tag in Awake, and relays each success or
 * failure step to it after the base handling.
 */
using UnityEngine;


[System.Serializable]
public class CbGameItem_Main : CbGameItemBase
{

	public CbMiniGameMgr miniGameMgr;

	
	public override void Awake () 
	{
		GameObject miniGameMgrObj = GameObject.FindWithTag("MiniGameMgr");
		if(miniGameMgrObj != null)
			miniGameMgr = (CbMiniGameMgr)miniGameMgrObj.GetComponent("CbMiniGameMgr");

		CurrentCount	= 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartAction();	
	}
   
	
	public override void SendSuccessStep ()
	{
		base.SendSuccessStep();
		
		if(miniGameMgr!=null)
			miniGameMgr.SuccessMiniGameItem();
	}
	
	public override void SendFailStep ()
	{
		base.SendFailStep();

		if(miniGameMgr!=null)
		{
			miniGameMgr.FailMiniGameItem();
			// The replay reset runs only when a manager was found; with no manager, a failure
			// leaves the data as it is.
			if(bReplayModeOnFailure)
				ResetData();
		}
	}
	
}

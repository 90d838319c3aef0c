/*
 * Runs the top-level item of a mini game and passes success or failure on to the scene's mini game
 * manager. Awake finds the manager by its MiniGameMgr tag, resets the count, disables the items
 * and starts the TimeCheck_GameItem coroutine by name. SuccessStep handles three modes. In
 * multi-answer mode every check item must be hit. In select mode one hit finishes the item.
 * Otherwise interaction items fire in order, one per success, and the first success finishes.
 * SendSuccessStep and SendFailStep tell the manager about the result when one was found.
 */
using UnityEngine;

[System.Serializable]
public class CbGameItem_Main_114c3 : CbGameItemBase
{
	public CbMiniGameMgr miniGameMgr;
	
	public override void Awake() {
		GameObject obj_MiniGameMgr = GameObject.FindWithTag( "MiniGameMgr" );
		// The component is looked up by its type name as a string and then cast.
		if( obj_MiniGameMgr != null ) miniGameMgr = (CbMiniGameMgr)obj_MiniGameMgr.GetComponent( "CbMiniGameMgr" );
		
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems( false );
		
		StartCoroutine("TimeCheck_GameItem");
	}
	
	public override void SendSuccessStep()
	{
		base.SendSuccessStep();
		
		if( miniGameMgr != null ) {
			Debug.Log("GameItem Success "+gameObject);
			
			miniGameMgr.SuccessMiniGameItem();
		}
	}
	
	public override void SendFailStep()
	{
		base.SendFailStep();
		
		if( miniGameMgr != null ) {
			Debug.Log("GameItem Fail "+gameObject);
			
			miniGameMgr.FailMiniGameItem();
			
			// A reset on failure happens only when a manager was found.
			if( bReplayModeOnFailure ) ResetData();
		}
	}
	
	public override void SuccessStep( int index_checkitem )
	{
		Debug.Log("GameItem SuccessStep index_checkitem"+index_checkitem);
	
		bProcessNextStep = true;
		
		if( bMultiAnswerMode ) {
			CurrentCount++;
			
			// 연관 아이템 실행
			if( success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count ) {
				Debug.Log("GameItem success_InteractionItems "+index_checkitem);
				
				// Sends the running success count with the message, so a receiver such as
				// ActionStart(int index) gets the 1-based number of successes so far.
				success_InteractionItems[index_checkitem].BroadcastMessage( "ActionStart", CurrentCount );
			}
			
			// The delay before the next count is long after every third success. At CurrentCount 3
			// or 6 it is 2.0 seconds, and at 4 or 5 it is 0.1 seconds.
			if( CurrentCount %3 == 0 ) {
				nextCountDelayTime = 2.0f;
			} else {
				nextCountDelayTime = 0.1f;
			}
			
			// The item finishes only when the number of successes equals the number of check
			// items.
			if( checkItems.Count == CurrentCount ) {
				bSuccessStep = true;
				EnableItems(false);
				
				CheckEndAction();
			}
			
		} else if( bSelectMode ){
			
			// 연관 아이템 실행
			if( success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count ) {
				Debug.Log("GameItem success_InteractionItems "+index_checkitem);
				
				success_InteractionItems[index_checkitem].BroadcastMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
			}
			
			bSuccessStep = true;
			EnableItems(false);
			
			CheckEndAction();
			
		} else {
			CurrentCount++;
			
			// 연관 아이템 실행
			if(success_InteractionItems != null && success_InteractionItems.Count != 0 && CurrentCount <= success_InteractionItems.Count) {
				Debug.Log("success_InteractionItems ActionStart "+gameObject);
				// CurrentCount is 1-based here, so the third success fires
				// success_InteractionItems[2].
				success_InteractionItems[CurrentCount-1].BroadcastMessage( "ActionStart", SendMessageOptions.DontRequireReceiver );
			}
			
			bSuccessStep = true;
			EnableItems(false);
			
			CheckEndAction();
		}
	}
}

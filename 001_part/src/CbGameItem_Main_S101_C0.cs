/*
 * Drives a mini-game item through a coroutine loop that checks flags from CbGameItemBase once per
 * pass, in fixed order. Start waits, resets and calls ProcessStart. Success waits, may broadcast
 * to endActionItem, then reports to CbMiniGameMgr. Failure waits, then reports. An idle timer
 * rebroadcasts ActionStart to waitingActionItem. startWaitingTime_fixed restarts that idle clock
 * after each start, fail, next step and broadcast.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class CbGameItem_Main_S101_C0 : CbGameItemBase {
	
	// ------------------- 기본 변수 -------------------
	public CbMiniGameMgr miniGameMgr;
		
	// -- float 변수
	static float startWaitingTime_fixed;
	
	// ------------------- 기본 함수 -------------------
	public override void Awake() {
		
		GameObject MiniGameMgr_go = GameObject.FindWithTag ("MiniGameMgr");
		// If no object has the tag, miniGameMgr stays null and success or failure is not reported.
		if (MiniGameMgr_go != null) miniGameMgr =(CbMiniGameMgr)MiniGameMgr_go.GetComponent ("CbMiniGameMgr");
		
		
		CurrentCount = 0;
		bProcessNextStep = false;
		
		EnableItems(false);
		StartAction();
	}
	
	// 2.1.1.1. 아이템들의 바로 다음 진행 알림
	public override void SendSuccessStep() {
		
		base.SendSuccessStep();
		
		if (miniGameMgr != null) {
			Debug.Log ("GameItem Success " + gameObject);
			
			miniGameMgr.SuccessMiniGameItem();
		}
		
	}
	
	// 2.1.1.2. 아이템들의  다음 진행 여부 알림
	public override void SendFailStep() {		
		
		base.SendFailStep ();
		
		if (miniGameMgr != null) {
			Debug.Log ("GameItem Fail " + gameObject);
			
			miniGameMgr.FailMiniGameItem();
			
			// Reset on failure only happens when a manager was found.
			if(bReplayModeOnFailure) ResetData();
		}
		
	}
	
	// 2.1.1. 아이템들의 BroadCast 진행 처리
	public override IEnumerator TimeCheck_GameItem() {
		// A yield inside any branch pauses the whole loop, so later checks wait until that delay
		// ends.
		while(true) {
			
			if(bStartAction)
			{
			
				
				yield return new WaitForSeconds(startDelayTime);
				
				bStartAction = false;
				
				ResetData();
				
				yield return new WaitForSeconds(processStartDelayTime);
				
				ProcessStart();
					
				// -- bWaitingAction의 Operation On
				if (waitingActionItem != null) 
				{
					bWaitingAction = true;
					startWaitingTime_fixed = Time.time;
				}
				
			}

			
			// -- 2.1.2. 성공프로세스 진행 (bSuccessStep) _ 업데이트
			if(bSuccessStep){
				
				bWaitingAction = false;
				
				Debug.Log("bSuccessStep " + gameObject);
				
				yield return new WaitForSeconds(successStepDelayTime);
				
				if(bEndAction) 
				{
					Debug.Log ("GameItem EndAction "+ gameObject);
					
					endActionItem.BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
					
					yield return new WaitForSeconds(endDelayTime);
					
					bEndAction = false;
				}
				
				SendSuccessStep();
				
				bSuccessStep = false;
				
			}
			
			// 2.1.3. 연속 프로세스 지연진행 처리 _ 업데이트
			if(bFailStep){
				yield return new WaitForSeconds(failStepDelayTime);
				
				SendFailStep();

				bFailStep = false;
				
				startWaitingTime_fixed = Time.time;
			}
			
			// 2.1.2. 연속 프로세스 진행 처리 _ 업데이트
			if(bProcessNextStep){
				Debug.Log("bProcessNextStep " + gameObject);
				
				yield return new WaitForSeconds(nextCountDelayTime);
				
				bProcessNextStep = false;
				
				startWaitingTime_fixed = Time.time;
				
				
			}
			
			// 2.1.3. 대기 프로세스 진행 
			if(bWaitingAction) 
			{
					// Fires once nextStepWaitingTime plus waitingDelayTime has passed since the
					// clock restart. For example, values 5 and 2 with a restart at 10 fire after
					// 17.
					if (Time.time > nextStepWaitingTime + startWaitingTime_fixed + waitingDelayTime) {
						if (Time.time > waitingDelayTime) {
							
							if(waitingActionItem != null) 
							{
								Debug.Log("bWaitingAction " + gameObject);
								
								waitingActionItem.BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	// 대기프로세스의 대기시간을 도달 할 경우, 스스로 다시 초기화 되도록 정함
								
								startWaitingTime_fixed = Time.time;
								
								// Zeroed after the first broadcast, so later repeats come every
								// nextStepWaitingTime seconds.
								waitingDelayTime = 0;
							}
						}
					}

			}
			
			
			// Yields one frame per pass, so the loop never blocks the frame.
			yield return null;
		}
	}
	
}

/*
 * Base component for one interactive game step. It resets, starts and hides its check, wrong-check
 * and drag objects through SendMessage, and turns their SuccessStep / FailStep reports into
 * outcome flags. StartAction resets the objects and then either calls ProcessStart at once or
 * plays a start action and lets the TimeCheck_GameItem coroutine call ProcessStart after the two
 * start delays. That coroutine polls the flags each frame, waits the configured delay for each
 * one, plays the end or waiting action objects and calls the SendSuccessStep / SendFailStep hooks.
 * CurrentCount is the shared progress counter, and ResetData, ProcessStart and EnableItems all set
 * it back to 0.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 모든 게임 단위
/// </summary>
[System.Serializable]
public class CbGameItemBase : MonoBehaviour {

	/// <summary>
	/// Written by SetIndex. This class sends SetIndex to each of its check items with that item's
	/// position among the non-null entries.
	/// </summary>
	public int indexGameItem;
	public int indexGameType;

	/// <summary>
	/// 실패시 다시 시작
	/// </summary>
	public bool bReplayModeOnFailure = true;

	/// <summary>
	/// 빈칸에 채워주는 방식
	/// </summary>
	public bool bOrderMode;

	/// <summary>
	/// 지정인덱스 위치로 보내주는 방식
	/// </summary>
	public bool bIndexMode;

	/// <summary>
	/// 하나 선택하는 방식
	/// </summary>
	public bool bSelectMode;

	/// <summary>
	/// 지정인덱스 번호 지정정답
	/// </summary>
	public int correctIndex;

	/// <summary>
	/// 멀티앤서 여러개 선택하는 방식
	/// </summary>
	public bool bMultiAnswerMode;
	/// <summary>
	/// 멀티앤서 체크 리셋 루틴 사용
	/// </summary>
	public bool bMultiAnswerMode_CheckBoxReCheck = true;


	/// <summary>
	/// 선택 요소들
	/// </summary>
	public List<GameObject> checkItems = new List<GameObject>();

	/// <summary>
	/// These are reset, started and hidden along with checkItems. They get no index, and they are
	/// not counted toward the multi-answer total or the order check.
	/// </summary>
	public List<GameObject> wrongCheckItems = new List<GameObject>();
	/// <summary>
	/// 선택 요소들
	/// </summary>
	public List<GameObject> dragItems = new List<GameObject>();

	/// <summary>
	/// 성공시 보여질 인터랙션 요소들
	/// </summary>
	public List<GameObject> success_InteractionItems = new List<GameObject>();

	/// <summary>
	/// 실패시 보여질 인터랙션 요소들
	/// </summary>
	public List<GameObject> fail_InteractionItems = new List<GameObject>();

	/// <summary>
	/// 시작행동
	/// </summary>
	public GameObject startActionItem;
	/// <summary>
	/// 시작행동시 딜레이 타임
	/// </summary>
	public float startDelayTime = 0f;
	/// <summary>
	/// 시작 프로세스가 시작할때 딜레이 타임
	/// </summary>
	public float processStartDelayTime = 0f;

	/// <summary>
	/// 종료행동
	/// </summary>
	public GameObject endActionItem;
	/// <summary>
	/// 종료행동시 딜레이 타임
	/// </summary>
	public float endDelayTime = 0f;

	/// <summary>
	/// 기다리기 행동
	/// </summary>
	public GameObject waitingActionItem;
	/// <summary>
	/// 다음스탭 안하면 기다리기로 넘어가는 시간
	/// </summary>
	public float nextStepWaitingTime = 5f;
	/// <summary>
	/// 기다리기 행동시 딜레이 타임
	/// </summary>
	public float waitingDelayTime = 0f;
	/// <summary>
	/// Holds the Time.time at which the idle timer last restarted. The coroutine restarts it after
	/// ProcessStart in the start block, after a fail, after a next-step pause and after each
	/// waiting action.
	/// </summary>
	float startWaitingTime;

	/// <summary>
	/// 다음스탭 딜레이 타임
	/// </summary>
	public float nextCountDelayTime = 1f;
	/// <summary>
	/// 성공시 딜레이 타임
	/// </summary>
	public float successStepDelayTime = 1f;
	/// <summary>
	/// 실패시 딜레이 타임
	/// </summary>
	public float failStepDelayTime = 1f;

	/// <summary>
	/// 시작 행동을 실행한다.
	/// </summary>
	public bool bStartAction;
	/// <summary>
	/// 종료 행동을 실행한다.
	/// </summary>
	public bool bEndAction;
	/// <summary>
	/// Every SuccessStep call sets this flag. The coroutine then waits nextCountDelayTime and
	/// restarts the idle timer.
	/// </summary>
	public bool bProcessNextStep;

	/// <summary>
	/// 현재 카운트
	/// </summary>
	protected int CurrentCount = 0 ;

	/// <summary>
	/// 성공시
	/// </summary>
	protected bool bSuccessStep;
	/// <summary>
	/// 실패시
	/// </summary>
	protected bool bFailStep;

	/// <summary>
	/// 기다리기 실행한다.
	/// </summary>
	protected bool bWaitingAction = true;

	#region Awake
	/// <summary>
	/// 게임아이템 초기화
	/// </summary>
	public virtual void Awake(){}
	#endregion
	
	#region ResetData
	/// <summary>
	/// Reactivates every non-null check, wrong-check, drag and success interaction object and tells
	/// each one to reset. Check items also receive this game object and an index. ii counts only
	/// non-null entries, so for checkItems [A, null, B], A gets 0 and B gets 1.
	/// </summary>
	public virtual void ResetData()
	{
		Debug.Log( "GameItem ResetData " + this.gameObject );
		CurrentCount = 0 ;
		int ii = 0;
		foreach(GameObject go in checkItems)
		{																
			if( go != null )
			{
				go.SetActive(true);		
				
				go.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("SetIndex", ii, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
				ii++;
			}
		}
		
		foreach(GameObject go in wrongCheckItems)
		{																
			if(go != null)
			{
				go.SetActive(true);		
				
				go.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);				
				go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);						
			}
		}
		
		foreach(GameObject go in dragItems)
		{																
			if(go != null)
			{
				go.SetActive(true);					
				go.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);								
				go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);						
			}
		}
		
		foreach(GameObject go in success_InteractionItems)
		{																
			if(go != null)
			{
				go.SetActive(true);					
				go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);						
			}
		}
	}
	public virtual void ResetDataToy() { ResetData(); }
	#endregion
	
	#region 시작 액션	
	/// <summary>
	/// 게임 시작
	/// </summary>
	public virtual void StartAction()
	{
		Debug.Log( gameObject + " GameItem StartAction" );
		
		// With a start action, ProcessStart is left to the coroutine, which waits startDelayTime,
		// resets again and waits processStartDelayTime. Without a start action the process starts
		// at once, and bStartAction stays false so the coroutine skips that block.
		if(startActionItem != null)
		{
			ResetData();
			bStartAction = true;		
			startActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			bStartAction = false;			
			ResetData();
			ProcessStart();
		}
		// Stopping by name before starting keeps a single TimeCheck_GameItem running when
		// StartAction is called again.
		StopCoroutine("TimeCheck_GameItem");
		StartCoroutine("TimeCheck_GameItem");
		
		
	}
	
	/// <summary>
	/// 프로세스 시작
	/// </summary>
	public virtual void ProcessStart()
	{
		Debug.Log("ProcessStart");

		// Only the check, wrong-check and drag objects receive ProcessStart; the interaction items
		// do not.
		CurrentCount = 0;
		
		foreach(GameObject go in checkItems)
		{							
			if(go != null)
			{				
				go.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
			}			
		}

		foreach(GameObject go in wrongCheckItems)
		{							
			if(go != null)
			{				
				go.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
			}			
		}

		foreach(GameObject go in dragItems)
		{							
			if(go != null)
			{				
				go.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);
			}			
		}
		
	}
	/// <summary>
	/// The end action is armed only when an end action object exists. The coroutine's success block
	/// reads bEndAction after successStepDelayTime has passed.
	/// </summary>
	public virtual void CheckEndAction()
	{
		if(endActionItem != null)
			bEndAction = true;
		else
			bEndAction = false;
	}
	#endregion
	
	#region 코루틴 타임체커
	/// <summary>
	/// Loops forever and tests its blocks in a fixed order on each pass: start, success, fail, next
	/// step, waiting. The blocks run one after another, so a success report, which sets both
	/// bSuccessStep and bProcessNextStep, takes successStepDelayTime, any endDelayTime and
	/// nextCountDelayTime before the idle timer restarts.
	/// </summary>
	public virtual IEnumerator TimeCheck_GameItem()
	{
		while(true)
		{
			if(bStartAction)
			{
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;
				ResetData();
				yield return new WaitForSeconds(processStartDelayTime);
				ProcessStart();
				// Only this line sets bWaitingAction back to true after a success clears it. After
				// a success, the waiting action returns only through a StartAction that has a
				// start action item.
				if(waitingActionItem != null)
				{
					bWaitingAction = true;
					startWaitingTime = Time.time;
				}
			}

			if(bSuccessStep)
			{
				// Cleared before the delays so that later passes do not play the waiting action
				// during or after the success sequence.
				bWaitingAction = false;
				Debug.Log("bSuccessStep " + this.gameObject );
				yield return new WaitForSeconds(successStepDelayTime);
				if(bEndAction && endActionItem != null)
				{
					Debug.Log("GameItem EndAction " + this.gameObject );
					endActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(endDelayTime);
					bEndAction = false;
				}

				SendSuccessStep();
				// Cleared only after the delays and the hook, so success reports that arrive
				// meanwhile fold into this one run.
				bSuccessStep = false;
			}	
			
			if(bFailStep)
			{
				yield return new WaitForSeconds(failStepDelayTime);
				SendFailStep();
				bFailStep = false;
				// Restarts the idle timer so that the waiting action counts from the end of the
				// fail delay.
				startWaitingTime = Time.time;
			}
			
			if(bProcessNextStep)
			{
				Debug.Log("bProcessNextStep " + this.gameObject );
				yield return new WaitForSeconds(nextCountDelayTime);
				bProcessNextStep = false;
				startWaitingTime = Time.time;
			}	


			// Example: with nextStepWaitingTime 5 and startWaitingTime 12, the waiting action
			// plays on the first frame after Time.time passes 17. It then repeats about every 5
			// seconds plus waitingDelayTime until a success clears bWaitingAction.
			if(bWaitingAction && ((Time.time - startWaitingTime)  > nextStepWaitingTime) && waitingActionItem != null)
			{
				Debug.Log("bWaitingAction " + this.gameObject );
				waitingActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(waitingDelayTime);

				startWaitingTime = Time.time;
			}	


			
			// When no flag is set, this yield keeps the loop to one pass per frame.
			yield return null;
		}
	}
	#endregion
	
	#region SendSuccessStep
	/// <summary>
	/// Empty here. The coroutine calls it once the success delays and any end action have finished,
	/// as a hook an override can use to report the result.
	/// </summary>
	public virtual void SendSuccessStep()
	{
		
	}
	#endregion
	
	#region SendFailStep
	/// <summary>
	/// Empty here. The coroutine calls it after failStepDelayTime.
	/// </summary>
	public virtual void SendFailStep()
	{
		
	}
	#endregion
	
	#region 게임 유닛 회수 시키기
	/// <summary>
	/// 게임 유닛 회수 시키기
	/// </summary>
	public virtual void EnableItems(bool enable)
	{
		// The order of steps depends on the direction. Enabling activates each object first, then
		// binds, resets and starts it. Disabling unbinds and resets first and deactivates last.
		// Null entries are skipped, and the success and fail interaction items are left alone.
		Debug.Log(this.gameObject + " GameItem EnableItems " + enable);

		CurrentCount = 0;
		foreach(GameObject go in checkItems)
		{							
			if(go != null)
				if(enable)
				{
					go.SetActive(enable);			
					go.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
					go.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);					
				}
				else
				{					
					go.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
					go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
					go.SetActive(enable);			
				}	
		}


		foreach(GameObject go in wrongCheckItems)
		{							
			if(go != null)
				if(enable)
				{
					go.SetActive(enable);			
					go.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
					go.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);					
				}
				else
				{					
					go.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
					go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
					go.SetActive(enable);			
				}
		}

		foreach(GameObject go in dragItems)
		{							
			if(go != null)
				if(enable)
				{
					go.SetActive(enable);			
					go.SendMessage("DynamicSetGameItem", this.gameObject, SendMessageOptions.DontRequireReceiver);
					go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
					go.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);					
				}
				else
				{					
					go.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
					go.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);		
					go.SetActive(enable);			
				}	

		}

	}
	#endregion
	
	#region SuccessStep 게임 성공
	/// <summary>
	/// The first true flag picks the mode: multi-answer, then select, then index, otherwise the
	/// counting branch. bOrderMode is not read here.
	/// </summary>
	public virtual void SuccessStep(int index_checkitem)
	{
		Debug.Log("GameItem SuccessStep index_checkitem " + index_checkitem );
		bProcessNextStep = true;	

		if(bMultiAnswerMode)
		{
			CurrentCount++;
			
			Debug.Log("GameItem SuccessStep CurrentCount " + CurrentCount );
			Debug.Log("GameItem SuccessStep checkItems.Count " + checkItems.Count );
			
			if(success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count)
			{
				Debug.Log("GameItem success_InteractionItems " + index_checkitem);
				success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
						
			// Example: with 3 check items, the step completes on the third report. Each report
			// plays the success interaction at its own index if that index exists. No item is
			// recorded, so a repeated report from the same item counts again.
			if(checkItems.Count == CurrentCount)
			{
				bSuccessStep = true;	
				
				EnableItems(false);
				CheckEndAction();
				
				if(bMultiAnswerMode_CheckBoxReCheck)
					StopCoroutine("TimeCheck_MultiAnswerReCheck");					
			}	
			else if(bMultiAnswerMode_CheckBoxReCheck)
			{
				StopCoroutine("TimeCheck_MultiAnswerReCheck");					
				StartCoroutine("TimeCheck_MultiAnswerReCheck");					
			}
		}
		else if (bSelectMode)
		{
			if(success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count)
			{
				Debug.Log("GameItem success_InteractionItems " + index_checkitem);
				success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				
			}
			
			bSuccessStep = true;	
		
			EnableItems(false);
			CheckEndAction();
		}
		else if (bIndexMode)
		{
			// Index mode increments CurrentCount, but EnableItems(false) then sets it back to 0.
			CurrentCount++;
			
			if(success_InteractionItems != null && success_InteractionItems.Count != 0 && index_checkitem < success_InteractionItems.Count)
			{
				Debug.Log("success_InteractionItems ActionStart " + this.gameObject);
				success_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				
			}
			bSuccessStep = true;	
		
			EnableItems(false);
			CheckEndAction();
		}
		else
		{
			
			CurrentCount++;
						
			if(success_InteractionItems != null && success_InteractionItems.Count != 0 && CurrentCount <= success_InteractionItems.Count)
			{
				Debug.Log("success_InteractionItems ActionStart " + this.gameObject);				
				// The counter picks the interaction, not the reported index. The first success
				// plays success_InteractionItems[0], and because EnableItems(false) then resets
				// CurrentCount, a later call in this branch plays index 0 again.
				success_InteractionItems[CurrentCount - 1].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				
			}			
			
			bSuccessStep = true;				
		
			EnableItems(false);
			CheckEndAction();
		}		
	}
	#endregion

	#region FailStep 게임 실패
	public virtual void FailStep(int index_checkitem)
	{
		Debug.Log("GameItem FailStep " + this.gameObject );
		Debug.Log("CurrentCount " + CurrentCount);
		Debug.Log ("fail_InteractionItems.Count " + fail_InteractionItems.Count);

		// The else pairs with the length comparison. When the lengths differ, the fail item at
		// CurrentCount plays; when they match, the item at the reported index plays. Example: with
		// 4 check items, 2 fail items and CurrentCount 1, fail item 1 plays; with 4 fail items and
		// index 3, fail item 3 plays.
		if(fail_InteractionItems != null && fail_InteractionItems.Count != 0)
			if(checkItems.Count != fail_InteractionItems.Count)
			{
				if(CurrentCount < fail_InteractionItems.Count)
				{
					Debug.Log("fail_InteractionItems [" + CurrentCount+ "] = " + fail_InteractionItems[CurrentCount]);
					fail_InteractionItems[CurrentCount].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				
			}	
		else if(index_checkitem < fail_InteractionItems.Count)
		{	
				Debug.Log("GameItem fail_InteractionItems " + index_checkitem);
			fail_InteractionItems[index_checkitem].BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}

		// EnableItems(false) also puts CurrentCount back to 0, so progress in ordered or
		// multi-answer play is lost on failure. The recheck stops too, or it would count the
		// items this hides as answered.
		bFailStep = true;				
		EnableItems(false);	
		StopCoroutine("TimeCheck_MultiAnswerReCheck");
	}
	#endregion
	
	#region CheckOrderMode 순서대로 튕겨내는 게임
	public virtual bool CheckOrderMode(GameObject hitObject)
	{
		// Returns true when hitObject is the check item at CurrentCount. CurrentCount must be
		// below checkItems.Count, or the list index throws ArgumentOutOfRangeException.
		if(checkItems[CurrentCount] == hitObject)
			return true;
		else
			return false;
	
	}
	#endregion
	
	#region SuccessActionItem, FailActionItem 하위 게임아이템 결과
	/// <summary>
	/// A sub game item whose parentActionItem is this item reports here; its result counts as the
	/// step this item is on, as a check item's SuccessStep / FailStep do.
	/// </summary>
	public virtual void SuccessActionItem()
	{
		SuccessStep(CurrentCount);
	}

	public virtual void FailActionItem()
	{
		FailStep(CurrentCount);
	}
	#endregion
	
	#region SetIndex 인덱스 설정
	public virtual void SetIndex(int index)
	{
		indexGameItem = index;
	}
	#endregion
	


	
	#region 멀티 앤서에서 전체 터치했는지 체크하는 루틴(터치 튐을 방지하기 위해)
	/// <summary>
	/// While both multi-answer flags are on, it checks every 0.5 seconds. It counts inactive check
	/// items, so it completes the step only when check items hide themselves once answered. When
	/// every one is inactive, it finishes the way the last SuccessStep report does.
	/// </summary>
	public virtual IEnumerator TimeCheck_MultiAnswerReCheck()
	{	
		while(true)
		{	
			if(bMultiAnswerMode)
			{
				if(bMultiAnswerMode_CheckBoxReCheck)
				{
					yield return new WaitForSeconds(0.5f);		
					if(!bSuccessStep)
					{
						int countGo = 0;
						foreach(GameObject go in checkItems)
						{	
							if(!go.active)
								countGo++;
						}
						
						Debug.Log("GameItem SuccessStep tempcount " + countGo );
							
						if(checkItems.Count == countGo)
						{
							Debug.Log("GameItem SuccessStep CheckEndAction " );
							bSuccessStep = true;	
							
							EnableItems(false);
							CheckEndAction();
							// The items stay hidden, so the check ends here, as SuccessStep stops it.
							yield break;
						}	
					}		
				}
			}
			yield return null;				

		}
	}
	#endregion
	
	
}

/*
 * Runs one mini-game step over three lists of child objects (check, wrong-check and drag), which
 * it switches on and off and resets by message. SuccessStep and FailStep, called from outside,
 * only count successes, play interaction items and set flags. The TimeCheck_GameItem coroutine,
 * restarted by StartAction, polls those flags. After the configured delays it reports the result
 * either to the manager found by tag or, in action-item mode, to the parent object. In
 * multi-answer mode the step succeeds only once the success count equals the number of check
 * items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[System.Serializable]
public class CbMiniGameItem : MonoBehaviour
{
	public int	indexMiniGameItem;
	
	public	CbMiniGameMgr	miniGameMgr;

	public int miniGameType;
	
	/// <summary>
	/// When true, a failure reported to the manager resets the child items for another try; in
	/// action-item mode the coroutine ignores it.
	/// </summary>
	public bool bReplayModeOnFailure = true;
	
	public bool bOrderMode;
	public bool bIndexMode;
	public int correctIndex = 0;
	public bool bMultiAnswerMode;

	/// <summary>
	/// Chooses where results go: false reports to miniGameMgr, true sends SuccessActionItem or
	/// FailActionItem to parentActionItem.
	/// </summary>
	public bool bActionItemMode;
	public GameObject parentActionItem;		//ActionItemMode
	
	public List<GameObject> checkItems = new List<GameObject>();
	public List<GameObject> wrongCheckItems = new List<GameObject>();
	public List<GameObject> dragItems = new List<GameObject>();
	/// <summary>
	/// Both interaction lists are indexed by CurrentCount when a step happens, so entry n plays
	/// after n earlier successes.
	/// </summary>
	public List<GameObject> success_InteractionItems = new List<GameObject>();
	public List<GameObject> fail_InteractionItems = new List<GameObject>();

	
	public GameObject startActionItem;
	public float startDelayTime;
	
	public GameObject endActionItem;
	public float endDelayTime;

	/// <summary>
	/// Delays in seconds that the coroutine waits before it acts on each flag.
	/// </summary>
	public float nextCountDelayTime = 1.0f;
	public float successStepDelayTime = 1.0f;
	public float failStepDelayTime = 1.0f;

	
	/// <summary>
	/// These flags are shared with TimeCheck_GameItem, which clears each one once it has handled
	/// it.
	/// </summary>
	public bool bStartAction;
	public bool bEndAction;
	public bool bProcessNextStep;
	
	/// <summary>
	/// Successes since the last reset; ResetData, ProcessStart and EnableItems all set it back to
	/// zero.
	/// </summary>
	private int CurrentCount;
	
	private bool bSuccessStep;
	private bool bFailStep;
	
	
	public virtual void Awake ()
	{

		// Action-item mode skips the manager lookup, so miniGameMgr keeps whatever value it was
		// given.
		if(!bActionItemMode)		//Attach to MiniGameMgr
		{
			GameObject miniGameMgrObj = GameObject.FindWithTag("MiniGameMgr");
			if(miniGameMgrObj != null)
				miniGameMgr = (CbMiniGameMgr)miniGameMgrObj.GetComponent("CbMiniGameMgr");
		}

			
		this.CurrentCount	= 0;
		this.bProcessNextStep = false;
		this.EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
	}
	
	public virtual void ResetData ()
	{
		Debug.Log("GameItem ResetData " + this.gameObject);
		CurrentCount=0;
		
		// Each child is reactivated, given this object through DynamicSetGameItem, and reset;
		// ProcessStart is not sent here.
		foreach(GameObject obj in checkItems)
		{
			if(obj != null)
			{
				obj.SetActive(true);
				obj.SendMessage("DynamicSetGameItem",this.gameObject, SendMessageOptions.DontRequireReceiver);
				obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	

			}
		}
		
		foreach(GameObject obj in wrongCheckItems)
		{
			if(obj != null)
			{
				obj.SetActive(true);
				obj.SendMessage("DynamicSetGameItem",this.gameObject, SendMessageOptions.DontRequireReceiver);
				obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	

			}
		}
		
		foreach(GameObject obj in dragItems)
		{
			if(obj != null)
			{
				obj.SetActive(true);
				obj.SendMessage("DynamicSetGameItem",this.gameObject, SendMessageOptions.DontRequireReceiver);
				obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	

			}
		}
	}

	
	public virtual void StartAction ()
	{
		Debug.Log(this.gameObject + " GameItem StartAction");
		// With a start action item, the reset is left to the coroutine after startDelayTime, and
		// ProcessStart is not called on that path.
		if(startActionItem!=null)
		{
			bStartAction = true;
			startActionItem.BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			bStartAction	= false;
			ResetData();
			ProcessStart();
		}
		// Stopping by name before restarting keeps a single loop polling the flags instead of one
		// more per call.
		StopCoroutine("TimeCheck_GameItem");
		StartCoroutine("TimeCheck_GameItem");
		
	}
	
	public virtual void ProcessStart ()
	{
		Debug.Log("GameItem ProcessStart " + this.gameObject);
		this.CurrentCount = 0;
		
		foreach(GameObject obj in checkItems)
		{
			if(obj != null)
				obj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);	
		}
		
		foreach(GameObject obj in wrongCheckItems)
		{
			if(obj != null)
				obj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);	
		}
		
		foreach(GameObject obj in dragItems)
		{
			if(obj != null)
				obj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);	
		}
		
	}
	
	/// <summary>
	/// Arms the end action, which the coroutine plays after a success.
	/// </summary>
	public virtual void CheckEndAction ()
	{
		if(endActionItem!=null)
			bEndAction = true;
		else
			bEndAction = false;
	}
	
	
	
	/// <summary>
	/// Each pass checks start, success, fail and next-step in that order, and a wait in one branch
	/// holds back the later checks; the pass ends by yielding one frame.
	/// </summary>
	public virtual IEnumerator TimeCheck_GameItem ()
	{
		while(true)
		{
			if(this.bStartAction)
			{
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;
				this.ResetData();
			}
			
			if(this.bSuccessStep)
			{
				yield return new WaitForSeconds(successStepDelayTime);
				
				// The end action plays first, and the result is reported only after endDelayTime
				// has also passed.
				if(bEndAction)
				{
					Debug.Log("GameItem EndAction " + this.gameObject);
					endActionItem.BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(endDelayTime);
					bEndAction = false;
				}
				if(!bActionItemMode)
				{
					if(miniGameMgr!=null)
					{
						Debug.Log("GameItem Success "  + this.gameObject);
						miniGameMgr.SuccessMiniGameItem();
					}
				}
				else
				{
					if(parentActionItem!=null)
						parentActionItem.SendMessage("SuccessActionItem", SendMessageOptions.DontRequireReceiver);	
				}
					
				// The flag is cleared only after reporting, so a SuccessStep call during the wait
				// gives no second report.
				bSuccessStep = false;
			}
			
			
			if(this.bFailStep)
			{
				yield return new WaitForSeconds(failStepDelayTime);
				
				if(!bActionItemMode)
				{
					if(miniGameMgr!=null)
					{
						Debug.Log("GameItem Fail " + this.gameObject);
						miniGameMgr.FailMiniGameItem();
						if(bReplayModeOnFailure)
							ResetData();
					}
				} else {
					Debug.Log("ActionItem GameItem Fail " + this.gameObject);
					if(parentActionItem!=null)
						parentActionItem.SendMessage("FailActionItem", SendMessageOptions.DontRequireReceiver);
				}
				bFailStep = false;
			}
			
			// This only waits nextCountDelayTime and clears the flag that SuccessStep set.
			if(bProcessNextStep)
			{
				yield return new WaitForSeconds(nextCountDelayTime);
				this.bProcessNextStep = false;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// On enable, each child is activated before it is sent messages; on disable, it is sent
	/// messages before it is deactivated.
	/// </summary>
	public virtual void EnableItems (bool enable)
	{
		Debug.Log(this.gameObject + " GameItem EnableItems " + enable);
		
		// Zeroing here means every completed or failed step also zeroes CurrentCount.
		CurrentCount	= 0;
		
		foreach(GameObject obj in checkItems)
		{
			if(obj != null)
			{
				if(enable)
				{
					obj.SetActive(enable);
					obj.SendMessage("DynamicSetGameItem",this.gameObject, SendMessageOptions.DontRequireReceiver);
					obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	
					obj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);	
				}else{
					obj.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
					obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	
					obj.SetActive(enable);
				}
			}
		}
		
		foreach(GameObject obj in wrongCheckItems)
		{
			if(obj != null)
			{
				if(enable)
				{
					obj.SetActive(enable);
					obj.SendMessage("DynamicSetGameItem",this.gameObject, SendMessageOptions.DontRequireReceiver);
					obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	
					obj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);	
				}else{
					obj.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
					obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	
					obj.SetActive(enable);
				}
			}
		}
		
		foreach(GameObject obj in dragItems)
		{
			if(obj != null)
			{
				if(enable)
				{
					obj.SetActive(enable);
					obj.SendMessage("DynamicSetGameItem",this.gameObject, SendMessageOptions.DontRequireReceiver);
					obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	
					obj.SendMessage("ProcessStart", SendMessageOptions.DontRequireReceiver);	
				}else{
					obj.SendMessage("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
					obj.SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);	
					obj.SetActive(enable);
				}
			}
		}
		
	}
	
	
	public virtual void SuccessStep ()
	{
		// Example: on the first success, CurrentCount is 0, so success_InteractionItems[0] plays
		// and the count becomes 1.
		if (success_InteractionItems != null && success_InteractionItems.Count != 0 && CurrentCount < success_InteractionItems.Count)
		{
			Debug.Log("success_InteractionItems [" + CurrentCount + "] = " + success_InteractionItems[CurrentCount]);
			success_InteractionItems[CurrentCount].BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
		}
			
		
		CurrentCount ++;
		
		Debug.Log(this.gameObject);
		 		
		Debug.Log("GameItem SuccessStep " + CurrentCount);
		bProcessNextStep = true;
		
		// Single-answer mode finishes on the first success; with three check items, multi-answer
		// mode finishes when the third success brings the count to 3.
		if(!bMultiAnswerMode)
		
		{
			bSuccessStep=true;
		
			EnableItems(false);
		
			CheckEndAction();
		}
		else
		{
			if(checkItems.Count == CurrentCount)
			{
				bSuccessStep=true;
			
				EnableItems(false);
			
				CheckEndAction();
			}
		}
		
	}
	
	public virtual void FailStep ()
	{
		Debug.Log("GameItem FailStep " + this.gameObject);
		Debug.Log("CurrentCount " + CurrentCount);
		Debug.Log("fail_InteractionItems.Count " + fail_InteractionItems.Count);
		
		// In multi-answer mode, a failure after two successes plays fail_InteractionItems[2].
		if (fail_InteractionItems != null && fail_InteractionItems.Count != 0 && CurrentCount < fail_InteractionItems.Count)
		{
			Debug.Log("fail_InteractionItems [" + CurrentCount + "] = " + fail_InteractionItems[CurrentCount]);
			fail_InteractionItems[CurrentCount].BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
		}
		
		bFailStep=true;
		
 		// This also zeroes CurrentCount and disables the children, so the next step starts again
 		// from the first entries.
 		EnableItems(false);
	}
	
	
	public virtual bool CheckOrderMode (GameObject hitObject)
	{
		// CurrentCount must be below checkItems.Count; the hit is correct only if it is the check
		// item expected next.
		return (checkItems[CurrentCount] == hitObject) ? true : false;
	}
	
	public virtual void SetIndex (int index)
	{
		indexMiniGameItem = index;
	}
}

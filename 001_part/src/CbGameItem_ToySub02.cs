/*
 * A toy game item like the single-set variant, except that its success reactions can come from a
 * second list, chosen through the shared guide-action counter in GameInfoManager. Once that
 * counter reaches totalCount_Guide_Action (default -1, so from the start), a matching entry of
 * success_InteractionItems1 plays with successStepDelayTime2 instead of the usual
 * success_InteractionItems entry. Every SuccessStep call raises the shared counter by one
 * afterwards, whatever branch ran. Failure handling and the replay reset match the single-set toy
 * item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbGameItem_ToySub02 : CbGameItemBase {
	public GameObject parentActionItem;
	public bool bFailOncePlay;
	public int totalCount_SuccessStep;
	public int count_Success;
	public int totalCount_Guide_Action;
	public float successStepDelayTime2;
	
	public List<GameObject> success_InteractionItems1;
	
	private bool bAction2Start;
	
	public CbGameItem_ToySub02 (){
		bFailOncePlay = true;
		totalCount_Guide_Action = -1;
		successStepDelayTime2 = 1F;
		success_InteractionItems1 = new List<GameObject>();
	}

	public override void Awake (){
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
	}
	
	/// <summary>
	/// Three modes: multi-answer counts each correct item and finishes only when every check item
	/// is answered; select mode finishes on the first answer; the remaining mode finishes on every
	/// call and picks reactions by call order.
	/// </summary>
	public override void SuccessStep (int index_checkitem){
		bProcessNextStep = true;
		if (bMultiAnswerMode){
			CurrentCount++;
			count_Success++;
			if (success_InteractionItems!=null&&success_InteractionItems.Count!=0){
				if (index_checkitem<success_InteractionItems.Count){
					Debug.Log ("GameItem success_InteractionItems "+index_checkitem);
					// Example: with totalCount_Guide_Action 2, a guide count of 3 and index 1,
					// success_InteractionItems1[1] plays if that list has at least two entries;
					// otherwise success_InteractionItems[1] plays.
					if (GameInfoManager.GetInstance().GetGuideActionCount()>=totalCount_Guide_Action&&index_checkitem<success_InteractionItems1.Count){
						// Nothing here restores successStepDelayTime, so the second delay stays in
						// effect for later steps of this item.
						successStepDelayTime = successStepDelayTime2;
						success_InteractionItems1[index_checkitem].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}else{
						success_InteractionItems[index_checkitem].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// Completion needs CurrentCount to equal checkItems.Count, e.g. the third success when
			// there are three check items.
			if (checkItems.Count==CurrentCount){
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}
		}else{
			if (bSelectMode){
				if (success_InteractionItems!=null&&success_InteractionItems.Count!=0){
					// Unlike the multi-answer branch, this check happens before the index is
					// compared with success_InteractionItems, so the alternate entry can play even
					// when the primary list is shorter.
					if (GameInfoManager.GetInstance().GetGuideActionCount()>=totalCount_Guide_Action&&index_checkitem<success_InteractionItems1.Count){
						successStepDelayTime = successStepDelayTime2;
						success_InteractionItems1[index_checkitem].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}else{
						if (index_checkitem<success_InteractionItems.Count){
							success_InteractionItems[index_checkitem].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}else{
				CurrentCount++;
				if (success_InteractionItems!=null&&success_InteractionItems.Count!=0){
					// Reactions follow call order, not index_checkitem: the second call plays
					// success_InteractionItems[1], and calls beyond the list's length play
					// nothing.
					if (CurrentCount<=success_InteractionItems.Count){
						Debug.Log ("success_InteractionItems ActionStart "+gameObject);
						success_InteractionItems[CurrentCount-1].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}else{
					// The alternate list is consulted here only when the primary list is null or
					// empty.
					if (GameInfoManager.GetInstance().GetGuideActionCount()>=totalCount_Guide_Action&&index_checkitem<success_InteractionItems1.Count){
						success_InteractionItems1[index_checkitem].BroadcastMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
				bSuccessStep = true;
				EnableItems(false);
				CheckEndAction();
			}
		}
		// The counter advances after the choice is made, so this step was compared against the
		// count from before it.
		int guideActionCount = GameInfoManager.GetInstance().GetGuideActionCount();
		GameInfoManager.GetInstance().SetGuideActionCount (guideActionCount+1);
	}
	
	public override void SendSuccessStep (){
		Debug.Log("ActionItem GameItem Success "+gameObject);
		if (parentActionItem!=null){
			parentActionItem.SendMessage ("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void SendFailStep (){
		Debug.Log("ActionItem GameItem Fail "+gameObject);
		if (bReplayModeOnFailure){
			if(bFailOncePlay){
				ResetDataToy ();
			}else{
				ResetData();
			}
		}else{
			if (parentActionItem!=null){
				parentActionItem.SendMessage ("FailActionItem", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// The same replay reset as the single-set toy item: check items are reactivated, rebound and
	/// reset, and wrong items are cleared, reset and then hidden.
	/// </summary>
	public override void ResetDataToy (){
		CurrentCount = 0;
		GameObject go = null;
		System.Collections.IEnumerator checkItemsEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(checkItems);
		while (checkItemsEnumerator.MoveNext()) {
			object current = checkItemsEnumerator.Current;
			if (!(current is GameObject)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GameObject));
			go = (GameObject)current;
			if (go!=null){
				go.SetActive (true);
				UnityScript.Lang.UnityRuntimeServices.Update(checkItemsEnumerator, go);
				go.SendMessage ("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(checkItemsEnumerator, go);
				go.SendMessage ("ResetData", SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(checkItemsEnumerator, go);
			}
		}
		System.Collections.IEnumerator wrongItemsEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(wrongCheckItems);
		while (wrongItemsEnumerator.MoveNext()) {
			object current = wrongItemsEnumerator.Current;
			if (!(current is GameObject)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GameObject));
			go = (GameObject)current;
			if (go!=null){
				go.SendMessage ("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(wrongItemsEnumerator, go);
				go.SendMessage ("ResetData", SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(wrongItemsEnumerator, go);
				go.SetActive (false);
				UnityScript.Lang.UnityRuntimeServices.Update(wrongItemsEnumerator, go);
			}
		}
	}
}

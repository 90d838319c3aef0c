/*
 * A game item that reports to a parent action item: success forwards SuccessActionItem to the
 * parent, while failure either resets the item for replay or forwards FailActionItem. The replay
 * reset reactivates each check item, rebinds it to this object and resets it, then clears, resets
 * and hides each wrong-answer item. Awake starts the inherited TimeCheck_GameItem coroutine by
 * name after zeroing the count and calling EnableItems(false).
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbGameItem_ToySub : CbGameItemBase {
	public GameObject parentActionItem;
	public bool bFailOncePlay;
	
	
	public CbGameItem_ToySub (){
		bFailOncePlay = true;
	}

	public override void Awake (){
		CurrentCount = 0;
		bProcessNextStep = false;
		EnableItems(false);
		StartCoroutine("TimeCheck_GameItem");
	}
	
	public override void SendSuccessStep (){
		Debug.Log("ActionItem GameItem Success "+gameObject);
		if (parentActionItem!=null){
			// DontRequireReceiver means a parent without a SuccessActionItem method is passed over
			// without an error.
			parentActionItem.SendMessage ("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void SendFailStep (){
		Debug.Log("ActionItem GameItem Fail "+gameObject);
		if (bReplayModeOnFailure){
			// bFailOncePlay defaults to true, so replay uses ResetDataToy unless it is switched
			// off, in which case the inherited ResetData runs.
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

	public override void ResetDataToy (){
		CurrentCount = 0;
		GameObject go = null;
		// Elements of checkItems are untyped; each is coerced to GameObject, and null entries are
		// skipped.
		System.Collections.IEnumerator checkItemsEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(checkItems);
		while (checkItemsEnumerator.MoveNext()) {
			object current = checkItemsEnumerator.Current;
			if (!(current is GameObject)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GameObject));
			go = (GameObject)current;
			if (go!=null){
				// Activation comes first because SendMessage is not delivered to inactive objects,
				// so the two messages below would otherwise be lost.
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
				// Wrong items are deactivated last for the same reason: once inactive, they would
				// no longer receive the clear and reset messages.
				go.SetActive (false);
				UnityScript.Lang.UnityRuntimeServices.Update(wrongItemsEnumerator, go);
			}
		}
	}

	public virtual void Main (){
	}
}

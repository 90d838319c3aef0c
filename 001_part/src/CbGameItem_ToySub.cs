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
	
	/// <summary>
	/// Reports success to parentActionItem. With no parent set, success is only logged.
	/// </summary>
	public override void SendSuccessStep (){
		Debug.Log("ActionItem GameItem Success "+gameObject);
		if (parentActionItem!=null){
			parentActionItem.SendMessage ("SuccessActionItem", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// In replay mode a failure resets locally: ResetDataToy when bFailOncePlay is set (the
	/// default), otherwise ResetData. Without replay mode the failure goes up to parentActionItem,
	/// if one is set.
	/// </summary>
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
	/// Restores the round. Right items are activated before they are bound and reset. Wrong items
	/// are unbound and reset before they are hidden.
	/// </summary>
	public override void ResetDataToy (){
		CurrentCount = 0;
		GameObject _cobj1 = null;
		System.Collections.IEnumerator _cit1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(checkItems);
		while (_cit1.MoveNext()) {
			object ___a1 = _cit1.Current;
			// Entries that are not GameObjects are coerced, and null entries are skipped.
			if (!(___a1 is GameObject)) ___a1 = Boo.Lang.Runtime.RuntimeServices.Coerce(___a1, typeof(GameObject));
			_cobj1 = (GameObject)___a1;
			if (_cobj1!=null){
				_cobj1.SetActive (true);
				UnityScript.Lang.UnityRuntimeServices.Update(_cit1, _cobj1);
				_cobj1.SendMessage ("DynamicSetGameItem", gameObject, SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(_cit1, _cobj1);
				_cobj1.SendMessage ("ResetData", SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(_cit1, _cobj1);
			}
		}
		System.Collections.IEnumerator _cit2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(wrongCheckItems);
		while (_cit2.MoveNext()) {
			object ___b1 = _cit2.Current;
			if (!(___b1 is GameObject)) ___b1 = Boo.Lang.Runtime.RuntimeServices.Coerce(___b1, typeof(GameObject));
			_cobj1 = (GameObject)___b1;
			if (_cobj1!=null){
				_cobj1.SendMessage ("DynamicClearGameItem", SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(_cit2, _cobj1);
				_cobj1.SendMessage ("ResetData", SendMessageOptions.DontRequireReceiver);
				UnityScript.Lang.UnityRuntimeServices.Update(_cit2, _cobj1);
				_cobj1.SetActive (false);
				UnityScript.Lang.UnityRuntimeServices.Update(_cit2, _cobj1);
			}
		}
	}

	public virtual void Main (){
	}
}

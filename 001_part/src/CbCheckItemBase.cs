using UnityEngine;

/// <summary>
/// Base of the check items (the answers) of a game item (CbGameItemBase). The game item binds
/// each check item with DynamicSetGameItem and numbers the right ones with SetIndex; the check item
/// reports to it with SuccessStep(indexCheckItem) or FailStep(indexCheckItem). A check item stops
/// taking input once it has answered, until ResetData or ProcessStart.
/// </summary>
[System.Serializable]
public class CbCheckItemBase : MonoBehaviour {

	/// <summary>
	/// Index in the game item's checkItems (set by SetIndex); wrong items keep the one set in the
	/// inspector.
	/// </summary>
	public int indexCheckItem;

	/// <summary>
	/// The game item this check item answers to (set by DynamicSetGameItem).
	/// </summary>
	public CbGameItemBase miniGameItemScript;

	/// <summary>
	/// Input is ignored while set.
	/// </summary>
	public bool bStopProcess;

	protected GameObject myGameObject;

	public virtual void Awake() {
		myGameObject = gameObject;
	}

	public virtual void Update() {}

	public virtual void DynamicSetGameItem(GameObject gameItem) {
		miniGameItemScript = (CbGameItemBase)gameItem.GetComponent(typeof(CbGameItemBase));
	}

	public virtual void DynamicClearGameItem() {
		miniGameItemScript = null;
	}

	public virtual void SetIndex(int index) {
		indexCheckItem = index;
	}

	public virtual void ResetData() {
		bStopProcess = false;
	}

	public virtual void ProcessStart() {
		bStopProcess = false;
	}

	public virtual void CheckProcess() {}

	public virtual void CheckProcess(RaycastHit hit) {}

	public virtual void SuccessStep() {
		bStopProcess = true;
		if (miniGameItemScript != null)
			miniGameItemScript.SuccessStep(indexCheckItem);
	}

	public virtual void FailStep() {
		bStopProcess = true;
		if (miniGameItemScript != null)
			miniGameItemScript.FailStep(indexCheckItem);
	}

	public virtual void OnTriggerEnter(Collider other) {}

	public virtual void OnTriggerExit(Collider other) {}
}

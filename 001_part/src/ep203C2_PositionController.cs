using UnityEngine;

[System.Serializable]
public class ep203C2_PositionController : MonoBehaviour {
	public bool completeSetupPosition;

	// Use this for initialization
	public virtual void Start () {
		// Starts as taken; Swap_Item marks all points free before it assigns any.
		completeSetupPosition = true;
	}

	// Update is called once per frame
	public virtual void Update () {
	
	}

	/// <summary>
	/// Called through SendMessage by name from ep203C2_GetIconAction, so renaming it silently
	/// breaks swapping.
	/// </summary>
	public virtual void Set_CompleteSetupPosition(bool b) {
		completeSetupPosition = b;
	}

	public virtual bool Get_CompleteSetupPosition() {
		return completeSetupPosition;
	}
}

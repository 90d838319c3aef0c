using UnityEngine;

[System.Serializable]
public class SendMessageEvent : MonoBehaviour {
	public GameObject successActionItem;
	//Use this for initialization
	public virtual void Start () {
	
	}
	
	//Update is called once per frame
	public virtual void Update () {
	
	}

	/// <summary>
	/// Sends AddCount to successActionItem and all its children. Objects without that method are
	/// skipped silently.
	/// </summary>
	public virtual void ActionStart(){
		//발송할 대상(obj)에게
		successActionItem.BroadcastMessage("AddCount", SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Turns trigger contacts into carousel speed changes: collider_left sends ActionItem a slowdown
 * and collider_right a speedup. Both first stop the idle countdown and end any drag. Reset is sent
 * before RotateOff, so dragEnable is already false and the slow dialog can show.
 */
using UnityEngine;

public class ontriggerEnter_S107C1_toy : MonoBehaviour 
{
	public GameObject ActionItem;

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "collider_left"){
			ActionItem.SendMessage("TimeCheckFalse", SendMessageOptions.DontRequireReceiver);
			ActionItem.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			ActionItem.SendMessage("TouchOn", SendMessageOptions.DontRequireReceiver);
			
			ActionItem.SendMessage("RotateOff", SendMessageOptions.DontRequireReceiver);
		}
		
		if (other.name == "collider_right"){
			ActionItem.SendMessage("TimeCheckFalse", SendMessageOptions.DontRequireReceiver);	
			ActionItem.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);			
			ActionItem.SendMessage("TouchOn", SendMessageOptions.DontRequireReceiver);
			
			ActionItem.SendMessage("RotateOn", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main() {}
}

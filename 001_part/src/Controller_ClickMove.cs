/*
 * Turns left clicks into scripted actions in a point-and-click scene. Update only records a click
 * that hit an object tagged CollisionBox. SetTargetCamera later uses that selection once: it
 * steers the camera object and starts the matching action object by SendMessage. Objects are
 * matched by name against the NPC, the interaction items and the answer items. findCount tracks
 * answer-item clicks so the end-of-search and ending actions can fire.
 */
using UnityEngine;

[System.Serializable]
public class Controller_ClickMove : MonoBehaviour {
	
	public NavMeshAgent agent;
	public GameObject actionItem_MoveCam;
	public GameObject actionItem_FindItem;
	public GameObject actionItem_FindItemEnding;
	/// <summary>
	/// Parallel to interactionItems: the action at index i starts when interactionItems[i] is
	/// clicked.
	/// </summary>
	public GameObject[] actionItem_FindInteractionItem;
	public GameObject actionItem_Ending;
	public GameObject actionItem_NPC;
	public GameObject obj_NPC;
	public GameObject[] interactionItems;
	public GameObject[] answerItems;
	public GameObject temp_CamPos;
	public AudioSource sound_GameEnding;
	public AudioSource sound_ItemGrab;
	public AudioSource[] sound_InteractionItems;
	bool bItemEnd;
	bool bMoveCam;
	bool bInput = true;	
	GameObject targetObject;
	/// <summary>
	/// Increases on every click of an answer item, including a repeat click of the same one, and is
	/// compared with answerItems.Length to unlock the endings.
	/// </summary>
	int findCount;

	public virtual void  Start (){
		findCount = 0;
	}

	public virtual void  Update (){
		if (Input.GetMouseButtonDown (0)) {			
			var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			var hit = new RaycastHit ();
			if (Physics.Raycast (ray, out hit)) {
				// A paused game ignores the click but keeps the previous selection.
				if (Time.timeScale == 0)return;
				if (hit.transform.tag == "CollisionBox") {
					bMoveCam = true;
					targetObject = hit.transform.gameObject;
				}else{
					bMoveCam = false;
					targetObject = null;
				}				
			}
		}
	}
	
	public virtual void  SetTargetCamera (){	
	        int i;
		if (bMoveCam) {
			bMoveCam = false;
                        if (targetObject != null) {
				actionItem_MoveCam.SendMessage ("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);
				actionItem_FindItem.SendMessage ("SetObject", targetObject, SendMessageOptions.DontRequireReceiver);

				// Clicking the NPC starts actionItem_Ending once findCount equals
				// answerItems.Length, for example after three answer clicks when there are three
				// answer items, and starts actionItem_NPC before that.
				if (targetObject.name == obj_NPC.name) {
					if (findCount == answerItems.Length) {
						actionItem_Ending.SetActive(true);
						actionItem_Ending.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}else{
						actionItem_NPC.SetActive(true);
						actionItem_NPC.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}else{
				        i = 0;
                                        foreach(GameObject iter in interactionItems){
						if (targetObject.name == iter.name) {
							actionItem_FindInteractionItem [i].SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
							if (i == 0) {
								// For the first two interaction items, the camera target set above
								// is replaced by a helper point one unit along negative z from the
								// item, so an item at (2, 0, 5) gives (2, 0, 4).
								temp_CamPos.transform.position = targetObject.transform.position;
								temp_CamPos.transform.position = new Vector3 (temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 1.0f);
								actionItem_MoveCam.SendMessage ("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
							}else if (i == 1) {
								temp_CamPos.transform.position = targetObject.transform.position;
								temp_CamPos.transform.position = new Vector3 (temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 1.0f);
								actionItem_MoveCam.SendMessage ("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);						
							}
							break;
						}	
						i ++;
					}
                                        // This loop runs even when an interaction item matched; i
                                        // is reset because it now indexes answerItems and is sent
                                        // as SetIndex.
                                        i = 0;
                                        foreach(GameObject iter2 in answerItems){
						if (targetObject.name == iter2.name) {
							temp_CamPos.transform.position = targetObject.transform.position;
							temp_CamPos.transform.position = new Vector3 (temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 1.0f);
							actionItem_MoveCam.SendMessage ("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
							findCount ++;

							actionItem_FindItem.SendMessage ("SetIndex", i, SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
							break;
						}
						i ++;
					}
				
					// bItemEnd makes the end-of-search action start only the first time findCount
					// reaches the answer count.
					if(bItemEnd == false){
						if(findCount == answerItems.Length){
							bItemEnd = true;
							actionItem_FindItemEnding.SetActive(true);
							actionItem_FindItemEnding.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
						}
					}
					actionItem_MoveCam.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public virtual void  Main (){}
}

/*
 * Lets the player click objects to inspect and find them. While clicks are enabled, Update
 * raycasts from the main camera on a mouse press; a hit on a "CollisionBox"-tagged object stores
 * it as the pending target and blocks further clicks. SetTargetCamera takes that pending target
 * and sends it to actionItem_MoveCam. It then matches the object by name against interactionItems
 * and answerItems, moving temp_CamPos to an offset view point and triggering the action item at
 * the same index. Each found answer raises findCount and disables its collider. When all answers
 * are found, the end variant and the ending item run. The ActionStart and ActionStop messages turn
 * clicking back on or off.
 */
using UnityEngine;

[System.Serializable]
public class s203C3_controller_ispy_move : MonoBehaviour {


	public NavMeshAgent agent;

	public GameObject actionItem_MoveCam;
	/// <summary>
	/// These arrays are indexed in parallel with answerItems; actionItem_FindInteractionItem is
	/// indexed in parallel with interactionItems.
	/// </summary>
	public GameObject[] actionItem_FindItem;
	public GameObject[] actionItem_FindEndItem;
	public GameObject[] actionItem_FindInteractionItem;
	public GameObject actionItem_Ending;


	public GameObject[] interactionItems;
	public GameObject[] answerItems;
	public GameObject temp_CamPos;

	public AudioSource sound_GameEnding;
	public AudioSource sound_ItemGrab;
	public AudioSource[] sound_InteractionItems;
	


	bool bItemEnd;
	bool bMoveCam;
	/// <summary>
	/// Starts true so clicks count right away; a CollisionBox hit clears it, and only ActionStart
	/// sets it again.
	/// </summary>
	bool bActionStart = true;
	GameObject targetObject;
	int findCount;


	public virtual void Start () {
		findCount = 0;
	}
	
	public virtual void Update () {

		if (!bActionStart)
			return;

		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)){
				
				// While the game is paused (timeScale 0) the click is ignored and the pending
				// target is left unchanged.
				if(Time.timeScale == 0)
					return;

				if(hit.transform.gameObject.tag == "CollisionBox"){
					
					bMoveCam = true;
					bActionStart = false;
					targetObject = hit.transform.gameObject;
				}
				else{

					// A hit on any other object drops the pending target; a click that hits
					// nothing leaves it as it was.
					bMoveCam = false;
					targetObject = null;
				}
			}
		}
				
	}

	public virtual void SetTargetCamera ()
	{
		if (bMoveCam) {
			// Cleared first so each click is handled only once.
			bMoveCam = false;

			if (targetObject != null) {
				// The object itself is the default camera target; the matches below may replace it
				// with temp_CamPos.
				actionItem_MoveCam.SendMessage("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);

				int ccc = 0;
				// Matches by name, and ccc tracks the index for the parallel action-item array.
				foreach(GameObject go in interactionItems){
					if(targetObject.name == go.name){
						
						actionItem_FindInteractionItem[ccc].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

						if(ccc == 0){

							// Camera anchor above and behind the target: a target at (0,0,0) gives
							// (0,1,-2.5), and index 1 uses a height of 0.7. Other indices keep the
							// object itself as the target.
							temp_CamPos.transform.position = targetObject.transform.position;

							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y + 1f, temp_CamPos.transform.position.z - 2.5f);

							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						}
						else if(ccc == 1){
							
							temp_CamPos.transform.position = targetObject.transform.position;

							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y + 0.7f, temp_CamPos.transform.position.z - 2.5f);

							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);

						}
						break;
					}
					ccc++;
				}

				ccc = 0;
				foreach(GameObject go in answerItems){
					if(targetObject.name == go.name){

						Debug.Log("target id : "+ ccc);
						temp_CamPos.transform.position = targetObject.transform.position;

						
						// Answer 1 gets a wider view: (x, y+1.5, z-5).
						if(ccc == 1){
							
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x , temp_CamPos.transform.position.y + 1.5f, temp_CamPos.transform.position.z - 5f);
						}
						else{
							//나머지일때
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x , temp_CamPos.transform.position.y + 0.7f, temp_CamPos.transform.position.z - 2.5f);
						}



						actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);

						findCount++;

						// The answer that completes the set uses FindEndItem at the same index
						// instead of FindItem. Each receives SetIndex, then ActionStart, then
						// SetObject.
						if(findCount == answerItems.Length){

							actionItem_FindEndItem[ccc].SendMessage("SetIndex", ccc, SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[ccc].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

							actionItem_FindEndItem[ccc].SendMessage("SetObject", answerItems[ccc], SendMessageOptions.DontRequireReceiver);
						}
						else{

							actionItem_FindItem[ccc].SendMessage("SetIndex", ccc, SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[ccc].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

							actionItem_FindItem[ccc].SendMessage("SetObject", answerItems[ccc], SendMessageOptions.DontRequireReceiver);
						}

						// With its collider disabled, a found answer cannot be hit again and
						// counted twice.
						answerItems[ccc].collider.enabled = false;

						break;
					}
					ccc++;
				}



				// bItemEnd makes the ending start only once.
				if(!bItemEnd && findCount == answerItems.Length){

					bItemEnd = true;

					actionItem_Ending.SetActive(true);
					actionItem_Ending.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}



				// Sent last, after every SetTarget, so the camera moves to the final target
				// chosen.
				actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);


			}
		}
	}

	void ActionStart ()
	{
		bActionStart = true;
	}
	void ActionStop ()
	{
		bActionStart = false;
	}

}

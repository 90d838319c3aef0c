/*
 * Records which clickable object a click landed on and, when SetTargetCamera is called, points a
 * camera mover at it and starts follow-up actions. Update raycasts from the main camera on each
 * press and keeps the hit only if it is tagged CollisionBox. SetTargetCamera consumes that
 * selection once and matches the object by name against interactionItems and answerItems, whose
 * indexes line up with the actionItem_ arrays. It then moves temp_CamPos to an offset viewpoint
 * and sends messages. Found answers are counted, and the last one uses the end action and starts
 * the ending once.
 */
using UnityEngine;
[System.Serializable]
public class s208C1_controller_ispy_move : MonoBehaviour {

	public NavMeshAgent agent;
	public GameObject actionItem_MoveCam;
	public GameObject[] actionItem_FindItem;
	public GameObject[] actionItem_FindEndItem;
	public GameObject[] actionItem_FindInteractionItem;
	public GameObject actionItem_Ending;
	
	public GameObject[] interactionItems;
	public GameObject[] answerItems;
	public GameObject temp_CamPos;
	
	//game sounds
	public AudioSource sound_GameEnding;
	public AudioSource sound_ItemGrab;
	public AudioSource[] sound_InteractionItems;
	
	/// <summary>
	/// Makes sure the ending starts only once.
	/// </summary>
	bool bItemEnd = false;
	/// <summary>
	/// Set by a click on a CollisionBox and consumed by SetTargetCamera.
	/// </summary>
	bool bMoveCam = false;
	
	private GameObject targetObject;
	
	private int findCount;
	
	// Use this for initialization
	public virtual void Start () {
		findCount = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if( Input.GetMouseButtonDown( 0 ) ) {
			
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition );
			RaycastHit hit = new RaycastHit ();
			
			if ( Physics.Raycast( ray, out hit )) {
				// The pause check comes after the raycast, so a paused click changes nothing; a
				// click that hits nothing also leaves the earlier target in place.
				if( Time.timeScale == 0 ) return;
				
				Debug.Log( "hit : " + hit.transform.gameObject.tag );
				if(hit.transform.gameObject.tag == "CollisionBox")
				{
					bMoveCam = true;
					
					targetObject = hit.transform.gameObject;
				}
				else
				{
					bMoveCam = false;
					targetObject = null;
				}
			}
		}
	}
	
	public virtual void SetTargetCamera()
	{	
		if(bMoveCam)
		{
			bMoveCam = false;
		
			if(targetObject != null)
			{
				// The camera target defaults to the clicked object; matched items below replace it
				// with temp_CamPos.
				actionItem_MoveCam.SendMessage("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);
				
				//action item 인식
				int _tCount = 0;
				// Matching is by name, and _tCount is the index into the parallel arrays; for
				// example the second interaction item starts actionItem_FindInteractionItem[1].
				foreach(GameObject go in interactionItems)
				{
					if(targetObject.name == go.name)
					{
						actionItem_FindInteractionItem[_tCount].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						
						if(_tCount == 0)
						{
							// Index 0 gets a viewpoint at the object position plus (0, 1, -2.5).
							temp_CamPos.transform.position = targetObject.transform.position;
							
							//cam low
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 2.5f);
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y + 1f, temp_CamPos.transform.position.z);
							
							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						}
						
						else if(_tCount == 1)
						{
							// Index 1 uses (0, 0.7, -2.5); later indexes keep the object itself as
							// the camera target.
							temp_CamPos.transform.position = targetObject.transform.position;
							
							//cam low
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 2.5f);
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y + 0.7f, temp_CamPos.transform.position.z);
							
							actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
						}
						
						break;
					}
					_tCount ++;
				}
				
				//action item 인식
				_tCount = 0;
				foreach(GameObject go in answerItems)
				{
					if(targetObject.name == go.name)
					{
						Debug.Log ("target id : " + _tCount);
						
						// Answer index 1 is framed from (0, 1.5, -5) off the object, and every
						// other answer from (0, 0.7, -2.5).
						temp_CamPos.transform.position = targetObject.transform.position;
						
						//정답
						if(_tCount == 1)
						{
							//cam low
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y + 1.5f, temp_CamPos.transform.position.z);
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 5f);
						}
						
						else
						{
							//cam low
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y + 0.7f, temp_CamPos.transform.position.z);
							temp_CamPos.transform.position = new Vector3(temp_CamPos.transform.position.x, temp_CamPos.transform.position.y, temp_CamPos.transform.position.z - 2.5f);
						}
						
						actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);
																	
						// The collider is switched off afterwards, so the same answer cannot be
						// counted twice.
						findCount ++;
						// The answer that completes the set gets its actionItem_FindEndItem entry
						// instead of actionItem_FindItem, and both arrays need as many entries as
						// answerItems. With 3 answers, for example, the first two finds use
						// FindItem and the third uses FindEndItem at its own index.
						if(findCount == answerItems.Length)
						{
							actionItem_FindEndItem[_tCount].SendMessage("SetIndex", _tCount, SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[_tCount].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							actionItem_FindEndItem[_tCount].SendMessage("SetObject", answerItems[_tCount], SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							actionItem_FindItem[_tCount].SendMessage("SetIndex", _tCount, SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[_tCount].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							actionItem_FindItem[_tCount].SendMessage("SetObject", answerItems[_tCount], SendMessageOptions.DontRequireReceiver);
						}
						
						answerItems[_tCount].collider.enabled = false;
						break;
					}
					_tCount ++;
				}
				
				//다찾았니?
				if(!bItemEnd && findCount == answerItems.Length)
				{
					// Shows and starts the ending once all answers are found.
					bItemEnd = true;
					actionItem_Ending.SetActive(true);
					actionItem_Ending.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				
				// The camera move starts last, after its target is final; DontRequireReceiver lets
				// any message go unanswered without error.
				actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

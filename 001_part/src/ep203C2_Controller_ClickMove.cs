/*
 * Handles clicks in an item-finding scene. Update raycasts from the main camera: a CollisionBox
 * hit stops the item swap and becomes the pending target, "rotateMode_Boots" triggers the camera
 * controller's boots mode, and any other hit clears the target. SetTargetCamera consumes the
 * pending target once. It points the camera actions at the target and starts a matching
 * interaction item. For an answer item, it moves the camera to a point 1 unit closer in z and
 * counts the find. When the count reaches answerItems.Length, it starts the ending once.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ep203C2_Controller_ClickMove : MonoBehaviour
{
	public ep203C2_Controller_ClickMove()
	{
		bInput = true;
	}
	
	public NavMeshAgent agent;
	
	public GameObject actionItem_MoveCam;
	
	public GameObject actionItem_FindItem;
	
	public GameObject actionItem_FindItemEnding;
	
	public GameObject[] actionItem_FindInteractionItem;
	
	public GameObject actionItem_Ending;
	
	public GameObject actionItem_NPC;
	
	private bool bItemEnd;
	
	private bool bMoveCam;
	
	private bool bInput;
	
	public GameObject[] interactionItems;
	
	public GameObject[] answerItems;
	
	private GameObject targetObject;
	
	public GameObject temp_CamPos;
	
	public AudioSource sound_GameEnding;
	
	public AudioSource sound_ItemGrab;
	
	public AudioSource[] sound_InteractionItems;
	
	public GameObject camController;
	
	public GameObject itemActionController;
	
	private int findCount;
	
	public virtual void Start()
	{
		findCount = 0;
	}
	
	public virtual void Update()
	{
		// A click that hits no collider leaves the pending target unchanged.
		if (!Input.GetMouseButtonDown(0)) return;		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			if (Time.timeScale == 0) return;			
			if (hit.transform.tag == "CollisionBox")
			{
                // Stop SwapObject
                itemActionController.gameObject.SendMessage("Stop_Swap_Item");
				bMoveCam = true;
				targetObject = hit.transform.gameObject;
			}
			else if (hit.transform.name.Equals("rotateMode_Boots"))
			{				
				camController.SendMessage("BootsBackClick");
			}
			else
			{
				bMoveCam = false;
				targetObject = null;
			}			
		}
	}
	
	public virtual void SetTargetCamera()
	{
		int i;
		if (bMoveCam)
		{
			bMoveCam = false;			
			if (targetObject != null)
			{
				// The target object is sent first; an answer item replaces it with temp_CamPos
				// before the move action starts.
				actionItem_MoveCam.SendMessage("SetTarget", targetObject, SendMessageOptions.DontRequireReceiver);
				actionItem_FindItem.SendMessage("SetObject", targetObject, SendMessageOptions.DontRequireReceiver);
				i = 0;
				int j = 0;
				GameObject[] data = interactionItems;
				for (j = 0; j < data.Length; j++)
				{
					if (targetObject.name == data[j].name)
					{
						// i advances with j, so actionItem_FindInteractionItem must line up with
						// interactionItems by position; the first name match wins.
						actionItem_FindInteractionItem[i].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						break;
					}
					i++;
				}
				i = 0;
				int k = 0;
				GameObject[] data2 = answerItems;
				for (k = 0; k < data2.Length; k++)
				{
					if (targetObject.name == data2[k].name)
					{
						// The camera point copies the item position and moves it 1 lower in z, so
						// an item at (2, 0, 5) gives (2, 0, 4).
						temp_CamPos.transform.position = targetObject.transform.position;
						float z = temp_CamPos.transform.position.z - 1f;
						Vector3 v3 = temp_CamPos.transform.position;
						float z2;
						v3.z = z2 = z;
						temp_CamPos.transform.position = v3;
						actionItem_MoveCam.SendMessage("SetTarget", temp_CamPos, SendMessageOptions.DontRequireReceiver);						
						// Incremented on each click of an answer item.
						findCount++;
						actionItem_FindItem.SendMessage("SetIndex", i, SendMessageOptions.DontRequireReceiver);
						actionItem_FindItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
						break;
					}
					i++;
				}
				// bItemEnd keeps the ending to a single start; with an empty answerItems, the
				// first CollisionBox target already meets the count of 0.
				if (!bItemEnd && findCount == answerItems.Length)
				{
					bItemEnd = true;
					actionItem_FindItemEnding.SetActive(true);
					actionItem_FindItemEnding.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				// The move action starts last, after its target is final.
				actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

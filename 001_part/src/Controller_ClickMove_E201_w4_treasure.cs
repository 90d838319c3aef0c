/*
 * Lets the player click tagged colliders in a treasure-hunt scene and tells several action objects
 * to move the camera to them and react. While clicking is switched on, Update runs ClickCheck each
 * frame, and ClickCheck only records which object was hit. SetTargetCamera then uses that choice
 * once. It matches the object by name against the interaction items and the answer items. It
 * counts answers that have been found and starts the two ending actions once that count reaches
 * the number of answer items.
 */
using System;
using UnityEngine;

[Serializable]
public class Controller_ClickMove_E201_w4_treasure : MonoBehaviour
{
	
	public NavMeshAgent agent;
	
	public GameObject actionItem_MoveCam;
	
	public GameObject actionItem_FindItem;
	
	public GameObject actionItem_FindItemEnding;
	
	public GameObject[] actionItem_FindInteractionItem;
	
	public GameObject actionItem_Ending;
	
	public GameObject[] interactionItems;
	
	public GameObject[] answerItems;
	
	public GameObject temp_CamPos;
	
	public AudioSource sound_GameEnding;
	
	public AudioSource sound_ItemGrab;
	
	public AudioSource[] sound_InteractionItems;
	
	/// <summary>
	/// Set once the find-item ending has been started, so it starts only once.
	/// </summary>
	private bool bItemEnd;

	private bool bMoveCam;

	private GameObject targetObject;
	
	/// <summary>
	/// Answer items clicked so far. There is no name check against repeats, so clicking the same
	/// answer twice counts twice.
	/// </summary>
	private int findCount;

	/// <summary>
	/// Gate for click polling. It is false until SetOnClick is called.
	/// </summary>
	private bool onclick;

	public virtual void Start()
	{
		this.findCount = 0;
	}

	public virtual void Update()
	{
		if (this.onclick)
		{
			this.ClickCheck();
		}
	}

	/// <summary>
	/// Acts on a click only once, because bMoveCam is cleared first. The camera target starts as
	/// the clicked object, and a name match below replaces it with temp_CamPos, placed 1 unit
	/// toward -z from that object. The Ending check runs before this click's answer is counted.
	/// With 3 answer items, the third answer starts FindItemEnding, and the Ending action starts on
	/// a later click.
	/// </summary>
	public virtual void SetTargetCamera()
	{
		if (this.bMoveCam)
		{
			this.bMoveCam = false;
			if (this.targetObject != null)
			{
				this.actionItem_MoveCam.SendMessage("SetTarget", this.targetObject, SendMessageOptions.DontRequireReceiver);
				this.actionItem_FindItem.SendMessage("SetObject", this.targetObject, SendMessageOptions.DontRequireReceiver);
				if (this.findCount == this.answerItems.Length)
				{
					this.actionItem_Ending.SetActive(true);
					this.actionItem_Ending.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				// index advances in step with i, so it equals the position of the matching
				// interaction item.
				int index = 0;
				{
					for (int i = 0; i < this.interactionItems.Length; i++)
					{
						if (this.targetObject.name == this.interactionItems[i].name)
						{
							this.actionItem_FindInteractionItem[index].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							// Only the first two interaction items move the camera to the offset
							// point; later matches only start their action.
							if (index == 0)
							{
								this.temp_CamPos.transform.position = this.targetObject.transform.position;
								float num = this.temp_CamPos.transform.position.z - 1f;
								Vector3 position = this.temp_CamPos.transform.position;
								position.z = num;
								this.temp_CamPos.transform.position = position;
								this.actionItem_MoveCam.SendMessage("SetTarget", this.temp_CamPos, SendMessageOptions.DontRequireReceiver);
							}
							else if (index == 1)
							{
								this.temp_CamPos.transform.position = this.targetObject.transform.position;
								float num2 = this.temp_CamPos.transform.position.z - 1f;
								Vector3 position2 = this.temp_CamPos.transform.position;
								position2.z = num2;
								this.temp_CamPos.transform.position = position2;
								this.actionItem_MoveCam.SendMessage("SetTarget", this.temp_CamPos, SendMessageOptions.DontRequireReceiver);
							}
							break;
						}
						index++;
					}
				}
				index = 0;
				{
					for (int j = 0; j < this.answerItems.Length; j++)
					{
						// The first answer item whose name equals the clicked object's name wins,
						// and its position is sent as the index to the find-item action.
						if (this.targetObject.name == this.answerItems[j].name)
						{
							this.temp_CamPos.transform.position = this.targetObject.transform.position;
							float num3 = this.temp_CamPos.transform.position.z - 1f;
							Vector3 position3 = this.temp_CamPos.transform.position;
							position3.z = num3;
							this.temp_CamPos.transform.position = position3;
							this.actionItem_MoveCam.SendMessage("SetTarget", this.temp_CamPos, SendMessageOptions.DontRequireReceiver);
							this.findCount++;
							this.actionItem_FindItem.SendMessage("SetIndex", index, SendMessageOptions.DontRequireReceiver);
							this.actionItem_FindItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
							break;
						}
						index++;
					}
				}
				if (!this.bItemEnd && this.findCount == this.answerItems.Length)
				{
					this.bItemEnd = true;
					this.actionItem_FindItemEnding.SetActive(true);
					this.actionItem_FindItemEnding.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				}
				// Sent last, so the move starts after every target and index above has been set.
				this.actionItem_MoveCam.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Records a click only on a left-button press whose ray from the main camera hits a collider
	/// while the game is not paused. A hit on anything not tagged CollisionBox clears the previous
	/// choice.
	/// </summary>
	public virtual void ClickCheck()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = default(RaycastHit);
			if (Physics.Raycast(ray, out hit))
			{
				if (Time.timeScale == 0)
				{
					return;
				}
				if (hit.transform.tag == "CollisionBox")
				{
					this.bMoveCam = true;
					this.targetObject = hit.transform.gameObject;
				}
				else
				{
					this.bMoveCam = false;
					this.targetObject = null;
				}
			}
		}
	}

	public virtual void SetOffClick()
	{
		this.onclick = false;
	}

	public virtual void SetOnClick()
	{
		this.onclick = true;
	}
	
	public virtual void Main()
	{
	}
}

/*
 * Lets the player drag this item with the mouse and drop it on a box. A press is confirmed by a
 * raycast, tilts the item to SelectRotation and makes it follow the cursor. Trigger callbacks
 * record whether the item overlaps a "CollisionBox" and whether that box is in checkItem.
 * Releasing over a correct box slides the item to the box's second child and sends "SuccessStep".
 * Releasing anywhere else snaps it back to its start, and over a wrong box also sends "FailStep".
 * SetController must run before the first press, because the press sends a message to the
 * controller.
 */
using UnityEngine;

public class ep207C2_drag_item : MonoBehaviour {
	public Camera cam;
	public AudioSource pressSound;
	public AudioSource releaseSound;
	public GameObject[] checkItem;


	GameObject triggerObj;
	GameObject controller;

	GameObject target;
	
	bool mouseState;
	Vector3 MousePos;
	Vector3 OrignPos;
	
	public Transform SelectRotation;
	
	Vector3 OrignRotation;
	
	Vector3 endPos;

	bool bTriggerEnter;
	bool bCorrectCheck;

	// Use this for initialization
	void Start () {
		if(target == null)
			target = this.gameObject;
		
		OrignPos = target.transform.position;		
		
		OrignRotation = target.transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Once a correct drop turns the collider off, the item ignores all further input.
		if(!this.gameObject.collider.enabled) return;
		// when mouse button pressed
		if(Input.GetMouseButtonDown(0))
		{
			if(CheckPressItem() == true)
			{
				controller.SendMessage("PressItem",SendMessageOptions.DontRequireReceiver);
				
				// play sound
				pressSound.Play();

				target.transform.eulerAngles = SelectRotation.eulerAngles;

				mouseState = true;
			}
		}
		
		// when mouse button release
		if(Input.GetMouseButtonUp(0))
		{
			if(bTriggerEnter == true)
			{
				// bCorrectCheck and triggerObj are set together in OnTriggerEnter, so triggerObj
				// here is the correct box entered last.
				if(bCorrectCheck == true)
				{
					// item collider disable and action finish
					target.collider.enabled = false;
					
					// trigger collider disable
					triggerObj.collider.enabled = false;
					
					// board item active false
					triggerObj.transform.GetChild(0).gameObject.SetActive(false);
					
					// move complete item on board position
					iTween.MoveTo(target, iTween.Hash("position", triggerObj.transform.GetChild(1).position , "time", 0.5f));
					
					controller.SendMessage("SuccessStep",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					// play sound
					if(mouseState == true)
						releaseSound.Play();
					
					target.transform.position = OrignPos;
					target.transform.eulerAngles = OrignRotation;

					controller.SendMessage("FailStep",SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				// play sound
				if(mouseState == true)
					releaseSound.Play();
				
				target.transform.position = OrignPos;
				target.transform.eulerAngles = OrignRotation;
			}
			
			mouseState = false;
		}
		
		
		// mouse & item follow
		if(mouseState == true)
		{
			// The z passed is the camera's distance to the z=0 plane when the camera sits at
			// negative z. The item keeps its own z, so only x and y follow the cursor.
			MousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, - cam.transform.position.z));
			
			target.transform.position = new Vector3(MousePos.x, MousePos.y, target.transform.position.z);
		}
	}
	
	// check press / release item
	public bool CheckPressItem()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		if( Physics.Raycast(ray,out hit,20f) )
		{
			// A press is ignored while timeScale is 0.
			if(Time.timeScale != 0)
			{
				if(target == hit.transform.gameObject)
					return true;
			}
		}
		
		return false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "CollisionBox")
		{
			bTriggerEnter = true;

			// item drop location true/false
			if(CheckCorrectBox(other.gameObject) == true)
			{
				triggerObj = other.gameObject;
				bCorrectCheck = true;
			}
			else
				bCorrectCheck = false;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "CollisionBox")
		{
			bTriggerEnter = false;

			// item drop location true/false
			if(CheckCorrectBox(other.gameObject) == true)
			{
			}
		}
	}


	public bool CheckCorrectBox(GameObject obj)
	{
		bool bReturn = false;

		for(int i=0; i<checkItem.Length; i++)
		{
			if(checkItem[i] == obj)
			{
				Debug.Log("trigger : " + checkItem[i]);
				bReturn = true;
			}
		}
		
		return bReturn;
	}
	
	// send controller object
	public void SetController(GameObject obj)
	{
		controller = obj;
	}
}

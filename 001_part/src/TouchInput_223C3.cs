/*
 * Lets the player drag moveTargetObject up and down with the mouse while input is enabled. A press
 * stops the waiting message and records the offset between the object and the cursor's world point
 * at the object's screen depth. While the button is held, the object follows the cursor's y with
 * that offset, pinned to x -46 and z 0 and clamped between y -26 and 8; release restarts the
 * waiting message. ReEnableInput resumes a drag at once from the current cursor, without a new
 * press.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TouchInput_223C3 : MonoBehaviour
{
	public WaitingMessage waitingMessageObject;
	public GameObject moveTargetObject;
	public float speed = 30;
	public Camera targetCamera;
	public Ray ray;
	float targetYpos = -8;
	bool gotoYposComplete;
	bool enableInput;
	bool onMouseDrag;
	Vector3 targetScreenPos;
	Vector3 targetOffset;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (enableInput == true)
		{
			InputListener();
		}
	}

	public virtual void  InputListener()
	{
		if (Input.GetMouseButtonDown(0))
		{
			onMouseDrag = true;
			waitingMessageObject.WaitingStop();
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			targetScreenPos = targetCamera.WorldToScreenPoint(moveTargetObject.gameObject.transform.position);
			// Keeping the offset stops the object jumping to the cursor: pressed 1 unit above its
			// centre, the offset is -1 in y and the centre stays 1 unit below the cursor.
			targetOffset = moveTargetObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
		}
		if (Input.GetMouseButtonUp(0))
		{
			onMouseDrag = false;
			gotoYposComplete = false;
			waitingMessageObject.WaitingStart();
		}
		if (onMouseDrag)
		{
			// The stored depth keeps ScreenToWorldPoint on the plane the object was on at the
			// press.
			Vector3 currentScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 currentPosition = targetCamera.ScreenToWorldPoint(currentScreenPos) + targetOffset;
			Vector3 targetPosition = moveTargetObject.gameObject.transform.position;
			targetPosition.x = -46;
			moveTargetObject.gameObject.transform.position = targetPosition;
			targetPosition = moveTargetObject.gameObject.transform.position;
			targetPosition.y = currentPosition.y;
			moveTargetObject.gameObject.transform.position = targetPosition;
			targetPosition = moveTargetObject.gameObject.transform.position;
			targetPosition.z = 0;
			moveTargetObject.gameObject.transform.position = targetPosition;
			// A cursor that gives y 10 is held to 8, and one that gives -30 is raised to -26.
			if (moveTargetObject.gameObject.transform.position.y > 8)
			{
				targetPosition = moveTargetObject.gameObject.transform.position;
				targetPosition.y = 8;
				moveTargetObject.gameObject.transform.position = targetPosition;
			}
			if (moveTargetObject.gameObject.transform.position.y < -26)
			{
				targetPosition = moveTargetObject.gameObject.transform.position;
				targetPosition.y = -26;
				moveTargetObject.gameObject.transform.position = targetPosition;
			}
		}
	}

	public virtual void  EnableInput()
	{
		enableInput = true;
	}

	public virtual void  ReEnableInput()
	{
		onMouseDrag = true;
		enableInput = true;
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		targetScreenPos = targetCamera.WorldToScreenPoint(moveTargetObject.gameObject.transform.position);
		targetOffset = moveTargetObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
	}

	public virtual void  DisableInput()
	{
		// Also ends any drag, so after EnableInput a new press is needed; ReEnableInput resumes
		// dragging instead.
		onMouseDrag = false;
		enableInput = false;
	}

	public virtual void  Main()
	{
	}
}

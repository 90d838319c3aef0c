/*
 * Drags whichever collider a click hits within 50 units along the camera ray. The grab keeps the
 * object's screen depth and its offset from the cursor. For example, an object at x 1 clicked
 * where the cursor maps to x 0.8 keeps an offset of 0.2 and stays 0.2 ahead of the cursor.
 * Releasing the button drops the object.
 */
using System;

using UnityEngine;
using Boo.Lang;

[Serializable]

public class ep202C2_myDrag_js : MonoBehaviour
{
	private Transform target;
	private Vector3 targetScreenPos;
	private Vector3 targetOffset;
	private Ray ray;
	private RaycastHit hit;
	private bool onMouseDrag;	
	
	public 	Camera 	targetCamera;
		
	public ep202C2_myDrag_js ()
	{
	}

	public virtual void  Start()
	{
	}
	public virtual void  Update()
	{
		ray = 	targetCamera.ScreenPointToRay(Input.mousePosition);
		if (null == target && Input.GetMouseButtonDown(0)) {
			onMouseDrag = true;
					
			if (Physics.Raycast(ray, out hit, 50.0f))
			{
				// While paused, the hit is ignored, but onMouseDrag is already true; with no
				// target, the move step does nothing.
				if(Time.timeScale == 0){	return ; }  // 스톱 상태 체크	
					
				target = hit.transform;
				targetScreenPos = targetCamera.WorldToScreenPoint(target.position);
				targetOffset = target.transform.position - 
				targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));				
			}
		}
		else if (target && Input.GetMouseButtonUp(0))
		{
			onMouseDrag = false;
			target = null;
		}
		
		if (target && onMouseDrag ) {
			Vector3 curScreenPos= new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 curPos=targetCamera.ScreenToWorldPoint(curScreenPos)+targetOffset;
			target.position=curPos;
		}
	}
	
	public virtual void  Main()
	{
	}
}

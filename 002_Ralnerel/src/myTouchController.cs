/*
 * Base component for mouse or touch interaction: subclasses override the empty virtual hooks,
 * while Update and FixedUpdate pick, drag and release objects seen through targetCamera. A press
 * raycasts for an object whose name is in touchTargetNameList and calls touchBegan. While held,
 * FixedUpdate moves the object with the cursor in ObjDragMode, or calls drag every step in
 * isDragBlock mode. On release, drag mode looks under the object for a drop target before
 * touchRelease runs.
 */
using UnityEngine;
using System.Collections;

public class myTouchController : MonoBehaviour {
	
	public Camera targetCamera;
	public string[] touchTargetNameList;
	
	public bool ObjDragMode;
	public bool isBlockDragLeft;
	public bool isBlockDragRight;
	public bool isDragBlock;
	bool isBlockDragTop;
	bool isBlockDragBottom;
	Vector3 curPosition;
	
	public bool touchEnable = false;
	public bool AutoEnabler = true;
	public GameObject touchTarget = null;
	Vector3 scrSpace;
	public Vector3 offset;
	Vector3 originPos;
	public bool isDragAble = false;
	
	public int isDirection =  0; /// 0 = stop, 1 = left, 2 = right, 3 = up, 4 = down
	
	

	public virtual void touchBegan(GameObject touchTarget)
	{
		
	}	
	
	public virtual void touchRelease(GameObject touchTarget)
	{
		
	}

	public virtual void dragAndDropAction(GameObject selectedTarget)
	{
		
	}

	
	public virtual void update()
	{
	}
	
	public virtual void fixedUpdate()
	{
		
	}
	
	public virtual void drag(GameObject dragTarget)
	{
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		update();
		
		
		if(targetCamera == null) return;
		
		
		Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		
		
		if(Input.GetMouseButtonDown(0) && touchEnable)
		{
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 2.0f);
			Vector3 dropPos = targetCamera.ScreenToWorldPoint(mousePos);
			
			
			touchTarget = GetTouchObject();
			
			// A press on an unlisted object still leaves it in touchTarget, but every later trace
			// check rejects it, so no hooks run for it.
			if(touchTargetTrace(touchTarget) == false) return;
			
			
			if(touchTarget != null)
			{
				originPos = touchTarget.transform.position;
				
				scrSpace = targetCamera.WorldToScreenPoint(touchTarget.transform.position);
				
				// The offset is measured at the object's own screen depth. This keeps the grabbed
				// point under the cursor instead of jumping the object's centre there.
				offset = touchTarget.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, scrSpace.z));
				
				touchBegan(touchTarget);
				
				isDragAble = true;
			}	
			
		}
		
		if(Input.GetMouseButtonUp(0) && touchEnable)
		{
			if(touchTargetTrace(touchTarget) == false) return;
			
			
			
			if(touchTarget != null)
			{
				isDirection = 0;
				
				if(ObjDragMode)
				{
					// The held object's collider is switched off so the second raycast can hit
					// whatever lies beneath it; selectedTarget is null if nothing is there.
					// Without AutoEnabler, the collider stays off until something re-enables it.
					touchTarget.collider.enabled = false;
					
					GameObject selectedTarget = GetTouchObject();
					
					if(AutoEnabler) StartCoroutine("colliderEnabler",  touchTarget);
					
						
					dragAndDropAction(selectedTarget);

				}	
				
				touchRelease(touchTarget);
				
				
				touchTarget = null;

				
				isDragAble = false;
				
			}
			
		
		}
	
	}
		
		
	void FixedUpdate()
	{
		
		fixedUpdate();
		
		
		
		if(targetCamera == null) return;
		
		
		
		if(touchTargetTrace(touchTarget) == false) return;
		

		if(isDragBlock)
		{
			drag(touchTarget);
		}
		else
		{
			if(isDragAble == false 	|| 
				ObjDragMode == false	||
				touchTarget == null)	
				return;
			
			
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scrSpace.z);
			curPosition = targetCamera.ScreenToWorldPoint(curScreenSpace) + offset;
			
			
			if(isBlockDragTop)
			{
				if(curPosition.y >= touchTarget.transform.position.y) curPosition.y = touchTarget.transform.position.y;
			}
			
			if(isBlockDragBottom)
			{
				if(curPosition.y <= touchTarget.transform.position.y) curPosition.y = touchTarget.transform.position.y;
			}
			
			if(isBlockDragLeft)
			{
				// Each block flag pins one side. With isBlockDragLeft, a cursor left of the object
				// keeps x at its current value, so the object can move only right.
				if(curPosition.x <= touchTarget.transform.position.x) curPosition.x = touchTarget.transform.position.x;
			}
			
			if(isBlockDragRight)
			{
				if(curPosition.x >= touchTarget.transform.position.x) curPosition.x = touchTarget.transform.position.x;
			}
			
			
			
			Vector3 oldPos = touchTarget.transform.position;
			
			touchTarget.transform.position = new Vector3(curPosition.x, curPosition.y, curPosition.z);
			
			// Horizontal movement takes priority: a step from (0, 0) to (-0.1, 0.5) gives 1
			// (left), not 3. A change in z alone leaves the value at 0.
			if(oldPos.x > touchTarget.transform.position.x)
			{
				isDirection = 1;
			}
			else if(oldPos.x < touchTarget.transform.position.x)
			{
				isDirection = 2;
			}
			else if(oldPos.y < touchTarget.transform.position.y)
			{
				isDirection = 3;
			}
			else if(oldPos.y > touchTarget.transform.position.y)
			{
				isDirection = 4;
			}
			else
			{
				isDirection = 0;
			}
				
			
			// drag fires only when x or y changed during this step.
			if(oldPos.x > touchTarget.transform.position.x ||
				oldPos.x < touchTarget.transform.position.x ||
				oldPos.y < touchTarget.transform.position.y ||
				oldPos.y > touchTarget.transform.position.y)
			{
				drag(touchTarget);
			}
			
		}
		
		
		
	}
	
	private bool touchTargetTrace(GameObject touchTarget)
	{
		if(touchTarget != null)
		{
			foreach(string traceName in touchTargetNameList)
			{
				if(traceName.Equals(touchTarget.name))
				{
					// Returns true on the first exact, case-sensitive name match; a null target or
					// no match returns false.
					return traceName.Equals(touchTarget.name);
				}
			}
		}
		
		return false;
	}
	
	private GameObject GetTouchObject()
	{
		RaycastHit hit;
		
		GameObject result = null;
		
		Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray.origin, ray.direction*10, out hit))
		{
			result = hit.collider.gameObject;
		}	
		
		
		return result;
	}
	
	
	IEnumerator colliderEnabler(GameObject target)
	{
		yield return new WaitForSeconds(0.1f);
		target.collider.enabled = true;
	}
	
	public void targetColliderDisabler()
	{
		// The coroutine receives the target held at call time, so that collider is switched off
		// after 0.2 s even if the hold has ended by then.
		StartCoroutine("colliderDisabler", touchTarget);
		
	}
	
	IEnumerator colliderDisabler(GameObject target)
	{
		yield return new WaitForSeconds(0.2f);
		target.collider.enabled = false;
	}
	
}

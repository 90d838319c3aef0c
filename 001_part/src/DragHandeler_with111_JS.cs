/*
 * Lets the player drag map_object sideways and snaps it to one of three pages, with map_Iter
 * running from 0 to 2. A press on Map_Object starts a drag in which the map follows the pointer's
 * x. On release, a move past _mouseMoveGap turns one page through movePlane; otherwise CancleMove
 * springs the map back. While a tween runs, touch is disabled, and the tween's completion calls
 * EnableTouch, which reopens input and records the resting x as the next drag start.
 */
using UnityEngine;

public class DragHandeler_with111_JS : MonoBehaviour
{
		public float startXposition = 0; 

		public Camera targetCamera;
		public GameObject map_object;
		public float _mouseMoveGap = 0.03f;


		int map_Iter=0;

		float moveX = 0;
		float res4x3  = 2.665f;
		float res16x9 = 2.78f;
		float res16x10 = 2.75f;

		float speed = 0.25f;

		bool isTouch = true;

		RaycastHit hit;
		GameObject hitGameObject;
		Ray ray;
		Transform target;
		Vector3 targetScreenPos;
		Vector3 targetOffset;
		bool onMouseDrag;
		float oldThisPosition;
		


	void Start()
	{
		startXposition = 0;
		Get_Screen_Rate();
		EnableTouch();
	}

	public void TouchListener()
	{
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
	
		if(null == target && Input.GetMouseButtonDown(0) && GetTouch())
		{		
			if (Physics.Raycast(ray, out hit, 50.0f))
			{
				target = hit.transform;
				// A press off the map drops the target, so its release runs no page test.
				if(Time.timeScale==0 || target.name == "Background_Alpha" || target.name != "Map_Object")
				{ target = null; return; }
				
					onMouseDrag = true;
					startXposition = map_object.gameObject.transform.position.x;
					
					targetScreenPos = targetCamera.WorldToScreenPoint( target.position );
					// The offset between the map and the pointer's world point keeps the map from
					// jumping to the pointer when dragging starts.
					targetOffset = target.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y, targetScreenPos.z));
			}
		}
		else if(target && Input.GetMouseButtonUp(0) && GetTouch())
		{
			
			if(GetTouch())
				if(startXposition + _mouseMoveGap <= map_object.gameObject.transform.position.x && map_Iter>0)
				{
					movePlane("Right");
				}	
				else if(startXposition - _mouseMoveGap >= map_object.gameObject.transform.position.x && map_Iter<2)
				{
					movePlane("Left");
				}
				
			// movePlane clears onMouseDrag, so the spring-back only runs when no page turn
			// happened.
			if(onMouseDrag)
				CancleMove(startXposition);
			
			ReSetValue();
			
		}
		
		if(target && onMouseDrag && GetTouch())
		{
			
			Vector3 screenPos = new Vector3(Input.mousePosition.x , Input.mousePosition.y, targetScreenPos.z);
			Vector3 worldPos = targetCamera.ScreenToWorldPoint( screenPos ) + targetOffset;
			Vector3 mapPos = map_object.gameObject.transform.position;
			mapPos.x = worldPos.x;
			map_object.gameObject.transform.position = mapPos;
			
			// Only x follows the pointer, and it is clamped to the range -5.57 to 0.
			if(map_object.gameObject.transform.position.x > 0)
			{
				mapPos = map_object.gameObject.transform.position;
				mapPos.x = 0;
				map_object.gameObject.transform.position = mapPos;
			}
			
			if(map_object.gameObject.transform.position.x < -5.57f)
			{
				mapPos = map_object.gameObject.transform.position;
				mapPos.x = -5.57f;
				map_object.gameObject.transform.position = mapPos;
			}
			
		}
		
	}
	
	public void ReSetValue()
	{
		onMouseDrag = false;
		startXposition = 0;
		target = null;
		
	}
	

	void Update ()
	{
		TouchListener();
	}

	public void Get_Screen_Rate()
	{
		float ratio;
		ratio = Screen.width / (float)Screen.height;
		
		// Ratios are width over height, so these are portrait screens: 768x1024 gives 0.75 and a
		// width of 2.665, 1080x1920 gives 0.5625 and 2.78, 800x1280 gives 0.625 and 2.75, and any
		// other ratio falls back to 2.78.
		if(ratio >= 0.7f &&ratio < 0.79f)
		{
			moveX = res4x3;
			
			print("moveX = res4x3");
		}
		else if(ratio >= 0.5f && ratio < 0.59f)
		{
			moveX = res16x9;
			print("moveX = res16x9");
		}
		else if(ratio >= 0.6f && ratio < 0.69f)
		{
			moveX = res16x10;
			print("moveX = res16x10");
		}
		else
		{
			moveX = res16x9;
			
			print("moveX = res16x9");
		}
	}
	
	public void movePlane(string goDirection)
	{
		
		switch (goDirection) 
		{
			case "Left":	
				{
					DisableTouch();
					map_Iter++;
					Vector3 targetPos_left = map_object.gameObject.transform.position;
					// The target is measured from the drag start, not from the current position,
					// so starting from 0 with a width of 2.78, one left turn ends at -2.78 and a
					// second ends at -5.56.
					targetPos_left.x = startXposition;
					targetPos_left.x -= moveX;
					iTween.MoveTo(map_object.gameObject, iTween.Hash("position", targetPos_left, "time", speed, "easeType", iTween.EaseType.easeInQuad , "oncomplete", "EnableTouch", "oncompletetarget", gameObject));
					
					break;
				}
				
			case "Right":
				{
					DisableTouch();
					map_Iter--;
					Vector3 targetPos_right = map_object.gameObject.transform.position;
					targetPos_right.x = startXposition;
					targetPos_right.x += moveX;
					iTween.MoveTo(map_object.gameObject, iTween.Hash("position", targetPos_right, "time", speed, "easeType", iTween.EaseType.easeInQuad , "oncomplete", "EnableTouch", "oncompletetarget", gameObject));
					
					break;
				}
		}
		
	
		ReSetValue();

	}
	
	public void CancleMove(float targetPos)
	{
		DisableTouch();
		// Runs a half-duration elastic tween of x back to the drag start.
		iTween.MoveTo(map_object.gameObject, iTween.Hash("x", targetPos, "time", speed * 0.5f, "easeType", iTween.EaseType.easeOutElastic , "oncomplete", "EnableTouch", "oncompletetarget", gameObject));

	}
	
	public void EnableTouch()
	{
		isTouch = true;
		// Start also calls this, so the first drag starts from the map's initial x.
		startXposition = map_object.gameObject.transform.position.x;
	}
	
	public void DisableTouch()
	{
		isTouch = false;
	}
	
	public bool GetTouch()
	{
		return isTouch;
	}

}

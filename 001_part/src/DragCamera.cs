/*
 * While dragging is switched on, moves a target object so it follows the point where a touch or
 * held mouse button hits a collider surface. SetDragStart and SetDragStop toggle that mode. Awake
 * fixes the origin of a 12 by 9 unit area, and each frame the hit's texture coordinate is mapped
 * into that area.
 */
using UnityEngine;

[System.Serializable]
public class DragCamera : MonoBehaviour {

	public GameObject obj_Target;
	public GameObject obj_Collider;
	public GameObject guide_Item;
	
	public Camera cam;
	public float delayTime;

	public bool bDragStart;

	object ray;
	RaycastHit hit;
	bool canMove = true;	
	Vector3 OrignPos;
		
	Vector2 move;
	int count;
	
	public virtual void  Awake (){
		if (obj_Collider != null) {
			OrignPos = obj_Collider.transform.position;
			// The origin is the collider centre minus half the 12 by 9 area, so texture coordinate
			// (0.5, 0.5) puts the target at the collider's own x and y.
			OrignPos.x = OrignPos.x - 6;
			OrignPos.y = OrignPos.y - 4.5f;
		}
	}
	
	public virtual void  Update (){
		if (!bDragStart)return;
		// Mobile players read the first touch while it begins or moves; other platforms use the
		// left mouse button held down.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			if (Input.touchCount > 0) {
				if (Input.touches [0].phase == TouchPhase.Began || Input.touches [0].phase == TouchPhase.Moved) {
					ray = cam.ScreenPointToRay (Input.touches [0].position);
					if (Physics.Raycast (((Ray)ray), out hit, 100)) {
						if (Time.timeScale == 0)return;
						if (hit.transform.gameObject == obj_Collider) {
							guide_Item.SetActive (false);
							// textureCoord runs from 0 to 1 on each axis and is only filled for
							// mesh colliders; scaling by 12 and 9 spans the area, and z is left as
							// it was.
							move = hit.textureCoord;
							move.x = move.x * 12;
							move.y = move.y * 9;
					
							obj_Target.transform.position = new Vector3 (OrignPos.x + move.x, obj_Target.transform.position.y, obj_Target.transform.position.z);
							obj_Target.transform.position = new Vector3 (obj_Target.transform.position.x, OrignPos.y + move.y, obj_Target.transform.position.z);
						}
					}
				}
				if (Input.touches [0].phase == TouchPhase.Ended || Input.touches [0].phase == TouchPhase.Canceled)
					canMove = false;
			}
		} else {
			if (Input.GetKey ("mouse 0")) {
				ray = cam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (((Ray)ray), out hit, 100)) {
					if (Time.timeScale == 0)return;
					if (hit.transform.gameObject == obj_Collider) {
						guide_Item.SetActive (false);
						move = hit.textureCoord;
						move.x = move.x * 12;
						move.y = move.y * 9;
								
						obj_Target.transform.position = new Vector3 (OrignPos.x + move.x, obj_Target.transform.position.y, obj_Target.transform.position.z);
						obj_Target.transform.position = new Vector3 (obj_Target.transform.position.x, OrignPos.y + move.y, obj_Target.transform.position.z);
					}
				}
			}
		}
	}
	
	public virtual void  SetDragStop (){
		Debug.Log ("======= drag stop : " + (count) + ", " + (delayTime));
		bDragStart = false;
		count++;
	}

	public virtual void  SetDragStart (){
		Debug.Log ("======== drag start : " + (count) + ", " + (delayTime));
		bDragStart = true;
		count++;
	}
	
	public virtual void  Main (){}
}

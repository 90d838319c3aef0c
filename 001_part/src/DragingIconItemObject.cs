/*
 * While the left mouse button is held, shows the icon and keeps it under the pointer at pos_z
 * world units in front of cam, then hides it on release.
 */
using UnityEngine;

public class DragingIconItemObject : MonoBehaviour
{
	public Camera cam = null;

	public GameObject obj_Icon = null;

	public float pos_z = 1f;

	Vector3 posIcon;


	void Start ()
	{
	
	}

	void Update()
	{
		if(Input.GetMouseButton(0) || Input.GetMouseButtonDown(0))
		{
			if(!obj_Icon.activeSelf)
				obj_Icon.SetActive(true);

			posIcon = Input.mousePosition;
			posIcon.z = pos_z;
			obj_Icon.transform.position = cam.ScreenToWorldPoint(posIcon);
		}
		else if(Input.GetMouseButtonUp(0) && obj_Icon.activeSelf)
		{
			obj_Icon.SetActive(false);
		}
	}
}

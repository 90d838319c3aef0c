/*
 * Checks one tap in a multiple-choice scene. Start triggers startActionItem. Update raycasts up to
 * 100 units from cam when a touch ends or is cancelled on mobile, or when the left mouse button is
 * released elsewhere. CheckProcess maps the hit object to its index in checkItems and fires
 * successActionItem for correctIndex, or otherwise the failActionItem at that index.
 */
using UnityEngine;

[System.Serializable]
public class s203C3_controller_simple_ui_game : MonoBehaviour {

	public int correctIndex;

	public Camera cam;
	public GameObject[] checkItems;

	public GameObject successActionItem;
	/// <summary>
	/// Indexed like checkItems, so it needs the same length; the entry at correctIndex is never
	/// used.
	/// </summary>
	public GameObject[] failActionItem;
	public GameObject startActionItem;
	public GameObject endActionItem;

	Ray ray;
	RaycastHit hit;
	

	public virtual void Start () {
		startActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Update () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			
			// Only the first touch is read, and a cancelled touch counts as a tap.
			if (Input.touchCount > 0 && (Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)) {
				ray = cam.ScreenPointToRay (Input.touches[0].position);
				if (Physics.Raycast (ray, out hit, 100)) {

					// Taps made while the game is paused are ignored.
					if(Time.timeScale == 0)
						return;

					CheckProcess (hit);
				}
			}
			
		} else {
			if (Input.GetMouseButtonUp (0)) {
				ray = cam.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 100)) {

					if(Time.timeScale == 0)
						return;

					CheckProcess (hit);
				}
			}
		}
	}

	public virtual void CheckProcess (RaycastHit hit)
	{
		int selectIndex = GetSelectIndex (hit.transform.gameObject);

		// -1 means the hit object is not in checkItems, so nothing happens.
		if (selectIndex != -1) {

			if (selectIndex != correctIndex) {



				failActionItem[selectIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

			} else {

				successActionItem.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
				
			}
		}
	}

	public virtual int GetSelectIndex (GameObject col)
	{
		int rtnValue = -1;
		
		// The scan does not stop at the first match, so a duplicate entry returns its last index.
		// The comparison is by reference, so the exact GameObject that was hit must be in the
		// list.
		for (int i = 0; i < checkItems.Length; i++) {
			if (col == checkItems [i])
				rtnValue = i;
		}
		
		return rtnValue;
	}

}

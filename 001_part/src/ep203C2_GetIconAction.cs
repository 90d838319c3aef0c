/*
 * Runs an item-collecting scene where each Get_ coroutine zooms one item up, drops it, hides it,
 * pushes its UI icon to z 1, flashes its effect and counts one success. A repeating Swap_Item
 * call, first 10 s after Start and then every 5 s, moves the remaining active items onto the free
 * points nearest the character. It uses each point's ep203C2_PositionController flag so no two
 * items share a point. Each coroutine pauses that schedule while it animates and restarts it
 * afterwards. Update shows the end dialog once the count of seven reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ep203C2_GetIconAction : MonoBehaviour {
	/// <summary>
	/// Get_Castanets through Get_Tembourine use indices 0 to 6 here and in items_UI and effect_UI,
	/// so all three arrays need at least seven matching entries.
	/// </summary>
	public GameObject[] items;
	public GameObject[] items_UI;
	public GameObject[] effect_UI;
	public GameObject zoomPos;
	public GameObject downPos;
	public GameObject end_Dialog;
	/// <summary>
	/// Candidate points; each must carry an ep203C2_PositionController, since Get_Nearest_Position
	/// reads it without a null check.
	/// </summary>
	public GameObject[] arrPoints;
	public GameObject baseCharacter;

	private float distance;
	private float nearestDis;
	private GameObject tmpPointObject;
	/// <summary>
	/// Items still to collect; starts at 7 and each Get_ coroutine lowers it by one.
	/// </summary>
	private int success_Count;
	private int i;

	// Use this for initialization
	public virtual void Start () {
		success_Count = 7;
		nearestDis = 1000.0f;
		// First swap comes 10 s after start, then one every 5 s until cancelled.
		InvokeRepeating("Swap_Item", 10, 5);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		isEnd();
	}

	/// <summary>
	/// Timeline: a 0.8 s zoom inside a 3 s hold, then a 0.5 s drop, after which the item hides and
	/// the effect stays on for 5 s.
	/// </summary>
	public virtual IEnumerator Get_Castanets() {
		Stop_Swap_Item();
		iTween.MoveTo(items[0].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[0].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[0].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[0].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[0].gameObject.transform.position = iconPos;
		
		effect_UI[0].SetActive(true);
		success_Count--;
		// Restarts the schedule cancelled on entry, so the next swap comes 10 s from here.
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[0].SetActive(false);
	}
	
	public virtual IEnumerator Get_Cymbals() {
		Stop_Swap_Item();
		iTween.MoveTo(items[1].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[1].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[1].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[1].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[1].gameObject.transform.position = iconPos;
		
		effect_UI[1].SetActive(true);
		success_Count--;
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[1].SetActive(false);
	}
	
	public virtual IEnumerator Get_Triangle() {
		Stop_Swap_Item();
		iTween.MoveTo(items[2].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[2].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[2].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[2].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[2].gameObject.transform.position = iconPos;
		
		effect_UI[2].SetActive(true);
		success_Count--;
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[2].SetActive(false);
	}
	
	public virtual IEnumerator Get_Xylophone() {
		Stop_Swap_Item();
		iTween.MoveTo(items[3].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[3].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[3].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[3].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[3].gameObject.transform.position = iconPos;
		
		effect_UI[3].SetActive(true);
		success_Count--;
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[3].SetActive(false);
	}
	
	public virtual IEnumerator Get_Drum() {
		Stop_Swap_Item();
		iTween.MoveTo(items[4].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[4].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[4].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[4].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[4].gameObject.transform.position = iconPos;
		
		effect_UI[4].SetActive(true);
		success_Count--;
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[4].SetActive(false);
	}
	
	public virtual IEnumerator Get_Maracas() {
		Stop_Swap_Item();
		iTween.MoveTo(items[5].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		// Shakes the item while zoomed: four pairs of rotations from x 10 and then x 0, starting
		// at 0.8 s and all ending by 2.4 s, before the 3 s wait finishes.
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 10, "time", 0.15f, "delay", 0.8f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 0, "time", 0.25f, "delay", 0.95f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 10, "time", 0.15f, "delay", 1.2f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 0, "time", 0.25f, "delay", 1.35f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 10, "time", 0.15f, "delay", 1.60f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 0, "time", 0.25f, "delay", 1.75f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 10, "time", 0.15f, "delay", 2.00f));
		iTween.RotateFrom(items[5].gameObject, iTween.Hash("x", 0, "time", 0.25f, "delay", 2.15f));
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[5].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[5].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[5].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[5].gameObject.transform.position = iconPos;
		
		effect_UI[5].SetActive(true);
		success_Count--;
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[5].SetActive(false);
	}
	
	public virtual IEnumerator Get_Tembourine() {
		Stop_Swap_Item();
		iTween.MoveTo(items[6].gameObject, zoomPos.gameObject.transform.position, 0.8f);
		yield return new WaitForSeconds(3);
		
		iTween.MoveTo(items[6].gameObject, downPos.gameObject.transform.position, 0.5f);
		yield return new WaitForSeconds(0.5f);
		items[6].gameObject.SetActive(false);
		float iconZ = 1.0f;
		Vector3 iconPos = items_UI[6].gameObject.transform.position;
		iconPos.z = iconZ;
		items_UI[6].gameObject.transform.position = iconPos;
		
		effect_UI[6].SetActive(true);
		success_Count--;
		InvokeRepeating("Swap_Item", 10, 5);
		yield return new WaitForSeconds(5);
		effect_UI[6].SetActive(false);
	}
	
	public virtual void Swap_Item() {
		// Swaps only while one to three items remain, that is after four collections, and stops
		// once all are taken.
		if (success_Count < 4 && success_Count > 0) {
			GameObject tmp;
			foreach (GameObject ui in arrPoints) {
				// Frees every point first; the controllers mark themselves taken in their Start,
				// so without this reset no point could be chosen.
				ui.gameObject.SendMessage("Set_CompleteSetupPosition", false);
			}
			foreach (GameObject up in items) {
				if (up.gameObject.active) {
					// Each chosen point is marked taken below, so later items get the next nearest
					// free point; if none is left the item stays put.
					tmp = Get_Nearest_Position();
					if (tmp) {
						up.gameObject.transform.position = tmp.gameObject.transform.position;
						// Places the item 1.5 units above the point, and the 2 s tween below
						// brings it down onto the point.
						float tempYPosition = up.gameObject.transform.position.y + 1.5f;
						Vector3 tempPosition = up.gameObject.transform.position;
						tempPosition.y = tempYPosition;
						up.gameObject.transform.position = tempPosition;
						iTween.MoveTo(up.gameObject, tmp.gameObject.transform.position, 2.0f);
						tmp.gameObject.SendMessage("Set_CompleteSetupPosition", true);
					}
				}
			}
		}
	}
	
	public virtual void Stop_Swap_Item() {
		// Only cancels when a swap is scheduled; every Get_ coroutine calls this on entry.
		if (IsInvoking("Swap_Item")) CancelInvoke("Swap_Item");
	}
	
	public virtual GameObject Get_Nearest_Position() {
		// Resetting to 1000 means points 1000 units or more from the character are never picked.
		nearestDis = 1000.0f;
		distance = 0;
		tmpPointObject = null;
		
		foreach (GameObject ui in arrPoints) {
			distance = Vector3.Distance(baseCharacter.transform.position, ui.transform.position);
			// Strict less-than keeps the earlier point on ties: at distances 4, 2, 2 the second
			// point wins; taken points are skipped.
			if (!(nearestDis <= distance) && !ui.gameObject.GetComponent<ep203C2_PositionController>().Get_CompleteSetupPosition()) {
				nearestDis = distance;
				tmpPointObject = ui.gameObject;
			}
		}
			
		// Null when every point is taken or too far.
		return tmpPointObject;
	}
	
	public virtual void isEnd() {
		// Runs every frame, so once the count reaches zero the dialog is set active again each
		// frame.
		if (success_Count <= 0) end_Dialog.SetActive(true);
	}
}

/*
 * Remembers where the object stood when Start ran so GotoBasePosition can put it back there;
 * EnablePanel, run as a coroutine, briefly shows the right or left panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElevatorItem_210C2 : MonoBehaviour {
	
	public GameObject rightPanel;
	public GameObject leftPanel;
	
	private Vector3 basePosition;
	
	
	public ElevatorItem_210C2 () {
	}
	
	
	// Use this for initialization
	public virtual void  Start () {
		basePosition = transform.position;
	}
	
	// Update is called once per frame
	public virtual void  Update () {
	}
	
	
	/// <summary>
	/// Shows the chosen panel 0.25 s after starting and hides it 2.5 s later; any string other than
	/// "right" or "left" does nothing.
	/// </summary>
	public virtual IEnumerator EnablePanel(string s) {
		
		switch (s) {
		case "right" :
		yield return new WaitForSeconds (0.25f);
		rightPanel.SetActive(true);
		yield return new WaitForSeconds (2.5f);
		rightPanel.SetActive(false);
		break;
		case "left" :
		yield return new WaitForSeconds (0.25f);
		leftPanel.SetActive(true);
		yield return new WaitForSeconds (2.5f);
		leftPanel.SetActive(false);
		break;
		} //switch
		
	} //EnablePanel
	
	public virtual void  GotoBasePosition () {
		transform.position = basePosition;
	}
	
	public virtual void  Main () {}
	
}

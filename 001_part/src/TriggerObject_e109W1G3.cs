/*
 * A frying-pan trigger zone that reacts only to objects named exactly vegetable or source. Entry
 * grows the pan and reports the object to the game controller; exit cancels the growth and clears
 * the report.
 */
using UnityEngine;

[System.Serializable]
public class TriggerObject_e109W1G3 : MonoBehaviour {

	public GameObject gameController;
	public GameObject fryingpanObject;
	
	public TriggerObject_e109W1G3 () {}
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.gameObject.name.ToString() == "vegetable" || other.gameObject.name.ToString() == "source") {
			fryingpanObject.SendMessage("SizeUp");
			gameController.SendMessage("SetTriggerObject", other.gameObject);
		}
	}
	
	public virtual void OnTriggerExit (Collider other) {
		if(other.gameObject.name.ToString() == "vegetable" || other.gameObject.name.ToString() == "source") {
			fryingpanObject.SendMessage("CancleSizeUpDown");
			gameController.SendMessage("NullTriggerObject");
		}
	}
}

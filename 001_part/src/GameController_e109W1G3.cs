using UnityEngine;

/// <summary>
/// The cooking game's controller. The game goes stage by stage, each showing its ingredient (the
/// scene shows stage[0]); endDialog shows after the last. The sauce (Source_e109W1G3) is tapped and
/// sends NextStage itself. A vegetable is dragged: let go over the pan (the object that
/// TriggerObject_e109W1G3 names) it goes in and the game moves on, let go elsewhere it goes back.
/// </summary>
[System.Serializable]
public class GameController_e109W1G3 : MonoBehaviour {

	public GameObject[] stage;
	public GameObject endDialog;

	GameObject triggerObject;
	Vegetable_e109W1G3 dragObject;
	Vector3 dragOffset;
	int stageCount;
	
	public virtual void Update () {
		Camera cam = Camera.main;
		RaycastHit hit;
		if(Input.GetMouseButtonDown(0))
			dragObject = Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.transform.GetComponent<Vegetable_e109W1G3>() : null;
		if(dragObject == null) return;
		Vector3 mouse = Input.mousePosition;
		mouse.z = cam.WorldToScreenPoint(dragObject.transform.position).z;
		if(Input.GetMouseButtonDown(0)) dragOffset = dragObject.transform.position - cam.ScreenToWorldPoint(mouse);
		if(Input.GetMouseButtonUp(0)) {
			if(triggerObject == dragObject.gameObject) {
				dragObject.SuccessAction();
				NextStage();
			}
			else dragObject.GotoBasePosition();
			dragObject = null;
		}
		else dragObject.transform.position = cam.ScreenToWorldPoint(mouse) + dragOffset;
	}
	
	public virtual void SetTriggerObject (GameObject obj) {
		triggerObject = obj;
	}
	
	public virtual void NullTriggerObject () {
		triggerObject = null;
	}
	
	public virtual void NextStage () {
		stageCount++;
		if(stageCount < stage.Length) stage[stageCount].SetActive(true);
		else endDialog.SetActive(true);
	}
}

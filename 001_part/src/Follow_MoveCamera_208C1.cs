/*
 * Moves this object to a given object over half a second with iTween, to its full position or only
 * to its x. When the move arrives, the game controller shows the guide hand if its completion
 * count is 0 or more, and ends the game otherwise. Entering a trigger named "Stop" makes the
 * controller stop and ask a question. A follow flag is cleared when a move starts and set again
 * when it completes.
 */
using UnityEngine;

public class Follow_MoveCamera_208C1 : MonoBehaviour {

	public GameObject followObject;
	public game_controller_208C1 gameController;

	GameObject target;
	bool isOnFollow;

	// Use this for initialization
	void Start () {
		target = null;
		isOnFollow = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Set_Target_And_Move(GameObject g){
		Disable_Follow();
		target = g;

		// A null target skips the tween, so Move_Complete never runs and the follow flag stays
		// cleared.
		if(target)
			iTween.MoveTo(this.gameObject, iTween.Hash("position", target.gameObject.transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "Move_Complete", "oncompletetarget", this.gameObject ));
	}

	public void Set_Target_And_Move_Only_X(GameObject g){
		Disable_Follow();
		target = g;
		
		if(target)
			iTween.MoveTo(this.gameObject, iTween.Hash("x", target.gameObject.transform.position.x, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "Move_Complete", "oncompletetarget", this.gameObject ));
	}

	public void Move_Only_X(GameObject g){
		Disable_Follow();

		iTween.MoveTo(this.gameObject, iTween.Hash("x", g.gameObject.transform.position.x, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncomplete", "Move_Complete", "oncompletetarget", this.gameObject ));
	}

	public void Disable_Follow(){
		isOnFollow = false;
	}

	public void Enable_Follow(){
		isOnFollow = true;
	}

	public void Move_Complete(){
		if(gameController.Get_CompleteCount() >= 0){
			Debug.Log("1. gameController.Get_CompleteCount() = " + gameController.Get_CompleteCount());
			gameController.Set_eGuideHand();
		} else {
			Debug.Log("2. gameController.Get_CompleteCount() = " + gameController.Get_CompleteCount());
			gameController.Set_eEnd();
		}
		Enable_Follow();
	}

	void OnTriggerEnter(Collider other){
		if(other.name == "Stop"){
			Debug.Log("gameController.Stop_and_question();");
			gameController.Stop_and_question();
		}
	}
}

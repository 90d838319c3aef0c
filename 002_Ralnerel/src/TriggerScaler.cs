/*
 * Pulses the object's local scale toward toScale in an endless ping-pong while a collider is
 * inside its trigger, unless isActionStop is set, and restores originScale on exit.
 */
using UnityEngine;

public class TriggerScaler : MonoBehaviour {
	public Vector3	originScale ;
	public Vector3  toScale ;

	public bool isActionStop;  //이벤트 종료 여부


	void OnTriggerEnter(Collider coll){
		if(!isActionStop){
			iTween.ScaleTo(gameObject,iTween.Hash("scale",toScale,"time", 0.2f,"delay" , 0f,"looptype" ,
			                                      iTween.LoopType.pingPong,"easetype" , iTween.EaseType.easeInOutSine, "isLocal" ,true));
		
			Debug.Log("Trigger Enter");
		}

	}

	void OnTriggerExit(Collider coll){
		ActionStop();
	}
	
	void ActionStop(){
		Debug.Log("Stop");
		iTween.Stop(gameObject);
		// Set after Stop so the tween cannot overwrite this scale.
		gameObject.transform.localScale = originScale;
	}
}

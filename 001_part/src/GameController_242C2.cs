/*
 * Runs a drag-and-match puzzle from touch callbacks. HitObject picks up a piece and nudges it 0.01
 * toward negative z. DragObject lights the border effect of each success point within distance.
 * ActionObject checks the dropped piece against its own target point: a match sends the piece to
 * its target and counts toward four successes, after which End runs two seconds later, and a miss
 * sends it back. Either way the waiting message restarts, the borders are cleared and the z nudge
 * is undone.
 */
using UnityEngine;

public class GameController_242C2 : MonoBehaviour {

	public Touch_Controller touchController;
	public WaitingMessage waitingMessageObject;
	
	public float distance = 0.2f;
	public Transform[] successPoint;
	public GameObject[] borderEffectObject;
	public GameObject sceneEnd;

	public GameObject[] dialogSuccess;
	public GameObject[] dialogFail;

	public Transform ObjectParent;

	private int successCount = 0;
	private int _COMPLETECOUNT = 4;

	private GameObject hitObject;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void HitObject( Transform t ){
	     
		waitingMessageObject.WaitingStop();
		
		if (t.transform.gameObject)
		{
			hitObject = t.transform.gameObject;
		
			Vector3 basePosition = hitObject.transform.position;
			basePosition.z = hitObject.transform.position.z - 0.01f;
			hitObject.transform.position = basePosition;
		}
	}
	
	public void NULLHitObject(){

	}

	public void DragObject( Transform t ){
		if (hitObject) {
			for (int i=0; i<successPoint.Length; i++) {
				float distance = Vector3.Distance( hitObject.transform.position, successPoint[i].position );
				// borderEffectObject is indexed in step with successPoint, so it needs at least as
				// many entries. With distance 0.2, a piece 0.15 from point 2 lights border 2 and
				// turns the others off.
				if (distance <= this.distance) 	borderEffectObject[i].SetActive(true);
				else 							borderEffectObject[i].SetActive(false);
			}
		}
	}
	
	public void ActionObject( Transform t ){
	
		if (hitObject) {

			string _hitObjectName = hitObject.gameObject.name.ToString();
			
			// Only these four names are resolved; releasing any other held object leaves hitObject
			// set and shows no dialog.
			if( 	  _hitObjectName == "BigQuadrilateral" 
			       || _hitObjectName == "Hexagon"
				   || _hitObjectName == "SmallQuadrilateral"
				   || _hitObjectName == "Triangle" )
			{
				Transform _myTargetPoint = hitObject.GetComponent<Object_242C2>().GetTargetPoint();

				float distance = Vector3.Distance( hitObject.transform.position, _myTargetPoint.position );
				
				// This is a strict less-than, unlike the inclusive check in DragObject, so a piece
				// exactly distance away shows a lit border yet takes the fail branch.
				if (distance < this.distance) {
					dialogSuccess[Random.Range(0,dialogSuccess.Length)].SetActive(true);
					hitObject.SendMessage ("GotoTargetPosition");
					// Pre-increment: the fourth success makes successCount 4 and schedules End
					// after 2 seconds.
					if( ++successCount >= _COMPLETECOUNT ) Invoke("End", 2);
				}else {
					dialogFail[Random.Range(0,dialogFail.Length)].SetActive(true);
					hitObject.SendMessage( "GotoBasePosition" );
				} 
				
				waitingMessageObject.WaitingStart();
				ReSetBorderEffectObject();
				Vector3 basePosition = hitObject.transform.position;
				basePosition.z = hitObject.transform.position.z + 0.01f;
				hitObject.transform.position = basePosition;

				hitObject = null;		
			}
		}
	}
	
	public void ReSetBorderEffectObject(){
		for (int i=0; i<successPoint.Length; i++) {
				borderEffectObject[i].SetActive(false);
		}
	
	}
	
	public void WaitingBrodcast(){
		ObjectParent.BroadcastMessage( "PlayWaitingMessage" );
	}
	

	public void EnableTouchInput(){
		touchController.transform.gameObject.SetActive(true);
	}
	
	public void DisableTouchInput(){
		touchController.transform.gameObject.SetActive(false);
	}

	public void End(){
		sceneEnd.SetActive(true);
	}

}

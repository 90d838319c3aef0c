/*
 * Drives a nail-hammering stage. Tapping an object named "Nail" turns off the current nail
 * colliders, reparents the nail to Ladder and sends the hammer to the nail's point. When the
 * hammer reports back through FinishPushNail, the count rises and input returns until seven nails
 * are done. NailParent holds one group of nails per stage, selected by stageCount, which
 * FinishRotateLadder advances. sceneHalf is shown once every nail in the first group is done.
 */
using UnityEngine;

public class GameController_242C2_2 : MonoBehaviour {

	public Touch_Controller touchController;

	public WaitingMessage waitingMessageObject;

	public GameObject hammer;
	public GameObject Ladder;

	public GameObject[] NailParent;

	public GameObject sceneEnd;
	public GameObject sceneHalf;

	public GameObject tutorialNail;

	private int successCount = 0;
	private int stageCount = 0;
	private int _COMPLETECOUNT = 7;

	private GameObject hitObject;

	void Start () {
		SetNailCollider( false );
	}
	
	void Update () {
	
	}
	
	
	public void HitObject( Transform t ){
        if( t.name.ToString() == "Nail" )	{

			waitingMessageObject.WaitingStop();
			
			hitObject = t.transform.gameObject; 
			
			SetNailCollider( false );
			
			// Parenting to Ladder makes the nail follow any later movement or rotation of Ladder.
			hitObject.transform.parent = Ladder.transform;
			hitObject.SendMessage( "SetCollider", false );
			
			
			hammer.SendMessage( "SetNailObject", hitObject.gameObject );
			hammer.SendMessage( "GotoTargetPosition", hitObject.GetComponent<Nail_242C2_2>().GetPoint() );
		}
	}
	
	public void NULLHitObject(){
	}
	
	public void ActionObject( Transform t ){
		hitObject  = null;
	}

	
	public void SetNailCollider( bool b ){

		// Nails already marked successful are skipped, so hammered nails never get their collider
		// or touch effect back. NailParent needs an entry for every stageCount reached.
		foreach( Transform nail in NailParent[stageCount].transform ){
			if( !nail.gameObject.GetComponent<Nail_242C2_2>().GetSuccessBoolean() ){
				nail.gameObject.SendMessage( "SetCollider", b );
			}
		}
	}
	
	public bool isHalf(){
		bool judgement = true;
		foreach( Transform nail in NailParent[stageCount].transform ){
			if( !nail.gameObject.GetComponent<Nail_242C2_2>().GetSuccessBoolean() ){
				judgement = false;
			}
		}
		
		return judgement;
	}

	public void FinishPushNail(){
		successCount++;
		// stageCount < 1 limits the halfway scene to the first nail group.
		if( isHalf() && stageCount < 1 ) {
			sceneHalf.SetActive(true);
		}
		
		if( successCount >= _COMPLETECOUNT )	End();
		else {
			EnableTouchInput();
			SetNailCollider( true );
			waitingMessageObject.WaitingStart();
		}
	}

	public void SetTutorialNailParent(){
		tutorialNail.transform.parent = Ladder.transform;
	}

	public void FinishRotateLadder(){
		stageCount++;
		EnableTouchInput();
	}

	public void EnableTouchInput(){
		waitingMessageObject.WaitingStart();
		
		touchController.transform.gameObject.SetActive(true);
		SetNailCollider( true );
	}
	
	public void DisableTouchInput(){
		touchController.transform.gameObject.SetActive(false);
	}
	
	public void End(){
		waitingMessageObject.WaitingStop();
		
		sceneEnd.SetActive(true);
	}
}

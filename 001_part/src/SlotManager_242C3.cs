/*
 * Tracks brick slots floor by floor: stageSlot holds one array of slot points per floor, and
 * successFloorCount picks the current one. isNearBrick flickers active slots within distance of
 * the dragged brick. isSuccess places the brick in the first active slot that is flickering, hides
 * that slot and, a second later, checks whether the floor is full. A full floor activates the next
 * floor's slots, and after eight floors the controller's End runs.
 */
using UnityEngine;

[System.Serializable]
public class BrickSlotArrayClass {
	public Transform[] Floor;
}

public class SlotManager_242C3 : MonoBehaviour {
	
	public BrickSlotArrayClass[] stageSlot;	
	public GameController_242C3 gameController;
	
	public float distance = 0.2f;

	private int successFloorCount = 0;
	private int _COMPLETECOUNT = 8;


	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void isSuccess( Transform t ){
		bool isCheck = false;
		
		foreach( Transform myPoint in stageSlot[successFloorCount].Floor ){
			// A slot counts only while it is both active and flickering, so a drop succeeds only
			// after the drag has come within distance of a free slot.
			if( myPoint.gameObject.activeSelf && myPoint.GetComponent<DotLineObject_242C3>().GetIsPlayBoolean() ){				
				gameController.GotoTargetPosition( myPoint.position );
				
				myPoint.gameObject.SendMessage( "StopFlicker" );
				myPoint.gameObject.SetActive(false);
				
				isCheck = true;
				Invoke ( "isCompleteNowFloor", 1 );
				break;
			}
		}
		
		if( !isCheck )	gameController.GotoBasePosition();
	}
	
	public void isNearBrick( Transform t ){
		float _distance;
		
		foreach( Transform myPoint in stageSlot[successFloorCount].Floor ){
			if( myPoint.gameObject.activeSelf ){
				_distance = Vector3.Distance( t.transform.position, myPoint.position );
				if (_distance < distance) 	myPoint.gameObject.SendMessage( "StartFlicker" );
				else 						myPoint.gameObject.SendMessage( "StopFlicker" );
			}		
		}
	}
	
	public void isCompleteNowFloor(){
		bool isCheck = true;
	
		foreach( Transform myPoint in stageSlot[successFloorCount].Floor ){
			if( myPoint.gameObject.activeSelf ){
				isCheck = false;
				break;
			}
		}
		
		if( isCheck )	NextFloor();
		
	}
	
	public void NextFloor(){
		 successFloorCount++;
		 
		 // stageSlot needs one more entry than the last floor reached below eight, because the
		 // next floor is indexed before its slots are shown.
		 if( successFloorCount < _COMPLETECOUNT )
		 	{ foreach( Transform item in stageSlot[successFloorCount].Floor ){ item.gameObject.SetActive(true); } }
		 else						 
		 	gameController.End();
	}	
}

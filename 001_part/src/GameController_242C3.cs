/*
 * Coordinates a brick-stacking stage between touch input, the slot manager and the bricks.
 * HitObject grabs a brick and tells it to Ready, DragObject lets the slot manager flicker nearby
 * slots, and ActionObject asks the slot manager to judge the drop. The slot manager calls back
 * GotoTargetPosition on success or GotoBasePosition on failure. On success a copy of the brick is
 * left in the current pile, and the placed brick moves under makeParent for the current stage.
 */
using UnityEngine;

public class GameController_242C3 : MonoBehaviour {
	
	public Touch_Controller touchController;
	public WaitingMessage waitingMessageObject;
	
	public SlotManager_242C3 slotManager;
	public GameObject sceneEnd;
	
	public float moveSpeed = 0.2f;
	
	public GameObject[] pile;
	public GameObject[] makeParent;
	
	public GameObject[] dialogSuccess;
	public GameObject[] dialogFail;

	private int	successStageCount = 0; 
	
	private GameObject hitObject;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void HitObject( Transform t ){
		print("HitObject(t:Transform)");
		
		waitingMessageObject.WaitingStop();
		hitObject = t.transform.gameObject;
		
		hitObject.SendMessage( "Ready" );
	}
	
	public void NULLHitObject(){
	
	}
	
	public void DragObject( Transform t ){
		
		if( hitObject )
		slotManager.isNearBrick( hitObject.transform );	
	}
	
	public void ActionObject( Transform t ){
	
		if( hitObject) {
			slotManager.isSuccess( hitObject.transform );
			waitingMessageObject.WaitingStart();
		}
	}
	
	public void GotoTargetPosition( Vector3 targetPos ){
		CreateBrick( hitObject );
		// pile and makeParent are indexed by successStageCount, which AddSuccessStageCount raises,
		// so both arrays need an entry for every stage reached.
		hitObject.transform.parent = makeParent[successStageCount].transform;
		
		dialogSuccess[Random.Range( 0, dialogSuccess.Length )].SetActive(true);
		
		hitObject.GetComponent<Object_242C3>().SetTargetPoint( targetPos );
		hitObject.SendMessage("GotoTargetPosition");
	}
	
	public void GotoBasePosition(){
		print("gameController.GotoBasePosition();");
		dialogFail[Random.Range( 0, dialogFail.Length )].SetActive(true);
		
		hitObject.SendMessage("GotoBasePosition");
		// hitObject is cleared only here; after a success it stays set until the next HitObject
		// replaces it.
		hitObject = null;
	}
	
	
	/// <summary>
	/// Clones go and resets the clone to the position, rotation and scale of its base transform
	/// inside the current pile.
	/// </summary>
	public void CreateBrick( GameObject go ){
		
		GameObject _newObject =
        Instantiate(go.gameObject, new Vector3(0, 0, 0), Quaternion.identity);

		Transform _baseTransform = _newObject.gameObject.GetComponent<Object_242C3>().GetBaseTransform();
		
		_newObject.transform.position = _baseTransform.position;
		_newObject.transform.rotation = _baseTransform.rotation;

		_newObject.transform.parent = pile[successStageCount].transform;		
		// Scale is set after reparenting, so the base's localScale values apply relative to the
		// pile.
		_newObject.transform.localScale  = new Vector3( _baseTransform.localScale.x, _baseTransform.localScale.y, _baseTransform.localScale.z );
		
	}
	
	public void AddSuccessStageCount(){
		successStageCount++;	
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

using UnityEngine;

/// <summary>
/// Rides the elevator to the floor of the pressed button and picks the side it leaves by, showing
/// that side's panel. The slot of a button is its name / 100 (100 … 500): slot 100 always goes
/// right, slot 500 always left, the others either way.
/// </summary>
[System.Serializable]
public class Movements_Controller_210C2 : MonoBehaviour {
	
	public ElevatorItem_210C2 elevator;
	public float moveTime = 2;
	
	private string moveDirection = "right";
	
	public virtual void  StartMovements (Transform t) {
		int slot = int.Parse(t.gameObject.name) / 100;
		if(slot <= 1) {
			moveDirection = "right";
		} else if(slot >= 5) {
			moveDirection = "left";
		} else {
			moveDirection = Random.Range(0,2) == 0 ? "right" : "left";
		}
		
		iTween.MoveTo(elevator.gameObject, iTween.Hash("y", t.position.y, "time", moveTime, "easeType", iTween.EaseType.easeInOutSine));
		elevator.StartCoroutine(elevator.EnablePanel(moveDirection));
	}
	
	public virtual string GetMoveDirection () {
		return moveDirection;
	}
	
	public virtual void  Main () {}
}

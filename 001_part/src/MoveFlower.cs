using UnityEngine;

[System.Serializable]
public class MoveFlower : MonoBehaviour {

	
	//The speed at which the mound moves
	public float speed;
	
	bool moveSwitch = false;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// The object moves left at speed units per second only after moveOn, and it destroys
		// itself at x of -2.5 or less.
		if(moveSwitch == true)
		{
			Vector3 movePosition = gameObject.transform.position;
			movePosition.x = gameObject.transform.position.x - speed * Time.deltaTime;
			gameObject.transform.position = movePosition;
			
			
			//destroy UFO when UFO out of map
			if(gameObject.transform.position.x <= -2.5f) Destroy (this.gameObject);
		}
			
	}
	
	public virtual void moveOn (){
	
		moveSwitch = true;
		
	}
	
	/// <summary>
	/// Stops the movement without destroying the object.
	/// </summary>
	public virtual void moveOff (){
	
		moveSwitch = false;
	}
}

using UnityEngine;

/// <summary>
/// Starts an endless ping-pong bob, 0.2 units down and back.
/// </summary>
public class Bounce_Bounce_208C1: MonoBehaviour {

	// Use this for initialization
	void Start () {
		Bounce();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Bounce(){
		iTween.MoveBy(this.gameObject, iTween.Hash("y", -0.2f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "loopType", "pingPong"));
	}
}

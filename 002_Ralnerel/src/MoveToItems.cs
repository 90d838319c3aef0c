/*
 * Slides a set of items to their target points in a staggered sequence. Start hides every item,
 * and ActionStartMove shows each one and tweens it with iTween to the matching entry of
 * items_movePoint.
 */
using UnityEngine;


public class MoveToItems: MonoBehaviour {


	public GameObject[] Items;			//순서대로 그..리고..
	public Transform[] items_movePoint;	//이동할 위치..

	public AudioSource sndMove;
	public float moveTime = 0.5f;
	public float moveTime_delayGap = 0.05f;

	
	void Start () {
		for (int i = 0; i < Items.Length; i++) {
			Items [i].SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void ActionStartMove(){

		if( Items.Length == 0 || items_movePoint.Length == 0 ) {
			Debug.Log( " MoveToItems :: Items are Null.................");
			return;
		}
		
		if( sndMove != null ){
			sndMove.PlayOneShot( sndMove.clip ) ;
		}

		for (int i = 0; i < Items.Length; i++) {

			Items [i].SetActive (true );

			// Each item starts moveTime_delayGap after the one before; with the defaults item 3
			// waits 0.15 s. items_movePoint must be at least as long as Items.
			if( i <  Items.Length-1 ){
				iTween.MoveTo ( Items [i]
					, iTween.Hash ("position", items_movePoint [i].position, 
					               "time", moveTime, "delay", moveTime_delayGap * i,
					               "easetype", iTween.EaseType.linear
					               ));
			} else {
				// The last item starts last and every item takes moveTime, so this completion
				// callback marks the end of the whole sequence.
				iTween.MoveTo ( Items [i]
					, iTween.Hash ("position", items_movePoint [i].position, 
					               "time", moveTime, "delay", moveTime_delayGap * i,
					               "easetype", iTween.EaseType.linear,
					               "oncomplete", "EndMoveItems", "oncompletetarget", this.gameObject
					               ));
			}

		}

	}



	private void EndMoveItems(){

		Debug.Log( "MoveToItems :: EndMoveItems.................");		
	}

}

/*
 * Runs a shoe game: at Start it places one shoe from each pair at a shuffled slot, then follows
 * the shoe being dragged and tells nearby distance points to pulse. Each shoe reports a correct
 * shelf drop through SuccessPutOnTheShelf, and after twelve of them End shows the completion
 * dialog and scene. An idle timer, restarted by ActionObject, shows a random waiting dialog every
 * 10 seconds until End stops it. An enabled collider marks a shoe as still in play for the
 * broadcast methods.
 */
using UnityEngine;

[System.Serializable]
public class Game_Controller_210C1 : MonoBehaviour {
	
	
	public Touch_Controller touch_Controller;
	
	
	public GameObject[] waiting_Dialog;
	public GameObject waiting_sound;
	
	public GameObject[] shoes;
	public Transform[] shoes_position;
	public Transform[] distance_point;
	
	public GameObject success_sound;
	public GameObject complete_dialog;
	
	public GameObject find_daisy_shoes_scene;
	
	/// <summary>
	/// Also the number of slots filled; CreateRandomPosition reads two shoes entries per slot, so
	/// shoes needs at least 24 entries laid out in left/right pairs, and shoes_position at least
	/// 12.
	/// </summary>
	private int total_shoes_count = 12;
	private int success_count = 0;
	private GameObject justDragShoes;
	
	
	public Game_Controller_210C1 () {
	} //constructor
	
	public virtual void  Start () {
		CreateRandomPosition();
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		if(justDragShoes)
			DistanceListener();
	}
	
	public virtual void  CreateRandomPosition () {
		
		
		
		int i = 0; //for run
	    int j = 0; //shoes range
	  
	    int[] myArray = new int[total_shoes_count]; //create a int array using total shoes count as input.
		
		GameObject temp_shoes = null;
	
		
		//Use shuffle, and input the array, will shuffling all the data in original array
		myArray = Shuffle(total_shoes_count);
	
	   //Create a random position for all shoes.
		
		for (i=0; i<myArray.Length; ++i) {
		
			// Random.Range with ints excludes the max, so this picks index j or j+1, one shoe of
			// each pair, e.g. index 4 or 5 on the third pass.
			temp_shoes = shoes[Random.Range(j,j+2)].gameObject;
			
			//set the left and right shoes can be clickable
			temp_shoes.renderer.collider.enabled = true;
			
			temp_shoes.gameObject.transform.position = shoes_position[myArray[i]].transform.position;
			temp_shoes.gameObject.transform.rotation = shoes_position[myArray[i]].transform.rotation;
			
			//save the base transform
			temp_shoes.SendMessage("SaveBaseTransform");
			
			//created only 2 per times
			 j = j + 2;
		} 
		
	
	}//CreateRandomPosition
	
	 /// <summary>
	 /// Returns 0 to size-1 reordered: each index i is swapped with a random index r from 0 to i-1,
	 /// and r is 0 when i is 0.
	 /// </summary>
	 public virtual int[] Shuffle (int size) {
		
		
		int[] arr = new int[size];
		int r;
	    int i;
	    int temp;
		
		for(i=0; i<size; ++i) {
			arr[i] = i;
		}
		
		for (i=0; i<arr.Length; ++i) {
			
			 r = Random.Range(0,i);
 
        	 temp = arr[r];
        	 arr[r] = arr[i];
       		 arr[i] = temp;
      
      	}
      	
      	return arr;
	}//Shuffle
	
	
	 public virtual void  HitObject (Transform t) {
		
		justDragShoes = t.gameObject;
	}//HitObject
	
	/// <summary>
	/// Stops tracking the dragged shoe and restarts the idle timer.
	/// </summary>
	public virtual void  ActionObject (Transform t) {
		justDragShoes = null;
		Waiting_Restart();
	}
	
	public virtual void  SuccessPutOnTheShelf () {
		
		
		success_count++;
		
		if(success_count >= total_shoes_count)
			End();
	
		
	}
	
	public virtual void  PopAndRestoreScale () {
		
		foreach (GameObject o in shoes) {
			if(o.renderer.collider.enabled) {
				o.SendMessage("PopAndRestoreScale");
			} //if(o.renderer.collider.enabled)
		} //for shoes
	}
	
	
	
	public virtual void  SetIsPlayGameEnable () {
		
		foreach (GameObject o in shoes) {
			if(o.renderer.collider.enabled)
				o.SendMessage("SetIsPlayGame",true);
		} //for shoes
	}
	
	/// <summary>
	/// Pulses the first distance point within 0.2 units of the dragged shoe and stops looking,
	/// unless that shoe is flagged self-popped; points out of range get RestoreScale only while the
	/// flag is set.
	/// </summary>
	public virtual void  DistanceListener () {
	  	
	  bool b = true;
	  
		foreach (Transform o in distance_point) {
			if(distance(o.transform.position,justDragShoes.gameObject.transform.position,0.2f)==b && !justDragShoes.gameObject.GetComponent<Item_Controller_210C1>().GetSelfPopScale()) {
				o.SendMessage("PopScale");
				break;
			} else if (!distance(o.transform.position,justDragShoes.gameObject.transform.position,0.2f) && justDragShoes.gameObject.GetComponent<Item_Controller_210C1>().GetSelfPopScale()==b) {
				o.SendMessage("RestoreScale");
			}
		} //for distance points
	}
	
	/// <summary>
	/// True when the points are at most dis apart, e.g. 0.2 apart with dis 0.2 counts as near, 0.21
	/// does not.
	/// </summary>
	public virtual bool distance (Vector3 target1, Vector3 target2, float dis) {
		
		float distance = Vector3.Distance(target1, target2);
		return (dis < distance) ? false : true;
		
	} //distance
	
	
	
	public virtual void  End () {
		
		
		Waiting_Stop();
		
		complete_dialog.SetActive(true);
		success_sound.SetActive(true);
		
		find_daisy_shoes_scene.SetActive(true);
	
	}//End
	
	
	public virtual void  Waiting_Start () {
		Invoke("Waiting_Dialog", 10);
	}
	
	/// <summary>
	/// Cancelling first keeps a single pending call, so the next dialog comes 10 seconds after the
	/// latest interaction.
	/// </summary>
	public virtual void  Waiting_Restart () {
		if(IsInvoking("Waiting_Dialog")==true)
			 CancelInvoke("Waiting_Dialog");
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void  Waiting_Stop () {
		CancelInvoke("Waiting_Dialog");
	}
	
	/// <summary>
	/// Reschedules itself, so once started a dialog appears every 10 seconds until Waiting_Stop or
	/// Waiting_Restart cancels it.
	/// </summary>
	public virtual void  Waiting_Dialog () {
		waiting_Dialog[Random.Range(0,waiting_Dialog.Length)].SetActive(true);
		waiting_sound.SetActive(true);
		
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void  Main () {}

}

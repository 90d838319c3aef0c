/*
 * Drives an elevator quiz over numbered objects named "Objects/Number/" plus slot+floor, where
 * slot is a column in hundreds and floor a number from 1 to 10. CreateQuestion makes four
 * neighbouring numbers touchable, marks one as the answer and shows its question dialog. A correct
 * tap runs GoodAnswerProcessing, which makes the tapped number the new floor, starts the movement
 * controller and then calls ReadySetting. ReadySetting picks the next direction and column and
 * moves the camera, whose tween calls CreateQuestion again, looping until floor 10 leads to End.
 * Wrong taps only show a fail dialog.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Game_Controller_210C2 : MonoBehaviour {
	
	public Touch_Controller touchController;
	public Movements_Controller_210C2 movementsController;
	
	public GameObject[] waitingDialog;
	
	
	public GameObject[] failDialog;
	public GameObject failTenDialog;
	
	public GameObject[] questionDialog;
	public GameObject[] successDialog;
	
	public GameObject completeDialog;
	public GameObject endSound;
	
	public GameObject successSound;
	public GameObject failSound;
	
	public GameObject endEffect;
	
	public GameObject number;
	
	public GameObject[] slot100;
	public GameObject[] slot200;
	public GameObject[] slot300;
	public GameObject[] slot400;
	public GameObject[] slot500;
	
	
	
	private string moveDirection = "right";
	private string moveFloor  = "up";
	/// <summary>
	/// totalCount counts questions asked; count starts at 2 and also rises once per question, and
	/// ReadySetting sends the next question down when count is a multiple of 4.
	/// </summary>
	private int totalCount;
	private int count = 2;
	private Transform nowCameraPosition;
	
	
	/// <summary>
	/// Column offset in hundreds, moved by 100 in ReadySetting; NumberActive shows a group only for
	/// 100 to 500.
	/// </summary>
	private int slot = 200;
	private int floor = 1; //start from 1F
	
	
	private int questionNumber;
	
	
	/// <summary>
	/// sample holds the four numbers made touchable by the last CreateQuestion so RestoreSample can
	/// reset them; names not found leave null entries.
	/// </summary>
	private int _SAMPLENUMBER = 4;
	private GameObject[] sample;
	
	public Game_Controller_210C2 () {
		sample = new GameObject[_SAMPLENUMBER];
	}
	
	// Use this for initialization
	public virtual void  Start () {
	}
	
	public virtual void  CreateQuestion ()
	{
		
		// Example: slot 200 at floor 1 going up gives samples 201 to 204.
		int samplePosition = slot + floor ;
		
		
		int i = 0;
		
		
		
		//count total
		totalCount++;
		
		
		//if is 8 floor or bigger than, sample will be 7, 8, 9 and 10.
		if(moveFloor == "up") {
			if( floor >= 8 )
			samplePosition = slot + 7; //7,8,9,10
		}
		
		//active the number group
		NumberActive();
		
		
		
		
		GameObject Order=null;
		
		//Set the sample, 4
		for(i = 0; i < _SAMPLENUMBER; i++) {
			 Order = GameObject.Find("Objects/Number/" + samplePosition);
			
			if(Order) {
				sample[i] = Order;
				
				Order.SendMessage("SetOnTouchable" , true);
			
			} else { //if(Order)
				sample[i] = null;
			} //if else
			
				
				switch (moveFloor) {
					case "up" :
						samplePosition++;
						break;
					case "down" :
						samplePosition--;
						break;
				} //switch
			
		} //for i
		
		int answerPosition = 0;
		
		//as of by counting the total question, decide if it can be 50%, or in the whole list
		if(moveFloor == "up") { //go up
				
			if(floor < 8) {
			
			if(totalCount <= 2 && floor < 3) {
				// Early questions on low floors skip the next floor: Random.Range(floor+2,
				// floor+4) gives floor+2 or floor+3, e.g. floor 1 gives 3 or 4; later questions
				// allow floor+1 to floor+3.
				answerPosition = slot + Random.Range(floor+2, floor+_SAMPLENUMBER);
			} else {
				answerPosition = slot + Random.Range(floor+1, floor+_SAMPLENUMBER);
			}//totalCount
			} else { //floor < 8 //else 
			// From floor 8 going up the samples are fixed at 7 to 10 and the answer is always 10.
			answerPosition = slot + 10; //make it be the end one
			} //floor < 8
		
		} else if (moveFloor  == "down") {
		// The answer is one to three floors down and never below floor 1, e.g. floor 6 gives 3, 4 or 5.
		answerPosition =  slot + Random.Range(Mathf.Max(floor-_SAMPLENUMBER+1, 1), floor);
		} //if up
		
		GameObject answerObject = null;
		
		
		answerObject = GameObject.Find("Objects/Number/" + answerPosition);
		
		if(answerObject) {
			// Number 1 maps to questionDialog[0], so questionDialog needs an entry for each number
			// the answer can take.
			questionNumber = answerObject.gameObject.GetComponent<NumberItem_210C2>().GetMyNumber() - 1;
			questionDialog[questionNumber].SetActive(true);
			answerObject.SendMessage("SetIsGoodAnswer", true);
		} else {
			Debug.Log("=============NOT FIND=================");
		}//if
		
		
		Waiting_Restart();
		
		count++;
		
		
		
	}//CreateQuestion
	
	/// <summary>
	/// Hides every child of number, then shows only the group for the current slot.
	/// </summary>
	public virtual void  NumberActive ()
	{
		
		foreach (Transform o in number.transform) {
			o.gameObject.SetActive(false);
		} //for
		
		switch (slot) {
			       case 100:
			        	 foreach (GameObject o in slot100) {
			             		o.SetActive(true);
			         		}
			             break; //case 100
			     case 200: 
			        foreach (GameObject o in slot200) {
			             	o.SetActive(true);
			         	}
			         break; //case 200
			     case 300: 
			         foreach (GameObject o in slot300) {
			             	o.SetActive(true);
			         	}
			         break; //case 300 
			     case 400:
			     		foreach (GameObject o in slot400) {
			             	o.SetActive(true);
			         }
			         break;
			     case 500:
			     		foreach (GameObject o in slot500) {
			             	o.SetActive(true);
			         }
			         break;
			     
			     } //switch		
		
		
		
	}//NumberActive
	
	public virtual void  RestoreSample ()
	{
		int i;
		
		for (i = 0; i < sample.Length; i++) {
			if(sample[i]) {
				sample[i].SendMessage("SetOnTouchable",false);
				sample[i].SendMessage("SetIsGoodAnswer", false);
			} //if(sample[i]) {
		} //for
		
	}//RestoreSample
	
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
	
	
	
	
	public virtual void  HitObject (Transform t)
	{
		// Only numbers in the current sample are touchable, so taps on any other number are
		// ignored.
		if(t.gameObject.GetComponent<NumberItem_210C2>().GetOnTouchable()) {
			
				if(t.gameObject.GetComponent<NumberItem_210C2>().GetIsGoodAnswer()) {
					
					StartCoroutine_Auto(GoodAnswerProcessing(t));
					
				} else
				 if(!t.gameObject.GetComponent<NumberItem_210C2>().GetIsGoodAnswer()) {
					BadAnswerProcessing(t);
					
				} //if if
			
		}
		
	}//HitObject
	
	public virtual void  ActionObject (Transform t)
	{
		Waiting_Restart();
	}//ActionObject
	
	
	public virtual IEnumerator GoodAnswerProcessing (Transform t)
	{
		
		successSound.SetActive(true);
		Waiting_Stop();
		RestoreSample();
		
		touchController.Disable_Touch();
		
		// The tapped number becomes the floor used by ReadySetting and the next CreateQuestion.
		floor = t.gameObject.GetComponent<NumberItem_210C2>().GetMyNumber();

		t.gameObject.SendMessage("GoodAnswerAnimation");
		
		// Two seconds for the answer animation before the move starts, then 7 seconds more before
		// either preparing the next question or, at floor 10 or above, ending.
		yield return new WaitForSeconds (2);
		movementsController.StartMovements(t); 
		yield return new WaitForSeconds (7);
		if(floor < 10)
			ReadySetting(t);
		else 
		End();

	}//GoodAnswerProcessing
	
	
	
	
	public virtual void  End () {
		endSound.SetActive(true);
		endEffect.SetActive(true);
		
		Waiting_Stop();
		touchController.Disable_Touch();
		
		completeDialog.SetActive(true);
	} //End
	
	public virtual void  ReadySetting (Transform t)
	{
	//floor comparison switch moveFloor
		if(floor < 3) { //floor <3, move up
			moveFloor = "up";
		} else if (count%4 == 0) { //up and down
			moveFloor = "down";
		} else {
			moveFloor = "up";
		}
		
		moveDirection = movementsController.GetMoveDirection();
		switch (moveDirection) {
		case "right" :
			slot += 100;
			break;
		case "left" :
			slot -= 100;
			break;
		}
		
		// Only the camera lookup is clamped: slot itself can leave 200 to 400, but the camera
		// stays on columns 200 to 400 and rows 3 to 9. Example: slot 300 going up from floor 5
		// targets "Position/307".
		int data = Mathf.Clamp(slot, 200, 400);
		
		int data0 = 0;
		
		switch (moveFloor) {
		case "up" :
			data0 = floor + 2;
			break;
		case "down" :
			data0 = floor - 1;
			break;
		}
			
		int data1=Mathf.Clamp(data0, 3, 9);
		
		int data2 = data + data1;
		
			
		
		// The camera tween moves only x and y, and its oncomplete calls CreateQuestion on this
		// object once the 0.5 s move ends.
		GameObject go_to_position = GameObject.Find("Position/" + data2);
		Debug.Log("CameraPosNumberObject = " + go_to_position.name);
		
		//move the camera;
		iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",go_to_position.transform.position.x,"y",go_to_position.transform.position.y,
		 "time", 0.5f , "easeType", iTween.EaseType.linear,
		 "oncomplete","CreateQuestion", "oncompletetarget",gameObject));
		
	}//ReadySetting
	
	
	public virtual void  BadAnswerProcessing (Transform t)
	{
	// A wrong tap changes no state, so the same question stays open; numbers 10 and up get their
	// own fail dialog.
	if(t.gameObject.GetComponent<NumberItem_210C2>().GetMyNumber() >= 10) {
		failTenDialog.SetActive(true);
	} else {
		failDialog[Random.Range(0,failDialog.Length )].SetActive(true);
	}
		
	}//BadAnswerProcessing
	
	
	
	
	public virtual void  Waiting_Start () {
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void  Waiting_Restart () {
		if(IsInvoking("Waiting_Dialog")==true)
			 CancelInvoke("Waiting_Dialog");
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void  Waiting_Stop () {
		CancelInvoke("Waiting_Dialog");
	}
	
	/// <summary>
	/// Repeats the current question's dialog every 10 seconds until cancelled.
	/// </summary>
	public virtual void  Waiting_Dialog () {
		questionDialog[questionNumber].SetActive(true);
		
		Invoke("Waiting_Dialog", 10);
	}
	
	public virtual void  Main () {}
	
}

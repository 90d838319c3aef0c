/*
 * Runs a line game on two 3x3 boards, user and rooster: it draws a question order, shuffles which
 * item sits in each of the nine slots of each board, and rejects layouts until its line rules
 * hold. Slots learn the ID of the item placed on them through SendMessage, and every line check
 * reads those slot IDs back. checkArray holds the three rows then the three columns as slot-index
 * triples, and checkBadArray holds the two diagonals. A correct tap stars the user item and the
 * rooster item with the same ID, and the round then either spins the next question or ends once a
 * user row or column is fully starred.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GameController_e109W2G1 : MonoBehaviour {

	public Touch_Controller_Multi touchController;
	public GameObject[] userItem;
	public GameObject[] roosterItem;
	public Transform[] userPosition;
	public Transform[] roosterPosition;
	public QuestionManager_e109W2G1 questionManager;
	private const int _SLOTTOTALCOUNT = 9;
	public int[] userQuestionArray = new int[_SLOTTOTALCOUNT];
	public int[] roosterQuestionArray = new int[_SLOTTOTALCOUNT];
	private GameObject[] successStar = new GameObject[3];
	private Array checkArray = new Array(new object[]{
	0, 1, 2, 
	3, 4, 5, 
	6, 7, 8, 
	0, 3, 6, 
	1, 4, 7, 
	2, 5, 8});
	private Array checkBadArray = new Array(new object[]{
	0, 4, 8, 
	2, 4, 6});
	public GameObject[] stamp;
	public GameObject dialogSuccess;
	public GameObject[] dialogFail;
	public GameObject dialogEnd;
	public GameObject[] line;
	public Transform[] guideHand;
	public GameObject guideHandParent;
	public GameObject backPlane;
	public GameObject soundStartCard;
	
	public virtual void Start () {}
	
	public virtual void Update () {}
	
	public virtual void CreateQuestion () {
		// Each pass redraws both the question order and both board layouts, and the loop only ends
		// once CheckQuestion accepts the set.
		var q = true;
		while(q) {
			questionManager.CreateQuestion();
			SetSlotPosition();
			if(CheckQuestion())
				q = false;
		}
		soundStartCard.SetActive(true);
		// The one-second delay lets the start-card sound object begin before every item moves to
		// the slot it was just given.
		Invoke("GotoBasePosition", 1);
	}
	
	public virtual void SetSlotPosition () {
		var r = true; var c = 0;
		var isCheck = true;
		// Each board gets at most 100 tries; after that the last layout is kept and only a marker
		// line is printed.
		while(isCheck) {
			userQuestionArray = Shuffle(_SLOTTOTALCOUNT);
			SetIDAndPosition("user");
			// The user board must have exactly one row or column whose three slots all hold an ID
			// of zero or more, and no such diagonal.
			if(CheckPosition(1, "user") == r && !CheckDiagonalPosition("user"))
				isCheck = false;
			c++;
			if(c >= 100) {
				isCheck = false;
				print("==============userQuestionArray==============");
			}
		}
		isCheck = true;
		c = 0;
		while(isCheck) {
			roosterQuestionArray = Shuffle(_SLOTTOTALCOUNT);
			SetIDAndPosition("rooster");
			// The rooster board, with a limit of 0, must have no such row, column or diagonal.
			if(CheckPosition(0, "rooster") == r && !CheckDiagonalPosition("rooster"))
				isCheck = false;
			c++;
			if(c >= 100) {
				isCheck = false;
				print("==============roosterQuestionArray==============");
			}
		}
	}
	
	public virtual void SetIDAndPosition (System.String  s) {
		var i = 0;
		switch(s.ToString()) {
			case "user":
				// Item userQuestionArray[i] goes to slot i, takes guide hand i and stamps its ID
				// on the slot; CheckQuestion relies on the same index mapping.
				for(i = 0; i < _SLOTTOTALCOUNT; i++) {
					((CellItem_e109W2G1)userItem[userQuestionArray[i]].GetComponent(typeof(CellItem_e109W2G1))).SetBasePosition(userPosition[i]);
					((CellItem_e109W2G1)userItem[userQuestionArray[i]].GetComponent(typeof(CellItem_e109W2G1))).SetGuideHand(guideHand[i]);
					userPosition[i].gameObject.SendMessage("SetID", ((CellItem_e109W2G1)userItem[userQuestionArray[i]].GetComponent(typeof(CellItem_e109W2G1))).GetID());
				}
				break;
			case "rooster":
				for(i = 0; i < _SLOTTOTALCOUNT; i++) {
					((CellItem_e109W2G1)roosterItem[roosterQuestionArray[i]].GetComponent(typeof(CellItem_e109W2G1))).SetBasePosition(roosterPosition[i]);
					roosterPosition[i].gameObject.SendMessage("SetID", ((CellItem_e109W2G1)roosterItem[roosterQuestionArray[i]].GetComponent(typeof(CellItem_e109W2G1))).GetID());
				}
				break;
		}
	}
	
	public virtual System.Boolean CheckPosition (System.Int32  limit, System.String  target) {
		int count = 0, i = 0, c = 0, j = 0;
		// Steps through the six triples; for example i = 9 reads slots 0, 3 and 6, the first
		// column.
		for(i = 0; i < checkArray.length; i += 3 ) {
			c = 0;
			for(j = i; j < i + 3; j++) {
				switch(target.ToString()) {
					case "user":
						if(((SlotPoint_e109W2G1)userPosition[((int)checkArray[j])].GetComponent(typeof(SlotPoint_e109W2G1))).GetID() >= 0)
							c ++;
						break;
					case "rooster":
						if(((SlotPoint_e109W2G1)roosterPosition[((int)checkArray[j])].GetComponent(typeof(SlotPoint_e109W2G1))).GetID() >= 0)
							c ++;
						break;
				}
			}
			if(c >= 3)
				count ++;
		}
		// Counts full lines and returns true only on an exact match with limit, so two full lines
		// fail a limit of 1.
		return (count != limit) ? false : true;
	}
	
	public virtual System.Boolean CheckDiagonalPosition (System.String  target) {
		int count = 0, i = 0, c = 0, j = 0;
		for(i = 0; i < checkBadArray.length; i += 3 ) {
			c = 0;
			for(j = i; j < i + 3; j++) {
				switch(target.ToString()) {
					case "user":
						if(((SlotPoint_e109W2G1)userPosition[((int)checkBadArray[j])].GetComponent(typeof(SlotPoint_e109W2G1))).GetID() >= 0)
							c ++;
						break;
					case "rooster":
						if(((SlotPoint_e109W2G1)roosterPosition[((int)checkBadArray[j])].GetComponent(typeof(SlotPoint_e109W2G1))).GetID() >= 0)
							c ++;
						break;
				}
			}
			if(c >= 3)
				count ++;
		}
		// True as soon as either diagonal has all three slot IDs at zero or more.
		return (count > 0) ? true : false;
	}
	
	public virtual System.Boolean CheckSuccess () {
		var correct = true;
		var count = 0;
		int i = 0, j = 0;
		GameObject tmpUI = null;
		for(i = 0; i < checkArray.length; i += 3) {
			count = 0;
			for(j = i; j < i + 3; j++) {
				tmpUI = null;
				// Finds the user item whose ID equals the slot's ID; if several match, the last
				// one wins.
				foreach(GameObject ui in userItem) {
					if(((CellItem_e109W2G1)ui.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetID() == ((SlotPoint_e109W2G1)userPosition[((int)checkArray[j])].GetComponent(typeof(SlotPoint_e109W2G1))).GetID())
						tmpUI = ui.gameObject;
				}
				if(((CellItem_e109W2G1)tmpUI.GetComponent(typeof(CellItem_e109W2G1))).GetSuccessBoolean() == correct) {
					// successStar keeps the starred items of the line being scanned; count
					// restarts at zero for each line and reaches at most 3.
					successStar[count ++] = tmpUI;
				}
			}
			if(count >= 3) {
				// i / 3 turns the triple's start into a line index from 0 to 5, rows first, and
				// that index picks the entry of line to show.
				StartCoroutine(ActiveLine(i / 3));
				// Only the first completed line in checkArray order is shown.
				return true;
			}
		}
		return false;
	}
	
	public virtual IEnumerator ActiveLine (System.Int32  i) {
		yield return new WaitForSeconds (0.8f);
		line[i].SetActive(true);
		// Pulses the three items left in successStar by the CheckSuccess call that started this
		// coroutine.
		foreach(GameObject su in successStar) {
			su.SendMessage("UpDownScale");
		}
	}
	
	/// <summary>
	/// The first three questions are marked on the user items, and lines are checked against
	/// the cells at the board positions. A full line clears the marks and rejects the set.
	/// </summary>
	public virtual System.Boolean CheckQuestion () {
		var correct = true;
		var count = 0;
		int i = 0, j = 0;
		// Only questions 0 to 2 are marked, so only the first three answers are kept from filling
		// a row or column.
		for(i = 0; i < 3; i++) {
			foreach(GameObject ui in userItem) {
				if(((CellItem_e109W2G1)ui.GetComponent(typeof(CellItem_e109W2G1))).GetID() == questionManager.ReturnQuestion(i))
					((CellItem_e109W2G1)ui.GetComponent(typeof(CellItem_e109W2G1))).SetCheckBoolean(true);
			}
		}
		for(i = 0; i < checkArray.length; i+=3) {
			count = 0;
			for(j = i; j < i + 3; j++) {
				// Reads the item through userQuestionArray, the same slot-to-item mapping
				// SetIDAndPosition used.
				if(((CellItem_e109W2G1)userItem[userQuestionArray[((int)checkArray[j])]].GetComponent(typeof(CellItem_e109W2G1))).GetCheckBoolean() == correct) {
					count++;
				}
			}
			if(count >= 3) {
				// Marks are cleared only on rejection; an accepted set leaves its three items
				// marked.
				ClearCheckBoolean();
				return false;
			}
		}
		return true;
	}
	
	public virtual void ClearCheckBoolean () {
		foreach(GameObject ui in userItem) {
			ui.SendMessage("SetCheckBoolean", false);
		}
	}
	
	public virtual void GotoBasePosition () {
		foreach(GameObject ui in userItem) {
			ui.SendMessage("GotoBasePosition");
		}
		foreach(GameObject up in roosterItem) {
			up.SendMessage("GotoBasePosition");
		}
	}
	
	public virtual void HitObject (Transform t) {
	}
	
	public virtual void NULLHitObject () {
		
	}
	
	public virtual void TouchPositionFeedback (Vector3  v) {
		
	}
	
	public virtual void DragObject (Transform t) {
		
	}
	
	public virtual void ActionObject (Transform t) {
		// Taps on the object named BlackPlane are ignored and show no fail dialog.
		if(t.gameObject.name == "BlackPlane")
			return;
		// A tap counts only when the object is tagged UFO, belongs to the user board and has the
		// ID of the question most recently revealed.
		if(t.gameObject.tag == "UFO" && ((CellItem_e109W2G1)t.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetOwner() == "user" && ((CellItem_e109W2G1)t.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetID() == questionManager.nowCorrectAnswer()) {
			backPlane.SetActive(false);
			dialogSuccess.SetActive(true);
			touchController.Disable_Touch();
			t.gameObject.SendMessage("SuccessAction");
			var vec = ((CellItem_e109W2G1)t.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetBasePosition();
			Vector3 pos = vec.transform.position;
			// The stamp's target is the slot transform itself, which is moved to z = 2.8, so that
			// slot keeps the new depth afterwards.
			pos.z = 2.8f;
			vec.transform.position = pos;
			stamp[0].SendMessage("GotoTargetPositionRotation", vec);
			SetRoosterStarMark(((CellItem_e109W2G1)t.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetID());
			SetRoosterStamp(((CellItem_e109W2G1)t.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetID());
			// With no completed line the next spin starts after two seconds; otherwise the end
			// dialog shows.
			if(!CheckSuccess())
				Invoke("StartSpin", 2);
			else
				End();
		}
		else {
			// The integer overload of Random.Range excludes its maximum, so any fail dialog from 0
			// to Length - 1 can be chosen.
			dialogFail[Random.Range(0, dialogFail.Length)].SetActive(true);
		}
	}
	
	public virtual void StartSpin () {
		questionManager.StartSpin();
	}
	
	public virtual void SetRoosterStarMark (System.Int32  i) {
		foreach(GameObject up in roosterItem) {
			if(((CellItem_e109W2G1)up.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetID() == i)
				up.SendMessage("SuccessAction");
		}
	}
	
	public virtual void SetRoosterStamp (System.Int32  i) {
		Transform vec;
		foreach(GameObject up in roosterItem) {
			if(((CellItem_e109W2G1)up.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetID() == i) {
				vec = ((CellItem_e109W2G1)up.gameObject.GetComponent(typeof(CellItem_e109W2G1))).GetBasePosition();
				Vector3 pos = vec.transform.position;
				pos.z = 2.8f;
				vec.transform.position = pos;
				stamp[1].SendMessage("GotoTargetPositionRotation", vec);
			}
		}
	}
	
	public virtual void PlayGuideHand () {
		guideHandParent.SetActive(true);
	}
	
	public virtual void End () {
		dialogEnd.SetActive(true);
	}
	
	public virtual int[] Shuffle (System.Int32  size) {
		var arr = new int [size];
		int i = 0, index= 0, tmp = 0;
		for(i=0; i<size; i++)
			arr[i] = i;
		for(i=0; i<arr.Length; i++){
			// The integer Random.Range excludes i, so element i always swaps with an earlier one;
			// at i = 0 the range (0, 0) returns 0 and the swap does nothing.
			index = Random.Range(0, i );
			tmp = arr[index];
			arr[index]=arr[i];
			arr[i]=tmp;
		}
		return arr;
	}
}

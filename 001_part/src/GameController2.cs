/*
 * Runs the line-matching game. While touch is enabled, Update calls InputListener, which moves
 * followObject to the pointer during a drag. On release it returns followObject to the origin and
 * resets its line through DefaultSetLine, and a release without a recorded match shows a random
 * fail dialog. A match is reported through SuccessItemName, SetSuccessBoolean and then
 * SuccessAction. It reveals that color's success item, hides its dotted guide, renames its guide
 * hand to "Completed" and counts down from four. At zero, End turns touch off, deletes the line
 * and shows the end dialog.
 */
using UnityEngine;

/*
	
	게임을 관리하기 위한 스크립트
*/
[System.Serializable]
public class GameController2 : MonoBehaviour {
	
	public WaitingMessage waitingMessageObject;
	
	//Connect an object to a camera
	public Camera targetCamera;
	
	public Transform followObject;
	
	//Fly success dialog
	public GameObject[] dialogSuccess;
	
	//Game success dialog
	public GameObject dialogEnd;
	
	public GameObject[] dialogFail;
	
	public GameObject[] successItem;
	public GameObject[] dotLineItem;
	
	public GameObject successSound;
	public GameObject failSound;
	public GameObject completeSound;
	
	//Guide Hand
	public GameObject[] guideHand; 
	
	Ray ray;
	
	//activation logic of Method
	bool onMouseDrag = false;
	
	GameObject hitObject;
	
	/// <summary>
	/// Four pairs remain at the start; each SuccessAction subtracts one and End runs at zero, one
	/// step for each of the four colors SuccessAction handles.
	/// </summary>
	int successCount = 4;
	
	string nowSuccessItemName;
	
	/// <summary>
	/// False after each new grab and true after a match; the release branch reads it to decide
	/// whether to show the fail dialog.
	/// </summary>
	bool isSuccess = false;
	
	bool touchEnable = false;
	// Use this for initialization
	public virtual void Start () {
		
		
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if(touchEnable ==  true) InputListener();
	}
	
	public virtual void End (){
		OffTouchEnable();
		followObject.SendMessage("DeleteLine");
		
		completeSound.SetActive(true);
		dialogEnd.SetActive(true);
	}
	
	public virtual void InputListener (){
		if (Input.GetMouseButtonDown(0)) 
		{ 
			onMouseDrag = true;
			// The waiting message is stopped during a drag and restarted on release.
			waitingMessageObject.WaitingStop();
			
		}else if (Input.GetMouseButtonUp(0)) 
		{
			onMouseDrag = false;
			waitingMessageObject.WaitingStart();
			
			// Returning followObject to the origin and collapsing its line ends the drag visually.
			followObject.transform.position = Vector3.zero;
			followObject.SendMessage("DefaultSetLine");
			
			if(!isSuccess)
			{
				//not link a line , but touch the screen fisrt part 
				
			dialogFail[Random.Range(0 , dialogFail.Length)].SetActive(true);
			//faile sound
			failSound.SetActive(true);
			}
		}
			// This runs after the press check in the same call, so followObject jumps to the
			// pointer on the first frame of a press; successCount > 0 stops following once every
			// pair is matched.
			if(onMouseDrag == true && successCount > 0)
			{
			// Only the x and y of the ray origin are copied; z is pinned at -58.98, so the
			// follower stays at one depth.
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			Vector3 followPosition = followObject.gameObject.transform.position;
			followPosition.x = ray.origin.x;
			followObject.gameObject.transform.position = followPosition;
			
			followPosition = followObject.gameObject.transform.position;
			followPosition.y = ray.origin.y;
			followObject.gameObject.transform.position = followPosition;
			
			followPosition = followObject.gameObject.transform.position;
			followPosition.z = -58.98f;
			followObject.gameObject.transform.position = followPosition;
			
			}
	}
	
	public virtual void SuccessAction (){
	
		// SuccessItemName must have run first; if nowSuccessItemName is still null, calling
		// ToString throws a NullReferenceException.
		var getSuccessItemName = nowSuccessItemName.ToString();
		
		// Each color maps to one index shared by successItem and dotLineItem: Blue 0, Pink 1, Red
		// 2, Yellow 3.
		if(getSuccessItemName == "BluePoint")
		{
			successItem[0].SetActive(true);
			dotLineItem[0].SetActive(false);
			
			for (var ui = 0; ui < guideHand.Length; ui++){
				if(guideHand[ui].gameObject.name == "GuideHand_Ver3_Blue")
				{
				// The new name marks this hand so PlayGuideHand skips it.
				guideHand[ui].gameObject.name = "Completed";
				}
			}
			
		}else if(getSuccessItemName == "PinkPoint")
		{
			successItem[1].SetActive(true);
			dotLineItem[1].SetActive(false);
			
			for (var up = 0; up < guideHand.Length; up++){
				if(guideHand[up].gameObject.name == "GuideHand_Ver3_Pink")
				{
				guideHand[up].gameObject.name = "Completed";
				}
			}
		}else if(getSuccessItemName == "RedPoint")
		{
			successItem[2].SetActive(true);
			dotLineItem[2].SetActive(false);
			
			for (var uaa = 0; uaa < guideHand.Length; uaa++){
				if(guideHand[uaa].gameObject.name == "GuideHand_Ver3_Red")
				{
				guideHand[uaa].gameObject.name = "Completed";
				}
			}
			
		}else if(getSuccessItemName == "YellowPoint")
		{
			successItem[3].SetActive(true);
			dotLineItem[3].SetActive(false);
			
			for (var uab = 0; uab < guideHand.Length; uab++){
				if(guideHand[uab].gameObject.name == "GuideHand_Ver3_Yellow")
				{
				guideHand[uab].gameObject.name = "Completed";
				}
			}
			
		}
		
		isSuccess = true;
		
		// The integer Random.Range excludes its maximum, so any success dialog can be picked.
		dialogSuccess[Random.Range(0 , dialogSuccess.Length)].SetActive(true);
		successSound.SetActive(true);
		
		
		successCount--;
		
		// If pairs remain, the drag ends here and followObject is reset as on release, so the next
		// pair needs a new press.
		if(successCount <= 0) End(); else {
			onMouseDrag = false;
			followObject.transform.position = Vector3.zero;
			
			followObject.SendMessage("DefaultSetLine");
		}
		
	}
	
	public virtual void PlayGuideHand (){
		// Shows at most one hand, the first not named "Completed", and none once every hand is
		// completed.
		for (var ui = 0; ui < guideHand.Length; ui++){
				if(guideHand[ui].gameObject.name != "Completed")
				{
					guideHand[ui].gameObject.SetActive(true);
					break;
				}
			}
	}
	
	public virtual void ReSetSuccessBoolean (){
	isSuccess = false;
	}
	
	public virtual void SetSuccessBoolean (){
	isSuccess = true;
	}
	
	
	public virtual void SuccessItemName ( string s  ){
		nowSuccessItemName = s;
	}
	
	/// <summary>
	/// SetTouchEnable(b) has the same effect as OnTouchEnable or OffTouchEnable, for callers that
	/// pass the value.
	/// </summary>
	public virtual void SetTouchEnable ( bool b  ){
		touchEnable = b;
	}
	
	public virtual void OnTouchEnable (){
		touchEnable = true;
	}
	
	public virtual void OffTouchEnable (){
		touchEnable = false;
	}
}

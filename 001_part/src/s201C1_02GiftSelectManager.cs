/*
 * Runs a drag-and-drop gift box choice: Start shuffles the boxes over three fixed spots, and
 * Update starts DragDropProcess every frame while touch is on. A press raycasts to pick up a box,
 * dragging moves it with the cursor, and release checks that the box's size equals correctAnswer
 * and that it lies inside that answer's rectangle. Success hides the box and, after half a second,
 * opens the ending or select scene; failure sends the box back. After a release, an idle timer
 * activates waitSelectSound every ten seconds until the next press.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class s201C1_02GiftSelectManager : MonoBehaviour {
	
	public enum emGiftBoxSize {
		small,
		medium,
		big
	}
	
	public emGiftBoxSize correctAnswer;

	public GameObject[] giftBox;
	/// <summary>
	/// Holds the three start spots only until RandomPositionSetting empties it in Start.
	/// </summary>
	public Array giftBoxDefaultPosition = new Array();
	
	public GameObject successEffect;
	public GameObject successDialog;
	public GameObject failerDialog;
	
	public Camera targetCamera;
	private Vector3 targetOffset;
	private Vector3 targetScreenPos;
	
	private bool TouchEnable;
	private bool isSelectedObject;
	
	public Ray ray;
	public RaycastHit hit;
	
	private GameObject nowSelectObject;
	
	public GameObject endingScene;
	public GameObject selectScene;
	
	public GameObject gameManager;
	
	
	
	private float waitTimeValue;
	/// <summary>
	/// Seconds of idle time after a release before waitSelectSound is activated.
	/// </summary>
	private float _WATETIMEVALUE = 10;
	
	public bool isCheckWaitTimer = false;
	
	public  GameObject waitSelectSound;
	
	public AudioClip O_feedback;
	public AudioClip X_feedback;
	
	
	public AudioClip touch_feedback;
	// Use this for initialization
	public virtual void Start () {
		isCheckWaitTimer = false;
		
		SetTouch(true);
		nowSelectObject = null;
		
		giftBoxDefaultPosition.Push(new Vector3(99.5f,-101.38f,5));
		giftBoxDefaultPosition.Push(new Vector3(100.0f,-101.38f,5));
		giftBoxDefaultPosition.Push(new Vector3(100.5f,-101.38f,5));
		RandomPositionSetting();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if (isCheckWaitTimer == true)
			CheckOverWateTime();
		
		// Each started coroutine runs up to its first yield within this frame, so press, release
		// and drag are handled at once; only a success outlives the frame, through its half-second
		// wait.
		if (GetTouch() == true)
			StartCoroutine(DragDropProcess());
	
	}
	
	
	public virtual  void RandomPositionSetting() {
		
			
		// Loops until the list is empty, so giftBox needs at least as many entries as positions
		// pushed in Start. Example: with three spots, drawing index 1 gives giftBox[0] the middle
		// spot and leaves two for giftBox[1] and giftBox[2].
		for(int i = 0; giftBoxDefaultPosition.length > 0; i++)
		{
			int intSelect = UnityEngine.Random.Range(0,giftBoxDefaultPosition.length);
			giftBox[i].gameObject.transform.position = (Vector3)giftBoxDefaultPosition[intSelect];
			giftBoxDefaultPosition.RemoveAt(intSelect);
			 
		}
	
	}
	
	
	
	public virtual  IEnumerator DragDropProcess() {
		
		if (Input.GetMouseButtonDown(0)  && nowSelectObject == null) 
        {		
			// A new press stops the idle reminder; release starts it again.
			isCheckWaitTimer = false;	
		    ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit,50)) 
			{
                    // While paused with timeScale 0, the touch sound and pickup are skipped.
                    if(Time.timeScale == 0)
                        yield break;
					audio.PlayOneShot(touch_feedback);
                    // Only a gift box is picked up; its release is checked as a box.
                    if(hit.transform.gameObject.GetComponent<s201C1_02GiftBox>() == null)
                        yield break;
	                nowSelectObject = hit.transform.gameObject;
					isSelectedObject = true;
                    // Keeps the box's screen depth so later cursor positions map back to the same
                    // distance from the camera.
                    targetScreenPos = targetCamera.WorldToScreenPoint(nowSelectObject.transform.position);
		            // The offset between the box and the cursor's world point keeps the grab point
		            // under the cursor instead of snapping the box's center to it.
		            targetOffset = nowSelectObject.transform.position- targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,targetScreenPos.z));
	        }
		}
		
		if (Input.GetMouseButtonUp(0) && isSelectedObject) {
			EnableWaitCheckTimer();
			
			isSelectedObject = false;
			
			switch(correctAnswer)
			{
				case emGiftBoxSize.small:
					// The size is read from the hit stored at press, which is the box being
					// dragged. Small wins only if it is dropped with x in 99.6 to 100.05 and y in
					// -100.0 to -99.3; a box at x 99.5 fails and goes back.
					if(correctAnswer.ToString() == hit.transform.gameObject.GetComponent<s201C1_02GiftBox>().myGiftBoxSize.ToString()
					&& nowSelectObject.transform.position.x >= 99.6f
					&& nowSelectObject.transform.position.x <= 100.05f
					&& nowSelectObject.transform.position.y >= -100.0f
					&& nowSelectObject.transform.position.y <= -99.3f
					)
					{
						audio.PlayOneShot(O_feedback);
						isCheckWaitTimer = false;
						hit.transform.gameObject.SetActive(false);
						successEffect.SetActive(true);
						successDialog.SetActive(true);
						
						// During this wait nowSelectObject is still set, so new presses are
						// ignored until it is cleared after the switch.
						yield return new WaitForSeconds(0.5f);
						
						// The game manager decides whether this answer ends the game or returns to
						// selection.
						if(gameManager.GetComponent<s201C1_02GameManager>().CheckEndingScene())
							endingScene.SetActive(true);
						else
							selectScene.SetActive(true);
					}
					else
					{
						Debug.Log ("===tico Failer ===");
						audio.PlayOneShot(X_feedback);
						failerDialog.SetActive(true);
						// The box itself handles PlayReturnPosition; the manager only sends the
						// message.
						nowSelectObject.SendMessage("PlayReturnPosition");
					}
					break;
				
				case emGiftBoxSize.medium:
					// Medium uses its own drop rectangle: x 98.55 to 98.95, y -100.82 to -100.10.
					if(correctAnswer.ToString() == hit.transform.gameObject.GetComponent<s201C1_02GiftBox>().myGiftBoxSize.ToString()
					&& nowSelectObject.transform.position.x >= 98.55f
					&& nowSelectObject.transform.position.x <= 98.95f
					&& nowSelectObject.transform.position.y >= -100.82f
					&& nowSelectObject.transform.position.y <= -100.10f
					)
					{
						audio.PlayOneShot(O_feedback);
						isCheckWaitTimer = false;
						hit.transform.gameObject.SetActive(false);
						successEffect.SetActive(true);
						successDialog.SetActive(true);
						
						yield return new WaitForSeconds(0.5f);
						
						if(gameManager.GetComponent<s201C1_02GameManager>().CheckEndingScene())
							endingScene.SetActive(true);
						else
							selectScene.SetActive(true);
					}
					else
					{
						Debug.Log ("===isa Failer ===");
						audio.PlayOneShot(X_feedback);
						failerDialog.SetActive(true);
						nowSelectObject.SendMessage("PlayReturnPosition");
					}
					break;
				
				case emGiftBoxSize.big:
					// Big uses x 100.9 to 101.5, y -100.7 to -99.86.
					if(correctAnswer.ToString() == hit.transform.gameObject.GetComponent<s201C1_02GiftBox>().myGiftBoxSize.ToString() 
					&& nowSelectObject.transform.position.x >= 100.9f
					&& nowSelectObject.transform.position.x <= 101.5f
					&& nowSelectObject.transform.position.y >= -100.7f
					&& nowSelectObject.transform.position.y <= -99.86f
					)
					{
						audio.PlayOneShot(O_feedback);
						isCheckWaitTimer = false;
						hit.transform.gameObject.SetActive(false);
						successEffect.SetActive(true);
						successDialog.SetActive(true);
						
						yield return new WaitForSeconds(0.5f);
						
						if(gameManager.GetComponent<s201C1_02GameManager>().CheckEndingScene())
							endingScene.SetActive(true);
						else
							selectScene.SetActive(true);
					}
					else
					{
						Debug.Log ("===benny Failer ===");
						audio.PlayOneShot(X_feedback);
						failerDialog.SetActive(true);
						nowSelectObject.SendMessage("PlayReturnPosition");
					}
					break;
				
				
				
			
			}
			
			
			// Clearing the selection lets the next press pick up a box again.
			nowSelectObject = null;
		}
		
		if(isSelectedObject) {
			// Only the three named boxes move; any other gift box is selected but stays put.
			if (nowSelectObject.name == "box_small" || nowSelectObject.name == "box_medium" || nowSelectObject.name == "box_big")
	        {
	            // Moves the box every frame of the drag, using the depth and offset stored at
	            // press.
	            Vector3 curScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
                Vector3 curPos = targetCamera.ScreenToWorldPoint(curScreenPos) + targetOffset;
				nowSelectObject.gameObject.transform.position = curPos;
				
				Debug.Log(nowSelectObject.gameObject.transform.position);
			}
		}
		
	}
	
	public virtual  bool GetTouch() {
		return TouchEnable;
    }
	
	public virtual  void SetTouch(bool setB) {
		TouchEnable = setB;
	}
	
	public virtual  void EnableTouch() {
		TouchEnable = true;
	}
	
	/// <summary>
	/// With touch off, Update starts no DragDropProcess, so presses, drags and releases are all
	/// ignored.
	/// </summary>
	public virtual  void DisableTouch() {
		TouchEnable = false;
	}
	
	public virtual  void ReSetWaitTimer() {
		waitTimeValue = Time.time;
	}
	public virtual  void EnableWaitCheckTimer() {
		ReSetWaitTimer();
		isCheckWaitTimer = true;
	}
	
	public virtual  void DisableWaitCheckTimer() {
		isCheckWaitTimer = false;
	}
	
	public virtual  void CheckOverWateTime() {
		
		// Resetting the stamp makes the reminder repeat: a release at 3 s fires it at 13 s, then
		// 23 s, until a press or a success clears isCheckWaitTimer.
		if(waitTimeValue + _WATETIMEVALUE <= Time.time)
		{
			waitTimeValue = Time.time;
			waitSelectSound.SetActive(true);
		}
	}
	
}

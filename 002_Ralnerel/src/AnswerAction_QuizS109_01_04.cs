/*
 * Runs a timed drag-and-drop quiz. TouchAndDragStart saves the drag items' start positions and
 * opens input. Update then counts playTime, shows a warning clock near the limit, and on timeout
 * sends DisableTouch_TimeOver and schedules a wrong result. A touch-down on a listed TargetPoint
 * object picks the drag item with the same index, and dragging moves it with the pointer. A
 * touch-up is judged in IsSelected. A right pair shows the answer object, and once it deactivates,
 * ActiveEndScene reports EndAnswer_Right or EndAnswer_Wrong according to endIndex.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_QuizS109_01_04 : MonoBehaviour
{
	public GameObject GameContoller;
	public GameObject quizItem;
	public GameObject answerItem;
	public Camera GameCamera;
	public GameObject[] touchItems;
	public GameObject[] dragItems;
	public GameObject[] completeItems;
	public GameObject[] effSelected;
	public bool isTouch;
	public int rightAnswer_TouchIndex;
	public int rightAnswer_CompleteIndex;
	public float playTime;
	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 currentMousePosition = Vector3.zero;
	public float endSceneDelayTime = 0.3f;
	public float maxPlayTime = 10f;
	public GameObject timeOverClock;
	private bool isActiveTimeOverClock;
	
	public int touchIndex = -1;
	public int completeIndex = -1;
	public AudioSource sndFail;
	public GameObject sndDrag;
	
	public GameObject hitObject;
	public GameObject hitObject2;
	RaycastHit hit;
	RaycastHit hit2;
	private bool isMove;
	
	private bool isActionAnswer;
	private Vector3[] dragItems_OrgPos;
	private int endIndex;
	
	// Use this for initialization
	void Start ()
	{
		isActionAnswer = false;

		isTouch = false;
		// Index i holds the start position of dragItems[i].
		if(dragItems.Length > 0){
			dragItems_OrgPos = new Vector3[dragItems.Length];
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isTouch){
			playTime += Time.deltaTime;
			// With the default maxPlayTime of 10, the clock appears when playTime reaches 7 s, and
			// the flag stops it being requested again every frame.
			if(!isActiveTimeOverClock && playTime >= maxPlayTime - 3f){
				isActiveTimeOverClock = true;
				AcitveTimeOver (true);
			}

			// Timeout sets endIndex to 1 so ActiveEndScene reports EndAnswer_Wrong, and the return
			// skips touch handling for this frame.
			if(playTime >= maxPlayTime){
				endIndex = 1;
				
				isTouch = false;
				AcitveTimeOver (false);
				if (sndDrag != null)
				{
					sndDrag.SetActive (false);
				}

				if (GameContoller != null)
				{
					GameContoller.SendMessage ("DisableTouch_TimeOver", SendMessageOptions.DontRequireReceiver);
				}

				if (GameContoller != null)
				{
					StartCoroutine(ActiveEndScene());
				}
				return;
			}

			if(!isMove && TouchAndDrag.IsTouchDown())
			{
				Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());
				
				if(Physics.Raycast(ray, out hit))
				{
					if(Time.timeScale == 0f){return;}



					hitObject = hit.transform.gameObject;
					Debug.Log ("AnswerAction_QuizS109_01_04 :: TouchDown Ray hit2 GameObject =" + hit.transform.gameObject);
					if (hit.transform.gameObject.CompareTag ("TargetPoint"))
					{
						// Only objects listed in touchItems start a drag; its index then selects
						// the matching entries in dragItems and effSelected.
						for(int i=0; i < touchItems.Length; i++){
							if(touchItems[i] == hitObject){
								touchIndex = i;		
								isMove = true;
								lastMousePosition = TouchAndDrag.GetScreenPoint();
								currentMousePosition = TouchAndDrag.GetScreenPoint();
								if (sndDrag != null)
								{
									sndDrag.SetActive (true);
								}
								break;
							}

						}
					}
				}
			}else if(isMove && TouchAndDrag.IsTouchUp()){
				Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());
				
				if(Physics.Raycast(ray, out hit2))
				{
					hitObject2 = hit2.transform.gameObject;

					Debug.Log ("AnswerAction_QuizS109_01_04 :: TouchUp hit2 GameObject = " + hit2.transform.gameObject);
					if (hit2.transform.gameObject.CompareTag ("Player"))
					{
						// completeIndex takes the last matching entry and keeps its previous value
						// if the hit object is not in completeItems.
						for(int i=0; i < completeItems.Length; i++){
							if(completeItems[i] == hitObject2){
								completeIndex = i;
							}							
						}

						IsSelected(true);
					}else{
						IsSelected(false);
					}
				}else{
					IsSelected(false);
				}

				if (sndDrag != null)
				{
					sndDrag.SetActive (false);
				}
				isMove = false;
			}

			if(isMove && TouchAndDrag.IsTouchDrag())
			{
				// Moves the item by the world-space difference between the two stored pointer
				// positions, both projected at the item's own screen depth, so it follows the
				// pointer without jumping.
				dragItems[touchIndex].transform.position += (GameCamera.ScreenToWorldPoint(new Vector3(currentMousePosition.x, currentMousePosition.y, GameCamera.WorldToScreenPoint(dragItems[touchIndex].transform.position).z))
				                                             	- GameCamera.ScreenToWorldPoint (new Vector3 (lastMousePosition.x, lastMousePosition.y, GameCamera.WorldToScreenPoint (dragItems [touchIndex].transform.position).z)));

				lastMousePosition = currentMousePosition;
				currentMousePosition = TouchAndDrag.GetScreenPoint();
				Ray ray = GameCamera.ScreenPointToRay(TouchAndDrag.GetScreenPoint());
				
				if(Physics.Raycast(ray, out hit2))
				{
					if(Time.timeScale == 0f){return;}
					// The drop highlight for the dragged item shows only while the pointer is over
					// a Player-tagged object.
					if (hit2.transform.gameObject.CompareTag ("Player"))
					{
						ActiveDropPoint(true);
					}else{
						ActiveDropPoint(false);
					}
				}else{
					ActiveDropPoint(false);
				}
			}
		}

		if(isActionAnswer && (answerItem == null || !answerItem.activeSelf)){
			isActionAnswer = false;
			
			if (GameContoller != null)
			{
				StartCoroutine(ActiveEndScene());
			}
		}
	}

	private void ActiveDropPoint(bool isActive){
		// At most one highlight is left on: the one at touchIndex, and only if isActive is true.
		effSelected [touchIndex].SetActive (isActive);

		//다른 Eff는 Off
		for(int i=0; i< effSelected.Length; i++){
			if(i != touchIndex){
				effSelected[i].SetActive(false);
			}
		}
	}

	private void IsSelected(bool isSelected){
		// Starts as wrong, so any drop other than the right pair falls into the reset path below.
		bool isAnswerWrong = true;

		// For example, with rightAnswer_TouchIndex 2 and rightAnswer_CompleteIndex 0, dragging
		// item 2 onto completeItems[0] succeeds and closes input.
		if(isSelected && touchIndex == rightAnswer_TouchIndex && completeIndex == rightAnswer_CompleteIndex){
			isTouch = false;
			isAnswerWrong = false;
			endIndex = 0;

			if (GameContoller != null)
			{
				GameContoller.SendMessage ("DisableTouch_Successed", SendMessageOptions.DontRequireReceiver);
			}
			ActionAnswerStart ();
		}

		//정답처리 실패
		if(isAnswerWrong){
			// A wrong drop plays the fail sound, returns every drag item to its saved start and
			// clears highlights, but input stays open for another try.
			if (sndFail != null)
			{
				sndFail.PlayOneShot (sndFail.clip);
			}
			for(int i=0; i< dragItems_OrgPos.Length; i++){
				dragItems[i].transform.position = dragItems_OrgPos[i];
			}
			
			ActiveDropPoint(false);
		}
	}
	

	
	private IEnumerator ActiveEndScene(){
		yield return new WaitForSeconds (endSceneDelayTime);
		// 0 means a right answer and 1 a timeout; any other value sends nothing.
		switch(endIndex){
			case 0:
				{
				Debug.Log ("ActiveEndScene :: EndAnswer_Right~~~~~~~~~~~");
				if (GameContoller != null)
				{
					GameContoller.SendMessage ("EndAnswer_Right", SendMessageOptions.DontRequireReceiver);
				}
				break;
				}
			case 1:
				{
				Debug.Log ("ActiveEndScene :: EndAnswer_Wrong~~~~~~~~~~~");
				if (GameContoller != null)
				{
					GameContoller.SendMessage ("EndAnswer_Wrong", SendMessageOptions.DontRequireReceiver);
				}
				break;
				}
		}
	}

	//퀴즈 애니메이션 플레이
	private void ActionQuizStart(){
		if(quizItem != null){
			quizItem.SetActive (true);
		}else{
			Debug.Log ("AnswerAction_QuizS109_01_01 :: QuizItem is Null.........");
		}
	}

	/// <summary>
	/// This must run before input opens. It captures the positions that wrong drops and the answer
	/// step restore, and resets the timer, clock flag and result.
	/// </summary>
	private void TouchAndDragStart(){
		for(int i=0; i< dragItems_OrgPos.Length; i++){
			dragItems_OrgPos[i] = dragItems[i].transform.position;
		}
		playTime = 0f;
		endIndex = 0;
		isActiveTimeOverClock = false;
		isTouch = true;
	}
	//퀴즈 정답 처리
	private void ActionAnswerStart(){
		AcitveTimeOver (false);
		isActionAnswer = true;

		

		if(answerItem != null){
			answerItem.SetActive (true);
			for(int i=0; i< dragItems_OrgPos.Length; i++){
				dragItems[i].transform.position = dragItems_OrgPos[i];
			}
		}else{
			Debug.Log ("AnswerAction_QuizS109_01_01 :: answerItem is Null.........");
		}
	}

	private void AcitveTimeOver(bool isActive){
		if(timeOverClock != null){

			if(isActive){
				if(!timeOverClock.activeSelf){
					timeOverClock.SetActive(isActive);			
				}
			}else{
				timeOverClock.SetActive(isActive);	
			}
		}
	}
}

/*
 * Runs a timed drag-and-drop quiz. SetQuiz/SetItem randomize which slot in each row is hidden and
 * which row each touch item's piece belongs to, then show one piece per touch item.
 * TouchAndDragStart records the pieces' start positions and starts the timer. Update drags a
 * touched piece, highlights the drop box under it and judges the release. IsSelected counts
 * correct drops or resets the pieces. ActiveEndScene sends EndAnswer_Right after answerCountMax
 * correct drops, or EndAnswer_Wrong when maxPlayTime runs out. SetItem must run before dragging,
 * since touchDragIndex reads the arrays it fills.
 */
using UnityEngine;
using System.Collections;

public class AnswerAction_Quiz135_04 : MonoBehaviour {

	// common
	public GameObject GameContoller;
	public GameObject quizItem;
	public GameObject[] answerItems;
	public float endSceneDelayTime=0.3f;	
	public Camera GameCamera;
	public GameObject[] touchItems;
	public GameObject[] dragItems;
	public GameObject[] completeItems;
	/// <summary>
	/// Each entry's Obj is a row of slot objects. SetItem hides one per row, and a correct drop
	/// shows it again.
	/// </summary>
	public SecondStepArray[] completeSubItems;
	/// <summary>
	/// For each row, the index of its hidden slot. SetItem makes these distinct across rows.
	/// </summary>
	public int[] SubItems_answerIndex;
	/// <summary>
	/// For each touch item, the row (and completeItems/answerItems index) its piece belongs to.
	/// SetItem fills it with a permutation of 0..n-1.
	/// </summary>
	public int[] SubItems_answerDragType;
	/// <summary>
	/// Parallel to completeItems: entry i is the highlight for drop box i.
	/// </summary>
	public GameObject[] effSelected;

	public bool isTouch=false;
	public int touchIndex = -1;
	/// <summary>
	/// Flattened index into dragItems, computed with the same formula SetItem uses, so it names the
	/// piece SetItem made visible.
	/// </summary>
	public int touchDragIndex = -1;
	public int rightAnswer_TouchIndex=0;
	public int rightAnswer_CompleteIndex=0;	
	public int answerCountMax = 2;
	/// <summary>
	/// Number of dragItems entries reserved per touch item.
	/// </summary>
	public int dragItems_Max = 6;
	public float maxPlayTime = 10f;
	public float playTime=0f;

	public GameObject timeOverClock = null;
	public float TIMEOVER_WARNING = 3f;
	public float timerMoveTime = 0.5f;
	private bool isActiveTimeOverClock = false;
		
	public AudioSource sndFail = null;
	public GameObject sndDrag = null;
	
	public GameObject hitObject = null;
	public GameObject hitObject2 = null;
	private RaycastHit hit;
	private RaycastHit hit2;
	private bool isMove = false;	
	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 currentMousePosition = Vector3.zero;
	
	private int answerCount=0;
	private Vector3[] dragItems_OrgPos;
	
	/// <summary>
	/// 0 selects EndAnswer_Right and 1 selects EndAnswer_Wrong in ActiveEndScene.
	/// </summary>
	private int endIndex=0;
	

	void Start () {
		answerCount = 0;
		isTouch = false;
		if (dragItems.Length > 0)
		{
			dragItems_OrgPos = new Vector3[dragItems.Length];
		}
	}
	void Update () 
	{
		if (isTouch)
		{
			playTime += Time.deltaTime;
			// With the defaults the clock appears at 10 - 3 - 0.5 = 6.5 s, leaving timerMoveTime +
			// TIMEOVER_WARNING = 3.5 s before timeout.
			if (!isActiveTimeOverClock && playTime >= (maxPlayTime - TIMEOVER_WARNING - timerMoveTime))
			{
				isActiveTimeOverClock = true;
				AcitveTimeOver(true);
			}

			// On timeout, input stops and endIndex 1 leads to EndAnswer_Wrong after 0.6 s.
			// Returning skips the rest of the frame's drag handling.
			if (playTime >= maxPlayTime)
			{
				endIndex = 1;
				isTouch = false;
				AcitveTimeOver(false);
				if (sndDrag != null)
				{
					sndDrag.SetActive(false);
				}
				if (GameContoller != null)
				{
					StartCoroutine(ActiveEndScene(0.6f));
				}
				return;
			}

			if (!isMove && TouchAndDrag.IsTouchDown())					// Mouse down & finding object
			{
				Ray ray = GameCamera.ScreenPointToRay (TouchAndDrag.GetScreenPoint ());
				if (Physics.Raycast (ray, out hit)) 
				{	
					// While Time.timeScale is 0, a touch-down is ignored before any piece is
					// picked.
					if (Time.timeScale == 0f)
					{
						return;
					}
					hitObject = hit.transform.gameObject;
					Debug.Log("AnswerAction_Quiz135_04 :: TouchDown Ray hit2 GameObject ="+hit.transform.gameObject);
					if(hit.transform.gameObject.CompareTag("TargetPoint"))
					{
						for(int i=0; i<touchItems.Length; i++)
						{
							if(touchItems[i]==hitObject)
							{
								touchIndex = i;
								// Example: touchIndex 1, dragItems_Max 6, drag type 0, row length
								// 3, SubItems_answerIndex[0] 2 gives 1*6 + 0*3 + 2 = 8.
								touchDragIndex = touchIndex * dragItems_Max + SubItems_answerDragType[touchIndex]*completeSubItems[touchIndex].Obj.Length + SubItems_answerIndex[SubItems_answerDragType[touchIndex]];
								isMove = true;
								lastMousePosition = TouchAndDrag.GetScreenPoint();
								currentMousePosition = TouchAndDrag.GetScreenPoint();
								if (sndDrag != null)
								{
									sndDrag.SetActive(true);
								}
								break;
							}
						}
					}
				}
			}
			else if (isMove && TouchAndDrag.IsTouchUp())					// Mouse up
			{
				Ray ray2 = GameCamera.ScreenPointToRay (TouchAndDrag.GetScreenPoint ());
				
				if (Physics.Raycast (ray2, out hit2)) 
				{				
					hitObject2 = hit2.transform.gameObject;
					Debug.Log("AnswerAction_Quiz135_04 :: TouchUp hit2 GameObject = "+hit2.transform.gameObject);
					
					if(hit2.transform.gameObject.CompareTag("CollisionBox")) 
					{		
						bool isSelect = false;
						for(int i=0; i<completeItems.Length; i++)
						{
							// The drop is correct only if the hit box is the completeItems entry
							// whose index equals the touched item's drag type.
							if(completeItems[i]==hitObject2 && SubItems_answerDragType[touchIndex]==i)
							{
								isSelect=true;
								break;
							}
						}					
						if(isSelect)
						{
							IsSelected(true);
						}
						else
						{
							IsSelected(false);
						}
					}
					else
					{						
						IsSelected(false);
					}
				}
				else
				{
					IsSelected(false);
				}
				if (sndDrag != null)
				{
					sndDrag.SetActive(false);
				}
				isMove = false;
			}
			
			// Mouse drag
			if (isMove && TouchAndDrag.IsTouchDrag())
			{
				// Moves the piece by the world-space difference between the previous and current
				// pointer points, both projected at the piece's own screen depth, so it follows
				// the pointer without changing depth.
				dragItems[touchDragIndex].transform.position += GameCamera.ScreenToWorldPoint(new Vector3(currentMousePosition.x, currentMousePosition.y, GameCamera.WorldToScreenPoint(dragItems[touchDragIndex].transform.position).z)) - GameCamera.ScreenToWorldPoint(new Vector3( lastMousePosition.x, lastMousePosition.y, GameCamera.WorldToScreenPoint(dragItems[touchDragIndex].transform.position).z));
				lastMousePosition = currentMousePosition;
				currentMousePosition = TouchAndDrag.GetScreenPoint();
				
				Ray ray2 = GameCamera.ScreenPointToRay (TouchAndDrag.GetScreenPoint ());
				
				if (Physics.Raycast (ray2, out hit2)) 
				{				
					hitObject2 = hit2.transform.gameObject;
					if (Time.timeScale == 0f)
					{
						return;
					}
					if(hit2.transform.gameObject.CompareTag("CollisionBox")) 
					{	
						ActiveDropPoint(true);
					}
					else
					{
						ActiveDropPoint(false);
					}
				}
				else
				{
					ActiveDropPoint(false);
				}
			}
		}
	}

	/// <summary>
	/// With isActive true, lights only the highlight of the completeItems entry equal to
	/// hitObject2; with false, turns all highlights off.
	/// </summary>
	void ActiveDropPoint(bool isActive)
	{
		for(int i=0; i<completeItems.Length; i++)
		{
			if(hitObject2==completeItems[i])
			{
				effSelected[i].SetActive(isActive);
			}
			else
			{
				effSelected[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// A wrong drop resets every piece to its start position and plays the fail sound.
	/// </summary>
	void IsSelected(bool isSelected)
	{
		bool isReset=true;

		if(isSelected)
		{
			Debug.Log("AnswerAction_Quiz135_04-IsSelected :: isSelected="+isSelected+" touchIndex="+touchIndex+" SubItems_answerDragType="+SubItems_answerDragType[touchIndex]);
			ActionAnswerStart();
			isReset=false;
			// Only correct drops count. When the count reaches answerCountMax (2 by default),
			// input stops and the right ending follows after 0.5 s.
			if((++answerCount)==answerCountMax)
			{
				isTouch = false;	
				endIndex = 0;
				if (GameContoller != null)
				{
					StartCoroutine(ActiveEndScene(0.5f));
				}
			}
		}

		if(isReset)
		{
			if (sndFail != null)
			{
				sndFail.PlayOneShot(sndFail.clip);
			}	
			// Every piece goes back to the position captured in TouchAndDragStart.
			for(int i=0; i<dragItems_OrgPos.Length; i++)
			{
				dragItems[i].transform.position = dragItems_OrgPos[i];
			}
			ActiveDropPoint(false);
		}
	}
	/// <summary>
	/// Clears the drop highlights after the delay, then reports the result chosen by endIndex.
	/// </summary>
	IEnumerator ActiveEndScene(float delay)
	{
		yield return new WaitForSeconds(delay);
		ActiveDropPoint(false);
		switch (endIndex)
		{
		  case 0:
				Debug.Log("AnswerAction_Quiz135_04-ActiveEndScene :: EndAnswer_Right~~~~~~~~~~~");
				if (GameContoller != null)
				{
					GameContoller.SendMessage("EndAnswer_Right",SendMessageOptions.DontRequireReceiver);
				}
				break;
		  case 1:
				Debug.Log("AnswerAction_Quiz135_04-ActiveEndScene :: EndAnswer_Wrong~~~~~~~~~~~");
				if (GameContoller != null)
				{
					GameContoller.SendMessage("EndAnswer_Wrong",SendMessageOptions.DontRequireReceiver);
				}
				break;
		}
	}
	
	void ActionQuizStart()
	{
		if (quizItem != null) 
		{
			quizItem.SetActive(true);
		}
		else 
		{
			Debug.Log ("AnswerAction_Quiz135_04 :: QuizItem is Null.........");
		}
	}
	
	void SetItem()
	{
		Debug.Log ("AnswerAction_Quiz135_04 :: SetItem....");
		// Both arrays are reallocated to the row count, replacing any inspector values.
		SubItems_answerIndex = new int[completeSubItems.Length];
		SubItems_answerDragType = new int[completeSubItems.Length];
		for(int i=0; i<SubItems_answerIndex.Length; i++)
		{
			if(i==0)
			{
				SubItems_answerIndex[i] = Random.Range(0, completeSubItems[0].Obj.Length);
			}
			else
			{
				bool isCheck=false;
				// Draws again until the value differs from every earlier row's. This loop can only
				// finish if row 0 has at least as many slots as there are rows.
				do
				{
					int j2=0;
					SubItems_answerIndex[i] = Random.Range(0, completeSubItems[0].Obj.Length);
					for(j2=0; j2<i; j2++)
					{
						if(SubItems_answerIndex[i]==SubItems_answerIndex[j2])
						{
							break;
						}
					}
					if (i==j2)
					{
						isCheck = true;
					}
				}while(!isCheck);
			}
			// Hides the chosen slot and shows the rest. Every row is indexed with row 0's length,
			// so every row needs at least that many objects.
			for(int j=0; j<completeSubItems[0].Obj.Length; j++)
			{
				if(j==SubItems_answerIndex[i])
				{
					completeSubItems[i].Obj[j].SetActive(false);
				}
				else
				{
					completeSubItems[i].Obj[j].SetActive(true);
				}
			}
		}	
		for(int i=0; i<dragItems.Length; i++)
		{
			dragItems[i].SetActive(false);
		}
		for(int i=0; i<SubItems_answerDragType.Length; i++)
		{
			bool isCheck=false;
			do
			{
				int j2=0;
				// Redraws until unused by earlier entries, so the drag types end up a random
				// permutation of 0..n-1.
				SubItems_answerDragType[i] = Random.Range(0, SubItems_answerDragType.Length);
				for(j2=0; j2<i; j2++)
				{
					if(SubItems_answerDragType[i]==SubItems_answerDragType[j2])
					{
						break;
					}
				}
				if (i==j2)
				{
					isCheck = true;
				}
			}while(!isCheck);
			// Example: i 0, drag type 1, row length 3, SubItems_answerIndex[1] 0 shows
			// dragItems[0*6 + 1*3 + 0] = dragItems[3], the piece matching row 1's hidden slot.
			dragItems[i*dragItems_Max+SubItems_answerDragType[i]*completeSubItems[i].Obj.Length+SubItems_answerIndex[SubItems_answerDragType[i]]].SetActive(true);
			Debug.Log("AnswerAction_Quiz135_04 :: SetItem dragItem["+i+"]="+(i*dragItems_Max+SubItems_answerDragType[i]*completeSubItems[i].Obj.Length+SubItems_answerIndex[SubItems_answerDragType[i]]));
		}
	}
	
	void SetQuiz() 
	{		
		SetItem();
	}

	void TouchAndDragStart()
	{
		// Resets the timer and result, and captures the start positions that wrong drops and
		// correct drops restore. dragItems_OrgPos is allocated in Start, so this must run after
		// Start.
		playTime = 0;
		endIndex =0;
		isActiveTimeOverClock = false;
		for(int i=0; i<dragItems_OrgPos.Length; i++)
		{
			dragItems_OrgPos[i] = dragItems[i].transform.position;
		}
		isTouch=true;
	}
	
	/// <summary>
	/// Called on a correct drop. It shows the answer item and the hidden slot for the touched
	/// item's row, restores all piece positions, and hides the dropped piece. It also disables the
	/// touch item's BoxCollider, so the raycast can no longer pick that item.
	/// </summary>
	void ActionAnswerStart()
	{
		// isActiveTimeOverClock stays true, so Update does not show the clock again this round.
		AcitveTimeOver(false);
		if (answerItems.Length > 0) 
		{
			answerItems[SubItems_answerDragType[touchIndex]].SetActive(true);
			completeSubItems[SubItems_answerDragType[touchIndex]].Obj[SubItems_answerIndex[SubItems_answerDragType[touchIndex]]].SetActive(true);
			for(int i=0; i<dragItems_OrgPos.Length; i++)
			{
				dragItems[i].transform.position = dragItems_OrgPos[i];
			}
			dragItems[touchDragIndex].SetActive(false);
			touchItems[touchIndex].GetComponent<BoxCollider>().enabled=false;
		}
		else 
		{
			for(int i=0; i<dragItems_OrgPos.Length; i++)
			{
				dragItems[i].transform.position = dragItems_OrgPos[i];
			}
			Debug.Log ("AnswerAction_QuizS109_01_01 :: answerItems is Null.........");
		}
	}
	
	/// <summary>
	/// On true, activates the clock and starts its timer only if it is inactive. On false, stops
	/// the timer if the clock is active and then deactivates it. The second block's check keeps an
	/// already active clock from being activated again.
	/// </summary>
	void AcitveTimeOver(bool isActive)
	{

		if(timeOverClock!=null)
		{
			if (isActive)
			{
				if (!timeOverClock.activeSelf)
				{
					timeOverClock.SetActive(isActive);
					timeOverClock.GetComponent<ActiveTimeOverClock>().ActiveTimerStart(timerMoveTime, TIMEOVER_WARNING);
				}
			}
			else
			{
				if (timeOverClock.activeSelf)
				{
					Debug.Log("AnswerAction_Quiz135_04 :: AcitveTimeOver - DeactiveTimer...");
					timeOverClock.GetComponent<ActiveTimeOverClock>().DeactiveTimer();
				}
			}

			if (isActive)
			{
				if (!timeOverClock.activeSelf)
				{
					timeOverClock.SetActive(isActive);
				}
			}
			else 
			{
				timeOverClock.SetActive(isActive);
			}
		}
	}

}

/*
 * Runs a tap-the-leaf minigame: leaves drift along three waypoint paths and bugs cross on two, and
 * tapping a leaf collects it while tapping a bug shows a fail dialog and sends that bug off.
 * Update dispatches to click handling, idle timers and spawn timers according to bStart, bTime and
 * bMove, which ClickEnable and ClickDisable set together. iTween moves the objects and calls back
 * into the ReSet methods on this object when a move ends, returning them to their origins.
 * Collecting as many leaves as successleaf holds stops everything and shows completeScene;
 * ShowLeafPicture stores the chosen picture index in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class gameManager_141C1 : MonoBehaviour {
	public randomNumMgr_141C1 randMgr;
	public Camera cam;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 hitObjPos;

	public bool bStart;
	public bool bTime;
	public bool bMove;
	/// <summary>
	/// Counts down to the idle hint; refilled from waitTime on each correct tap and whenever the
	/// hint fires.
	/// </summary>
	private float limitTime;
	public float waitTime = 5.0f;
	/// <summary>
	/// Countdown to the next leaf wave, refilled from leafTime.
	/// </summary>
	private float limitTime2;
	public float leafTime = 3.0f;
	/// <summary>
	/// Countdown to the next bug run, refilled with a random value from bugTime to bugTime+3, e.g.
	/// 5 to 8 seconds with the default.
	/// </summary>
	private float limitTime3;
	public float bugTime = 5.0f;
	/// <summary>
	/// Countdown for the wind effect, refilled from waitTime; taps do not reset it.
	/// </summary>
	private float limitTime4;
	public float leafSpeed = 1.0f;
	/// <summary>
	/// Extra speed added to a tapped bug's exit; grows by one per bug tap and returns to zero when
	/// an exit finishes.
	/// </summary>
	public float bugSpeed;
	private int rNum;
	public int pNum;

	public GameObject leafOriginPos;
	public GameObject[] bugOriginPos;
	public GameObject[] leaf;
	public GameObject[] bugs;
	private Transform[] leafPathArray1;
	private Transform[] leafPathArray2;
	private Transform[] leafPathArray3;
	private Transform[] bugPathArray1;
	private Transform[] bugPathArray2;

	public GameObject[] successleaf;
	public GameObject[] nums;
	/// <summary>
	/// Leaves collected so far; indexes successleaf and nums, so nums needs one more entry than
	/// successleaf because nums[cnt] is shown after the increment.
	/// </summary>
	private int cnt = 0;
	private GameObject hitObj;

	public GameObject[] leafPath;
	public GameObject[] bugPath;
	public GameObject[] showPicture;

	public GameObject handEff;
	public GameObject windEff;

	public GameObject[] failDialog;
	public GameObject waitDialog;

	public GameObject completeScene;

	public AudioSource clickSE;
	public AudioSource failSE;

	public string saveName;

	// Use this for initialization
	void Start () {
		SetPathArray();

		limitTime = waitTime;
		limitTime2 = leafTime;
		limitTime3 = Random.Range(bugTime, (bugTime+3.0f) );
		limitTime4 = waitTime;

		for(int i = 0; i < bugs.Length; ++i)
		{
			bugs[i].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bStart)
		{
			ClickCheck();
		}

		if (bTime) 
		{
			TimeCheck();
		}	

		if (bMove) 
		{
			LeafTimeCheck();
		}	
	}

	/// <summary>
	/// Copies each path root's children, in hierarchy order, into the waypoint arrays iTween
	/// follows; needs at least three leafPath and two bugPath roots.
	/// </summary>
	void SetPathArray()
	{
		leafPathArray1 = new Transform[leafPath[0].transform.childCount];
		leafPathArray2 = new Transform[leafPath[1].transform.childCount];
		leafPathArray3 = new Transform[leafPath[2].transform.childCount];
		bugPathArray1 = new Transform[bugPath[0].transform.childCount];
		bugPathArray2 = new Transform[bugPath[1].transform.childCount];

		for(int i = 0; i < leafPathArray1.Length; ++i)
		{
			leafPathArray1[i] = leafPath[0].transform.GetChild(i);
		}

		for(int i = 0; i < leafPathArray2.Length; ++i)
		{
			leafPathArray2[i] = leafPath[1].transform.GetChild(i);
		}

		for(int i = 0; i < leafPathArray3.Length; ++i)
		{
			leafPathArray3[i] = leafPath[2].transform.GetChild(i);
		}

		for(int i = 0; i < bugPathArray1.Length; ++i)
		{
			bugPathArray1[i] = bugPath[0].transform.GetChild(i);
		}

		for(int i = 0; i < bugPathArray2.Length; ++i)
		{
			bugPathArray2[i] = bugPath[1].transform.GetChild(i);
		}
	}

	/// <summary>
	/// Touch version of ClickCheck: handles every touch in its Began phase with the same leaf and
	/// bug logic, casting rays with no distance limit.
	/// </summary>
	void InputListener() 
	{
		if(Input.touchCount > 0) 
		{
			for(int i=0; i < Input.touchCount; i++) 
			{
				Touch myTouch = Input.GetTouch(i);
				if(myTouch.phase == TouchPhase.Began) 
				{
					ray = cam.ScreenPointToRay(myTouch.position);
					if (Physics.Raycast(ray, out hit))
					{
						if(hit.transform.gameObject.tag == "CollisionBox")
						{
							clickSE.Play ();

							limitTime = waitTime;
							handEff.SetActive(false);
							hitObj = hit.transform.gameObject;	

							iTween.Stop(hitObj);

							hitObj.SetActive(false);
							successleaf[cnt].SetActive(true);
							cnt += 1;
							nums[cnt-1].SetActive(false);
							nums[cnt].SetActive(true);

							if(cnt == successleaf.Length)
							{
								bTime = false;
								bMove = false;
								for(int j = 0; j < leaf.Length; ++j)
								{
									leaf[j].SetActive(false);
								}

								for(int j = 0; j < bugs.Length; ++j)
								{
									bugs[j].SetActive(false);
									iTween.Stop(bugs[j]);
									bugs[j].transform.position = bugOriginPos[j].transform.position;
								}

								completeScene.SetActive(true);
								bStart = false;
							}
						}

						if(hit.transform.gameObject.tag == "Player")
						{
							failSE.Play();

							handEff.SetActive(false);
							failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
							hitObj = hit.transform.gameObject;
							hitObj.GetComponent<Collider>().enabled = false;
							bugSpeed += 1;

							if(hitObj.name == "npc_violet_ladybug")
							{
								iTween.Stop(bugs[0]);
								iTween.MoveTo(bugs[0], iTween.Hash("x", 1.6f, "speed",leafSpeed+bugSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetBugPos2", "oncompletetarget", gameObject, "oncompleteparams", bugs[0]));
							}
							else
							{
								iTween.Stop(bugs[1]);
								iTween.MoveTo(bugs[1], iTween.Hash("x", -1.6f, "speed",leafSpeed+bugSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetBugPos2", "oncompletetarget", gameObject, "oncompleteparams", bugs[1]));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Casts a ray from the mouse each frame but acts on a left-button press with a hit within 100
	/// units; CollisionBox tags mark leaves, Player tags mark bugs.
	/// </summary>
	void ClickCheck()
	{
		ray = cam.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown (0)) 
		{
			if (Physics.Raycast (ray, out hit, 100)) 
			{
				if(hit.transform.gameObject.tag == "CollisionBox")
				{
					clickSE.Play ();

					limitTime = waitTime;
					handEff.SetActive(false);
					hitObj = hit.transform.gameObject;	

					// Stopping the tween keeps its ReSet callback, which reactivates the leaf,
					// from firing for this run.
					iTween.Stop(hitObj);

					hitObj.SetActive(false);
					// Example: with three successleaf entries, the third tap sets cnt to 3, hides
					// nums[2], shows nums[3] and then ends the game.
					successleaf[cnt].SetActive(true);
					cnt += 1;
					nums[cnt-1].SetActive(false);
					nums[cnt].SetActive(true);

					if(cnt == successleaf.Length)
					{
						// Timers and spawns stop first so no new wave or bug run starts; bugs are
						// halted and put back at bugOriginPos by matching index.
						bTime = false;
						bMove = false;
						for(int j = 0; j < leaf.Length; ++j)
						{
							leaf[j].SetActive(false);
						}

						for(int j = 0; j < bugs.Length; ++j)
						{
							bugs[j].SetActive(false);
							iTween.Stop(bugs[j]);
							bugs[j].transform.position = bugOriginPos[j].transform.position;
						}

						completeScene.SetActive(true);
						bStart = false;
					}
				}

				if(hit.transform.gameObject.tag == "Player")
				{
					failSE.Play();

					handEff.SetActive(false);
					failDialog[Random.Range(0, failDialog.Length)].SetActive(true);
					hitObj = hit.transform.gameObject;
					// The collider stays off until ReSetBugPos2 so the same bug cannot be tapped
					// again while it leaves.
					hitObj.GetComponent<Collider>().enabled = false;
					// With leafSpeed 1 and one tap the exit runs at speed 2; a second tap before
					// any exit ends makes it 3.
					bugSpeed += 1;

					// Tapped objects are matched to bugs[0] by name and any other bug goes to
					// bugs[1]; the two exits head to opposite sides along x.
					if(hitObj.name == "npc_violet_ladybug")
					{
						iTween.Stop(bugs[0]);
						iTween.MoveTo(bugs[0], iTween.Hash("x", 1.6f, "speed",leafSpeed+bugSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetBugPos2", "oncompletetarget", gameObject, "oncompleteparams", bugs[0]));
					}
					else
					{
						iTween.Stop(bugs[1]);
						iTween.MoveTo(bugs[1], iTween.Hash("x", -1.6f, "speed",leafSpeed+bugSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetBugPos2", "oncompletetarget", gameObject, "oncompleteparams", bugs[1]));
					}
				}
			}
		}
	}

	/// <summary>
	/// When limitTime runs out without a correct tap, the hand hint and wait dialog appear;
	/// independently, the wind effect shows every waitTime seconds and EffDeactivate hides it two
	/// seconds later.
	/// </summary>
	void TimeCheck()
	{
		limitTime -= Time.deltaTime;
		limitTime4 -= Time.deltaTime;

		if(bTime && limitTime < 0.0f)
		{
			limitTime = waitTime;
			handEff.SetActive(true);
			waitDialog.SetActive(true);
		}

		if(bTime && limitTime4 < 0.0f)
		{
			limitTime4 = waitTime;
			windEff.SetActive(true);
			StartCoroutine("EffDeactivate");
		}
	}

	IEnumerator EffDeactivate()
	{
		yield return new WaitForSeconds(2.0f);

		windEff.SetActive(false);
	}

	/// <summary>
	/// Every leafTime seconds all leaves return to leafOriginPos and restart along their paths,
	/// staggered by 0, 1 and 2 second delays at different speeds.
	/// </summary>
	void LeafTimeCheck()
	{
		limitTime2 -= Time.deltaTime;
		limitTime3 -= Time.deltaTime;

		if(bMove && limitTime2 < 0.0f)
		{
			limitTime2 = leafTime;

			for(int i = 0; i < leaf.Length; ++i)
			{
				leaf[i].transform.position = leafOriginPos.transform.position;
				leaf[i].SetActive(true);
			}

			iTween.MoveTo (leaf[0], iTween.Hash ("path", leafPathArray1, "speed", leafSpeed, "delay", 0.0f, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetPos1", "oncompletetarget", gameObject, "oncompleteparams", leaf[0]));
			iTween.MoveTo (leaf[1], iTween.Hash ("path", leafPathArray2, "speed", leafSpeed + 1.5, "delay", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetPos2", "oncompletetarget", gameObject, "oncompleteparams", leaf[1]));
			iTween.MoveTo (leaf[2], iTween.Hash ("path", leafPathArray3, "speed", leafSpeed + 0.5, "delay", 2.0f, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetPos3", "oncompletetarget", gameObject, "oncompleteparams", leaf[2]));
		}

		if(bMove && limitTime3 < 0.0f)
		{
			limitTime3 = Random.Range(bugTime, (bugTime+3.0f) );
			// Integer Range excludes the upper bound, so rNum is 0 or 1 and picks which bug runs
			// its path.
			rNum = Random.Range(0,2);

			if(rNum == 0)
			{
				iTween.MoveTo(bugs[0], iTween.Hash("path", bugPathArray1, "speed",leafSpeed + 0.2f, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetBugPos_ladybug", "oncompletetarget", gameObject, "oncompleteparams", bugs[0]));	
			}
			else
			{
				iTween.MoveTo(bugs[1], iTween.Hash("path", bugPathArray2, "speed",leafSpeed + 0.2f, "easeType", iTween.EaseType.linear, "oncomplete", "ReSetBugPos_butterfly", "oncompletetarget", gameObject, "oncompleteparams", bugs[1]));
			}				
		}	
	}

	/// <summary>
	/// Path-end callback: puts the leaf back at the origin and keeps it visible until the next wave
	/// restarts it.
	/// </summary>
	void ReSetPos1(GameObject leafObj)
	{
		leafObj.transform.position = leafOriginPos.transform.position;
		leaf[0].SetActive(true);
	}

	void ReSetPos2(GameObject leafObj)
	{
		leafObj.transform.position = leafOriginPos.transform.position;
		leaf[1].SetActive(true);
	}

	void ReSetPos3(GameObject leafObj)
	{
		leafObj.transform.position = leafOriginPos.transform.position;
		leaf[2].SetActive(true);
	}

	/// <summary>
	/// Returns a bug to its start after a normal path run; tap exits end in ReSetBugPos2 instead,
	/// which also restores the collider.
	/// </summary>
	void ReSetBugPos_ladybug(GameObject bug)
	{
		bug.transform.position = bugOriginPos[0].transform.position;
	}

	void ReSetBugPos_butterfly(GameObject bug)
	{
		bug.transform.position = bugOriginPos[1].transform.position;
	}

	/// <summary>
	/// Finds the bug's slot with Array.IndexOf, so bug must be an element of bugs; re-enables its
	/// collider and clears the accumulated bugSpeed.
	/// </summary>
	void ReSetBugPos2(GameObject bug)
	{
		bug.transform.position = bugOriginPos[System.Array.IndexOf(bugs, bug)].transform.position;
		bug.GetComponent<Collider>().enabled = true;
		bugSpeed = 0;
	}

	/// <summary>
	/// Shows the picture chosen by randMgr's list at slot pNum and writes that index to PlayerPrefs
	/// under saveName, saving at once.
	/// </summary>
	void ShowLeafPicture()
	{
		showPicture[randMgr.randNumArray[pNum]].SetActive(true);
		PlayerPrefs.SetInt (saveName, randMgr.randNumArray[pNum]);
		PlayerPrefs.Save();
	}

	void ClickEnable()
	{
		bStart = true;
		bTime = true;
		bMove = true;
	}

	void ClickDisable()
	{
		bStart = false;
		bTime = false;
		bMove = false;
	}
}

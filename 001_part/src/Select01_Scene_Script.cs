/*
 * Lets the player pick one of three cakes by tapping it, then plays the pick-up sequence for that
 * cake. Update records a left-click or tap position while time is not paused, and FixedUpdate
 * consumes it once, raycasting up to 20 units from targetCamera. If touch is enabled and the hit
 * object is squareBread, heartBread or circleBread, FixedUpdate shows that cake's DoraHand
 * entries, passes the hit object's parent to miniGameMgr and stores the cake name and step 1 in
 * PlayerPrefs. It then disables touch and starts the matching coroutine, which ends by activating
 * nextScene. isTouch starts false, so nothing is selectable until EnableTouch is called.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Select01_Scene_Script : MonoBehaviour
{   
	public GameObject gameMgr;
	public Camera targetCamera;
	public GameObject mainCamera;
	public GameObject robotArm;
	public GameObject robotHand;
	public string selectedObject;
	
	public GameObject circleCake;
	public GameObject heartCake;
	public GameObject squareCake;
	
	public GameObject nextScene;

	public GameObject selectCircle;
	public GameObject selectSquare;
	public GameObject selectHeart;

	private bool isTouch;
	/// <summary>
	/// Set in Update and cleared by the next FixedUpdate, so input read per frame reaches the
	/// physics-step raycast.
	/// </summary>
	private bool isTapPending;
	private Vector3 tapPosition;
	/// <summary>
	/// Index 0 is used for the square cake, 1 for heart and 2 for circle, so each array needs at
	/// least three entries.
	/// </summary>
	public GameObject[] DoraHand01;	//단계별로 DoraHand 출력
	public GameObject[] DoraHand02;
	public GameObject[] DoraHand03;

	//사운드 이펙트 재생
	public AudioClip soundEffect01;
	
	public void Start () {}

	// Taps are read every frame and kept until the next physics step handles them.
	void Update ()
	{
		if(Input.GetMouseButtonDown(0) && Time.timeScale != 0)
		{
			isTapPending = true;
			tapPosition = Input.mousePosition;
		}
	}
	
	public void FixedUpdate ()
	{		
		RaycastHit hit01 = new RaycastHit();
		GameObject targetObject = null;

		// Copying and clearing the flag means a tap is handled by only one physics step, even when
		// several steps run in one frame. A tap made while touch is disabled is dropped, not kept
		// for later.
		bool tapped = isTapPending;
		isTapPending = false;
		Ray ray = targetCamera.ScreenPointToRay(tapPosition);
	
		if(tapped && getIsTouch() && Physics.Raycast(ray, out hit01, 20)) 
		{
			if( Time.timeScale == 0 ) return;
			targetObject = hit01.transform.gameObject;
			string objectName = targetObject.name;
		
			if(objectName == "squareBread")
			{
				DoraHand01[0].SetActive(true);
				DoraHand02[0].SetActive(true);
				DoraHand03[0].SetActive(true);

				// The hit object's parent is passed, so each named collider must sit under the
				// cake's root object.
				gameMgr.GetComponent<miniGameMgr>().SetSelectedCakeObject(targetObject.gameObject.transform.parent.gameObject);
				PlayerPrefs.SetString("ep107DATA_CakeName", "square");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 1);

				// Touch is turned off before the coroutine starts, so taps during the animation
				// cannot start a second selection.
				DisableTouch();
				StartCoroutine(PickUpSquareBread (squareCake));

			}
			else if(objectName == "heartBread")
			{
				DoraHand01[1].SetActive(true);
				DoraHand02[1].SetActive(true);
				DoraHand03[1].SetActive(true);

				gameMgr.GetComponent<miniGameMgr>().SetSelectedCakeObject(targetObject.gameObject.transform.parent.gameObject);
				PlayerPrefs.SetString("ep107DATA_CakeName", "heart");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 1);

				DisableTouch();
				StartCoroutine(PickUpHeartBread (heartCake));
			}
			else if(objectName == "circleBread")
			{
				DoraHand01[2].SetActive(true);
				DoraHand02[2].SetActive(true);
				DoraHand03[2].SetActive(true);

				gameMgr.GetComponent<miniGameMgr>().SetSelectedCakeObject(targetObject.gameObject.transform.parent.gameObject);
				PlayerPrefs.SetString("ep107DATA_CakeName", "circle");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 1);

				DisableTouch();
				StartCoroutine(PickUpCircleBread (circleCake));
			}
		}
	}

	/// <summary>
	/// The three pick-up coroutines share this structure. They differ in the animation called, the
	/// wait times, the lift height and the tilt.
	/// </summary>
	public IEnumerator PickUpSquareBread (GameObject targetObject)
	{
		// Display Selected Layer01
	 	selectSquare.SetActive(true);
	
		// Grows the cake to 1.35 times its scale. After 2 seconds, when this tween has finished,
		// it is scaled by 0.7 of the new scale, so a scale of 1 ends at 1.35 × 0.7 = 0.945.
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*1.35f,
												"y", targetObject.transform.localScale.y*1.35f,
												"z", targetObject.transform.localScale.z*1.35f,
												"time"	, 0.5f));

		yield return new WaitForSeconds (2);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*0.7f,
												"y", targetObject.transform.localScale.y*0.7f,
												"z", targetObject.transform.localScale.z*0.7f,
												"time"	, 0.5f));
		
		// Set MainCamera
		targetCamera.active = false;
		mainCamera.active = true;
		
		// Play Ani: pick up
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Cake0();

		yield return new WaitForSeconds (1f);
		
		// The lift tween and the following 0.5 second wait are the same length, so the cake
		// reaches its raised height before it is reparented.
		iTween.MoveTo(targetObject, iTween.Hash("y", targetObject.transform.position.y+0.11f,
												"time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		
		// Parenting to the hand makes the cake follow the arm animation during the next 1.5
		// seconds.
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;

		yield return new WaitForSeconds (1.5f);
		
		//Return...
		targetObject.gameObject.transform.parent = mainCamera.gameObject.transform;

		//Sound Effect Play
		audio.PlayOneShot(soundEffect01);	
	    yield return new WaitForSeconds (0.3f);

		//move targetObject
		iTween.MoveTo(targetObject, iTween.Hash("y", targetObject.transform.position.y-0.11f,
												"time", 0.5f));
		iTween.RotateTo(targetObject, new Vector3(0,0,0), 0.5f);

		// nextScene is activated only after all waits have run. This component's active flag is
		// then turned off.
		nextScene.SetActive(true);
		this.active = false;
	}

	public IEnumerator PickUpHeartBread (GameObject targetObject)
	{
		// Display Selected Layer01
	 	selectHeart.SetActive(true);
	
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*1.35f,
												"y", targetObject.transform.localScale.y*1.35f,
												"z", targetObject.transform.localScale.z*1.35f,
												"time"	, 0.5f));
		
		yield return new WaitForSeconds (2);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*0.7f,
												"y", targetObject.transform.localScale.y*0.7f,
												"z", targetObject.transform.localScale.z*0.7f,
												"time"	, 0.5f));
		
		// Set MainCamera
		targetCamera.active = false;
		mainCamera.active = true;
		
		// Play Ani: pick up
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Cake1();

		yield return new WaitForSeconds (1.2f);
		
		// The heart cake rises by 0.09 and tilts to (15,0,340) while rising, and its waits are 1.2
		// and 2.2 seconds.
		iTween.MoveTo(targetObject, iTween.Hash("y", targetObject.transform.position.y+0.09f,
												"time", 0.5f));
		iTween.RotateTo(targetObject, new Vector3(15,0,340), 0.5f);
		
		yield return new WaitForSeconds (0.5f);
		
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;

		yield return new WaitForSeconds (2.2f);
		
		//Return...
		targetObject.gameObject.transform.parent = mainCamera.gameObject.transform;

		//Sound Effect Play
		audio.PlayOneShot(soundEffect01);	
	    yield return new WaitForSeconds (0.3f);
		
		//move targetObject
		iTween.MoveTo(targetObject, iTween.Hash("y", targetObject.transform.position.y-0.11f,
												"time", 0.5f));
		iTween.RotateTo(targetObject, new Vector3(0,0,0), 0.5f);

		nextScene.SetActive(true);
		this.active = false;
	}

	public IEnumerator PickUpCircleBread (GameObject targetObject)
	{
		// Display Selected Layer01
	 	selectCircle.SetActive(true);
	
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*1.35f,
												"y", targetObject.transform.localScale.y*1.35f,
												"z", targetObject.transform.localScale.z*1.35f,
												"time"	, 0.5f));
		
		yield return new WaitForSeconds (2);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*0.7f,
												"y", targetObject.transform.localScale.y*0.7f,
												"z", targetObject.transform.localScale.z*0.7f,
												"time"	, 0.5f));
		
		// Set MainCamera
		targetCamera.active = false;
		mainCamera.active = true;
		
		// Play Ani: pick up
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Cake2();
		
		// The circle cake waits 1.4 seconds for the arm and is held for 2.4 seconds, the longest
		// of the three.
		yield return new WaitForSeconds (1.4f);
		
		iTween.MoveTo(targetObject, iTween.Hash("y", targetObject.transform.position.y+0.11f,
												"time", 0.5f));
		iTween.RotateTo(targetObject, new Vector3(15,0,340), 0.5f);
		
		yield return new WaitForSeconds (0.5f);
		
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;

		yield return new WaitForSeconds (2.4f);
		
		//Return...
		targetObject.gameObject.transform.parent = mainCamera.gameObject.transform;

		//Sound Effect Play
		audio.PlayOneShot(soundEffect01);	
	    yield return new WaitForSeconds (0.3f);

		//move targetObject
		iTween.MoveTo(targetObject, iTween.Hash("y", targetObject.transform.position.y-0.11f,
												"time", 0.5f));
		iTween.RotateTo(targetObject, new Vector3(0,0,0), 0.5f);

		nextScene.SetActive(true);
		this.active = false;
	}
		/// <summary>
		/// Nothing in this class sets isTouch to true, so selection starts only when other code
		/// calls this method.
		/// </summary>
		public void EnableTouch()
	{ Debug.Log("======EnableTouch()=======");
		isTouch = true;
	}
	
	public void DisableTouch()
	{ Debug.Log("======DisableTouch()=======");
		isTouch = false;
	}
	
	public bool getIsTouch()
	{
		return isTouch;
	}
}

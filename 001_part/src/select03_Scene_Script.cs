/*
 * Runs the syrup-choice step of a cake mini-game. Clicking one of three syrup bottles, seen
 * through targetCamera, starts a timed sequence: the bottle moves to the robot hand, pours,
 * decorates the cake and then reveals nextScene. Update only records mouse presses. FixedUpdate
 * takes the recorded press, raycasts up to 20 units and matches the hit object's name. A press
 * counts only after EnableTouch; a match disables touch, switches on the hand objects, saves the
 * choice to PlayerPrefs and starts one coroutine, which finally clears this component's inherited
 * active property.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Select03_Scene_Script : MonoBehaviour
{
	public GameObject gameMgr;
	
	public Camera targetCamera;
	public GameObject mainCamera;
	public GameObject robotArm;
	public GameObject robotHand;
	
	public GameObject baseParents;
	
	public GameObject syrup01;
	public GameObject syrup02;
	public GameObject syrup03;
	
	
	
	public GameObject syrup01_contents;
	public GameObject syrup02_contents;
	public GameObject syrup03_contents;
	
	public GameObject[] setActiveSyrup01;
	public GameObject[] setActiveSyrup02;
	public GameObject[] setActiveSyrup03;
	
	
	public GameObject selectStrawberry;
	public GameObject selectBlueberry;
	public GameObject selectChoco;
		
	
	public GameObject spray;
	public GameObject effect_Cake;
	
	public GameObject nextScene;
	
	/// <summary>
	/// Starts false, so every press is ignored until EnableTouch is called.
	/// </summary>
	bool isTouch = false;
	
	/// <summary>
	/// GetMouseButtonDown is true for a single frame, while FixedUpdate can run zero or several
	/// times per frame, so Update latches the press and its screen position here for FixedUpdate to
	/// consume.
	/// </summary>
	bool pressPending = false;
	Vector3 pressPosition;
	
	/// <summary>
	/// Each array is read at indices 0 to 2, so it needs at least three elements. The arrays ending
	/// in 01, 02 or 03 are switched on when syrup 1, 2 or 3 is chosen.
	/// </summary>
	public GameObject[] DoraHand0101;
	public GameObject[] DoraHand0102;
	public GameObject[] DoraHand0103;
	
	public GameObject[] DoraHand0201;
	public GameObject[] DoraHand0202;
	public GameObject[] DoraHand0203;
	
	
	public GameObject[] DoraHand0301;
	public GameObject[] DoraHand0302;
	public GameObject[] DoraHand0303;
	
public AudioClip soundEffect01;
	
	
	 public virtual void Start()
	{           
		
				
	}
	
	private void Update()
	{
		// Presses made while the game is paused (timeScale 0) are never latched.
		if (Input.GetMouseButtonDown(0) && Time.timeScale != 0) {
			pressPending = true;
			pressPosition = Input.mousePosition;
		}
	}
	
	 public virtual void FixedUpdate()
	{
		// Reading the flag and clearing it at once makes one click trigger at most one raycast,
		// even if FixedUpdate runs twice in that frame.
		bool pressed = pressPending;
		pressPending = false;
		
			
		 RaycastHit objectHit;
        GameObject objectTouch = null;
		
		
			Ray ray = targetCamera.ScreenPointToRay(pressed ? pressPosition : Input.mousePosition);
        	// Short-circuit order means the raycast runs only for a fresh press while touch is
        	// enabled.
        	if (pressed && getIsTouch() && Physics.Raycast(ray, out objectHit, 20))
			{	
				// Catches a pause that started between the Update that latched the press and this
				// step.
				if (Time.timeScale == 0)
					return ;
			
			objectTouch = objectHit.transform.gameObject;
			string name = objectTouch.name;
				
			// Names must match exactly; any other hit is ignored and touch stays enabled.
			if (name == "syrup_01@ani") {
				
				DoraHand0101[0].SetActive(true);
				DoraHand0101[1].SetActive(true);
				DoraHand0101[2].SetActive(true);
				
				DoraHand0201[0].SetActive(true);
				DoraHand0201[1].SetActive(true);
				DoraHand0201[2].SetActive(true);
				
				DoraHand0301[0].SetActive(true);
				DoraHand0301[1].SetActive(true);
				DoraHand0301[2].SetActive(true);
				
				
				// Saves the chosen syrup and sets the cake step to 3, the same values pattern used
				// by all three branches.
				PlayerPrefs.SetString("ep107DATA_Syrup", "syrup01");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 3);
				
				
				// Touch is disabled before the coroutine starts, so clicks during the whole
				// sequence are ignored. Nothing in this class turns it back on.
				DisableTouch();
				StartCoroutine(PickUpSyrup01(syrup01));
} else if (name == "syrup_02@ani") {
			
				DoraHand0102[0].SetActive(true);
				DoraHand0102[1].SetActive(true);
				DoraHand0102[2].SetActive(true);
				
				DoraHand0202[0].SetActive(true);
				DoraHand0202[1].SetActive(true);
				DoraHand0202[2].SetActive(true);
				
				DoraHand0302[0].SetActive(true);
				DoraHand0302[1].SetActive(true);
				DoraHand0302[2].SetActive(true);
				
				
				PlayerPrefs.SetString("ep107DATA_Syrup", "syrup02");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 3);
				
				
				DisableTouch();
				StartCoroutine(PickUpSyrup02(syrup02));
} else if (name == "syrup_03@ani") {
				
				
				
				DoraHand0103[0].SetActive(true);
				DoraHand0103[1].SetActive(true);
				DoraHand0103[2].SetActive(true);
				
				DoraHand0203[0].SetActive(true);
				DoraHand0203[1].SetActive(true);
				DoraHand0203[2].SetActive(true);
				
				DoraHand0303[0].SetActive(true);
				DoraHand0303[1].SetActive(true);
				DoraHand0303[2].SetActive(true);
				
				PlayerPrefs.SetString("ep107DATA_Syrup", "syrup03");
				PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 3);
				
				DisableTouch();
				StartCoroutine(PickUpSyrup03(syrup03));
				
				
							
			}
		}
	}
	
	 /// <summary>
	 /// Timeline for syrup 1, with 8.7 s of waits in total (4 + 1.0 + 1.3 + 0.5 + 1.0 + 0.9). The
	 /// bottle grows to 1.35x over 0.5 s and holds for 4 s. The 0.7 factor then applies to the
	 /// already grown scale, so the bottle ends at 1.35 × 0.7 = 0.945 of its first size.
	 /// </summary>
	 public virtual IEnumerator PickUpSyrup01(GameObject targetObject)
	
	{
		
		selectStrawberry.SetActive(true);
		
		
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*1.35f,"y", targetObject.transform.localScale.y*1.35f, "z", targetObject.transform.localScale.z*1.35f, "time", 0.5f));
		yield return new WaitForSeconds(4);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*0.7f,"y", targetObject.transform.localScale.y*0.7f, "z", targetObject.transform.localScale.z*0.7f, "time", 0.5f));
		
		spray.SetActive(true);
		
		
		// Hands the view from the selection camera to the main camera before the robot arm
		// animates.
		targetCamera.active = false;
		mainCamera.active = true;
		
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Syrup0();
		
		yield return new WaitForSeconds(1.0f);
		
		
		// Parenting the bottle to robotHand makes it follow the arm animation until it is
		// reparented below.
		iTween.RotateTo(targetObject, new Vector3(0, 150, 0), 0.1f);
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;
		
		
		yield return new WaitForSeconds(1.3f);
		targetObject.animation.Play();
		
		yield return new WaitForSeconds(0.5f);
		
		audio.PlayOneShot(soundEffect01);
		
		yield return new WaitForSeconds(1.0f);
		
		
		SetEffectCake();
		
		// Hiding the contents object makes the bottle look emptied once the pour has finished.
		syrup01_contents.SetActive(false);
		setCakeDeco01();
		
		yield return new WaitForSeconds(0.9f);
		
		
		// Returns the bottle to baseParents and turns it to y = 180 before nextScene is shown.
		targetObject.gameObject.transform.parent = baseParents.gameObject.transform;
		iTween.RotateTo(targetObject, new Vector3(0, 180, 0), 0.4f);
		
		nextScene.SetActive(true);
		
		active = false;
		
	}
	
	
	/// <summary>
	/// Same flow as syrup 1, but with the blueberry marker, playAni_Syrup1 and longer waits: 9.6 s
	/// in total (4 + 1.3 + 1.5 + 0.5 + 1.0 + 1.3).
	/// </summary>
	public virtual IEnumerator PickUpSyrup02(GameObject targetObject)
	
	{
		
		selectBlueberry.SetActive(true);
		
		
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*1.35f,"y", targetObject.transform.localScale.y*1.35f, "z", targetObject.transform.localScale.z*1.35f, "time", 0.5f));
		yield return new WaitForSeconds(4);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*0.7f,"y", targetObject.transform.localScale.y*0.7f, "z", targetObject.transform.localScale.z*0.7f, "time", 0.5f));
		
		spray.SetActive(true);
		
		
		targetCamera.active = false;
		mainCamera.active = true;
		
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Syrup1();
		
		
		
		yield return new WaitForSeconds(1.3f);
		
		
		iTween.RotateTo(targetObject, new Vector3(0, 150, 0), 0.1f);
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;
		
		
		yield return new WaitForSeconds(1.5f);
		targetObject.animation.Play();
		
		yield return new WaitForSeconds(0.5f);
		
		audio.PlayOneShot(soundEffect01);
		
		yield return new WaitForSeconds(1.0f);
		
		
		SetEffectCake();
		
		syrup02_contents.SetActive(false);
		setCakeDeco02();
		
		yield return new WaitForSeconds(1.3f);
		
		
		targetObject.gameObject.transform.parent = baseParents.gameObject.transform;
		iTween.RotateTo(targetObject, new Vector3(0, 180, 0), 0.4f);
		
		nextScene.SetActive(true);
		
		active = false;
		
	}

	
	/// <summary>
	/// Same flow again with the choco marker and playAni_Syrup2, totalling 10.0 s of waits (4 + 1.4
	/// + 1.3 + 0.5 + 1.0 + 1.8).
	/// </summary>
	public virtual IEnumerator PickUpSyrup03(GameObject targetObject)
	
	{
		
		selectChoco.SetActive(true);
		
		
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*1.35f,"y", targetObject.transform.localScale.y*1.35f, "z", targetObject.transform.localScale.z*1.35f, "time", 0.5f));
		yield return new WaitForSeconds(4);
		iTween.ScaleTo(targetObject, iTween.Hash("x", targetObject.transform.localScale.x*0.7f,"y", targetObject.transform.localScale.y*0.7f, "z", targetObject.transform.localScale.z*0.7f, "time", 0.5f));
		
		spray.SetActive(true);
		
		
		targetCamera.active = false;
		mainCamera.active = true;
		
		robotArm.gameObject.GetComponent<AnimationMgr>().playAni_Syrup2();
		
		yield return new WaitForSeconds(1.4f);
		
		
		iTween.RotateTo(targetObject, new Vector3(0, 150, 0), 0.1f);
		targetObject.gameObject.transform.parent = robotHand.gameObject.transform;
		
		
		yield return new WaitForSeconds(1.3f);
		targetObject.animation.Play();
		
		yield return new WaitForSeconds(0.5f);
		
		
		audio.PlayOneShot(soundEffect01);
		
		yield return new WaitForSeconds(1.0f);
		
		
		SetEffectCake();
		
		syrup03_contents.SetActive(false);
		setCakeDeco03();
		
		yield return new WaitForSeconds(1.8f);
		
		
		targetObject.gameObject.transform.parent = baseParents.gameObject.transform;
		iTween.RotateTo(targetObject, new Vector3(0, 180, 0), 0.4f);
		
		nextScene.SetActive(true);
		
		active = false;
		
	}
	
	
	 /// <summary>
	 /// Switches on every object listed for syrup 1. A null element would throw partway through,
	 /// leaving the earlier ones already active.
	 /// </summary>
	 public virtual void setCakeDeco01()
	{
		
		foreach (GameObject ui in setActiveSyrup01) {
			ui.active = true;
		}
		
	}
	
	 public virtual void setCakeDeco02()
	{
		
		foreach (GameObject ui in setActiveSyrup02) {
			ui.active = true;
		}
		
	}
	
	 public virtual void setCakeDeco03()
	{
		
		foreach (GameObject ui in setActiveSyrup03) {
			ui.active = true;
		}
		
	}
	
	
	 /// <summary>
	 /// The only member here that lets FixedUpdate accept presses.
	 /// </summary>
	 public virtual void  EnableTouch ()
	{
		Debug.Log("======EnableTouch()=======");
		isTouch = true;
	}
	
	
	 public virtual void  DisableTouch ()
	{
		Debug.Log("======DisableTouch()=======");
		isTouch = false;
	}
	
	
	 public virtual bool  getIsTouch ()
	{
		return isTouch;
	}
	
	
	 public virtual void  SetEffectCake ()
	{
		// Asks the miniGameMgr on gameMgr for the selected cake and uses that object's position as
		// the spot for the effect.
		GameObject selectedCake = ((miniGameMgr)gameMgr.GetComponent(typeof(miniGameMgr))).GetSelectedCakeObject();
			
			
			GameObject panel = (GameObject)(Object)Instantiate(effect_Cake, selectedCake.gameObject.transform.position, Quaternion.identity);
			
			// Moves the spawned effect 0.1 units toward negative z from the cake's position.
			panel.gameObject.transform.position = new Vector3(panel.gameObject.transform.position.x, panel.gameObject.transform.position.y, panel.gameObject.transform.position.z - 0.1f);
			
			panel.SetActive(true);
			
			
			// Each call spawns a separate copy, and each copy removes itself 2 seconds later.
			Destroy(panel, 2.00f);
	}
}

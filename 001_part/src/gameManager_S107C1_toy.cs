/*
 * Runs the carousel toy's input, rotation and finale. Each frame it handles clicks and drags,
 * counts down an idle hint timer and hops flagged horses. FixedUpdate spins the center at rotateY
 * * speed degrees per second. RotateOn and RotateOff arrive as messages and step the speed by 2,
 * lighting or dimming bulbs and dialogs. Ending freezes input and plays a fixed spin and bobbing
 * finale before EndScene.
 */
using UnityEngine;
using System.Collections;

public class gameManager_S107C1_toy : MonoBehaviour 
{

	public Camera targetCamera;
	
	private Ray ray;
	private RaycastHit hit;
	
	private GameObject hitGameObject;
	private Vector3 hitGameObjectPos;
	private Vector3 targetScreenPos;
	private Vector3 targetOffset;
	
	private Vector3 hitoriginPos;
	
	public GameObject[] horses;
	
	public bool dragEnable;
	public bool rotateEnable = true;
	public bool touch;
	
	public GameObject merryGoroundCenter;
	public GameObject pillar;
	
	public float delaytime;
	private float limittime;
	public bool timeCheckStart = true;
	
	/// <summary>
	/// With the defaults 1 and 1, the two change together by 2 in opposite directions, so rotateY
	/// stays 2 - speed; at speed 7 that gives -35 degrees per second.
	/// </summary>
	public float rotateY = 1;
	public float speed = 1;

	public bool canInput = true;
	public bool endingRotate;

	public GameObject timer;

	public GameObject[] bulbOn;
	public GameObject[] bulbOff;

	public GameObject dialogDora;
	public GameObject dialogBoots;
	public GameObject[] dialogfast;
	public GameObject dialogSofast;
	public GameObject dialogSlow;
	public GameObject dialogwait;
	public GameObject dialogstart;
	public GameObject dialogcomplete;

	public GameObject endScene;

	public GameObject Mgroff;

	public GameObject handEffDrag;
	public GameObject DragLine;
	public GameObject handEffTouch;

	public bool gameStart;
	
	public int rand;
	
	public GameObject horses_1;
	public GameObject horses_2;

	public float delaytime2;
	public float limittime2;

	//SE入れ
	public AudioSource dragSE;
	public AudioClip clickSE;

	//ゲージバー全点灯後に消えるもの
	public GameObject guageBar;
	public GameObject camMoveScene;

	public GameObject[] turnEff;

	public void Start()
	{
		limittime = delaytime;
		limittime2 = delaytime2;
		timer.SendMessage("TimerStop",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// ClickCheck runs before MoveCharacter, so a horse flagged by this frame's click hops in the
	/// same frame.
	/// </summary>
	public void Update()
	{
		if (clickState) {
			ClickCheck ();
		}

		if (timeCheckStart){
			WaitTimeCheck ();
		}

		MoveCharacter ();
	}
	
	/// <summary>
	/// Time.deltaTime here is the fixed step. The ending spin is (0, -7, 0) * 7, or -49 degrees per
	/// second, whatever the speed.
	/// </summary>
	public void FixedUpdate(){
		if(rotateEnable){
			RotateBy();
		}

		if(endingRotate){
			merryGoroundCenter.transform.rotation *= Quaternion.Euler(new Vector3(0 , -7, 0) * 7 * Time.deltaTime);
		}
	}
	
	public void GameStart(){
		gameStart = true;
	}
	
	public void WaitTimeCheck(){
		limittime -= Time.deltaTime;
		if (limittime < 0){
			dialogwait.SetActive(true);

			handEffDrag.SetActive(true);
			DragLine.SetActive(true);
			handEffTouch.SetActive(true);

		
			// This pushes the next hint 100 s away; Reset turns the check back on without
			// refilling the countdown.
			limittime = 100;
		}

	}
	public bool clickState = true;
	public void ClickCheck(){	
		if (Input.GetMouseButtonDown(0) && canInput){

			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			// The offset keeps the grab point under the pointer at the object's screen depth, so
			// the object does not jump when the drag starts.
			if (Physics.Raycast(ray, out hit, 100)){
				
				hitGameObject = hit.transform.gameObject;

				hitoriginPos = hitGameObject.transform.position;

				targetScreenPos = targetCamera.WorldToScreenPoint(hitoriginPos);

				targetOffset = (hitGameObject.gameObject.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z)));



				handEffDrag.SetActive (false);
				DragLine.SetActive (false);
				handEffTouch.SetActive (false);

				// dragEnable is set for any hit; only hits matching an entry in horses get SetBool
				// and the sound.
				dragEnable = true;
				foreach (GameObject horse in horses){
					if (hitGameObject == horse){
						horse.SendMessage("SetBool", SendMessageOptions.DontRequireReceiver);
					
						if (clickSE) {
							AudioSource.PlayClipAtPoint(clickSE, Vector3.zero);
						}
					}
				}
			}
		}
		
		// This runs every frame while a hit is remembered. The two named horses clear the
		// reference after showing their dialog, so each branch runs once per click.
		if(hitGameObject != null){
			
			if (hitGameObject.name == "collider_center"){
				DragMove ();
			}
			
			if (hitGameObject.name == "horse_white01_bone"){
				dialogDora.SetActive(true);
				
				hitGameObject = null;
				
			}
			
			if (hitGameObject != null && hitGameObject.name == "horse_blue01_bone"){
				dialogBoots.SetActive(true);
				hitGameObject = null;
			}
			
			
		}
		
		
		if(dragEnable == true && Input.GetMouseButtonUp(0)){
			Reset();	//Drag終わり
		}

		
	}
	
	/// <summary>
	/// Acts only while dragEnable is true, placing the object at the pointer's projection plus the
	/// grab offset.
	/// </summary>
	public void DragMove(){


		if (dragEnable == true)
		{
			Vector3 localPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 pos = targetCamera.ScreenToWorldPoint (localPos) + targetOffset;
			

			hitGameObject.gameObject.transform.position = pos;
			float z = pos.z;
			Vector3 gPos = hitGameObject.gameObject.transform.position;
			gPos.z = z;
			hitGameObject.gameObject.transform.position = gPos;
			
			dragSE.Play();

		}
		
	}
	
	/// <summary>
	/// Called on mouse up and by the trigger script. Only collider_center, judged by the last
	/// raycast hit, snaps back to its clicked position.
	/// </summary>
	public void Reset(){


		
		dragEnable = false;
		
		
		if (hitGameObject != null){
			if (hit.transform.name == "collider_center"){
				hitGameObject.transform.position = hitoriginPos;
			}
		}
		

		timeCheckStart = true;	//再び、猶予時間を与える

	}
	
	public void RotateBy(){


		//FixedUpdateに移行
		merryGoroundCenter.transform.rotation *= Quaternion.Euler(new Vector3(0 , rotateY, 0) * speed * Time.deltaTime);

		if (dragEnable == false){
			StartCoroutine ("RotateTime");
		}
	}
	
	/// <summary>
	/// Once the countdown is below zero at speed 13 or more, this slows one step. Below 13 the
	/// countdown keeps falling, so climbing back to 13 slows at once. Example: 15 drops to 13, then
	/// 11, and stops.
	/// </summary>
	public void RotateTime(){
		
		limittime2 -= Time.deltaTime;
		
		if (limittime2 < 0 && speed >= 13){

			RotateOff();
			limittime2 = delaytime2;
		}
	}
	
	/// <summary>
	/// Adds 2 while speed is 15 or less, so the top is 17; from the default 1, the third call
	/// reaches 7. Speeds 9 to 15 light bulbs 3 down to 0, and 13 to 17 start turnEff pairs (0,3),
	/// (1,4), (2,5).
	/// </summary>
	public void RotateOn(){

		rotateEnable = true;
		
		// Picks from three fast dialogs, so dialogfast needs three entries.
		rand = UnityEngine.Random.Range (0, 3);
		
		if (speed <= 15){
			speed += 2.0f;
			rotateY -= 2.0f;
		}


		
		Debug.Log ("speed" + speed);
		
		if(speed == 7){
			dialogstart.SetActive(true);
			timer.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

		}else if(speed == 9){
			dialogfast[rand].SetActive(true);
			
			bulbOn[3].SetActive(true);
			bulbOff[3].SetActive(false);

		}else if(speed == 11){
			dialogfast[rand].SetActive(true);
			
			bulbOn[2].SetActive(true);
			bulbOff[2].SetActive(false);

		}else if(speed == 13){
			dialogfast[rand].SetActive(true);
			
			bulbOn[1].SetActive(true);
			bulbOff[1].SetActive(false);

			turnEff[0].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			turnEff[3].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			
		}else if(speed == 15){
			dialogSofast.SetActive(true);
			
			bulbOn[0].SetActive(true);
			bulbOff[0].SetActive(false);

			turnEff[1].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			turnEff[4].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

		}else if(speed == 17) {
			turnEff[2].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			turnEff[5].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}


	}
	
	/// <summary>
	/// Subtracts 2 only at 7 or more, so the floor is 5 and a call at 5 changes nothing. It dims
	/// the bulb lit on reaching the level just left; for example, 9 to 7 dims bulb 3. Rotation
	/// stays on.
	/// </summary>
	public void RotateOff(){
		rotateEnable = true;
		
		if (speed >= 7){
			speed -= 2.0f;
			rotateY += 2.0f;
		}
		
		if(speed == 7){
			bulbOn[3].SetActive(false);
			bulbOff[3].SetActive(true);

		}else if(speed == 9){
			bulbOn[2].SetActive(false);
			bulbOff[2].SetActive(true);
			
		}else if(speed == 11){
			bulbOn[1].SetActive(false);
			bulbOff[1].SetActive(true);			
			
		}else if(speed == 13){
			bulbOn[0].SetActive(false);
			bulbOff[0].SetActive(true);
		}

		if (dragEnable == false)	{
			RotateOffAction ();	
		}
	}
	
	/// <summary>
	/// Shows the slow dialog for a resulting speed of 7 to 13; at 5 nothing appears.
	/// </summary>
	public void RotateOffAction(){

		if (speed == 7){
			dialogSlow.SetActive(true);

		}else if(speed == 9){
			dialogSlow.SetActive(true);
		}else if(speed == 11){
			dialogSlow.SetActive(true);
		}else if(speed == 13){
			dialogSlow.SetActive(true);
		}
	}
	
	public void TimeCheckFalse(){

		timeCheckStart = false;
	}

	public void SetInputDisable(){
		canInput = false;
	}

	public void SetInputEnable(){
		canInput = true;
	}

	/// <summary>
	/// Every horse needs a MoveCharacter_S107C1_toy component. Clearing the flag at once starts the
	/// hop only once, and input stays off until it ends.
	/// </summary>
	public void MoveCharacter(){
		for (int i = 0; i < horses.Length; i++){
			if (horses[i].GetComponent<MoveCharacter_S107C1_toy>().GetBool()){
				horses[i].SendMessage("SetBoolFalse", SendMessageOptions.DontRequireReceiver);
				SetInputDisable();
				// The horse rises 0.3 over 0.25 s, then falls over 0.5 s; completing the fall
				// calls SetInputEnable.
				iTween.MoveBy(horses[i].gameObject, iTween.Hash("y", 0.3f, "easeType",  iTween.EaseType.linear, "delay", 0, "time", 0.25f));
				iTween.MoveBy(horses[i].gameObject, iTween.Hash("y", -0.3f, "easeType",  iTween.EaseType.linear, "delay", 0.25f, "time", 0.5f, "oncomplete", "SetInputEnable", "oncompletetarget", this.gameObject));
			}
		}
	}

	/// <summary>
	/// Stops clicks, drags, input and speed-based rotation and starts the fixed ending spin. It
	/// lights four bulbs, so both bulb arrays need four entries.
	/// </summary>
	public IEnumerator Ending()
	{
		clickState = false;
		dragEnable = false;
		guageBar.SetActive (false);
		camMoveScene.SetActive (true);
		canInput = false;
		rotateEnable = false;
		endingRotate = true;
		dialogcomplete.SetActive(true);
		
		for (int i = 0; i < 4; i++) {
			bulbOn [i].SetActive (true);
			bulbOff [i].SetActive (false);
		}

		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", 0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 0, "time", 0.5f));

		//アニメーションなしのとろい動き
		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 0.5f, "time", 1f));
		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", 0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 0.5f, "time", 1f));

		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 1f, "time", 1.5f));
		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", 0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 1f, "time", 1.5f));

		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 1.5f, "time", 2f));
		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", 0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 1.5f, "time", 2f));

		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", 0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 2, "time", 2.5f));
		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 2, "time", 2.5f));

		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 2.5f, "time", 3f));		
		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", 0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 2.5f, "time", 3f));

		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", 0.01f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 3f, "time", 3.5f));
		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 3f, "time", 3.5f));
		iTween.MoveBy(horses_1.gameObject, iTween.Hash("y", -0.25f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 3.5f, "time", 4f));
		iTween.MoveBy(horses_2.gameObject, iTween.Hash("y", 0.01f, "easeType",  iTween.EaseType.easeOutQuad, "delay", 3.5f, "time", 4f));
		
		yield return new WaitForSeconds (0.5f);

		// EndScene runs about 4.5 s after Ending starts.
		Invoke("EndScene",4);
		
	}

	public void EndScene()
	{
		handEffDrag.SetActive(false);
		DragLine.SetActive(false);
		handEffTouch.SetActive(false);


		endScene.SetActive(true);
		
		Mgroff.SetActive(false);
	}

	public virtual void Main() {}
}

/*
 * Runs the cake scene as a state machine that Update advances once per frame. Setup clears touch
 * and goes to the camera move. After a 2 s Invoke it starts, shows the start dialog and listens
 * for drags. Dragging runs only after Enable_Touch sets onTouch, because setup clears it. Dropping
 * the cake piece high enough plays the success effect, raises the cake and moves on to the next
 * scene. Dropping it too low sends the piece back.
 */
using UnityEngine;

[System.Serializable]
public class s208C3_05_cake_Scene_Manager : MonoBehaviour
{
	epS208C3_cakeGame_GameSTATE gameSTATE;

	RaycastHit hit;
	GameObject hitGameObject;
	
	Ray ray;

	GameObject nowSelectObject; 
	bool onMouseDrag;

	Vector3 targetScreenPos;
	Vector3 targetOffset;
	
	bool onTouch;

	public GameObject cake;

	public GameObject effect;
	public Camera targetCamera;
	
	public GameObject ui_Object;
	public GameObject start_Dialog;
	public GameObject Wait_Dialog;
	
	public GameObject next_GameScene;
	public GameObject moveCameraScene;
	public GameObject dont_Destroy_Object;

	public AudioClip success_SE;
	public AudioClip bad_SE;

	public s208C3_05_cake_Scene_Manager()
	{
		gameSTATE = epS208C3_cakeGame_GameSTATE.eSetup;
	}

	public virtual void Start () {}

	public virtual void Update () {GameState();}

	public virtual void GameState()
	{
		switch (gameSTATE)
		{
			case epS208C3_cakeGame_GameSTATE.eStandBy:
				break;
				
			case epS208C3_cakeGame_GameSTATE.eSetup:
				Disable_Touch();
				nowSelectObject = null;
				gameSTATE = epS208C3_cakeGame_GameSTATE.eCameraMove;
				break;
				
			case epS208C3_cakeGame_GameSTATE.eCameraMove:
				moveCameraScene.SetActive(true);
				
				// The StandBy state holds the machine idle until the delayed Set_eStart fires.
				Invoke("Set_eStart", 2);
				gameSTATE = epS208C3_cakeGame_GameSTATE.eStandBy;
				break;
				
			case epS208C3_cakeGame_GameSTATE.eStart:
				// The wait dialog first appears 15 s after the start unless a press cancels it.
				Invoke("Play_Wait_Dialog",	15);
				targetCamera.gameObject.SetActive(true);
				
				start_Dialog.SetActive(true);

				gameSTATE = epS208C3_cakeGame_GameSTATE.eTouchListner;
				break;
				
			case epS208C3_cakeGame_GameSTATE.eTouchListner:
				if(Get_Touch() == true) Drag_Listener();
				break;
				
			case epS208C3_cakeGame_GameSTATE.eEnd:
				break;
		}
	}
	
	public virtual void Set_eSetup() 	{ gameSTATE = epS208C3_cakeGame_GameSTATE.eSetup; 	}
	
	public virtual void Set_eTouchListner() 	{ gameSTATE = epS208C3_cakeGame_GameSTATE.eTouchListner; 	}
	
	public virtual void Set_eStart() 	{ gameSTATE = epS208C3_cakeGame_GameSTATE.eStart; 	}
	
	public virtual void Set_eStandBy()	{ gameSTATE = epS208C3_cakeGame_GameSTATE.eStandBy; 	}

	/// <summary>
	/// A press with nothing held cancels the wait-dialog timer even when the ray misses. Only an
	/// object named Cake_UI within 50 units can be picked, and nothing is picked while timeScale is
	/// 0. targetOffset keeps the grab point fixed, so the object does not jump to the pointer.
	/// </summary>
	public virtual void Drag_Listener () 
	{

		if(Input.GetMouseButtonDown(0) &&  nowSelectObject == null)
		{
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			onMouseDrag = true;
			
			CancelInvoke("Play_Wait_Dialog");

			if (  Physics.Raycast (ray, out hit, 50f) && hit.transform.gameObject.name == "Cake_UI")
			{
				if(Time.timeScale == 0)	return;
				
				Debug.Log("Physics.Raycast (ray, hit, 50f)");
		
				nowSelectObject = hit.transform.gameObject;
				
				targetScreenPos = targetCamera.WorldToScreenPoint(nowSelectObject.gameObject.transform.position);
				targetOffset = nowSelectObject.gameObject.transform.position -
				   targetCamera.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
			}
		}
		
		else if(Input.GetMouseButtonUp(0)  &&  nowSelectObject)
		{
			onMouseDrag = false;
			Invoke("Play_Wait_Dialog",	15);
			// A drop at y 0.6 or higher counts as placed. Lower drops tween the piece back and
			// play the bad sound. Example: a release at y 0.55 goes back, and one at 0.6 succeeds.
			if(!(nowSelectObject.gameObject.transform.position.y < 0.6f))
			{
				nowSelectObject.gameObject.SendMessage("Success_Effect");
				
				cake.SetActive(true);
				
				iTween.MoveTo(cake.gameObject, iTween.Hash( "y", 0.57f,"time", 0.5f ,"delay", 0f, "easetype", "easeOutSine"));

				nowSelectObject.gameObject.SetActive(false);
				// Standing by stops further drags during the 0.7 s before Next_Game runs.
				Set_eStandBy();
				Invoke("Next_Game",	0.7f);
			}
				
			else
			{
				nowSelectObject.SendMessage("gotoBackPosition");
				audio.PlayOneShot(bad_SE);
			}
			
			nowSelectObject = null;
		}
		
		if(nowSelectObject  &&  onMouseDrag)
		{
			// Converts the pointer at the grabbed object's original screen depth, so the piece
			// moves in a plane facing the camera.
			Vector3 curScreenPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);
			Vector3 currentPos = targetCamera.ScreenToWorldPoint(curScreenPos) + targetOffset;


			nowSelectObject.gameObject.transform.position = currentPos;

			float tempZ = currentPos.z;
			
			Vector3 tempVector3 =  nowSelectObject.gameObject.transform.position;
			
			tempVector3.z = tempZ;
			
			nowSelectObject.gameObject.transform.position = tempVector3;
		}
	}
	
	public virtual void Enable_Touch() 		{ onTouch = true; }
	
	public virtual void Disable_Touch() 	{ onTouch = false; }
	
	public virtual bool Get_Touch()			{ return onTouch; }
	
	public virtual void Play_Start_Dialog()
	{
		if(gameObject.activeSelf)
			start_Dialog.SetActive(true);
	}
	
	/// <summary>
	/// Reschedules itself every 15 s, so the dialog keeps reappearing until CancelInvoke is called.
	/// </summary>
	public virtual void Play_Wait_Dialog()
	{
		Invoke("Play_Wait_Dialog",	15);
		Wait_Dialog.SetActive(true);
	}
	
	/// <summary>
	/// The timer is cancelled before this object deactivates. dont_Destroy_Object is kept across
	/// the following scene load.
	/// </summary>
	public virtual void Next_Game()
	{
		CancelInvoke("Play_Wait_Dialog");
		
		Dont_Destroy();
		next_GameScene.SetActive(true);
		ui_Object.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public virtual void Dont_Destroy()	
	{
		DontDestroyOnLoad(dont_Destroy_Object);
	}
		
	public virtual void Main () {}
}

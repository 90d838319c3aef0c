/*
 * Runs a small frame-driven state machine for the world map scene and forwards popup requests.
 * Update moves from Setup to Intro to TouchListner over two frames. The state then stays put until
 * Set_eEnd is called, which leads to eNothing a frame later.
 */
using UnityEngine;

enum DoraWorldControllerSTATE{
    eNothing,
    eSetup,
    eIntro,
    eTouchListner,
    eEnd
}

[System.Serializable]
public class doraWorld_Controller : MonoBehaviour {
	DoraWorldControllerSTATE gameSTATE = DoraWorldControllerSTATE.eSetup;
	
	private RaycastHit hit;
 	private GameObject hitGameObject;
	private object ray;
	
	public Camera targetCamera;	
	Transform target;
	Vector3 targetScreenPos;
	Vector3 targetOffset;
	bool onMouseDrag = false;
	float mouseFirstTouchXpos;
	public GameObject map_Object;
	
	float _ENABLEDRAGDISTANCE = 10;

	public GameObject popup_windows;
	bool isTouch;
	
	public virtual void Start(){
		isTouch = true;
	}	
	
	public virtual void Update () {	
		GameState();
	}
	
	public virtual void GameState () {
		// eTouchListner and eNothing do nothing, so without an outside Set_ call the machine rests
		// in one of them.
		switch (gameSTATE) {    
	           case DoraWorldControllerSTATE.eNothing:
	               break;
	           case DoraWorldControllerSTATE.eSetup:                  
	               gameSTATE = DoraWorldControllerSTATE.eIntro;
	               break;
	            case DoraWorldControllerSTATE.eIntro:             
	               gameSTATE = DoraWorldControllerSTATE.eTouchListner;
	                break;
	           case DoraWorldControllerSTATE.eTouchListner:
	                break;
	            case DoraWorldControllerSTATE.eEnd:                    
	                gameSTATE  = DoraWorldControllerSTATE.eNothing;
	                break;   
		}
	}		
	
	public virtual void  OpenWindows ( GameObject go ){		
		// Set_Position is sent before OpenWindows so the popup stores the icon position that it
		// tweens back to when closed.
		popup_windows.SendMessage("Set_Position", go.gameObject.transform.position);
		popup_windows.SendMessage("OpenWindows");
	}
	
	public virtual void  Set_eTouchListner (){
		gameSTATE = DoraWorldControllerSTATE.eTouchListner;
	}
	
	public virtual void  Set_eEnd (){
		gameSTATE = DoraWorldControllerSTATE.eEnd;
	}
	
	/// <summary>
	/// Toggles only this object's isTouch; the touch controller keeps its own flag.
	/// </summary>
	public virtual void  EnableTouch (){
		isTouch = true;
	}
	
	public virtual void  DisableTouch (){
		isTouch = false;
	}
	
	public virtual void  Main (){}
}

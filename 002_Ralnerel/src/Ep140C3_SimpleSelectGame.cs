/*
 * Once enabled by an ActionStart message, watches the newest touch and raycasts from cam; a hit on
 * a "CollisionBox"-tagged object listed in checkItem sends its index to selectActionItem
 * (SetIndex, then ActionStart) and, as SetColor, to drawingController, then disables itself until
 * the next ActionStart. While enabled, a countdown from waitDelayTime sends ActionStart to
 * waitActionItem each time it runs out.
 */
using UnityEngine;

public class Ep140C3_SimpleSelectGame : MonoBehaviour {

	public Camera 		cam;						// 카메라
	public GameObject[]  checkItem;					// 피킹오브젝트	 
	public GameObject	selectActionItem;			// 선택 액션
	public GameObject	waitActionItem;				// 대기 액션
	public float		waitDelayTime;				// 입력대기시간

	public GameObject	drawingController;			// 이펙트 칠하기 컨트롤러

	private GameObject	hitObj;						// 터치하여 히트한 오브젝트
	private int			selectedIndex;				// 선택된 Index

	private float 		limitTime;
	private bool		bActionStart = false;

	void Start () {
		TimerReset ();
	}
	
	void Update () {

		if(!bActionStart)
		{
			return;
		}

		if(Input.touchCount>0)
		{		
			// Only the last touch in the list is checked, and only on the frame it begins, so
			// holding a finger down does not repeat the selection.
			if(Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Began)
			{
				CheckProcess();
			}
		}

		limitTime -= Time.deltaTime;
		
		// Touches never reset the countdown, so the wait action repeats every waitDelayTime
		// seconds while enabled.
		if( limitTime < 0.0f )
		{
			waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			
			TimerReset ();
		}

	}

	void CheckProcess()
	{

		if(isItemClicked())
		{		
		
			selectedIndex = GetHitItemIndex(hitObj);
			if(selectedIndex < 0)
			{
				return; 
			}

			SetSuccessStep();
			SetNextGameData();
		}
	}
	
	void SetSuccessStep(){
		
		selectActionItem.SendMessage("SetIndex", selectedIndex, SendMessageOptions.DontRequireReceiver);
		selectActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		
		ActionStop();
	}
	
	void SetNextGameData()
	{
		drawingController.SendMessage("SetColor", selectedIndex, SendMessageOptions.DontRequireReceiver);
	}

	bool isItemClicked()
	{
		Ray ray			= cam.ScreenPointToRay(Input.GetTouch((Input.touchCount-1)).position);
		RaycastHit hit;
		
		if(Physics.Raycast(ray, out hit, 10000.0f) ) 
		{
			if(hit.transform.tag == "CollisionBox")
			{
				hitObj = hit.transform.gameObject;
				return true;
			}
		}
		return false;
	}
	
	int GetHitItemIndex(GameObject hitObject)
	{		
		// Stays -1 when the hit object is not in checkItem; if it is listed twice, the later index
		// wins.
		int targetIndex = -1;
		
		for (int i =0; i < checkItem.Length; ++i) {
			if(checkItem[i] == hitObject)
			{
				targetIndex = i;
			}
		}
		return targetIndex;
	}
	
	void ActionStart()
	{
		bActionStart = true;
	}
	
	void ActionStop()
	{
		bActionStart = false;
	}

	void TimerReset()
	{
		limitTime		= waitDelayTime; 
	}
}

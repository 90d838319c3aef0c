/*
 * Counts taps on checkItem while the object is enabled. Each hit fires the success action and
 * resets the idle timer, and reaching totalSuccessCount fires the end action and stops input. If
 * there is no hit for delayTime seconds, waitActionItem starts and the timer restarts. Enabling
 * the object resets the count and replays the start action; disabling it stops Update.
 */
using UnityEngine;

public class ep207C3_Player_gimmick : MonoBehaviour {
	
	public Camera cam;
	public GameObject checkItem;
	public GameObject successActionItem;
	public GameObject startActionItem;
	public GameObject endActionItem;
	public int totalSuccessCount = 3;
	
	public GameObject controller;
	
	public float delayTime = 5.0f;
	
	Ray ray;
	RaycastHit hit;
	
	int successCount;

	bool bActionStart;

	public GameObject waitActionItem;

	float limitTime;


	void Start () {
		bActionStart = true;
		
		successCount = 0;
		
		limitTime = delayTime;
	}

	/// <summary>
	/// OnEnable runs before Start on first activation, so Start repeats these resets; limitTime is
	/// set only in Start and on hits.
	/// </summary>
	void OnEnable()
	{
		bActionStart = true;
		
		successCount = 0;

		startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}

	void OnDisable()
	{
		bActionStart = false;
	}
	
	void Update () 
	{
		if(bActionStart == false) return;

		CheckTimer(Time.deltaTime);
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
			{
				ray = cam.ScreenPointToRay(Input.touches[0].position);
				if(Physics.Raycast(ray,out hit,100))
					CheckProcess(hit);
			}
		}
		else
		{
			// click mouse
			if(Input.GetMouseButtonDown(0))
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit,100))
					CheckProcess(hit);
			}
		}
	}
	
	public void CheckProcess(RaycastHit hit)
	{
		if(hit.transform.gameObject == checkItem)
		{
			// timer reset
			limitTime = delayTime;
			
			successActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			successCount += 1;
			
			// With the default of 3, the third hit ends the round, and enabling the object again
			// begins a new one.
			if(successCount >= totalSuccessCount)
			{
				bActionStart = false;
				
				endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void CheckTimer(float deltaTime)
	{
		limitTime -= deltaTime;
		if(limitTime <= 0)
		{
			limitTime = delayTime;
			waitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
}

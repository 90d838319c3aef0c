/*
 * Handles taps on the UI items of a toy activity. A tap that matches a UICheckItem entry fires the
 * paired success action, shows that item's dialogue on its first tap, and stops the idle timer;
 * while running, that timer starts waitActionItem every delayTime seconds. A hit on
 * "ui_end_button" starts the end action and halts all further Update work. SetUIMode replays the
 * start action and restarts the timer.
 */
using UnityEngine;

public class ep207C3_Controller_toy_game : MonoBehaviour {
	
	public Camera cam;
	
	public GameObject[] UICheckItem;
	public GameObject[] UISuccessActionItem;
	public GameObject UIStartActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;
	public GameObject[] guideDialogue;

	public float delayTime = 5.0f;

	Ray ray;
	RaycastHit hit;

	/// <summary>
	/// Taps for each UICheckItem index; 0 means the dialogue has not yet been shown.
	/// </summary>
	int[] clickCountArr;

	bool bGameEnd;

	bool bTimerStart = true;
	float limitTime;
	
	void Start () 
	{
		clickCountArr = new int[UICheckItem.Length];
		limitTime = delayTime;
		
		UIStartActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}
	
	void Update () 
	{
		if(bGameEnd) return;
		
		if(bTimerStart == true)
			CheckTimer(Time.deltaTime);

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0)
			{
				if(Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray,out hit,100))
						CheckProcess(hit);
				}
			}
		}
		else
		{
			// click mouse
			if(Input.GetMouseButtonUp(0))
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit,100))
					CheckProcess(hit);
			}
		}
	}
	
	public void CheckTimer(float deltaTime)
	{
		limitTime -= deltaTime;
		// With delayTime 5, the wait action fires at about 5, 10 and 15 s until a tap clears
		// bTimerStart.
		if(limitTime <= 0)
		{
			limitTime = delayTime;
			waitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void CheckProcess(RaycastHit hit)
	{
		if(hit.transform.gameObject.name == "ui_end_button")
		{
			bGameEnd = true;
			endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
		else
			PlayUIAction(hit.transform.gameObject);
	}
	
	public void PlayUIAction(GameObject target)
	{
		// UISuccessActionItem and guideDialogue must be at least as long as UICheckItem, because
		// they share its index.
		for(int i=0; i<UICheckItem.Length; i++)
		{
			if(UICheckItem[i] == target)
			{
				UISuccessActionItem[i].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

				if(clickCountArr[i] == 0)
					guideDialogue[i].SetActive(true);

				clickCountArr[i] += 1;

				bTimerStart = false;
			}
		}
	}
	
	public void SetUIMode()
	{
		UIStartActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		
		bTimerStart = true;
		limitTime = delayTime;
	}
}

/*
 * Runs the car-start game. `Start` sets `completeCount` to the number of cars, enables touch after
 * 2 s, shakes idle cars every 1.5 s and arms a 10 s idle horn. Each car's click sends `StartCar`.
 * That call hides the guide hand, re-enables touch after 2 s, pushes the idle horn back and counts
 * the car down. It then activates that car's effect, a random horn and a start object, chosen by
 * whether related cars already moved. When the count reaches zero, shaking and horns stop and the
 * ending plays 0.5 s later.
 */
using UnityEngine;

[System.Serializable]
public class e201w3g2_GameManager : MonoBehaviour {

	public GameObject[] car_Object;
	
	public GameObject SE_Wait_Horn;
	public GameObject[] SE_Touch_Horn;
	public GameObject SE_New_Episode;
	
	
	public Camera targetCamera;
	
	RaycastHit hit;
	GameObject hitGameObject;
	Ray ray;
	
	
	/// <summary>
	/// Cars not yet started. It is decremented per `StartCar` call, not when a car arrives.
	/// </summary>
	int completeCount;
	
	
	bool onTouch;
	
	public GameObject startCar_00;
	public GameObject startCar_01;
	public GameObject[] startCar_02;
	public GameObject[] startCar_03;
	public GameObject[] startCar_04;
	public GameObject[] startCar_05;
	public GameObject[] touch_Effect;
	
	public GameObject endScene_Effect;
	public GameObject endScene;
	public GameObject guideHand;
	
	public int rand = 0;
	
	
	// Use this for initialization
	public virtual void Awork()
	{
		
	}
	
	public virtual void Start () {
		completeCount = car_Object.Length;
		Invoke("Set_Touch_Enable", 2f);
		InvokeRepeating("Play_Shake", 2f, 1.5f);
		Set_Wait_Timer();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Picks a horn index from 0 to 2 each frame, so `SE_Touch_Horn` needs at least three
		// entries.
		rand = Random.Range(0, 3);
	}
	
	public virtual void Set_Wait_Timer() => Invoke("Play_Wait_SE", 10);
	
	public virtual void ReSet_Wait_Timer()
	{
		CancelInvoke("Play_Wait_SE");
		// Delays the next idle horn to 13 s after a tap. After that horn plays, `Play_Wait_SE`
		// re-arms it at the 10 s interval.
		Invoke("Play_Wait_SE", 13f);
	}
	
	public virtual void Play_Wait_SE()
	{
		SE_Wait_Horn.SetActive(true);
		
		// Re-arms itself, so the idle horn repeats every 10 s until cancelled or reset.
		Set_Wait_Timer();
	}
	
	public virtual void StartCar(int i)
	{
		guideHand.SetActive(false);
		
		Invoke("Set_Touch_Enable",2f);
		
		ReSet_Wait_Timer();
		
		// Pre-decrement: with 6 cars, the sixth `StartCar` call brings the count to 0 and
		// schedules the ending.
		if(--completeCount <= 0 )
		{
			CancelInvoke("Play_Shake");
			CancelInvoke("Play_Wait_SE");
			Invoke("Ending_Effect", 0.5f);
		}
		
		
		switch(i)
		{
			
			case 0 :
				car_Object[0].gameObject.GetComponent<e201w3g2_Car>().Set_OnMove();
				touch_Effect[0].SetActive(true);
				SE_Touch_Horn[rand].SetActive(true);
				startCar_00.SetActive(true);
				break;
				
			case 1 :
				car_Object[1].gameObject.GetComponent<e201w3g2_Car>().Set_OnMove();
				touch_Effect[1].SetActive(true);
				SE_Touch_Horn[rand].SetActive(true);
				startCar_01.SetActive(true);
				break;
				
			case 2 :
				car_Object[2].gameObject.GetComponent<e201w3g2_Car>().Set_OnMove();
				touch_Effect[2].SetActive(true);
				SE_Touch_Horn[rand].SetActive(true);
				// Car 2's start variant depends on whether car 0 has moved; car 3's depends on car
				// 1.
				if(car_Object[i-2].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove())
					startCar_02[0].SetActive(true);
				else
					startCar_02[1].SetActive(true);
					
				break;
			
			case 3 :
				car_Object[3].gameObject.GetComponent<e201w3g2_Car>().Set_OnMove();
				touch_Effect[3].SetActive(true);
				SE_Touch_Horn[rand].SetActive(true);
				
				if(car_Object[i-2].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove())
					startCar_03[0].SetActive(true);
				else
					startCar_03[1].SetActive(true);
				break;
				
			case 4 : 
				car_Object[4].gameObject.GetComponent<e201w3g2_Car>().Set_OnMove();
				touch_Effect[4].SetActive(true);
				SE_Touch_Horn[rand].SetActive(true);
				
				// Car 4 uses variant 0 only if cars 2 and 0 have both moved; car 5 checks cars 3
				// and 1.
				if(car_Object[i-2].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove() 
				&&  car_Object[i-4].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove())
					startCar_04[0].SetActive(true);
				else
					startCar_04[1].SetActive(true);
				
				break;
			
			case 5 :
				car_Object[5].gameObject.GetComponent<e201w3g2_Car>().Set_OnMove();
				touch_Effect[5].SetActive(true);
				SE_Touch_Horn[rand].SetActive(true);
				
				if(car_Object[i-2].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove() 
				&&  car_Object[i-4].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove())
					startCar_05[0].SetActive(true);
				else
					startCar_05[1].SetActive(true);
				
				break;
			
		}
		
	
	}
	
	public virtual void Play_Shake()
	{
		int i = 0;
		
		int time = 0;
		
		bool flag = true;
		
		int loopPrevent = 0;
		
		// Shakes at most two cars per tick, fewer when fewer cars remain, e.g. `completeCount` 1
		// gives one shake.
		if(completeCount > 2)
			time = 2;
		else 
			time = completeCount;
		
		for(i = 0 ; i < time; i++)
		{
			flag = true;
			loopPrevent = 0;
		
			while(flag)
			{
				// Draws random cars until one is not complete, not moving and not shaking.
				int ii = Random.Range(0, car_Object.Length);
				
				if(!car_Object[ii].gameObject.GetComponent<e201w3g2_Car>().Get_OnComplect() 
				&& !car_Object[ii].gameObject.GetComponent<e201w3g2_Car>().Get_OnMove()
				&& !car_Object[ii].gameObject.GetComponent<e201w3g2_Car>().Get_OnShake())
				{
					car_Object[ii].SendMessage("Play_Shake");
					flag = false;
				}
				
				// Gives up on this slot after 101 draws, so the loop ends even when no car
				// qualifies.
				if(++loopPrevent > 100)
					flag = false;
				
			}
		}
	}
	
	public virtual void Touch_Listener()
	{
		
		if(Input.GetMouseButtonDown(0))
		{
			
			
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			
			// Only hits within 100 units are recorded in `hitGameObject`; nothing else is done
			// with the hit here.
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				if(Time.timeScale == 0)
					return;
				
				hitGameObject = hit.transform.gameObject;
			}
		}
	}
	
	public virtual void Set_Touch_Enable() => onTouch = true;

	public virtual void Set_Touch_Disable() => onTouch = false;

	public virtual bool Get_Touch() => onTouch;

	public virtual void Ending_Effect()
	{
		SE_New_Episode.SetActive(true);
		
		endScene_Effect.SetActive(true);
		endScene.SetActive(true);
	}
	
}

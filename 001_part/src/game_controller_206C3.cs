/*
 * Runs a three-round drag-and-drop game as a state machine polled each frame: eSetup shuffles the
 * round order, ePickGame shows the next round's game_Start object, and eTouchListner lets the
 * player drag items onto success_position; the public Set_ methods switch states. An item counts
 * only if its item_config_206C3 owner equals the current round's game_Start name, and every second
 * correct drop ends the round. Wrong drops send the item back and arm a 10 s hint dialog; End
 * shows the final dialog and effects.
 */
using UnityEngine;
using System;

[System.Serializable]
public class game_controller_206C3 : MonoBehaviour
{
    e206C3GameControllerSTATE gameSTATE = e206C3GameControllerSTATE.eSetup;
	public GameObject[] game_Start;
    public GameObject[] game_Success;
    public GameObject[] dialog_Waiting;
    public GameObject success_position;
    public Camera targetCamera;
    public GameObject dialog_End;
    public GameObject sound_Good;
    public GameObject sound_Bad;
    public GameObject sound_Complete;
    public GameObject sound_Drag;
    public GameObject good_effect;
    public GameObject completeEffect;
    public GameObject completeEffect_Boom;
    public GameObject[] select_GuideLine;
    RaycastHit hit;
    GameObject hitGameObject;
    object ray;
    Transform target;
    Vector3 targetScreenPos;
    Vector3 targetOffset;
    bool onMouseDrag = false;
    /// <summary>
    /// Number of rounds, and also the size of the shuffled order.
    /// </summary>
    int CompleteCount = 3;
    UnityScript.Lang.Array randomStageArray = new UnityScript.Lang.Array();
    /// <summary>
    /// PickGame has already advanced stage, so the current round is randomStageArray[stage - 1].
    /// </summary>
    int stage;
    int get_item_count;

    public void Start ()
    {
    }

	public void Update(){
		GameState();
	}
	
	public void GameState ()
	{
		switch(gameSTATE)
		{
		case e206C3GameControllerSTATE.eNothing :
			break;
		case e206C3GameControllerSTATE.eSetup :
			CreateRandomStar();
			gameSTATE = e206C3GameControllerSTATE.ePickGame;
			break;
		case e206C3GameControllerSTATE.ePickGame :
			PickGame();
			gameSTATE = e206C3GameControllerSTATE.eNothing;
			break;
        case e206C3GameControllerSTATE.eTouchListner:
            TouchListener();
            break;
        case e206C3GameControllerSTATE.eEnd:
            End();
            gameSTATE = e206C3GameControllerSTATE.eNothing;
            break;
		}
	}
	
	public void TouchListener ()
	{
		ray = targetCamera.ScreenPointToRay(Input.mousePosition);
		
		if(target==null && Input.GetMouseButtonDown(0))
		{
            Waiting_Stop();
            onMouseDrag = true;
            // Objects named "collider" are never picked, though by then the wait timer is stopped
            // and onMouseDrag is set.
            if (Physics.Raycast((Ray)ray, out hit, 50.0f))
            {
                if (Time.timeScale == 0)
                    return;
                if (hit.transform.name == "collider")
                {
                    return;
                }
                
                target = hit.transform;
                target.gameObject.SendMessage("SizeUp");
                targetScreenPos = targetCamera.WorldToScreenPoint(target.position);
                // targetOffset keeps the grab point under the cursor, so the item's centre does
                // not jump to the pointer when dragging starts.
                targetOffset = target.transform.position - targetCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
                sound_Drag.SetActive(true);
            }
		}
		else if(target && Input.GetMouseButtonUp(0))
		{
			target.gameObject.SendMessage("SizeDown");
			onMouseDrag = false;
			sound_Drag.SetActive(false);
			// A drop counts as on target within 0.6 units of success_position.
			if(Vector3.Distance(success_position.gameObject.transform.position,target.gameObject.transform.position) <= 0.6f)
			{
				if(((item_config_206C3)target.gameObject.GetComponent(typeof(item_config_206C3))).owner == game_Start[(int)randomStageArray[stage-1]].name)
				{
                    target.gameObject.SendMessage("OnActiveItem");
                    CreateStarEffect(success_position.gameObject.transform.position);
                    // Parity of correct drops so far: a round's first drop is 0, and its second is
                    // 1 and completes it. After the third round's second drop get_item_count is 6,
                    // which passes 5 and fires the boom effect.
                    int count = get_item_count % 2;
                    get_item_count++;
                    switch (count)
                    {
                        case 0:
                            target.gameObject.SendMessage("Get_Success");
                            sound_Good.SetActive(true);                            
                            break;
                        case 1:
                            target.gameObject.SendMessage("Get_Success");
                            Waiting_Stop();
                            sound_Good.SetActive(true);
                            game_Success[(int)randomStageArray[stage - 1]].SetActive(true);
                            Set_eNothing();
                            if (get_item_count >= 5)
                                completeEffect_Boom.SetActive(true);
                            
                            break;
					}				
				}
				else
				{
					target.gameObject.SendMessage("Goto_Back");
					sound_Bad.SetActive(true);
                    Waiting_Start();
				}				
			}
			else
			{
				target.gameObject.SendMessage("Goto_Back");
                sound_Bad.SetActive(true);
                Waiting_Start();
			}
			target = null;
			select_GuideLine[0].SendMessage("TwinkleStop");
			select_GuideLine[1].SendMessage("TwinkleStop");
		}
		
		if(target && onMouseDrag)
		{
			targetScreenPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,targetScreenPos.z);
			Vector3 targetPos = targetCamera.ScreenToWorldPoint(targetScreenPos) + targetOffset;
			target.position = new Vector3(targetPos.x,target.position.y,target.position.z);
			target.position = new Vector3(target.position.x,targetPos.y,target.position.z);
            if(Vector3.Distance(success_position.gameObject.transform.position,target.gameObject.transform.position) <= 0.6f)
			{
				if(((item_config_206C3)target.gameObject.GetComponent(typeof(item_config_206C3))).owner == game_Start[(int)randomStageArray[stage-1]].name)
				{
					if(target.gameObject.transform.position.x > success_position.gameObject.transform.position.x)
					{                                                
						select_GuideLine[0].SendMessage("TwinkleStop");
						select_GuideLine[1].SendMessage("TwinkleStart");
					}
					else
					{                                                
						select_GuideLine[0].SendMessage("TwinkleStart");
						select_GuideLine[1].SendMessage("TwinkleStop");
					}
				}
				else
				{
					select_GuideLine[0].SendMessage("TwinkleStop");
					select_GuideLine[1].SendMessage("TwinkleStop");
				}				
			}
			else
			{
	            select_GuideLine[0].SendMessage("TwinkleStop");
				select_GuideLine[1].SendMessage("TwinkleStop");
			}
		}
	}
	
	public void Set_eNothing ()
	{
		gameSTATE = e206C3GameControllerSTATE.eNothing;
	}
	
	public void Set_ePickGame ()
	{
		gameSTATE = e206C3GameControllerSTATE.ePickGame;
	}
	
	public void Set_eTouchListner ()
	{
		gameSTATE = e206C3GameControllerSTATE.eTouchListner;
	}
	
	public void Set_eEnd ()
	{
		gameSTATE = e206C3GameControllerSTATE.eEnd;
	}
	
	/// <summary>
	/// Appends the shuffled order to randomStageArray, e.g. [2, 0, 1] makes round one use
	/// game_Start[2].
	/// </summary>
	public void CreateRandomStar ()
	{
		int count = 0;
		int[] tempArray = new int[CompleteCount];
		tempArray = Shuffle(CompleteCount);
		
		for(count=0; count<tempArray.Length; count++)
			randomStageArray.Push(tempArray[count]);
	}
	
	public void PickGame ()
	{
		// Once all CompleteCount rounds are shown, it calls End instead.
		if(stage>=CompleteCount)
		{
			End();
		}
		else
		{
			game_Start[(int)randomStageArray[stage++]].SetActive(true);
		}
	}
	
	/// <summary>
	/// Fills 0..size-1, then swaps each slot with a lower slot from Random.Range(0, rhs), whose
	/// upper bound is excluded; slot 0 swaps with itself. For size 3, slot 1 always swaps with slot
	/// 0, giving [1, 0, 2] before slot 2's swap.
	/// </summary>
	public int[] Shuffle (int size)
	{
		int[] tempArray = new int[size];
		int rhs = default(System.Int32);
		int temp = default(System.Int32);
		
		for(rhs=0; rhs<size; rhs++)
		{
			tempArray[rhs] = rhs;
		}
		
		for(rhs=0; rhs<tempArray.Length; rhs++)
		{
			temp = UnityEngine.Random.Range(0,rhs);
			 int rhs0 = temp;
			int lhs = tempArray[rhs0];
			tempArray[rhs0] = tempArray[rhs];
			tempArray[rhs] = lhs;
		}
		return tempArray;
	}
	
	/// <summary>
	/// Unlike Waiting_Restart it does not cancel a pending call, so two calls in a row schedule two
	/// dialogs.
	/// </summary>
	public void Waiting_Start ()
	{
		Invoke("Waiting_Dialog",10f);
	}
	
	public void Waiting_Restart()
	{
		if(IsInvoking("Waiting_Dialog")){
			CancelInvoke("Waiting_Dialog");
		}
		Invoke("Waiting_Dialog",10f);
	}
	
	public void Waiting_Stop ()
	{
		CancelInvoke("Waiting_Dialog");
	}
	
	/// <summary>
	/// Shows the hint dialog for the current round.
	/// </summary>
	public void Waiting_Dialog ()
	{
		dialog_Waiting[(int)randomStageArray[stage-1]].SetActive(true);
	}
	
	public void CreateStarEffect (Vector3 v)
	{
        // Clones good_effect at v with the template's rotation and activates the clone, so the
        // template itself can stay inactive.
        GameObject tempObj = UnityEngine.Object.Instantiate(good_effect, v, good_effect.gameObject.transform.rotation);
        tempObj.SetActive(true);
	}
	
	public void End ()
	{
		dialog_End.SetActive(true);
        completeEffect.SetActive(true);
        completeEffect_Boom.SetActive(true);
	}    
}

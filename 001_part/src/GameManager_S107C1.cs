using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager_S107C1 : MonoBehaviour
{
	public List<GameObject> miniGameItems = new List<GameObject>();		// 미니게임 아이템 오브젝트 리스트어레이
	public List<GameObject> interactionItems = new List<GameObject>();		// 미니게임 아이템 오브젝트 리스트 관리 
	                                 
	public GameObject startInteractionItem;			// 게임씬 액션 시작 아이템
	public float delayTime_StartMiniGame = 0.1f;		// 게임씬 액션 아이템 딜레이 타임
	public GameObject endInteractionItem;			// 게임씬 액션 마무리 아이템

	public GameObject successInteractionItem;		
	public GameObject failInteractionItem;			

	public float successStepDelayTime = 1.0f;			// 스텝 종료후 다음 시퀸스로 넘어가기 위한 대기시간

	public int indexPlayActionItem;					// 현재 배열에 등록된 상호작용오브젝트


	public int count_SuccessItem;

	private int CurrentCount;					// 배열 카운트 위치

	private bool bSuccessStep = false;
	private bool bFailStep = false;


	private StepController_S107C1 stepScript; // 스텝매니저 스크립트 연동
	public GameObject stepManager;					// 유니티 스텝매니저 게임 오브젝트

	public Camera targetCamera;						// 타겟 카메라 지정
	private Ray ray; 
	private RaycastHit hit;
	private GameObject hitGameObject;

	public List<GameObject> rightColliders = new List<GameObject>(); // 충돌


	public bool onclick;
	public GameObject successActionItem;

	public virtual IEnumerator Start() 
	{
		CurrentCount = 0;
		count_SuccessItem = 0;

		if( startInteractionItem != null )
		{
			startInteractionItem.BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
			yield return new WaitForSeconds(delayTime_StartMiniGame);
		}	

		EnableGameItem( CurrentCount );
		
		yield return new WaitForSeconds(0.1f);

		StartCoroutine( "TimeCheck" );
	}

	public virtual void Update () 
	{

	 
	}

	public virtual IEnumerator TimeCheck()
	{
		while(true)
		{
			// After the last item succeeds, the manager turns itself off after
			// successStepDelayTime seconds.
			if( bSuccessStep )
			{
				yield return new WaitForSeconds( successStepDelayTime );
				
				gameObject.SetActive(false);
				
				bSuccessStep = false;			
			}
			
			if( bFailStep )
			{
				yield return new WaitForSeconds( 1.0f );
				
				bFailStep = false;
			}
			
			yield return null;
		}
	}


	public virtual void EnableGameItem( int currentindex )
	{
		// Only the current item is active at y 0; the others are parked at y 100 and turned off.
		for( int i = 0 ; i < miniGameItems.Count ; i++ )
		{
			if( currentindex == i ) 
			{
				Vector3 p0 = miniGameItems[i].transform.localPosition;
				p0.y = 0;
				miniGameItems[i].transform.localPosition = p0;
				
				// enable action group
				miniGameItems[i].SetActive(true);
				
				// bring up to appear
				miniGameItems[i].SendMessage("StartAction",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Vector3 p1 = miniGameItems[i].transform.localPosition;
				p1.y = 100;
				miniGameItems[i].transform.localPosition = p1;
				
				// disable before
				miniGameItems[i].SendMessage("EnableItems",false,SendMessageOptions.DontRequireReceiver);
				miniGameItems[i].SetActive(false);
			}
		}
	}



	/// <summary>
	/// Needs an object named StepManager in the scene that has StepController_S107C1.
	/// </summary>
	public virtual void GoToNextGameItem()
	{
		GameObject myStepManager = GameObject.Find("StepManager");
		stepScript = myStepManager.GetComponent<StepController_S107C1>(); 

		// When rand equals the current index, CurrentCount is raised twice in this call, so one
		// item is skipped. For example, with rand 1 and CurrentCount 1, the count goes to 3.
		if(stepScript.rand==CurrentCount+0){
			++CurrentCount;
			stepManager.SendMessage("PassTurnSetting",SendMessageOptions.DontRequireReceiver);
		}
		Debug.Log("CurrentCount : " + CurrentCount);
		Debug.Log("stepScript.rand : " + stepScript.rand);

		CurrentCount = CurrentCount + 1;
		EnableGameItem(CurrentCount);
		
		// Uses >=, so a double step past the end (3 items, from 2 to 4) still ends the steps.
		if( CurrentCount >= miniGameItems.Count )
		{
			bSuccessStep = true;

			if( successInteractionItem != null )
			{
				successInteractionItem.BroadcastMessage("SetSuccessCount",count_SuccessItem,SendMessageOptions.DontRequireReceiver);
				successInteractionItem.BroadcastMessage("ActionStart",SendMessageOptions.DontRequireReceiver);				
			}
		}
	}

	/// <summary>
	/// The step item (a sub game item whose parentActionItem is this manager) has succeeded.
	/// </summary>
	public virtual void SuccessActionItem()
	{
		GoToNextGameItem();
	}

	/// <summary>
	/// Adds to the running total that is passed on when the game succeeds.
	/// </summary>
	public virtual void SetSuccessCount( int count )
	{
		count_SuccessItem += count;
	}
}

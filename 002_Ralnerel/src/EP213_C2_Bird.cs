using UnityEngine;
using System.Collections;

/// <summary>
/// Flies ActionObj along PathPosition to one food, pecks and hides it, then flies back. Once no
/// food is left, home becomes LastPosition.
/// </summary>
public class EP213_C2_Bird : MonoBehaviour {

	public GameObject BirdObj;						// 새
	public GameObject ActionObj;					// 새 오브젝트
	public int CurrentFoodIndex;					// 새가 이동하고있는 음식 인덱스
	public GameObject Eff_Success;					// 이동후 파닥거리는 이펙트
	public GameObject SE_Fly;						// 이동 사운드
	public GameObject SE_Peak;						// 쪼기 사운드
	public GameObject DefaultPosition;				// 새가 자리를 잡고 있는 위치 Default(집)
	public GameObject[] MovePosition;				// 처연되어있는 음식들의 이동할 위치(Default는 집 포지션)
	public GameObject LastPosition;					// 모든 음식 처리후 이동할 위치
	public bool isClear;							// 클리어 확인
	public bool isMove;								// 이동 확인
	public GameObject PathPosition;					// 새가 이동할 Path값
	public GameObject[] PeckPosition;				// 새가 쪼는 음식 값
	public GameObject CallBackObj;					// 콜백 오브젝트		
	public GameObject CameraObj;					// 카메라 오브제
	public GameObject LastCameraPosition;			// 마지막에 볼 카메라 포지션
	public string o___________o2 = "------------------------";
	public float MoveSpeed = 1f;					// 이동 스피드
	public float MoveDelayTime = 0.1f;				// 이동시 딜레이 시간
	public string MoveEaseType = "linear";			// 이동 이즈 타입
	public float MoveActionType = 5f;				// 이동시 액션 타입
	
	public string o___________o3 = "------------------------";
	public float PeckTime = 0.5f;					// 쪼는 시간
	public float PeckDelayTime = 0.5f;				// 쪼기 전 대기 시간
	public float PeckActionType = 13f;				// 쪼는 액션 타입
	
	public string o___________o4 = "------------------------";
	public string CallBackSuccessMessage = "SuccessCleanning";				// 한 음식을 다 먹었을때 메세지명
	public string CallBackCompleteMessage = "CleanningComplete";			// 모든 음식을 다 먹었을때 메세지명
	
	public string o___________o6 = "------------------------";
	public float LookToTime = 0.5f;					// 바라보는 시간
	public string LookEaseType = "easeOutQuad";		// 바라보는 타입
	
	void Start () {
		
	}
	 
	// Update is called once per frame
	void Update () {
		if(isMove)
		{
			// While flying out, the bird turns to face the target food each frame. isMove is
			// cleared before the peck.
			ActionObj.transform.LookAt(PeckPosition[CurrentFoodIndex].transform);
		}
	}

	// 청소 및 쪼기 시작
	public void PlayCleanningAction(string strIndex)
	{
		// strIndex must parse as an integer, or int.Parse throws. It must also be a valid index
		// into both MovePosition and PeckPosition.
		CurrentFoodIndex = int.Parse(strIndex);
		MoveAction();
		isMove = true;
		Vector3[] theTransform = new Vector3[] {PathPosition.transform.position, MovePosition[CurrentFoodIndex].transform.position};
		// Using "speed" rather than "time" makes the flight duration grow with the path length.
		iTween.MoveTo(ActionObj, iTween.Hash("path", theTransform, 
		                                     "speed" ,MoveSpeed,
		                                     "delay", MoveDelayTime,
		                                     "easetype", MoveEaseType,
		                                     "oncomplete", "PlayPeckAction",
		                                     "oncompletetarget", this.gameObject
		));
	}
	
	// 쪼기 동작
	void PlayPeckAction()
	{
		StopMoveAction();
		StartCoroutine("PeckActionComplete");
	}

	// 쪼기동작
	IEnumerator PeckActionComplete() {
		// The order is wait, peck, wait for PeckTime, then hide the food.
		yield return new WaitForSeconds(PeckDelayTime);

		isMove = false;
		PeckAction();
		yield return new WaitForSeconds(PeckTime);
		PeckPosition[CurrentFoodIndex].collider.enabled = false;
		PeckPosition[CurrentFoodIndex].SetActive(false);
		
		// Ground 존재한다면
		
		int GroundsCount = 0;
		// The loop breaks at the first active food, so GroundsCount is only ever 0 or 1. It works
		// as an "any food left" flag.
		foreach(GameObject ObjChild in PeckPosition)
		{
			if(ObjChild.activeSelf)
			{
				GroundsCount++;
				break;
			}
		}
			
			// Ground가 0일때
		if(GroundsCount == 0)
		{
			isClear = true;
		}

		if(Eff_Success != null)
		{
			GameObject Eff = Instantiate(Eff_Success);
			Eff.transform.position = PeckPosition[CurrentFoodIndex].transform.position;
			Eff.SetActive(true);
		}
		
		// The success message goes out as the return flight starts. CallBackCompleteMessage
		// follows when it lands.
		GoDefaultPosition();
		// 다음음식을 찾아가기위한 콜백 (청소 도우미 호출)
		if(CallBackObj != null)
		{
			CallBackObj.SendMessage(CallBackSuccessMessage, SendMessageOptions.DontRequireReceiver);
		}
	}

	// 제자리로 리턴
	public void GoDefaultPosition()
	{
		if(isClear)
		{
			// These fields are overwritten for good, so every later return also uses LastPosition
			// and LastCameraPosition.
			DefaultPosition = LastPosition;
			CameraObj = LastCameraPosition;
		}
		MoveAction();
		// Turning toward home runs alongside the MoveTo below.
		iTween.LookTo(ActionObj, iTween.Hash("looktarget", DefaultPosition.transform, "time", LookToTime, "easetype", LookEaseType));

		Vector3[] theTransform = new Vector3[] {PathPosition.transform.position, DefaultPosition.transform.position};
		iTween.MoveTo(ActionObj, iTween.Hash("path", theTransform,
		                                     "speed" ,MoveSpeed,
		                                     "delay", MoveDelayTime,
		                                     "easetype", MoveEaseType,
		                                     "oncomplete", "DefaultPositionComplete",
		                                     "oncompletetarget", this.gameObject
		));
	}
	
	// 제자리로 돌아가는 동작 끝
	void DefaultPositionComplete()
	{
		StopMoveAction();
		iTween.LookTo(ActionObj, iTween.Hash("looktarget", CameraObj.transform, "time", LookToTime, "easetype", LookEaseType));

		// 제자리로 돌아왔을때 콜백
		if(CallBackObj != null)
		{
			CallBackObj.SendMessage(CallBackCompleteMessage, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void MoveAction()
	{
		if(SE_Fly != null)
		{
			if(SE_Fly.audio != null)
			{
				// The fly sound loops until StopMoveAction. Without an AudioSource, the object is
				// activated instead.
				SE_Fly.audio.loop = true;
				SE_Fly.audio.Play();
			}
			else
			{
				SE_Fly.SetActive(true);
			}
		}
		ActionObj.GetComponent<Animator>().SetFloat("LoopActionType", MoveActionType); 
		ActionObj.GetComponent<Animator>().SetBool("LoopAction", true);
	}
	
	public void StopMoveAction()
	{
		if(SE_Fly != null && SE_Fly.audio != null)
		{
			SE_Fly.audio.Stop();
		}
		ActionObj.GetComponent<Animator>().SetBool("LoopAction", false);
	}
	
	public void PeckAction()
	{
		if(SE_Peak != null)
		{
			if(SE_Peak.audio != null)
			{
				SE_Peak.audio.loop = false;
				SE_Peak.audio.Play();
			}
			else
			{
				SE_Peak.SetActive(true);
			}
		}
		ActionObj.GetComponent<Animator>().SetFloat("ActionType", PeckActionType); 
		ActionObj.GetComponent<Animator>().Play("Action");
	}
}

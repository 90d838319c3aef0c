using UnityEngine;

public class DragItem_S107C1 : MonoBehaviour
{
	public Camera cam;			// 마우스로 아이템를 드래그할 카메라
	public int indexDragItem;	// 드래그 아이템 인덱스 번호
	public AudioSource sound_Click;
	public GameObject press;
	public GameObject release;
	public GameObject pressSound;

	// -----------------------------------------
	// External
	// -----------------------------------------
	private Rigidbody myRigidbody;
	private Transform myTransform;
	private GameObject myGameObject;
	private bool canMove;

	public bool bStopProcess = true;


	// -----------------------------------------
	// Internal
	// -----------------------------------------
	private Ray ray;
	private RaycastHit hit;
	private Transform camTransform;	// 카메라 트랜스폼
	private float dragZPos;			// 드래그하는 도중이 지켜야 하는 아이템의 Z값
	private Vector3 originPos;		// 원래 위치
	private GameObject temp;

	public GameObject TimerChecker;
	public float clickTime;


	/// <summary>
	/// Stores localPosition so ResetPos returns the item to its start inside its parent.
	/// </summary>
	public virtual void Awake()
	{
		myRigidbody		= rigidbody;
		myTransform		= transform;
		myGameObject	= gameObject;
		originPos		= transform.localPosition;

		dragZPos = myTransform.position.z - 0.05f;
			
		// 카메라를 가져오지 못했다면
		if( !cam ) cam = Camera.main;
		
		// 게임 오브젝트에 카메라가 없다면 강제로 종료
		if( !cam ) return;

		// 파일을 드래그 할 카메라 위치 설정
		camTransform = cam.transform;
		
		// 이동 불가능 설정
		canMove = false;
	}

	public virtual void ResetData()
	{
		canMove = false;
		
		ResetPos();
	}

	public virtual void ResetPos()
	{
		// 원래 위치로 복귀
		if( myTransform != null) myTransform.localPosition = originPos;
	}

	public virtual void StopProcess()
	{
		bStopProcess = true;
	}

	public virtual void Update()
	{
		if(canMove)
		{
			// 마우스에서 손을 뗐을 때
			if(Input.GetMouseButtonUp(0))
			{
				// Every release snaps the item back to its start, so a successful drop has to move
				// or hide it separately.
				pressSound.SetActive(false);
				if( temp != null) {
					Vector3 tempPosition = temp.transform.position;
					tempPosition.z = 0;
					temp.transform.position = tempPosition;
					temp=null;
				}
			
				if( release != null)	release.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				canMove = false;
				ResetPos();
				// Restarts the idle timer that the press stopped.
				this.TimerChecker.SendMessage("TimerStart",SendMessageOptions.DontRequireReceiver);
				
			}
		}
		else
		{
			// 마우스에서 손을 누르고 있을 때
			if(Input.GetMouseButtonDown(0))
			{
				clickTime = Time.time;
				ray=cam.ScreenPointToRay(Input.mousePosition);

				if(Physics.Raycast(ray,out hit,100)) // 레이를 끼고 있을때
				{
					// Presses while the game is paused are ignored, and clickTime was already
					// updated.
					if(Time.timeScale == 0) return;
					
					// 클릭한 아이템이 본 아이템과 같으면
					if( hit.transform.gameObject == myGameObject )
					{
						if( press != null) press.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
						Debug.Log("Time : "+Time.time+"Click Time : "+clickTime);
					
						temp = hit.transform.gameObject; // 클릭한 것을 다시 게임오브젝트 변환
					
					
					
						Vector3 hitPosition = hit.transform.position;
						// Pulls the item in front of the other items while it is held; release
						// sets z back to 0.
						hitPosition.z = -0.1f;
						hit.transform.position = hitPosition;
					
						pressSound.SetActive(true);
						canMove = true;
						
						if( sound_Click != null ) sound_Click.Play();
						
						gameObject.SendMessage("TwinkleStart",SendMessageOptions.DontRequireReceiver);
						this.TimerChecker.SendMessage("TimerStop",SendMessageOptions.DontRequireReceiver);
						// Twinkle runs for one second after each press.
						Invoke("TwinkleSendMessage", 1);
					}
					
				}
			}
		}
	} // update

	// 1초 후에 반짝거림 중지
	public virtual void TwinkleSendMessage()
	{
		gameObject.SendMessage("TwinkleStop",SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ClickProcess()
	{
		bStopProcess = false;
	}

	public virtual void FixedUpdate()
	{
		// Movement needs ClickProcess to clear bStopProcess, as well as a press on this item.
		if( bStopProcess ) return;
		
		if(!canMove) return;
			
		// 드래그 하기
		Vector3 mosPos = Input.mousePosition;
				
		// Uses the item's depth from the camera, so the item follows the pointer in its own plane.
		float dragZ = myTransform.position.z - camTransform.position.z;	// 아이템간 거리 간격 맞추기
		Vector3 mosPosZPos = cam.ScreenToWorldPoint(new Vector3(mosPos.x , mosPos.y, dragZ));
				
		Vector3 projectionMove = mosPosZPos - myTransform.position;
		// Moves through the rigidbody so the drop targets' trigger callbacks fire.
		myRigidbody.MovePosition( 

		  myRigidbody.position + projectionMove
	  
		);
	}

	public virtual void SetIndex( int index )
	{
		indexDragItem = index;
	}
}

using UnityEngine;

[System.Serializable]
public class s104C3_tunnel_select_game : MonoBehaviour {

	// 1~6 까지 정답값
	public	int	correctIndex;
	public	GameObject[]	checkItem;
	public	Camera	cam;
	public	GameObject	startActionItem;
	public	GameObject	successActionItem;
	public	GameObject	failActionItem;
	public	GameObject	manager;				// 게임매니저

	Ray	ray;						// 선택포인트
	RaycastHit	hit;					// 선택된 타겟

	// 실패한적이 있으면 이펙트, 효과음을 재생하지 않고 넘어갈 수 있도록 처리해주는 변수
	bool	bFailOnce;

	// 정답 처리가 이미 되었는지 여부
	bool	bSuccessDone;

	// 게임 시작하면서 시작 액션아이템 호출 ( 브금, Snowmobile 세팅, 텍스트 나오기
	public void	Start()
	{
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
	}

	// 클릭하면 Ray 발사 Raycast가 충돌 되었는지 처리하는 곳으로 바로 이동
	public void	Update()
	{
		if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{
			// On touch devices a drag also counts, so sliding a finger onto a tunnel selects it.
			if ( Input.touchCount > 0 )
			if ( Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved )
			{
				ray = cam.ScreenPointToRay ( Input.touches[0].position );
				if ( Physics.Raycast ( ray, out hit, 100 ) )
				{
					if ( Time.timeScale == 0 ) return;
					CheckProcess( hit );
				}
			}
		}
		else if ( Input.GetMouseButtonDown(0) )
		{
			ray = cam.ScreenPointToRay ( Input.mousePosition );
			if ( Physics.Raycast ( ray, out hit, 100 ) )
			{
				if ( Time.timeScale == 0 ) return;
				CheckProcess ( hit );
			}
		}
	}

	// 선택된 정답인지 체크해줌
	public	void	CheckProcess( RaycastHit	hit )
	{
		var	tempObject = hit.transform.gameObject;
		// Only objects listed in checkItem count. A hit on anything else does nothing.
		for ( var i = 0; i < checkItem.Length; i++ )
		{
			if ( checkItem[i] == tempObject )
			{
				// 선택된 Index 값이 정답 Index 값이 일치하는지 체크
				if ( i == correctIndex )
					SuccessStep();
				else
					FailStep();
			}
		}
	}

	/// <summary>
	/// CloseStep gets true only if no wrong tunnel was picked before, so the ice cube reward shows
	/// only on a first-try success.
	/// </summary>
	public	void	SuccessStep()
	{
		if ( bSuccessDone ) return;
		bSuccessDone = true;
		// snowmobile 이펙트 처리 초보자 실패 했으면 보내지지 않도록 하고, 효과음도 나오지 않도록함
		manager.SendMessage("CloseStep", !bFailOnce, SendMessageOptions.DontRequireReceiver );
		successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
	}

	public	void	FailStep()
	{
		bFailOnce = true;
		failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
	}
}

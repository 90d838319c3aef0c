/*
 * While bStart is set, a mouse press on an object tagged Player, CollisionBox, UFO or AppMgr
 * enlarges it. The release picks the outcome by tag, fires the matching action and, if bSaveData
 * is set, saves 0 to 3 under saveName. Idle time past waitTime shows the guide hand and sends
 * TwinkleStart to allObj, while a valid press hides the hand and sends TwinkleStop. OnEnable
 * resets the timer and fires the start action.
 */
using UnityEngine;

[System.Serializable]
public class touchManager_s105c0 : MonoBehaviour {

	RaycastHit	hit;
	Ray	ray;

	public	bool	bStart;			// 게임시작할지 판별
	public	float	waitTime = 5.0f;
	float	limitTime;				// 제한시간
	public	Camera	cam;
	public	bool		bSaveData;
	public	GameObject[]	allObj;

	public	GameObject	startAction;
	public	GameObject	successAction;
	public	GameObject	failAction;		// 매니저 실패
	public	GameObject	choiceAction1;	// 얘기를 좀더 들어볼지
	public	GameObject	choiceAction2;	// 얘기를 그만 들을지
	public	GameObject	waitAction;
	public	GameObject	guideHand;
	public	AudioSource	failSE;		// 실패 소리
	GameObject	hitGameObject;			// 선택한 게임오브젝트
	Vector3	hitOriginScale;			// 선택한 게임오브젝트의 크기
	public	string	saveName = string.Empty;

	public	void	OnEnable()
	{
		limitTime = waitTime;
		if ( this.startAction != null )
			this.startAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
	}

	public	void	Update()
	{
		if ( bStart == true )
		{
			ClickCheck();

			// The timer runs only while bStart is set and fires again every waitTime seconds until
			// a valid press resets it.
			limitTime -= Time.deltaTime;
			if ( limitTime < 0 )
			{
				if ( guideHand != null )
					guideHand.SetActive(true);
				for ( var i = 0; i < allObj.Length; i++ )
				{
					allObj[i].SendMessage("TwinkleStart", SendMessageOptions.DontRequireReceiver );
				}
				if ( waitAction != null )
					waitAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
				limitTime = waitTime;
			}
		}
	}

	public	void	ClickCheck()
	{
		ray = cam.ScreenPointToRay ( Input.mousePosition );

		// 클릭
		if ( Input.GetMouseButtonDown (0) && Physics.Raycast ( ray, out hit, 100 ) )
		{
			// Only a hit with another tag plays failSE; a press that hits nothing within 100 units
			// does nothing.
			if ( 
				hit.transform.gameObject.tag == "Player" ||
				hit.transform.gameObject.tag == "CollisionBox" ||
				hit.transform.gameObject.tag == "UFO" ||
				hit.transform.gameObject.tag == "AppMgr" )
			{
				limitTime = waitTime;
				if ( guideHand != null )
					guideHand.SetActive(false);
				for ( var i = 0; i < allObj.Length; i++ )
				{
					allObj[i].SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver );
				}
				// 선택된 오브젝트 확대
				hitGameObject = hit.transform.gameObject;
				// The enlargement adds 20 percent of the saved scale, so (1, 2, 1) becomes (1.2,
				// 2.4, 1.2), and the release restores the exact original.
				hitOriginScale = hitGameObject.transform.localScale;
				// 기본 np값을 유지 하면서 처리할 수 있도록...
				hitGameObject.transform.localScale = hitGameObject.transform.localScale + hitOriginScale * 0.2f;
				hitGameObject.SendMessage("PlayDisable", SendMessageOptions.DontRequireReceiver );
			}
			else
			{
				if ( failSE != null )
					failSE.Play();
			}
		}

		// 클릭 끝날때
		if ( Input.GetMouseButtonUp (0) && hitGameObject != null )
		{
			hitGameObject.transform.localScale = hitOriginScale;
			if ( hitGameObject.tag == "Player" )
			{
				bStart = false;		// GAME END
				successAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
				if ( bSaveData == true )
					PlayerPrefs.SetInt(saveName, 0 );
			}
			else if ( hitGameObject.tag == "CollisionBox" )
			{
				// Disabling the collider keeps the wrong box from being picked again while the
				// game goes on, since this branch leaves bStart set.
				hitGameObject.collider.enabled = false;		// 못선택하게 막아주는 역할
				failAction.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
				if ( bSaveData == true )
					PlayerPrefs.SetInt(saveName, 1 );
			}
			else if ( hitGameObject.tag == "UFO" )
			{
				bStart = false;		// GAME END
				choiceAction1.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
				if ( bSaveData == true )
					PlayerPrefs.SetInt(saveName, 2 );
			}
			else if ( hitGameObject.tag == "AppMgr" )
			{
				bStart = false;		// GAME END
				choiceAction2.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
				if ( bSaveData == true )
					PlayerPrefs.SetInt(saveName, 3 );
			}
			// Clearing the selection makes a later release without a new valid press do nothing.
			hitGameObject = null;
			if ( bSaveData == true )
				PlayerPrefs.Save();
		}
	}

	public	void	ClickEnable()
	{
		bStart = true;
	}

	public	void	ClickDisable()
	{
		bStart = false;
	}
}

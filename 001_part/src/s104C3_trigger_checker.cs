/*
 * While the timer is running, tapping the ice item makes it pop in size and slides the snowmobile
 * to its x, and idle time past delayWait fires the wait action. Triggers destroy ice items with a
 * particle effect. At the stop item, the snowmobile returns and the manager is asked for the next
 * step. TimerStart and TimerStop gate all of Update, including input.
 */
using UnityEngine;

[System.Serializable]
public class s104C3_trigger_checker : MonoBehaviour {

	public	Camera	cam;
	public	GameObject	snowmobile;
	public	GameObject	manager;				// 게임 매니저
	public	GameObject	waitActionItem;			// 게임 대기시 발생될 액션아이템
	public	float	delayWait = 10;			// 게임 대기 제한 시간
	public	GameObject	eff_touch;
	public	GameObject	eff_touch_parent;

	public	string	stopCheckItemName;
	public	string	iceCheckItemName;

	public	AudioSource	iceCubeSuccessSound;
	public	AudioSource	iceCubeFailSound;

	Ray	ray;
	RaycastHit	hit;
	Vector3	originPos;
	GameObject	particleClone;

	public	float	limitTime;
	bool	bTimerStart;

	Vector3	originScale;
	GameObject	hitTarget;

	public void Start()
	{
		// The start position is kept so the stop trigger can send the snowmobile back to this x.
		originPos = snowmobile.transform.position;
		limitTime = delayWait;
	}

	public void	Update()
	{
		if ( bTimerStart == false ) return;

		limitTime -= Time.deltaTime;
		// The countdown restarts after firing, so the wait action repeats every delayWait seconds
		// until an ice hit resets it.
		if ( limitTime < 0 )
		{
			limitTime = delayWait;
			waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver );
		}

		if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{
			if ( Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began )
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
			// Only this mouse path plays the fail sound when the ray hits nothing; a missed touch
			// stays silent.
			ray = cam.ScreenPointToRay ( Input.mousePosition );
			if ( Physics.Raycast ( ray, out hit, 100 ) )
			{
				if ( Time.timeScale == 0 ) return;
				CheckProcess ( hit );
			}
			else
				iceCubeFailSound.Play();
		}
	}

	public	bool	CheckProcess( RaycastHit	hit )
	{
		if ( hit.transform.gameObject.name == iceCheckItemName )
		{
			limitTime = delayWait;
			iceCubeSuccessSound.Play();

			// A repeat tap on the item still being scaled resets the timer and plays the sound but
			// starts no new tweens.
			if ( hit.transform.gameObject == hitTarget )
				return false;

			hitTarget = hit.transform.gameObject;
			originScale = hit.transform.localScale;

			iTween.Stop(snowmobile);
			iTween.Stop(hitTarget);

			iTween.MoveTo (snowmobile, iTween.Hash("x", hit.transform.position.x, "time", 2.0f));
			// The 10 percent pop chains through CompleteSizeUp, which shrinks it back to the saved
			// scale, and CompleteSizeOrigin, which clears hitTarget so the item can be tapped
			// again.
			iTween.ScaleTo (hitTarget, iTween.Hash("scale", originScale * 1.1f, "time", 0.1f, "oncomplete", "CompleteSizeUp", "oncompletetarget", this.gameObject));

			return true;
		}
		return false;
	}

	public	void	CompleteSizeUp()
	{
		iTween.ScaleTo (hitTarget, iTween.Hash("scale", originScale, "time", 0.1f, "oncomplete", "CompleteSizeOrigin", "oncompletetarget", this.gameObject));
	}

	public	void	CompleteSizeOrigin()
	{
		hitTarget = null;
	}

	// 눈 치우는 Check
	public	void	OnTriggerEnter(Collider other)
	{
		Quaternion	euler = new Quaternion();
		if ( other.gameObject.name == stopCheckItemName )
		{
			euler = new Quaternion(0, 0, 0, 0);
			Destroy(other.gameObject);
			iTween.MoveTo (snowmobile, iTween.Hash("x", originPos.x, "time", 1.0f));
			if ( manager != null )
				manager.SendMessage("PlayNextStep", SendMessageOptions.DontRequireReceiver );
		}
		else if ( other.gameObject.name == iceCheckItemName )
		{
			limitTime = delayWait;
			// The particle is raised 0.5 above the ice item, tilted to 90 on x and parented under
			// eff_touch_parent before the item is destroyed.
			particleClone = Instantiate(eff_touch, other.transform.position, euler);
			particleClone.transform.position = new Vector3( particleClone.transform.position.x, particleClone.transform.position.y + 0.5f, particleClone.transform.position.z );
			particleClone.transform.eulerAngles = new Vector3 ( 90, particleClone.transform.eulerAngles.y, particleClone.transform.eulerAngles.z );
			particleClone.SetActive(true);
			particleClone.gameObject.transform.parent = eff_touch_parent.gameObject.transform;
			Destroy(other.gameObject);
		}
	}

	// 눈 치우는 곳 게임 시작전에는 Timer 체크 안하한도륵 처리
	public	void	TimerStop()
	{
		bTimerStart = false;
	}

	// Icecube 찾는 게임 시작하면 Timer 체크 시작되도륵 처리
	public	void	TimerStart()
	{
		bTimerStart = true;
		limitTime = delayWait;
	}
}

/*
 * Runs a lullaby activity in which tapping instrument objects turns their parts of a song on and
 * off. It starts in guide mode: only checkItem[guideItemIndex] counts, and its own track plays
 * until the track ends or the item is tapped again. After that, StartSong plays the main song with
 * every instrument track muted; an odd tap count unmutes an instrument and an even count mutes it.
 * Outside guide mode, waitActionItem receives the hitCount array every five seconds. A tap that
 * hits nothing spawns a touch effect at the ray origin.
 */
using UnityEngine;

public class ep207C3_Controller_sleep_song_player : MonoBehaviour {
	
	Ray ray;
	RaycastHit hit;
	/// <summary>
	/// Tap count for each checkItem index; its parity sets the instrument state, and odd means
	/// audible.
	/// </summary>
	int[] hitCount;
	
	public Camera cam;
	public GameObject[] checkItem;
	public GameObject[] playActionItem;
	public GameObject[] stopActionItem;
	public GameObject startActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;
	// 강사소개
	public GameObject[] instrument_introduce;
	// 인터랙션 터치 이펙트
	public GameObject eff_touch;
	// action complete item
	public GameObject guideSuccessActionItem;
	public GameObject guideEndActionItem;

	public int guideItemIndex;

	public AudioSource sleepsong;
	public AudioSource[] sleepsong_instrument;
	bool bGuideMode = true;
	bool bGuideAudioPlay;
	bool bGameAudioPlay;
	bool bGameEnd;
	
	float limitTime = 5.0f;
	float startTime = 5.0f;

	
	// Use this for initialization
	void Start () {
		startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		
		hitCount = new int[checkItem.Length];
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If the guide track ends on its own, guide mode closes just as a second tap would: the
		// count resets to 0 and guideEndActionItem starts.
		if(bGuideAudioPlay == true)
		{
			if(sleepsong_instrument[guideItemIndex].isPlaying == false)
			{
				bGuideAudioPlay = false;
				bGuideMode = false;
				
				hitCount[guideItemIndex] = 0;
				sleepsong_instrument[guideItemIndex].Stop();
				
				guideEndActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(bGameAudioPlay == true)
		{
			if(sleepsong.isPlaying == false)
			{
				bGameAudioPlay = false;
				bGameEnd = true;
			}
		}

		if(bGameEnd == true)
		{
			bGameEnd = false;
			
			// action complete ui on
			endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}


		// Counts down from 5 seconds. For example, after 5.02 s limitTime drops below 0, resets to
		// 5 and the current hitCount array is sent.
		if(bGuideMode == false)
		{
			limitTime -= Time.deltaTime;
			if(limitTime < 0)
			{
				limitTime = startTime;
				
				waitActionItem.SendMessage("ActionStart", hitCount,SendMessageOptions.DontRequireReceiver);
			}
		}


		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0)
			{
				// Acts on the first touch only when it ends or is cancelled, so one tap counts
				// once.
				if(Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
				{
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray,out hit,100))
						CheckProcess(hit);
					else
						AttachTouchEffect(ray);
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
				else
					AttachTouchEffect(ray);
			}
		}
	}

	// attach touch effect
	public void AttachTouchEffect(Ray ray)
	{
		GameObject eff_clone = Instantiate(eff_touch, ray.origin, Quaternion.identity);
		eff_clone.SetActive(true);
	}
	
	public void CheckProcess(RaycastHit hit)
	{
		if(hit.transform.gameObject.tag == "CollisionBox")
		{
			CheckSelectIndex(hit.transform.gameObject);
		}
	}
	
	public void CheckSelectIndex(GameObject hitObj)
	{
		int index = -1;

		for(int i=0; i<checkItem.Length; i++)
		{
			if(checkItem[i] == hitObj)
				index = i;
		}

		if(index < 0)
			return;

		if(bGuideMode == true)
		{
			if(index == guideItemIndex)
				hitCount[index] += 1;
			else
				return;
		}
		else
			hitCount[index] += 1;

		// stop action
		if((hitCount[index]%2) == 0)
		{
			// For example, a second guide tap makes the count 2, ends guide mode and resets the
			// count to 0, so odd/even tracking starts again from zero.
			if(bGuideMode == true)
			{
				bGuideMode = !bGuideMode;
				bGuideAudioPlay = false;
				
				hitCount[index] = 0;
				sleepsong_instrument[index].Stop();

				// l_ok target ui action : complete voice
				guideEndActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			}
			
			stopActionItem[index].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

			// volume mute
			sleepsong_instrument[index].volume = 0;
		}
		else
		{
			// In guide mode the guide track starts here. Outside guide mode only a count of 1
			// opens the introduction, so later odd taps just unmute.
			if(bGuideMode == true)
			{
				sleepsong_instrument[index].Play();

				// l_ok target ui action : guide voice
				guideSuccessActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

				bGuideAudioPlay = true;
			}
			else if(hitCount[index] == 1)
			{
				// introduce item
				instrument_introduce[index].SetActive(true);
			}

			playActionItem[index].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

			// volume on
			sleepsong_instrument[index].volume = 1;
		}
	}

	public void StartGuide()
	{
		// set collider
		checkItem[guideItemIndex].collider.enabled = true;
	}

	public void StartSong()
	{
		// set collider
		for(int i=0; i<checkItem.Length; i++)
			checkItem[i].collider.enabled = true;

		// play sound true
		sleepsong.Play();
		sleepsong.volume = 0.5f;

		// instruments play muted
		for(int i=0; i<sleepsong_instrument.Length; i++)
		{
			// Every instrument track starts in the same frame as the song at volume 0, so tapping
			// later only changes the volume.
			sleepsong_instrument[i].Play();
			sleepsong_instrument[i].volume = 0;
		}

		bGameAudioPlay = true;
	}
	
}

/*
 * Runs a flying stage. While touch input is on, a click lifts the hero by jumpDistance, unless the
 * hero is at maxY or the last accepted click was under delayTime ago. While play mode is on and no
 * jump is running, the hero sinks each frame and is clamped at minY, which fires a throttled
 * warning that slows the map. Obstacles report hits by object name to the fail and success
 * handlers, which pick a dialog and a face expression.
 */
using UnityEngine;

[System.Serializable]
public class GameController_227C2 : MonoBehaviour
{
	public GameObject hero;

	public FaceAnimation_227C2 faceAnimaiton;
	
	public ScrollMap_222C1 sMap;
	
	public bool isTouchListener;
	
	public WaitingMessage waitMessage;
	
	/// <summary>
	/// On the first upstream or rock failure, element 0 of that dialog list is shown; later
	/// failures pick from index 1 onward.
	/// </summary>
	bool isFirstCommentUpstream = true;
	bool isFirstCommentRock = true;

	float minY = 1;
	float maxY = 2.5f;
	float downSpeed = 0.25f;
	public bool isJumpMode;
	float jumpDistance = 0.5f;
	float delayTime = 0.3f;
	float touchTime;
	
	public bool isPlayMode;

	
	public GameObject[] dialogSuccess;
	public GameObject[] dialogFailUpstream;
	public GameObject[] dialogFailWaterbomb;
	public GameObject[] dialogFailRock;
	
	public GameObject dialogHot;
	float dialogHotInterval;
	
	void Start ()
	{		
	}
	
	
	void Update ()
	{
		if(isTouchListener)
		{
			if(Input.GetMouseButtonDown(0))
			{
				// With delayTime 0.3, a click 0.2 s after the previous accepted one is ignored.
				if(hero.transform.position.y >= maxY || (Time.time - touchTime) < delayTime)
				{
				}else
				{					
					touchTime = Time.time;
					HeroJump();
				}
			}
		}
		
		if(isPlayMode == true && !isJumpMode)
		{
			HeroDown();
		}
	}
	
	public virtual void HeroJump ()
	{
		if(isJumpMode == true)
		{
			// A click during a jump stops the running tween before starting a new one from the
			// current height.
			iTween.Stop(hero.gameObject);
		}
		// isJumpMode pauses sinking until EndJump clears it when the tween completes.
		isJumpMode = true;	
		
		iTween.MoveBy(hero.gameObject, 
						iTween.Hash("y", jumpDistance,
						"time", 0.3f, 
						"delay", 0f, 
						"islocal", false,
						"easeType", iTween.EaseType.easeOutCirc ,
						"oncomplete", "EndJump", 
						"oncompletetarget", gameObject
						));
		waitMessage.WaitingRestart();			
	}
	
	public virtual void EndJump ()
	{
		isJumpMode = false;
	}
	
	public virtual void HeroDown ()
	{
		Vector3 heroPosition = hero.transform.position;
		// At a downSpeed of 0.25, the hero falls from 2.5 to 1 in six seconds.
		heroPosition.y -= downSpeed * Time.deltaTime;
		hero.transform.position = heroPosition;
		
		if(hero.transform.position.y < minY)
		{
			DialogHot();
			heroPosition = hero.transform.position;
			heroPosition.y = minY;
			hero.transform.position = heroPosition;
		}else
		{
			// Map speed goes back to 5 whenever the hero is above the floor; DialogHot lowers it
			// to 2.
			sMap.SetSpeed(5);
		}
	}
	
	public virtual void EndingHeroDown ()
	{
		DisablePlayMode();
		sMap.SetSpeed(5);
		iTween.MoveTo(hero.gameObject, iTween.Hash("y", minY, "easeType", "linear","time", 2));
		
	}
	
	public virtual void ColliderFailAction (string target)
	{
		switch(target.ToString())
		{
		case "upstream(Clone)":
			if(!isFirstCommentUpstream)
			{
				// Index 0 is skipped because it is the first comment, so this list needs at least
				// two entries.
				dialogFailUpstream[Random.Range(1,dialogFailUpstream.Length)].SetActive(true);
				faceAnimaiton.StartAnger();
			}else
			{
				dialogFailUpstream[0].SetActive(true);
				isFirstCommentUpstream = false;
			}
		break;
		
		case "waterbomb(Clone)":
			dialogFailWaterbomb[Random.Range(0,dialogFailWaterbomb.Length)].SetActive(true);
			faceAnimaiton.StartAnger();
		break;
		
		case "rockCore":
			if(!isFirstCommentRock)
			{
				dialogFailRock[Random.Range(1,dialogFailRock.Length)].SetActive(true);
				faceAnimaiton.StartSad();
			}else
			{
				dialogFailRock[0].SetActive(true);
				isFirstCommentRock = false;
			}
		break;
		}
	}

	public virtual void ColliderSuccessAction (string target)
	{
		switch(target.ToString())
		{
		case "upstream(Clone)":
			dialogSuccess[1].SetActive(true);
			faceAnimaiton.StartSmall();
		break;

		case "rockCore":
			dialogSuccess[0].SetActive(true);
			faceAnimaiton.StartSmall();
		break;
		
		case "waterbomb(Clone)":
			dialogSuccess[1].SetActive(true);
			faceAnimaiton.StartSmall();
		break;
		}
		
	}
	
	public virtual void DialogHot ()
	{
		// Shows the hot dialog and slows the map at most once every 3 seconds.
		if((Time.time - dialogHotInterval) >= 3)
		{
			dialogHot.SetActive(true);
			dialogHotInterval = Time.time;
			sMap.SetSpeed(2.0f);
		}
	}
	
	public virtual void DisableJumpMode ()
	{
		isJumpMode = false;
	}
	
	public virtual void EnableJumpMode ()
	{	
		isJumpMode = true;
	}
	
	public virtual void DisablePlayMode ()
	{
		isPlayMode = false;
	}
	
	public virtual void EnablePlayMode ()
	{	
		isPlayMode = true;
	}
	
	public virtual void DisableTouchListener ()
	{
		isTouchListener = false;
	}
	
	public virtual void EnableTouchListener ()
	{	
		isTouchListener = true;
	}
	
	public virtual void End ()
	{
		
	}
}

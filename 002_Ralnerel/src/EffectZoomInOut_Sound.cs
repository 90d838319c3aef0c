using UnityEngine;

/// <summary>
/// Grows the scale by zoomInRate and shrinks it by zoomOutRate, each relative to the scale at
/// Start, with optional sounds and optional looping.
/// </summary>
public class EffectZoomInOut_Sound : MonoBehaviour
{
	public float zoomInRate; 					//커지는 비율
	public float zoomOutRate;					//작아지는 비율
	public float playTime;						//커졌다가 작아지는 시간
	public float zoomoutDelayTime;				//zoom이 벌어지는 delay 시간....
	public iTween.EaseType easeType;			//속도 조절 종류 : http://itween.pixelplacement.com/documentation.php EasingFunctions
	
	public bool bLoop = false;					//커졌다가 자동으로 작아지게한다. OnEnable에서 활성화가 된다. OFF할때는 다음처럼하면된다. iTween.Stop(gameobject); gameobject.transform.localScale = minScale;
	public int loopCount = 0;
	
	public AudioSource sndZoomIn = null;		//커질 때 소리
	public AudioSource sndZoomOut = null;		//작아질 때 소리
	public bool isPlayCheck = false;			//연속소리내기 처리.....
	public GameObject[] GuideHands = null;		//활성화혹은 비활성화될 객체들.....
	
	
	private Vector3 maxScale;					//커질 때 스케일
	private Vector3 minScale;					//작아질 때 스케일
	
	private bool isLoop = false; 				//ZoomIn Effect 반복 옵션
	private float delayTime = 0.0f;
	private int effectPlayCount = 0;
	
	//-------------------------------------------------------------------------------
	void Start()
	{
		// Both targets are fixed at Start, so later changes to localScale or to the rates are not
		// picked up.
		maxScale = transform.localScale * zoomInRate;				//커질 때 스케일
		minScale = transform.localScale * zoomOutRate;				//작아질 때 스케일
	}
	
	//-------------------------------------------------------------------------------
	void Update()
	{
	}
	
	//-------------------------------------------------------------------------------
	private void ActionStart()
	{
		isLoop = bLoop;										// ZoomIn Effect 반복 옵션
		effectPlayCount = 0;
		delayTime = zoomoutDelayTime;						//zoom이 벌어지는 delay 시간....
		PlayZoomInEffect();
		
		// GuideHands must not be null here; only its null entries are skipped.
		for(int i = 0; i < GuideHands.Length; i++)
		{
			if(GuideHands[i] != null)
				GuideHands[i].SetActive(true);
		}
	}
	
	//-------------------------------------------------------------------------------
	private void ActionStartBig()
	{
		isLoop = false;
		effectPlayCount = 0;
		delayTime = 0;
		PlayZoomInEffect();
	}
	
	//-------------------------------------------------------------------------------
	private void ActionStartSmall()
	{
		isLoop = false;
		effectPlayCount = 0;
		delayTime = 0;
		if(sndZoomOut != null)
			sndZoomOut.Play();
		
		PlayZoomOutEffect();
	}
	
	//-------------------------------------------------------------------------------
	private void ActionStop()
	{
		iTween.Stop(gameObject);
  		gameObject.transform.localScale = minScale;
	}
	
	//-------------------------------------------------------------------------------
	private void PlayZoomInEffect()
	{
		if(isLoop)
		{
			if(sndZoomIn != null)
			{
				// With isPlayCheck on, the sound is not restarted while it is still playing;
				// otherwise overlapping one-shots can stack up on each loop.
				if(isPlayCheck)
				{
					if(!sndZoomIn.isPlaying)
						sndZoomIn.Play();
				}
				else
				{
					sndZoomIn.PlayOneShot(sndZoomIn.clip); 
				}
			}
			
			//키울 때 scale 값... 걸린 시간.... oncomplete(끝났을 때 함수 호출, 없음...), oncompletetarget(연결된 스크립트를 가진 게임 오브젝트)
			iTween.ScaleTo(gameObject, iTween.Hash("scale",maxScale, "time",playTime, "easetype",easeType, "oncomplete", "PlayZoomOutEffect", "oncompletetarget",this.gameObject));
		}
		else
		{
			if(sndZoomIn != null)
				sndZoomIn.Play();
			
			iTween.ScaleTo(gameObject, iTween.Hash("scale",maxScale, "time",playTime, "easetype",easeType));
		}
		
		// The count goes up once per grow, so loopCount limits how many full grow-and-shrink
		// cycles run.
		effectPlayCount++;
	}
	
	//-------------------------------------------------------------------------------
	private void PlayZoomOutEffect()
 	{
		// A loopCount of 0 means unlimited. For example, loopCount 3 gives 3 grows and the third
		// shrink stops the loop.
		if(isLoop && (loopCount == 0 || loopCount > effectPlayCount))
		{
			//줄일 때 scale 값... 걸린 시간.... oncomplete(끝났을 때 함수 호출, 없음...), oncompletetarget(연결된 스크립트를 가진 게임 오브젝트)
			iTween.ScaleTo(gameObject, iTween.Hash("scale",minScale, "time",playTime, "delay",delayTime, "easetype",easeType, "oncomplete", "PlayZoomInEffect", "oncompletetarget",this.gameObject));
		}
		else
		{
			iTween.ScaleTo(gameObject, iTween.Hash("scale",minScale, "time",playTime, "delay",delayTime, "easetype",easeType));
		}
  	}
}

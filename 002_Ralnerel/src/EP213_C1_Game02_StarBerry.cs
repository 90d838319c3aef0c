using UnityEngine;
using System.Collections;

/// <summary>
/// Moves StarBerry between HarvestPosition and DefaultPosition with iTween. While isFollow is set,
/// it also eases this object toward DefaultPosition every frame.
/// </summary>
public class EP213_C1_Game02_StarBerry : MonoBehaviour {

	public GameObject StarBerry;				// 움직이는 별열매
	public GameObject HarvestPosition;			// 수확 위치
	public GameObject DefaultPosition;			// 별열매 위치
	public bool isTouched;						// 이중 터치 방지
	public bool isFollow;						// 별열매 위치를 따라다니기

    //--- For Lerp
    public float fTimeCount;
    public float journeyLength;

    public float[] nActionTypeArray = {1, 2, 3, 5};
	public GameObject[] SE_ActionTypes;
    //---
    public float fMoveActionNuber = 3f;
	public float fMoveTime = 1f;				// 제자리로 돌아가는 속도(초)
	public string strEaseType = "easeInQuad";	// 움직이는 타입
	public float fTouchDelayTime = 0.5f;		// 터치가능 시간
    public float speed = 0.1f;                  // 별열매 위치를 따라갈때의 속도
    public float fMinDistance = 0.01f;          // 별열매 위치과의 최소거리. 이 거리보다 작으면 딱 붙임

	void Start () {
        // Distance between Start position and End position
        journeyLength = Vector3.Distance(StarBerry.transform.position, DefaultPosition.transform.position);
	}

    void Update()
    {
        // 별열매를 잡은 상태라면 제자리로 이동
        if (isFollow)
        {
            // Distance between Start position and End position
            journeyLength = Vector3.Distance(StarBerry.transform.position, DefaultPosition.transform.position);
            // Besides snapping when close, this threshold keeps journeyLength above zero before it
            // is used as a divisor below.
            if (journeyLength > fMinDistance)
            {
                // Elapsed time since the follow started
                fTimeCount = fTimeCount + Time.deltaTime;

                // Distance moved = time * speed.
                float distCovered = (journeyLength * fTimeCount) * speed;

                // Set our position as a fraction of the distance between the markers.
                float fracJourney = distCovered / journeyLength;

                gameObject.transform.position = Vector3.Lerp(StarBerry.transform.position, DefaultPosition.transform.position, fracJourney);
            }
            else if(journeyLength <= fMinDistance)
            {
                // Resetting here makes the next follow start from a zero fraction again.
                fTimeCount = 0;
                gameObject.transform.position = DefaultPosition.transform.position;
            }
        }
    }

    // 우선 별을 따라가는 움직임을 위해서 처음 시간을 0으로 설정
    public void MoveStarBerry()
    {
        fTimeCount = 0;
    }

	// 별열매 위치로 이동
	public void GoDefaultPosition(){
		isFollow = false;
		// The berry cannot be touched while returning; GoHarvestPosition turns the collider back
		// on.
		StarBerry.collider.enabled = false;

		// Stops any running tween so two MoveTo calls never drive the berry at once.
		iTween.Stop(StarBerry);
		
		// 별열매 위치로 이동
		iTween.MoveTo(StarBerry, iTween.Hash("position", DefaultPosition.transform,
                                                                "time", fMoveTime,
                                                                "easetype", strEaseType,
                                                                "oncomplete", "GoDefaultPositionComplete",
                                                                "oncompletetarget", this.gameObject
		));

		StarBerry.GetComponent<Animator>().SetFloat("ActionType", fMoveActionNuber); 
		StarBerry.GetComponent<Animator>().Play("Action");
	}

	// 별열매 위치로 이동후 처리.
	void GoDefaultPositionComplete()
	{
		// Following resumes only after the return tween has finished.
		isFollow = true;
	}

	// 수확위치로 이동
	public void GoHarvestPosition(){
		isFollow = false;
		StarBerry.collider.enabled = true;
		
		iTween.Stop(StarBerry);
		
		// 수확 위치로 이동
		iTween.MoveTo(StarBerry, iTween.Hash("position", HarvestPosition.transform,
                                                                "time", fMoveTime,
                                                                "easetype",strEaseType
		));

		StarBerry.GetComponent<Animator>().SetFloat("ActionType", fMoveActionNuber); 
		StarBerry.GetComponent<Animator>().Play("Action");
	}
	
	// 별열매 액션.
	public void PlayAction(){
		// isTouched blocks repeat touches until TouchDelay clears it fTouchDelayTime seconds
		// later.
		if(!isTouched)
		{
			isTouched = true;
            // The index is drawn over nActionTypeArray but also used for SE_ActionTypes, so a
            // non-empty SE_ActionTypes needs at least as many entries. The int Range excludes its
            // max, so with four types the index is 0 to 3.
            int ieRandomMotion = Random.Range(0,nActionTypeArray.Length);
            if (SE_ActionTypes != null && SE_ActionTypes.Length > 0)
			    SE_ActionTypes[ieRandomMotion].audio.Play();

            StarBerry.GetComponent<Animator>().SetFloat("ActionType", nActionTypeArray[ieRandomMotion]); 
			StarBerry.GetComponent<Animator>().Play("Action");
			StartCoroutine("TouchDelay");
		}
	}
	
	// 터치딜레이.
	IEnumerator TouchDelay() {
		yield return new WaitForSeconds(fTouchDelayTime);
		isTouched = false;
	}
}

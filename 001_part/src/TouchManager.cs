/*
 * Waits for a press or touch release on myCollider, or for the autoPlay countdown, then broadcasts
 * ActionStart to successActionItem; outside replayMode it fires once and hides the collider.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
	Ray ray;
	RaycastHit hit;


	bool bActionStart=true;

	float limitTime = 30.0f;

	public Camera cam = null;

	public GameObject successActionItem = null;
	public GameObject myCollider = null;

	public bool autoPlay = false;
	public float delayTime = 0.0f;

	public bool replayMode=false;


	void Update ()
	{

		if(bActionStart==false)
			return;


		// autoPlay fires when delayTime drops below zero and stops listening even in replayMode,
		// since bActionStart is cleared before ActionPlay runs.
		if(autoPlay)
		{
			delayTime -= Time.deltaTime;
			if(delayTime<0)
			{
				bActionStart = false;
				ActionPlay();
			}
		}

		// Mobile reacts to the first touch ending or being cancelled, and other platforms react on
		// mouse button down.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
           if (Input.touchCount > 0)
              if ((Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled))
               {    
					ray = cam.ScreenPointToRay(Input.touches[0].position);
					if(Physics.Raycast(ray, out hit, 100.0f))
					{
						// Hits while timeScale is 0 are ignored.
						if(Time.timeScale==0)
							return;
	
						CheckProcess(hit);
					}
					
               }
        }
        else
        {
             if (Input.GetMouseButtonDown(0))
             {    

				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100.0f))
				{
					if(Time.timeScale==0)
						return;

					CheckProcess(hit);
				}
				
             }
        }
     

	}

	void CheckProcess(RaycastHit hit)
	{
		if(	hit.transform.gameObject == myCollider)
		{
			ActionPlay();
		}
	}


	public void ActionPlay()
	{
		if(replayMode == false)
		{
			bActionStart = false;
			myCollider.SetActive(false);
		}
		successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

	}
}

/*
 * Makes a single choice among three groups of three colliders. While bStart is set, a held left
 * button raycasts up to 100 units each frame. A hit on any collider of a group plays touchSound
 * and disables all nine colliders. It then stores the group index in PlayerPrefs, stops clicks and
 * the timer, swaps toucheff for camCutScene, and sends ActionStart to the hit object and
 * SuccessAction. A hit outside the groups changes nothing, and the check repeats next frame.
 */
using UnityEngine;

public class touchManager_s105c2_direct_boots : MonoBehaviour
{
	public Camera cam;		
	public Ray ray;			
	public RaycastHit hit;		
	GameObject hitGameObject;
	
	
	public GameObject[] CheckCollider_fire;
	public GameObject[] CheckCollider_police;
	public GameObject[] CheckCollider_ambulance;
	
	public GameObject camCutScene;				
	public bool bStart = true; 				
	public GameObject SuccessAction; 		
	
	
	float limitTime;						
	public float delayTime;					
	public GameObject waitDialog; 			
	public bool bTime = true;				
	
	public GameObject toucheff;
	public AudioSource touchSound;
	
	
	public virtual void Start()
	{
		// Counting starts from delayTime. Before Start runs, limitTime is 0.
		limitTime = delayTime;
		
		toucheff.SetActive(true);
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		if(bStart) ClickCheck();
		if (bTime) TimeCheck();
		
	}
	
	
	
	public virtual void  ClickCheck ()
	{
		// GetMouseButton is true on every held frame; the pick clears bStart, so a held press is
		// handled once (until EnableClick).
		if( Input.GetMouseButton(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if( Physics.Raycast(ray, out hit, 100)) 
			{
				hitGameObject = hit.transform.gameObject;
				bool bChosen = false;
				
				
				// Each array needs at least three entries, because indices 0 to 2 are compared
				// here and in the loops below.
				if(hitGameObject == CheckCollider_fire[0] || hitGameObject == CheckCollider_fire[1] || hitGameObject == CheckCollider_fire[2])
				{
					touchSound.Play();
					// Physics.Raycast skips disabled colliders, so after EnableClick no group can
					// be picked again.
					for( int i=0; i<3; i++)
					{
						CheckCollider_fire[i].collider.enabled = false;
						CheckCollider_police[i].collider.enabled = false;
						CheckCollider_ambulance[i].collider.enabled = false;
					}
					
					// The fire group is stored as 0, police as 1 and ambulance as 2. Save writes
					// the value at once instead of waiting for quit.
					PlayerPrefs.SetInt("S105C2_boots",0);
					bChosen = true;
					PlayerPrefs.Save();
				}
				else if(hitGameObject == CheckCollider_police[0] || hitGameObject == CheckCollider_police[1] || hitGameObject == CheckCollider_police[2])
				{
					touchSound.Play();
					for( int i=0; i<3; i++)
					{
						CheckCollider_fire[i].collider.enabled = false ;
						CheckCollider_police[i].collider.enabled = false;
						CheckCollider_ambulance[i].collider.enabled = false;
					}
					
					
					PlayerPrefs.SetInt("S105C2_boots",1);
					bChosen = true;
					PlayerPrefs.Save();
				}
				else if(hitGameObject == CheckCollider_ambulance[0] || hitGameObject == CheckCollider_ambulance[1] || hitGameObject == CheckCollider_ambulance[2])
				{
					touchSound.Play();
					for( int i=0; i<3; i++)
					{
						CheckCollider_fire[i].collider.enabled = false ;
						CheckCollider_police[i].collider.enabled = false;
						CheckCollider_ambulance[i].collider.enabled = false;
					}
					
					PlayerPrefs.SetInt("S105C2_boots",2);
					bChosen = true;
					PlayerPrefs.Save();
				}
				
				
				
				
				// These steps run only when one of the three groups was picked.
				if(!bChosen) return;
				bTime = false;
				bStart = false;
				toucheff.SetActive(false);
				camCutScene.SetActive(true);
				
				hitGameObject.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				SuccessAction.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver); 
			}			
		}
	}
	public virtual void  EnableClick ()
	{
		bStart = true;

	}
	
	/// <summary>
	/// Unlike the click check, this does not test bStart. For example, with delayTime 8, the dialog
	/// reopens about every 8 seconds until a pick clears bTime.
	/// </summary>
	public virtual void  TimeCheck ()
	{
		limitTime -= Time.deltaTime;
		
		if(limitTime < 0)
		{
			limitTime = delayTime;
			waitDialog.SetActive(true);
		}
	}
}

/*
 * Lets the player pick one of three sets of three colliders: bear, rabbit or dinosaur. While
 * bStart is set, a held left button raycasts each frame. Hitting any collider of a set plays
 * touchSound and turns off all nine colliders. It then saves the set index under the S105C2_dora
 * key, stops clicks and the timer, hides toucheff, shows camCutScene, and sends ActionStart to the
 * hit object and SuccessAction.
 */
using UnityEngine;

public class touchManager_s105c2_direct_dora : MonoBehaviour
{
	public Camera cam;		
	public Ray ray;			
	public RaycastHit hit;		
	GameObject hitGameObject;
	
	
	/// <summary>
	/// All three arrays need at least three elements, because indices 0 to 2 are read directly.
	/// </summary>
	public GameObject[] CheckCollider_bear;
	public GameObject[] CheckCollider_rabbit;
	public GameObject[] CheckCollider_dinosaur;
	
	public GameObject camCutScene;				
	public bool bStart = true; 				
	public GameObject SuccessAction; 		
	
	
	float limitTime;						
	public float delayTime;					
	public GameObject waitDialog; 			
	public bool bTime = true;				
	
	public GameObject toucheff;
	public AudioSource touchSound;
	
	
	/// <summary>
	/// The wait countdown starts at delayTime. Until then limitTime is 0.
	/// </summary>
	public virtual void Start()
	{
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
		// GetMouseButton is true on every held frame. A pick clears bStart, so a long press
		// chooses only once.
		if( Input.GetMouseButton(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if( Physics.Raycast(ray, out hit, 100)) 
			{
				hitGameObject = hit.transform.gameObject;
				bool bChosen = false;
				
				
				if(hitGameObject == CheckCollider_bear[0] || hitGameObject == CheckCollider_bear[1] || hitGameObject == CheckCollider_bear[2])
				{
					touchSound.Play();
					// Disabled colliders are ignored by the raycast, so the choice cannot change
					// after EnableClick re-arms clicks.
					for( int i=0; i<3; i++)
					{
						CheckCollider_bear[i].collider.enabled = false;
						CheckCollider_rabbit[i].collider.enabled = false;
						CheckCollider_dinosaur[i].collider.enabled = false;
					}
					
					// The index is 0 for bear, 1 for rabbit and 2 for dinosaur. Save writes it
					// right away.
					PlayerPrefs.SetInt("S105C2_dora",0);
					bChosen = true;
					PlayerPrefs.Save();
				}
				else if(hitGameObject == CheckCollider_rabbit[0] || hitGameObject == CheckCollider_rabbit[1] || hitGameObject == CheckCollider_rabbit[2])
				{
					touchSound.Play();
					for( int i=0; i<3; i++)
					{
						CheckCollider_bear[i].collider.enabled = false ;
						CheckCollider_rabbit[i].collider.enabled = false;
						CheckCollider_dinosaur[i].collider.enabled = false;
					}
					
					
					PlayerPrefs.SetInt("S105C2_dora",1);
					bChosen = true;
					PlayerPrefs.Save();
				}
				else if(hitGameObject == CheckCollider_dinosaur[0] || hitGameObject == CheckCollider_dinosaur[1] || hitGameObject == CheckCollider_dinosaur[2])
				{
					touchSound.Play();
					for( int i=0; i<3; i++)
					{
						CheckCollider_bear[i].collider.enabled = false ;
						CheckCollider_rabbit[i].collider.enabled = false;
						CheckCollider_dinosaur[i].collider.enabled = false;
					}
					
					PlayerPrefs.SetInt("S105C2_dora",2);
					bChosen = true;
					PlayerPrefs.Save();
				}
				
				
				
				
				// Runs only when one of the group objects was chosen.
				if(!bChosen) return;
				// Reached only after a set was chosen. Misses return early and leave clicks and
				// the timer running.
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
	
	public virtual void  TimeCheck ()
	{
		limitTime -= Time.deltaTime;
		
		// This does not test bStart. For example, with delayTime 6, the dialog opens about every 6
		// seconds until a pick clears bTime.
		if(limitTime < 0)
		{
			limitTime = delayTime;
			waitDialog.SetActive(true);
		}
	}
}

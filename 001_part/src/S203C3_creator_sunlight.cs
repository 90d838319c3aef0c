/*
 * Spawns a cloud at a random spot, fades it in, and lets the player tap it to bring a sunlight
 * object back to where it started. Create picks one random index that selects both the cloud spot
 * in transform_cloud and the sunlight target in sunlight_step, and saves the sunlight's start
 * position first. Update raycasts each touch or click and starts CheckProcess, which acts only
 * when the hit is the current cloud. The sunlight's return move ends in CompleteMoving, which
 * reports success to the controller.
 */
using UnityEngine;
using System.Collections;

public class s203C3_creator_sunlight : MonoBehaviour {
		
	public GameObject prefab_cloud;
	public GameObject prefab_cloud_eff;
	
	public Transform[] transform_cloud;
	public Transform[] sunlight_step;
	
	public GameObject sunlight_success;
	public GameObject eff_success;
	
	public Camera cam;
	public GameObject controller;
	
	private GameObject particleCloneSunlight;
	private GameObject particleCloneCloud;
	private GameObject particleCloneEff;
	private GameObject particleClonePang;
	
	/// <summary>
	/// Create sets this true, and only CompleteMoving clears it, once the sunlight's return move
	/// finishes.
	/// </summary>
	public bool bAnimationStart = false;
	bool bFadeIn = false;
	
	/// <summary>
	/// Sunlight position saved by Create before it moves away; CheckProcess and GameEnd move the
	/// sunlight back here.
	/// </summary>
	private Vector3 Originpos;
	
	private Ray ray;
	private RaycastHit hit;
	
	int randomIndex;
	
	public void Start()
	{
		
	}
	
	public void Update()
	{
		// Check each touch or mouse click, if player clicked the right place
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On touch devices a raycast runs on Began and on every Moved frame, so dragging keeps
			// testing hits until the cloud's collider is switched off.
			if(Input.touchCount > 0) if(Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
			{
				ray = cam.ScreenPointToRay(Input.touches[0].position);
				if(Physics.Raycast(ray, out hit, 100))
				{
					//-----------------------------------------------------------
					// Check if the game is active to receive click messages
					if(Time.timeScale == 0) return;
					
					StartCoroutine(CheckProcess(hit));
				}
			}
		}
		
		else if(Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100))
			{
				//-----------------------------------------------------------
				// Check if the game is active to receive click messages
				if(Time.timeScale == 0) return;
				
				StartCoroutine(CheckProcess(hit));
			}
		}
		
		// Cloud fadein
		if(bFadeIn)
		{
			// Alpha rises by 0.02 per frame, so a cloud starting at 0 becomes opaque after 50
			// frames; the fade is tied to frame rate, not time.
			particleCloneCloud.renderer.material.color = new Color(particleCloneCloud.renderer.material.color.r,
                particleCloneCloud.renderer.material.color.g, particleCloneCloud.renderer.material.color.b, 
                particleCloneCloud.renderer.material.color.a + 0.02f);
			
			if(particleCloneCloud.renderer.material.color.a >= 1)
			{
				particleCloneCloud.renderer.material.color = new Color(particleCloneCloud.renderer.material.color.r,
                	particleCloneCloud.renderer.material.color.g, particleCloneCloud.renderer.material.color.b, 1);
				
				bFadeIn = false;
				// The collider only comes on at full opacity, so taps during the fade miss the
				// cloud. Then the cloud is asked to start its zoom pulse, if it has a receiver for
				// that.
				particleCloneCloud.collider.enabled = true;
				particleCloneCloud.SendMessage("StartZoomInMood", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	// Check if the player get the hit
	public IEnumerator CheckProcess(RaycastHit hit)
	{
		// Any other hit is ignored, and once the reference is cleared below, no hit can match.
		if(hit.transform.gameObject == particleCloneCloud)
		{
			particleCloneCloud.collider.enabled = false;
			
			// Sunlight move up
			iTween.MoveTo(sunlight_success, iTween.Hash("position", Originpos, "time", 1.0f, "oncomplete", "CompleteMoving", "oncompletetarget", this.gameObject));
			
			// Create success effect
			Quaternion rotation = new Quaternion (0,0,0,0);
			particleCloneEff = Instantiate(eff_success, eff_success.transform.position, rotation);
			particleCloneEff.SetActive(true);
			
			particleCloneCloud.SetActive(false);
			particleClonePang.SetActive(true);
			
			// The cloud is hidden at once but destroyed a second later; the null reference also
			// makes GameEnd skip it.
			yield return new WaitForSeconds(1.0f);
			Destroy(particleCloneCloud);
			particleCloneCloud = null;
		}
	}
	
	public void CompleteMoving()
	{
		bAnimationStart = false;
		controller.SendMessage("SetSuccess", true, SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void Create()
	{
		bAnimationStart = true;
		
		Quaternion rotation = new Quaternion (0,0,0,0);
		// The int overload excludes the upper bound, so three spots give 0, 1 or 2. The same index
		// reads sunlight_step, so that array needs at least as many entries.
		randomIndex = Random.Range(0, transform_cloud.Length);
		particleCloneCloud = Instantiate(prefab_cloud, transform_cloud[randomIndex].position, rotation);
		particleCloneCloud.SetActive(true);
		particleCloneCloud.transform.eulerAngles = new Vector3(270, 180, 0);
		
		particleCloneCloud.renderer.material.color = new Color(particleCloneCloud.renderer.material.color.r,
                particleCloneCloud.renderer.material.color.g, particleCloneCloud.renderer.material.color.b, 0);
		particleCloneCloud.collider.enabled = false;
		
		particleClonePang = Instantiate(prefab_cloud_eff, transform_cloud[randomIndex].position, rotation);
		
		// Must be read before the MoveTo below, or the return target would be a point mid-move.
		Originpos = sunlight_success.transform.position;
		
		iTween.MoveTo(
			sunlight_success,
			iTween.Hash("position", sunlight_step[randomIndex].position, "time", 1.0f)
		);
		
		bFadeIn = true;
	}
	
	public void GameEnd()
	{
		if(particleCloneCloud != null) particleCloneCloud.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		iTween.MoveTo(sunlight_success, iTween.Hash("position", Originpos, "time", 1.0f));
	}
}

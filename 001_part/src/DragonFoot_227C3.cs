/*
 * Plays one dragon-foot stomp. StartAction moves the root 6 units toward negative z while the foot
 * drops with easing and the shadow fades in and grows, all over timeSpeed seconds. When the root
 * move ends, iTween calls CompleteAction, which plays the sound and effect, hides the shadow and
 * shakes the camera. It then tells the controller the stomp ended, lifts the foot and destroys
 * this object.
 */
using UnityEngine;

[System.Serializable]
public class DragonFoot_227C3 : MonoBehaviour 
{
	public GameController_227C3 gameController;
	public float timeSpeed = 2;
	public GameObject foot;
	public GameObject shadow;
	public Camera cameraCore;
	public GameObject footSound;
	public GameObject footEffect;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public virtual void StartAction ()
	{
		shadow.SetActive(true);
		// Only this tween has the completion callback, so CompleteAction fires once, when the root
		// move ends.
		iTween.MoveBy(gameObject, iTween.Hash("z", -6f,
												"easeType", "linear", 
												"time", timeSpeed, 
												"oncomplete", "CompleteAction", 
												"oncompletetarget", gameObject
												));	
												
		iTween.MoveBy(foot.gameObject, iTween.Hash("z", -2.27f,
												"easeType", "easeInQuart", 
												"time", timeSpeed 
												));	
		
		iTween.FadeTo(shadow.gameObject, iTween.Hash("alpha", 0.8f,"time", timeSpeed));
		
		iTween.ScaleTo(shadow.gameObject, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f),"easeType", "linear", "time", timeSpeed));
										
	}
	
	public virtual void CompleteAction ()
	{
		footSound.SetActive(true);
		footEffect.SetActive(true);
		shadow.SetActive(false);
		ShakeCamera();
		gameController.EndFootAction();
		// The lift waits 0.1 s and lasts 0.3 s, so the instance is destroyed about 0.4 s after
		// landing.
		iTween.MoveBy(foot.gameObject, iTween.Hash("z", 3f,
												"easeType", "linear", 
												"delay", 0.1f,
												"time", 0.3f, 
												"oncomplete", "DestroyMySelf", 
												"oncompletetarget", gameObject
												));	// 지운다.
	}
	
	public virtual void ShakeCamera ()
	{		
		iTween.ShakeRotation(cameraCore.gameObject, iTween.Hash("amount", new Vector3(0.5f,0.5f,0.5f),"easeType", iTween.EaseType.linear, "delay", 0f,"time", 0.3f));
	}
	
	public virtual void DestroyMySelf ()
	{	
		Destroy(gameObject);
	}
}

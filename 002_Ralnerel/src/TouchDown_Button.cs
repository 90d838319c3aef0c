/*
 * Plays a press animation on downButton: ButtonDown tweens it by downGapValue along one axis, or
 * by the whole vector in "a" mode, and plays the sound. Its tween's completion calls ButtonUp,
 * which tweens the same distance back and ends in EndButtonUp.
 */
using UnityEngine;

public class TouchDown_Button : MonoBehaviour {
	
	public GameObject downButton;
	public Vector3 downGapValue;
	public float downTime = 0.5f;
	
	public string downDirection;
	
	public AudioSource sndDown;
	
	// Use this for initialization
	void Start () {
	
		// These defaults make a bare component move its own object along y.
		if( downButton == null)
		{
			downButton = gameObject;
		}
		if( downDirection == null || downDirection == string.Empty)
		{
			downDirection = "y";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
	void ButtonDown()
	{
		Debug.Log ("ButtonDown :: Start downDirection="+downDirection);
		
		switch( downDirection)
		{
		// Only the matching component of downGapValue is used: for "y" with a gap of (0,-0.2,0)
		// and the button at y 1.0, the tween ends at 0.8. An unknown direction moves nothing, but
		// the sound still plays.
		case "x" :
			
			iTween.MoveTo(downButton, iTween.Hash(downDirection, (downButton.transform.position.x+downGapValue.x) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","ButtonUp","oncompletetarget",gameObject));
			break;
		case "y" :
			iTween.MoveTo(downButton, iTween.Hash(downDirection, (downButton.transform.position.y+downGapValue.y) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","ButtonUp","oncompletetarget",gameObject));
			break;
		case "z" :
			iTween.MoveTo(downButton, iTween.Hash(downDirection, (downButton.transform.position.z+downGapValue.z) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","ButtonUp","oncompletetarget",gameObject));
			break;
			
			
		case "a" :
			iTween.MoveTo(downButton, iTween.Hash("position", (downButton.transform.position+downGapValue) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","ButtonUp","oncompletetarget",gameObject));
			break;
		}
		
		if( sndDown != null)
		{
			// PlayOneShot lets repeated presses overlap instead of restarting the clip.
			sndDown.PlayOneShot(sndDown.clip);
		}
	}
	
	void ButtonUp()
	{
		Debug.Log ("ButtonUp :: Start..........");
		
		switch( downDirection)
		{
		// The return target is taken from the current position, so the button ends where it
		// started only if the down tween ran to its end.
		case "x" :
			iTween.MoveTo(downButton, iTween.Hash(downDirection, (downButton.transform.position.x-downGapValue.x) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","EndButtonUp","oncompletetarget",gameObject));
			break;
		case "y" :
			iTween.MoveTo(downButton, iTween.Hash(downDirection, (downButton.transform.position.y-downGapValue.y) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","EndButtonUp","oncompletetarget",gameObject));
			break;
		case "z" :
			iTween.MoveTo(downButton, iTween.Hash(downDirection, (downButton.transform.position.z-downGapValue.z) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","EndButtonUp","oncompletetarget",gameObject));
			break;
			
			
		case "a" :
			iTween.MoveTo(downButton, iTween.Hash("position", (downButton.transform.position-downGapValue) ,"time",downTime, "easetype", iTween.EaseType.linear, "oncomplete","EndButtonUp","oncompletetarget",gameObject));
			break;
		}
	}
	void EndButtonUp()
	{
		Debug.Log ("EndButtonUp :: Completed..........");
		
	}
}

/*
 * A star marker with several destinations. The parameterless MoveToActivePos goes to the star's
 * own ActivePos. The override goes to a given target after a 0.15 s delay, which is how the
 * question manager moves stars toward the correct card. Both return moves end in Init, which
 * reactivates the star and snaps it to BasePos.
 */
using UnityEngine;

public class Star_quiz111 : ObjectBaseClass_quiz111
{
	public Transform cardBasePos;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Init ()
	{
		this.gameObject.SetActive (true);
		// Init also runs after MoveToCardBasePos, so the star ends at BasePos even when it was
		// tweened to cardBasePos.
		this.gameObject.transform.position = BasePos.position;
	}

	public override void MoveToBasePos ()
	{
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", BasePos.transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "Init", "oncompletetarget", this.gameObject));
	}

	public override void MoveToActivePos (Transform targetPos)
	{
		// The 0.15 s delay holds the star back briefly before it heads for the target.
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", targetPos.transform.position, "delay", 0.15f, "time", 0.3f, "easeType", iTween.EaseType.linear));
	}

	public void MoveToActivePos ()
	{
		iTween.MoveTo (this.gameObject, ActivePos.transform.position, 0.3f);
	}

	public void MoveToCardBasePos ()
	{
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", cardBasePos.transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "Init", "oncompletetarget", this.gameObject));
	}
}

/*
 * A tappable answer card that passes every tap straight to the question manager, which decides
 * whether touch is allowed. The card also shows or hides a check mark and has iTween helpers to
 * move, shake and pulse it. ScaleUp and ScaleNormal call each other through oncomplete, so the
 * pulse keeps running until one of the Fix variants stops all tweens and settles the scale. The
 * check mark is hidden again once the card has returned to its base position.
 */
using UnityEngine;

public class Card_quiz111 : ObjectBaseClass_quiz111
{
	public QuestionManager_quiz111 qm;
	public GameObject checkUI;
	public GameObject touchReaction;
	private Vector3 defaultScale;

	void Awake ()
	{
		// The scale is saved before any tween runs, so every pulse is measured from the editor
		// scale (1 pulses to 1.2).
		defaultScale = this.transform.localScale;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	private void Init ()
	{
		// This runs through the oncomplete of MoveToBasePos, so the check mark stays visible until
		// the card is back home.
		checkUI.SetActive (false);
	}

	void OnMouseDown ()
	{
		// There is no touch-lock check here; QuestionManager_quiz111.SelecedCard makes that check.
		qm.SelecedCard (this.gameObject);
	}

	public void ShowCheckUI (bool b)
	{
		checkUI.SetActive (b);
	}

	public override void MoveToBasePos ()
	{
		// The "oncomplete" target is this card, so Init here clears the check mark.
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", BasePos.transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "Init", "oncompletetarget", this.gameObject));
	}

	public override void MoveToActivePos (Transform targetPos)
	{
		iTween.MoveTo (this.gameObject, targetPos.transform.position, 0.3f);
	}

	public void ScaleUp ()
	{
		// Each time this finishes, ScaleNormal starts, which calls ScaleUp again, giving an
		// endless pulse.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", defaultScale.x * 1.2f, "y", defaultScale.y * 1.2f, "z", defaultScale.z * 1.2f, "time", 0.3, "delay", 0, "easetype", "linear", "oncomplete", "ScaleNormal", "oncompletetarget", this.gameObject));
	}

	public void ScaleUpFix ()
	{
		print ("==ScaleUpFix==");
		iTween.Stop (this.gameObject);
		// The stop ends the pulse chain before the card settles at 1.2 times its default scale.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", defaultScale.x * 1.2f, "y", defaultScale.y * 1.2f, "z", defaultScale.z * 1.2f, "time", 0.3, "delay", 0, "easetype", "linear"));
	}

	public void ScaleNormal ()
	{
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z, "time", 0.3, "delay", 0, "easetype", "linear", "oncomplete", "ScaleUp", "oncompletetarget", this.gameObject));
	}

	public void ScaleNormalFix ()
	{
		print ("==ScaleNormalFix==");
		iTween.Stop (this.gameObject);
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z, "time", 0.3, "delay", 0, "easetype", "linear"));
	}

	public void ShakeActionStart ()
	{
		iTween.ShakePosition (this.gameObject, iTween.Hash ("x", 0.5f, "time", 0.5f));
	}
}

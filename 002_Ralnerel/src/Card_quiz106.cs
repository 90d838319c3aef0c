/*
 * A card that the player taps to answer. A tap only counts while the game controller's touch lock
 * is open; the card then shows the touch dialog for the current question type and hands itself to
 * the question manager. The iTween helpers move the card and pulse its size. ScaleUp and
 * ScaleNormal call each other through oncomplete, so the pulse repeats until ScaleUpFix or
 * ScaleNormalFix stops every tween on the object and settles it at a fixed size.
 */
using UnityEngine;

public class Card_quiz106 : ObjectBaseClass_quiz111
{
	public QuestionManager_quiz106 qm;
	public GameController_quiz106 gc;
	public GameObject[] image;
	public GameObject[] touchDialog;
	private Vector3 defaultScale;

	void Awake ()
	{
		// The scale is saved before any tween runs, so every pulse is measured from the scale set
		// in the editor. For example, a scale of 1 pulses between 1 and 1.2.
		defaultScale = this.gameObject.transform.localScale;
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
	}

	void OnMouseDown ()
	{
		// Taps are ignored while the controller's isTouchEnable object is inactive.
		if(!gc.GetTouchState()) return;
		// questionType is used as an index, so touchDialog needs an entry for every value the
		// manager can give it.
		touchDialog[qm.questionType].SetActive(true);
		qm.SelecedCard (this.gameObject);
	}

	public void ShowCheckUI (bool b)
	{
	}

	public override void MoveToBasePos ()
	{
		// When the move ends, Init is called on this card; here Init does nothing.
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", BasePos.transform.position, "time", 0.3f, "easeType", iTween.EaseType.linear, "oncomplete", "Init", "oncompletetarget", this.gameObject));
	}

	public override void MoveToActivePos (Transform targetPos)
	{
		// The card is activated before the tween starts, so a hidden card can still slide into
		// place.
		this.gameObject.SetActive (true);

		iTween.MoveTo (this.gameObject, targetPos.transform.position, 0.3f);
	}

	public void ScaleUp ()
	{
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", defaultScale.x * 1.2f, "y", defaultScale.y * 1.2f, "z", defaultScale.z * 1.2f, "time", 0.3, "delay", 0, "easetype", "linear", "oncomplete", "ScaleNormal", "oncompletetarget", this.gameObject));
	}

	public void ScaleUpFix ()
	{
		print ("==ScaleUpFix==");
		// Stopping first breaks the ScaleUp/ScaleNormal chain; otherwise the next oncomplete would
		// start the pulse again.
		iTween.Stop (this.gameObject);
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

using UnityEngine;

/// <summary>
/// A floor button of the elevator game, named slot plus floor (e.g. "203" is floor 3 of slot 200).
/// The game controller makes it touchable while it is one of the four samples and marks the answer.
/// </summary>
[System.Serializable]
public class NumberItem_210C2 : MonoBehaviour {
	
	private bool onTouchable;
	private bool isGoodAnswer;
	private Vector3 baseScale;
	
	public virtual void  Start () {
		baseScale = transform.localScale;
	}
	
	public virtual void  SetOnTouchable (bool b) { onTouchable = b; }
	public virtual bool GetOnTouchable () { return onTouchable; }
	
	public virtual void  SetIsGoodAnswer (bool b) { isGoodAnswer = b; }
	public virtual bool GetIsGoodAnswer () { return isGoodAnswer; }
	
	/// <summary>
	/// The floor shown on the button: its name without the slot, so "210" is floor 10.
	/// </summary>
	public virtual int GetMyNumber () {
		return int.Parse(gameObject.name) % 100;
	}
	
	/// <summary>
	/// A 1.3x pulse of the pressed button.
	/// </summary>
	public virtual void  GoodAnswerAnimation () {
		iTween.ScaleTo(gameObject, iTween.Hash("x",baseScale.x*1.3f, "y",baseScale.y*1.3f, "z",baseScale.z*1.3f, "time",0.3f, "easetype","spring"));
		iTween.ScaleTo(gameObject, iTween.Hash("x",baseScale.x, "y",baseScale.y, "z",baseScale.z, "time",0.3f, "delay",0.5f, "easetype","spring"));
	}
	
	public virtual void  Main () {}
}

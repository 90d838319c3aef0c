using UnityEngine;

/// <summary>
/// A food item of 223C1 (an ice cream scoop, ham, cheese or lettuce) that the player drags onto the
/// build. number is the kind the orders ask for. It keeps its place in the scene as its base; a
/// wrong drop sends it back there, a right one hops it onto the build and tells gameController
/// ItemMoveComplete.
/// </summary>
[System.Serializable]
public class Item_223C1 : MonoBehaviour
{
	public int number;
	public GameObject gameController;
	public float moveTime = 0.4f;
	
	private Vector3 basePosition;
	private Quaternion baseRotation;
	private Vector3 baseScale;
	
	public virtual void Start ()
	{
		// A copy left behind is placed right after it is made, before its Start.
		basePosition = transform.position;
		baseRotation = transform.localRotation;
		baseScale = transform.localScale;
	}
	
	public virtual int GetNumber () { return number; }
	public virtual Vector3 GetBasePosition () { return basePosition; }
	public virtual Quaternion GetBaseRotation () { return baseRotation; }
	public virtual Vector3 GetBaseScale () { return baseScale; }
	
	/// <summary>
	/// Hops onto the build at v: up a little, then down onto the spot.
	/// </summary>
	public virtual void MoveAndJumpPosition (Vector3 v)
	{
		collider.enabled = false;
		Vector3 top = v;
		top.y = Mathf.Max(transform.position.y, v.y) + 0.2f;
		iTween.MoveTo(gameObject, iTween.Hash("position", top, "time", moveTime * 0.5f, "easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(gameObject, iTween.Hash("position", v, "time", moveTime * 0.5f, "delay", moveTime * 0.5f, "easeType", iTween.EaseType.easeInQuad,
			"oncomplete", "JumpComplete", "oncompletetarget", gameObject));
	}
	
	public virtual void JumpComplete ()
	{
		gameController.SendMessage("ItemMoveComplete");
	}
	
	/// <summary>
	/// Grows to s times its base size, as a slice does once it lies on the sandwich.
	/// </summary>
	public virtual void SetScale (float s)
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", baseScale * s, "time", moveTime));
	}
	
	public virtual void ReturnBasePosition ()
	{
		collider.enabled = false;
		transform.localRotation = baseRotation;
		transform.localScale = baseScale;
		iTween.MoveTo(gameObject, iTween.Hash("position", basePosition, "time", moveTime,
			"oncomplete", "CompleteReturn", "oncompletetarget", gameObject));
	}
	
	public virtual void CompleteReturn ()
	{
		collider.enabled = true;
	}
}

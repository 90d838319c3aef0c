using UnityEngine;

/// <summary>
/// A choice of 210C3 (a dress, a lace, a decoration or a perfume). id picks the matching dress or
/// lace object. The item keeps where it was laid out as its base; placed on the dress it is
/// complete, turned by its y rotate value, until it is picked up again.
/// </summary>
[System.Serializable]
public class ItemController_210C3 : MonoBehaviour
{
	public int id;
	public float moveTime = 0.3f;
	
	private bool isComplete;
	private float yRotateValue;
	private Vector3 basePosition;
	private Quaternion baseRotation;
	private Vector3 baseScale;
	
	public virtual void Start ()
	{
		basePosition = transform.position;
		baseRotation = transform.rotation;
		baseScale = transform.localScale;
	}
	
	public virtual int Get_Id () { return id; }
	public virtual bool Get_isComplete () { return isComplete; }
	public virtual void Set_yRotateValue (float r) { yRotateValue = r; }
	
	/// <summary>
	/// Back to where the item was laid out, touchable again.
	/// </summary>
	public virtual void Goto_BasePosition ()
	{
		isComplete = false;
		collider.enabled = true;
		transform.localScale = baseScale;
		transform.rotation = baseRotation;
		iTween.MoveTo(gameObject, iTween.Hash("position", basePosition, "time", moveTime, "easeType", iTween.EaseType.easeOutQuad));
	}
	
	/// <summary>
	/// A decoration dropped on the dress: it stays where it was dropped and settles onto the
	/// dress's surface at depth z, turned to follow the dress.
	/// </summary>
	public virtual void Goto_DressPosition (float z)
	{
		isComplete = true;
		iTween.MoveTo(gameObject, iTween.Hash("z", z, "time", moveTime, "easeType", iTween.EaseType.easeOutQuad));
		iTween.RotateTo(gameObject, iTween.Hash("y", yRotateValue, "time", moveTime));
	}
	
	/// <summary>
	/// The perfume goes to the given place in front of the dress.
	/// </summary>
	public virtual void Goto_DressPosition (Vector3 position)
	{
		isComplete = true;
		collider.enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", moveTime, "easeType", iTween.EaseType.easeOutQuad));
	}
	
	/// <summary>
	/// A placed decoration picked up again is no longer on the dress.
	/// </summary>
	public virtual void RestoreTrasform ()
	{
		isComplete = false;
		transform.rotation = baseRotation;
		transform.localScale = baseScale;
	}
	
	public virtual void DisableCollider ()
	{
		collider.enabled = false;
	}
	
	/// <summary>
	/// The choices not taken leave when the stage is over; one on the dress stays.
	/// </summary>
	public virtual void Goto_EndPosition ()
	{
		if (isComplete)
			return;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", moveTime));
	}
}

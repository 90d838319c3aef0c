using UnityEngine;

/// <summary>
/// Shared base for movable pieces: an id for matching plus a base and an active anchor.
/// </summary>
public abstract class ObjectBaseClass_with111 : MonoBehaviour {
	public int id;
	public Transform BasePos;
	public Transform ActivePos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Compared against the question counter to tell the right card or which stars to show.
	/// </summary>
	public int GetID()
	{
		return id;
	}
	public abstract void MoveToBasePos();
	public abstract void MoveToActivePos(Transform targetPos);
}

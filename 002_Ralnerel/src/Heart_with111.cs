using UnityEngine;

public class Heart_with111 : MonoBehaviour {
	public Transform ActivePos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetTargetPosition(Transform t)
	{
		// The target is only stored here; MoveToActivePos reads it and needs it set first.
		ActivePos = t;
	}
	public void MoveToActivePos()
	{
		// Moves linearly to the stored target after a 0.1 s delay, taking 0.6 s.
		iTween.MoveTo(gameObject, iTween.Hash("position",ActivePos.transform.position, "delay", 0.1f, "time",0.6f, "easeType",iTween.EaseType.linear));
	}
}

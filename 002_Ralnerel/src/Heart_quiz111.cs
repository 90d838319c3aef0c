/*
 * A heart icon that pops each time it is enabled. It grows by 0.3 on every axis, then shrinks back
 * to the scale saved in Awake. Its id is what HeartIconManager_quiz111 matches against.
 */
using UnityEngine;

public class Heart_quiz111 : MonoBehaviour
{
	public int id;
	private Vector3 myScale;

	void Awake ()
	{
		
		myScale = this.transform.localScale;
	}
	
	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnEnable ()
	{
		PopUp ();
	}

	public void PopUp ()
	{
		iTween.ScaleAdd (this.gameObject, iTween.Hash ("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2, "delay", 0.0f, "easetype", "linear"));

		// The delay of 0.2 equals the length of ScaleAdd, so the shrink back starts as the growth
		// ends.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", myScale, "time", 0.2, "delay", 0.2f, "easetype", "linear"));
	}

	public int GetID ()
	{
		return id;
	}
}

using UnityEngine;

[System.Serializable]
public class e201w3g3_Applebool : MonoBehaviour {
	
	public bool appleBool = true;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	/* @
	발화자 : e201w3g3_InputManager.cs
	- public virtual void SetBool()
	*/
	public virtual void SetBool()
	{
		appleBool = false;
	}
	public virtual bool GetBool()
	{
		return appleBool;
	}
	
	/* @
	발화자 : e201w3g3_Shaker.cs
	- public virtual void PlayShake()
	*/
	public virtual void PlayShake()
	{
		// Rocks x between 270 and 310 for about 0.9 s, then settles at 290.
		iTween.RotateTo(gameObject, iTween.Hash("x", 270.0, "time", 0.05f, "delay", 0));
		iTween.RotateTo(gameObject, iTween.Hash("x", 310.0, "time", 0.2f, "delay", 0.05f));
		iTween.RotateTo(gameObject, iTween.Hash("x", 270.0, "time", 0.2f, "delay", 0.25f));
		iTween.RotateTo(gameObject, iTween.Hash("x", 310.0, "time", 0.2f, "delay", 0.45f));
		iTween.RotateTo(gameObject, iTween.Hash("x", 270.0, "time", 0.2f, "delay", 0.65f));
		iTween.RotateTo(gameObject, iTween.Hash("x", 290.0, "time", 0.05f, "delay", 0.85f));
	}
}

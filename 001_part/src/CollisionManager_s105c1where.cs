using UnityEngine;

[System.Serializable]
public class CollisionManager_s105c1where : MonoBehaviour {
	// Use this for initialization
	public	void	Start()
	{
	}

	// Update is called once per frame
	public	void	Update()
	{
	}

	public	void	OnTriggerEnter(	Collider	other )
	{
		// Only objects tagged IncludeActor get ActionStart when they enter this trigger.
		if ( other.gameObject.tag == "IncludeActor" )
		{
			other.gameObject.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
	}
}

using UnityEngine;

[System.Serializable]
public class SuccessAndFailTrigger : MonoBehaviour {
	
	
	
	// Use this for initialization
	public virtual void Start () {
			
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Removes flowers that reach this trigger uncaught. Grass and other objects pass through.
	/// </summary>
	public virtual void OnTriggerEnter ( Collider other  ){
	
		if(other.gameObject.name == "flower(Clone)")
		{
		Destroy (other.gameObject);
		}
		
	}
}

using UnityEngine;

[System.Serializable]
public class SetAnimationSpeed_BloomingLIB : MonoBehaviour {
	public string animationName;
	/// <summary>
	/// Applied once in Start. This object needs an Animation component with a clip named
	/// animationName.
	/// </summary>
	public float setSpeed;
	
	//Use this for initialization
	public virtual void Start () {
		((Animation)gameObject.GetComponent(typeof(Animation))).animation[animationName].speed = setSpeed; 
	}
	
	//Update is called once per frame
	public virtual void Update () {
	
	}
}

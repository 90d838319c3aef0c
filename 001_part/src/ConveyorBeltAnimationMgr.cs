using System;
using UnityEngine;

[Serializable]
public class ConveyorBeltAnimationMgr : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Play and stop use the same clip name, which must match the Animation clip exactly.
	/// </summary>
	public void playConveyorBeltAni() {
		animation.Play("conveyorblet_001_ani");
	}
	
	public void stopConveyorBeltAni() {
		animation.Stop("conveyorblet_001_ani");
	}
	
}

using UnityEngine;

public class eggAnimationController_s105c3 : MonoBehaviour
{
	
	// Use this for initialization
	public virtual void Start ()
	{
	   
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	    
	}
	
	
	/// <summary>
	/// Stops the egg's idle animation when it is chosen.
	/// </summary>
	public virtual void  ActionStart ()
	{
		animation.Stop();
	}
}

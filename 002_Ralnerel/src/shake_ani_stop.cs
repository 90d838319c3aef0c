/*
 * aniStop stops every animation playing on the assigned blender.
 */
using UnityEngine;


public class shake_ani_stop : MonoBehaviour 
{

	public GameObject blender;

	private void aniStop()
	{
		blender.animation.Stop ();		
	}

	void Start () 
	{

	}
	
	void Update () 
	{
	
	}
}

/*
 * Fades target's material alpha down by speed per second each frame, then pins it at zero and
 * stops; the fade runs from the first frame, and ActionStart re-arms it after delayTime seconds.
 */
using UnityEngine;
using System.Collections;

public class Effect_Fade_Out : MonoBehaviour
{
	public GameObject target;
	public float speed = 1.0f;
	public float delayTime;
	
	private bool bActionStart = true;
	
	void Start()
	{
			
	}

	void Update()
	{
		if(bActionStart == false)
			return;
			
		if(target.renderer.material.color.a > 0)
		{
			Color color = target.renderer.material.color;
			color.a -= Time.deltaTime * speed;
			target.renderer.material.color = color;
		}
		else
		{
			// The last step can push alpha below zero, so it is set to exactly zero before the
			// fade ends.
			Color color = target.renderer.material.color;
			color.a = 0;
			target.renderer.material.color = color;
			bActionStart = false;
		}
	}
	
	IEnumerator ActionStart()
	{
		yield return new WaitForSeconds(delayTime);
		ActionPlay();
		yield return null;
	}
	
	void ActionPlay()
	{
		bActionStart = true;
	}
}

/*
 * Shows facial expressions by swapping a renderer's material. Index 0 is the resting face. Indices
 * 1, 2 and 3 are shown by the smile, sad and anger calls until StopExpression restores index 0
 * half a second later. While talking, each fixed step has a one-in-twenty chance of showing index
 * 1 for 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FaceAnimation_227C2 : MonoBehaviour
{

	public Material[] face;
	bool isTalk;
	int materialNumber;

	void Start ()
	{
		transform.renderer.material  = face[materialNumber];
	}
	
	void FixedUpdate ()
	{		
		if(isTalk)
		{
			TalkAction();
		}
	}
	
	public virtual void TalkAction ()
	{		
		if(Random.Range(0,20) == 0)
		{
			StartCoroutine(TalkOne());
		}
	}
	
	public virtual IEnumerator TalkOne ()
	{		
		transform.renderer.material = face[1];
		yield return new WaitForSeconds(0.2f);
		transform.renderer.material  = face[0];		
	}
	
	public virtual void StartTalk ()
	{
		isTalk = true;
	}
	
	public virtual void StopTalk ()
	{
		isTalk = false;
		
		StopExpression();
	}
	
	public virtual void StartSmall ()
	{
		isTalk = false;
		transform.renderer.material  = face[1];
		Invoke("StopExpression",0.5f);
	}
	
	public virtual void StartSad ()
	{
		isTalk = false;
		transform.renderer.material  = face[2];
		Invoke("StopExpression",0.5f);
	}
	
	public virtual void StartAnger ()
	{
		isTalk = false;
		transform.renderer.material  = face[3];
		Invoke("StopExpression",0.5f);
	}
	
	public virtual void StopExpression ()
	{
		transform.renderer.material  = face[0];
	}
}

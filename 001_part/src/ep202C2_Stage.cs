/*
 * Scales a drop stage in response to trigger contact. Trigger callbacks record an event, and the
 * next Update applies it once. The first Update saves the base position and scale. Entry widens
 * the stage to 1.25 times its base in x and z, and exit tweens it back, both over 0.3 s. SizeUp
 * and SizeDown can also be called directly by message.
 */
using System;

using UnityEngine;
using Boo.Lang;

[Serializable]

public class ep202C2_Stage : MonoBehaviour
{
	private ep202C2StageSTATE gameSTATE;
	private Vector3 myPosition;
	private Vector3 myScale;
	
	public ep202C2_Stage ()
	{
		gameSTATE = ep202C2StageSTATE.eStart;
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		GameState();
	}
	public virtual void  GameState()
	{
		switch (gameSTATE) {
		case ep202C2StageSTATE.eNothing:
			return;
		case ep202C2StageSTATE.eStart:
			SaveBasePosition();
			SaveBaseScale();
			
			gameSTATE = ep202C2StageSTATE.eNothing;
			break;		
		case ep202C2StageSTATE.eOnTriggerEnter:
			SizeUp();
			
			gameSTATE = ep202C2StageSTATE.eNothing;
			break;
		case ep202C2StageSTATE.eOnTriggerExit:
			SizeDown();
			gameSTATE = ep202C2StageSTATE.eNothing;
			break;
		}
	}
	public virtual void  OnTriggerEnter(Collider other)
	{
		gameSTATE = ep202C2StageSTATE.eOnTriggerEnter;
	}
	public virtual void  OnTriggerExit(Collider other)
	{
		gameSTATE = ep202C2StageSTATE.eOnTriggerExit;
	}
	public virtual void  SaveBasePosition()
	{
		myPosition = this.gameObject.transform.position;
	}
	public virtual void  SaveBaseScale()
	{
		myScale =this.gameObject.transform.localScale;
	}
	public virtual void  SizeDown()
	{
		iTween.ScaleTo(this.gameObject, myScale, 0.3f);
	}
	public virtual void  SizeUp()
	{
		// y keeps its base value, so the stage only widens.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x",myScale.x*1.25f, "y",myScale.y*1.0f, "z",myScale.z*1.25f, "time",0.3f, "delay",0));
	}	
	public virtual void  Main()
	{
	}
}

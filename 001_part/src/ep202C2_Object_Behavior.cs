/*
 * Gives each draggable object a small state machine. Mouse callbacks only record an event, and the
 * next Update handles it once and then returns to eNothing. On the first Update it saves the base
 * position and scale, which all resizing and the return move use. Grabbing enlarges the object by
 * 1.2, dragging turns on the drag sound object, and releasing restores the scale and turns the
 * sound off. Trigger callbacks track whether the object sits on one of three named platforms.
 */
using System;

using UnityEngine;
using Boo.Lang;

[Serializable]

public class ep202C2_Object_Behavior : MonoBehaviour
{
	private ep202C2ObjectSTATE gameSTATE;
	
	private Vector3 myPosition;
	private Vector3 myScale;
	
	private bool success_On_Stage;
	private bool onSizeUp;
	
	public GameObject drag_SE;
	
	public ep202C2_Object_Behavior ()
	{
		gameSTATE = ep202C2ObjectSTATE.eStart;
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  GameState()
	{
		switch (gameSTATE) {
		case ep202C2ObjectSTATE.eNothing:
			return;
		case ep202C2ObjectSTATE.eStart:
			SaveBasePosition();
			SaveBaseScale();
			
			success_On_Stage = false;
			// onSizeUp gates both the grab enlargement and the drag sound; Disable_onSizeUp turns
			// both off.
			Set_onSizeUp(true);
			
			gameSTATE = ep202C2ObjectSTATE.eNothing;
			break;
		case ep202C2ObjectSTATE.eMouseDown:
			if( Get_onSizeUp() )	 SizeUp();
			gameSTATE = ep202C2ObjectSTATE.eNothing;
			
			break;
		case ep202C2ObjectSTATE.eMouseUp:
		
			// The scale is reset whether or not resizing is enabled.
			SizeDown();
			if( Get_onSizeUp() ){
				SizeDown();
				Drag_Sound(false);
			}
			
			gameSTATE = ep202C2ObjectSTATE.eNothing;
			break;
		case ep202C2ObjectSTATE.eMouseDrag:		
			if( Get_onSizeUp() ) Drag_Sound(true);
			gameSTATE = ep202C2ObjectSTATE.eNothing;
			break;
		}
	}
	public virtual void  SaveBasePosition()
	{
		myPosition = this.gameObject.transform.position;
	}
	public virtual void  SaveBaseScale()
	{
		myScale =this.gameObject.transform.localScale;
	}
	
	public virtual void  Update()
	{
		GameState();
	}
	public virtual void  gotoBackPosition()
	{
		// The collider stays off during the 0.2 s trip home, so the object cannot be picked up
		// mid-move. Arrived turns it back on.
		this.gameObject.collider.enabled = false;
		iTween.MoveTo(this.gameObject, iTween.Hash("position",myPosition, "time",0.2f,"delay",0,"oncomplete", "Arrived", "oncompletetarget", this.gameObject));
	}
	public virtual void  Arrived()
	{
		this.gameObject.collider.enabled = true;
		SizeDown();
	}
	public virtual void  OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "platform_001_202_b"|| other.gameObject.name == "platform_001_202_m"|| other.gameObject.name == "platform_001_202_s")	success_On_Stage = true;
	}
	public virtual void  OnTriggerExit(Collider other)
	{
		// Any exit clears the flag, even from a collider other than the three platforms.
		success_On_Stage = false;
	}
	public virtual bool  Get_success_On_Stage()
	{
		return success_On_Stage;
	}
	public virtual void  OnMouseDown()
	{
		if(Time.timeScale == 0){	return ;	}  // 스톱 상태 체크	
		
		gameSTATE = ep202C2ObjectSTATE.eMouseDown;
	}
	public virtual void  OnMouseUp()
	{
		if(Time.timeScale == 0){	return ;	}  // 스톱 상태 체크		
		gameSTATE = ep202C2ObjectSTATE.eMouseUp;
	}
	public virtual void  OnMouseDrag()
	{
		if(Time.timeScale == 0){	return ;	}  // 스톱 상태 체크	
		gameSTATE = ep202C2ObjectSTATE.eMouseDrag;
	}

	public virtual void  SizeUp()
	{
		// Tweens to 1.2 times the saved scale, not the current one, so repeated calls do not keep
		// growing the object.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x",myScale.x*1.2f, "y",myScale.y*1.2f, "z",myScale.z*1.2f, "time",0.2f, "delay",0));
		
	}
	public virtual void  SizeDown()
	{
		this.gameObject.transform.localScale = myScale;		
	}
	public virtual void  Drag_Sound(bool b)
	{
		drag_SE.SetActive(b);
	}
	public virtual void  Set_onSizeUp(bool b)
	{
		Debug.Log("Set_onSizeUp = " + b);
		onSizeUp = b;
	}
	public virtual bool  Get_onSizeUp()
	{
		return onSizeUp;
	}
	public virtual void  Disable_onSizeUp()
	{
		onSizeUp = false;		
	}
	public virtual void  Main()
	{
	}
}

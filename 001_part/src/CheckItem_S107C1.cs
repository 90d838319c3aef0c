/*
 * Acts as a drop target for dragged items. The trigger callbacks record which object is inside the
 * collider. A left press followed by a release runs CheckProcess. It compares that object's
 * indexDragItem with this target's indexCheckItem, checks the order as well when the mini game
 * uses order mode, and chooses SuccessStep or FailStep.
 */
using UnityEngine;

public class CheckItem_S107C1 : CbCheckItemBase
{
	/// <summary>
	/// Object now inside the trigger. It is cleared on exit, on reset, or when an object with a
	/// different name enters.
	/// </summary>
	private GameObject dragItem = null;
	private Vector3 tempPos;
	private bool bStartDrag = false;

	public DragItem_S107C1 dragItemScript = null;
	public bool bFailMode = true;
	public AudioSource sound_Fail;

	public GameObject[] obj_CheckBoxEnter;
	public bool checkEnable;

	/// <summary>
	/// Stores the snap point used by SuccessStep: this target's position with z lowered by 0.05.
	/// For example, a target at z 0 places the item at z -0.05.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		
		// set position
		tempPos = transform.position;

		// fix depth
		tempPos.z -= 0.05f;
	}

	public override void ResetData()
	{
		base.ResetData();
		
		bStartDrag = false;

		dragItem = null;
		dragItemScript = null;
		
		collider.enabled = true;
	}

	public virtual void Update()
	{
		if( bStopProcess ) return;
			
		// The check is armed by a left press anywhere, and the next release runs CheckProcess. The
		// base bStopProcess flag halts both.
		if(bStartDrag)
		{
			if(Input.GetMouseButtonUp(0)) { bStartDrag = false; CheckProcess(); }
		}
		else
		{
			if(Input.GetMouseButtonDown(0)) bStartDrag = true;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// While an object is tracked, an entering object with a different name clears the tracking
		// instead of replacing it.
		if( dragItem != null )
		{
			if( dragItem.name != other.gameObject.name )
			{
				dragItem = null;
				dragItemScript = null;
			}
			
			return;
		}
		
		dragItem = other.gameObject;	
		dragItemScript = dragItem.GetComponent<DragItem_S107C1>();
	}

	public virtual void OnTriggerExit(Collider other)
	{
		dragItem = null;
		dragItemScript = null;
	}

	public override void CheckProcess()
	{
		if( dragItem == null ) return;
		
		if( dragItemScript.indexDragItem == indexCheckItem )
		{
			if( miniGameItemScript.bOrderMode )
			{	
				if( miniGameItemScript.CheckOrderMode( myGameObject ) )
				{ 
					// order ok
					SuccessStep();
				}
				else
				{
					// order fail
					FailStep();
				}
			}
			else
			{
				SuccessStep();
			}
		}
		else
		{
			FailStep();
		}
	}

	public override void SuccessStep()
	{
		base.SuccessStep();

		// The item is moved to tempPos and stopped, then the enter objects are shown and the item
		// is hidden.
		if( dragItem != null ) dragItem.transform.position = tempPos;
		if( dragItemScript != null ) dragItemScript.StopProcess();
		
		collider.enabled = false;
		
		for( int i = 0 ; i < obj_CheckBoxEnter.Length ; i ++)
		{
			obj_CheckBoxEnter[i].SetActive(true);
		}
		
		if( dragItem != null ) dragItem.SetActive(false);
	}

	public override void FailStep()
	{
		// With bFailMode off, a miss only clears the tracking, re-enables the collider and plays
		// the sound. Base FailStep is skipped.
		if( !bFailMode )
		{
			ResetData();
			if( sound_Fail != null ) sound_Fail.Play();
			return;
		}
		
		// drag closing!
		if( !miniGameItemScript.bReplayModeOnFailure )
		{
			if( dragItemScript != null ) dragItemScript.StopProcess();
			collider.enabled = false;
		}
		
		base.FailStep();
	}

	public virtual void CheckEnable()
	{
		checkEnable = true;
	}

	public virtual void CheckDisable()
	{
		Debug.Log("checkEnableflase");
		checkEnable = false;
	}
}

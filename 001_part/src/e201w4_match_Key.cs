/*
 * Drives a draggable key in the match sub-game through a small state machine. The mouse callbacks
 * only record the latest event, and the next Update handles it once before returning to stand-by.
 * Setup saves the key's start position and scale and enables enlarging. On release the key shrinks
 * back, stops the drag sound and records success if its local x has reached 6. Other code can read
 * that result, send the key home, or test how far it has moved.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class e201w4_match_Key : MonoBehaviour
{
	
	/// <summary>
	/// Only the latest mouse event set before the next Update is handled.
	/// </summary>
	private ep201W4_Match_ObjectSTATE gameSTATE;
	
	public string myAlphabet;
	
	private Vector3 myPosition;
	
	private Vector3 myScale;
	
	/// <summary>
	/// Reset to false on every setup and recomputed on each release.
	/// </summary>
	private bool success_On_Trigger;
	
	/// <summary>
	/// Enables enlarging on press and the drag sound while dragging. It is set on start and can be
	/// cleared by Disable_onSizeUp.
	/// </summary>
	private bool onSizeUp;
	
	public GameObject drag_SE;
	
	public GameObject touch_SE;

	public e201w4_match_Key()
	{
		this.gameSTATE = ep201W4_Match_ObjectSTATE.eSetup;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.GameState();
	}

	public virtual void GameState()
	{
		ep201W4_Match_ObjectSTATE state = this.gameSTATE;
		if (state == ep201W4_Match_ObjectSTATE.eStandBy)
		{
			return;
		}
		// Setup takes one frame and saving the base takes the next, so the key's position two
		// frames after Set_eSetup becomes its home.
		if (state == ep201W4_Match_ObjectSTATE.eSetup)
		{
			this.success_On_Trigger = false;
			this.gameSTATE = ep201W4_Match_ObjectSTATE.eStart;
			return;
		}
		if (state == ep201W4_Match_ObjectSTATE.eStart)
		{
			this.SaveBasePosition();
			this.SaveBaseScale();
			this.Set_onSizeUp(true);
			this.gameSTATE = ep201W4_Match_ObjectSTATE.eStandBy;
			return;
		}
		// The touch sound object is activated here and never deactivated in this class.
		if (state == ep201W4_Match_ObjectSTATE.eMouseDown)
		{
			if (this.Get_onSizeUp())
			{
				this.SizeUp();
			}
			this.touch_SE.SetActive(true);
			this.gameSTATE = ep201W4_Match_ObjectSTATE.eStandBy;
			return;
		}
		// Scale is restored directly and not tweened, so a pending SizeUp tween may still apply.
		if (state == ep201W4_Match_ObjectSTATE.eMouseUp)
		{
			this.SizeDown();
			this.Drag_Sound(false);
			this.isSuccess();
			this.gameSTATE = ep201W4_Match_ObjectSTATE.eStandBy;
			return;
		}
		// OnMouseDrag fires every frame while the button is held, so this state repeats during a
		// drag.
		if (state == ep201W4_Match_ObjectSTATE.eMouseDrag)
		{
			if (this.Get_onSizeUp())
			{
				this.Drag_Sound(true);
			}
			this.gameSTATE = ep201W4_Match_ObjectSTATE.eStandBy;
		}
	}

	/// <summary>
	/// Example: a local x of 6.0 or 7.5 counts as success and 5.9 does not.
	/// </summary>
	public virtual void isSuccess()
	{
		if (this.gameObject.transform.localPosition.x >= 6f)
		{
			this.success_On_Trigger = true;
		}
		else
		{
			this.success_On_Trigger = false;
		}
	}

	/// <summary>
	/// Calling this after the key has moved makes the current position its new home.
	/// </summary>
	public virtual void Set_eSetup()
	{
		this.gameSTATE = ep201W4_Match_ObjectSTATE.eSetup;
	}

	public virtual string Get_Alphabet()
	{
		return this.myAlphabet.ToString();
	}

	public virtual void SaveBasePosition()
	{
		this.myPosition = this.gameObject.transform.position;
		Debug.Log(this.gameObject.transform.position);
		Debug.Log(this.gameObject.transform.localPosition);
	}

	public virtual void SaveBaseScale()
	{
		this.myScale = this.gameObject.transform.localScale;
	}

	/// <summary>
	/// Tweens the world position back to the saved home over 0.5 seconds.
	/// </summary>
	public virtual void gotoBackPosition()
	{
		iTween.MoveTo(this.gameObject, this.myPosition, 0.5f);
	}

	public virtual bool Get_success_On_Trigger()
	{
		return this.success_On_Trigger;
	}

	/// <summary>
	/// These three callbacks ignore input while the game is paused.
	/// </summary>
	public virtual void OnMouseDown()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		this.gameSTATE = ep201W4_Match_ObjectSTATE.eMouseDown;
	}

	public virtual void OnMouseUp()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		this.gameSTATE = ep201W4_Match_ObjectSTATE.eMouseUp;
	}

	public virtual void OnMouseDrag()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		this.gameSTATE = ep201W4_Match_ObjectSTATE.eMouseDrag;
	}

	/// <summary>
	/// A zero-time tween to 1.2 times the saved scale. Example: (1,1,1) becomes (1.2,1.2,1.2).
	/// </summary>
	public virtual void SizeUp()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.myScale.x * 1.2f,
			"y",
			this.myScale.y * 1.2f,
			"z",
			this.myScale.z * 1.2f,
			"time",
			0,
			"delay",
			0
		}));
	}

	public virtual void SizeDown()
	{
		this.gameObject.transform.localScale = this.myScale;
	}

	/// <summary>
	/// A 0.2-second grow to 1.2x, then a shrink back to the saved scale that starts after a
	/// 0.2-second delay.
	/// </summary>
	public virtual void SizeUpAndDown()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.myScale.x * 1.2f,
			"y",
			this.myScale.y * 1.2f,
			"z",
			this.myScale.z * 1.2f,
			"time",
			0.2f,
			"delay",
			0
		}));
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]
		{
			"x",
			this.myScale.x,
			"y",
			this.myScale.y,
			"z",
			this.myScale.z,
			"time",
			0.2f,
			"delay",
			0.2f
		}));
	}

	public virtual void Drag_Sound(bool b)
	{
		this.drag_SE.SetActive(b);
	}

	public virtual void Set_onSizeUp(bool b)
	{
		Debug.Log(RuntimeServices.op_Addition("Set_onSizeUp = ", b));
		this.onSizeUp = b;
	}

	public virtual bool Get_onSizeUp()
	{
		return this.onSizeUp;
	}

	public virtual void Disable_onSizeUp()
	{
		this.onSizeUp = false;
	}

	/// <summary>
	/// True only when the key is more than 0.1 units from its saved world position.
	/// </summary>
	public virtual bool BasePosition_IsDistant()
	{
		float z = 0;
		z = Vector3.Distance(this.myPosition, this.gameObject.transform.position);
		return z <= 0.1f ? false : true;
	}
	
	public virtual void Main()
	{
	}
}

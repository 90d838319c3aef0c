/*
 * Holds a train piece's slot index and a saved pose the piece can spring back to after a wrong
 * drop.
 */
using System;
using UnityEngine;

[Serializable]
public class item_config_208C1 : MonoBehaviour
{
	public int index;

	private bool isComplete;

	private Vector3 base_position;

	private Vector3 base_size;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Has to run before Goto_Back, which returns to the position stored here.
	/// </summary>
	public virtual void save_basePosition_and_size()
	{
		this.base_position = base.transform.position;
		this.base_size = base.transform.localScale;
	}

	/// <summary>
	/// Turns the collider off while the piece springs home over 0.5 s, and MoveComplete turns it
	/// back on. This keeps the piece from being picked up mid-flight.
	/// </summary>
	public virtual void Goto_Back()
	{
		base.renderer.collider.enabled = false;
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"position",
			this.base_position,
			"time",
			0.5f,
			"easeType",
			iTween.EaseType.spring,
			"oncomplete",
			"MoveComplete",
			"oncompletetarget",
			base.gameObject
		}));
	}

	public virtual void MoveComplete()
	{
		base.renderer.collider.enabled = true;
	}

	public virtual int Get_index()
	{
		return this.index;
	}

	public virtual bool Get_isComplete()
	{
		return this.isComplete;
	}

	public virtual void Set_isComplete()
	{
		this.isComplete = true;
	}

	public virtual void Main()
	{
	}
}

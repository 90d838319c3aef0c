/*
 * Flashes this button's material to full opacity when OpaqueButton is called, then returns it to
 * alpha 0.4 after 0.3 seconds.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UiButton_227C1 : MonoBehaviour
{
	public GameController_227C1 gameController;
	public WaitingMessage waitMessage;
	public GameObject touchSound;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void  TranslucentButton()
	{
		float alphaValue = 0.4f;
		Color objAlpha = gameObject.transform.renderer.material.color;
		objAlpha.a = alphaValue;
		gameObject.transform.renderer.material.color = objAlpha;
	}

	public virtual void  OpaqueButton()
	{
		// Cancelling a pending fade first keeps the button opaque during rapid presses until 0.3 s
		// after the last one.
		if (IsInvoking("TranslucentButton"))
		{
			CancelInvoke("TranslucentButton");
		}
		float alphaValue = 1;
		Color objAlpha = gameObject.transform.renderer.material.color;
		objAlpha.a = alphaValue;
		gameObject.transform.renderer.material.color = objAlpha;
		Invoke("TranslucentButton", 0.3f);
	}

	public virtual void  Main()
	{
	}
}

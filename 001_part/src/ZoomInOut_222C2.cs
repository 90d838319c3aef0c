/*
 * Zooms an object in when tapped and back out later. A tap moves it to zoomInPosition at scale 1.8
 * over 0.5 seconds. A second tap, or 2 seconds passing, returns it to startPosition at scale 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoomInOut_222C2 : MonoBehaviour
{
	public Transform startPosition;

	public Transform zoomInPosition;

	private bool isZoomInMode;

	private float timer;

	private float ZoomInTime;

	public ZoomInOut_222C2()
	{
		ZoomInTime = 2f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		bool flag = true;
		if (isZoomInMode == flag)
		{
			ZoomOutListener();
		}
	}

	public virtual void OnMouseDown()
	{
		if (!isZoomInMode)
		{
			ZoomIn();
			// Records the time of the zoom-in for ZoomOutListener.
			timer = Time.time;
			isZoomInMode = true;
		}
		else
		{
			ZoomOut();
			isZoomInMode = false;
		}
	}

	public virtual void ZoomOutListener()
	{
		// Update calls this every frame while zoomed in, so zoom-out starts on the first frame at
		// least ZoomInTime seconds after the zoom-in.
		if (!(Time.time - timer < ZoomInTime))
		{
			ZoomOut();
			isZoomInMode = false;
		}
	}

	public virtual void ZoomIn()
	{
		iTween.MoveTo(gameObject, zoomInPosition.transform.position, 0.5f);
		iTween.ScaleTo(gameObject, new Vector3(1.8f, 1.8f, 1.8f), 0.5f);
	}

	public virtual void ZoomOut()
	{
		iTween.MoveTo(gameObject, startPosition.transform.position, 0.5f);
		iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.5f);
	}

	public virtual void Main()
	{
	}
}

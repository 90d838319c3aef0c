using UnityEngine;

/// <summary>
/// A star of the tear line in stage 2 of 242C1. index is its place along the line, from 1; the
/// star to hit next pulses (StartZoomInOutEffect) until it is hidden.
/// </summary>
[System.Serializable]
public class GuideStarItem_242C1 : MonoBehaviour
{
	public int index;
	public float zoomScale = 1.3f;
	public float zoomTime = 0.3f;
	
	public virtual int GetIndex ()
	{
		return index;
	}
	
	public virtual void StartZoomInOutEffect ()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", transform.localScale * zoomScale, "time", zoomTime, "easeType", iTween.EaseType.linear, "looptype", "pingPong"));
	}
}

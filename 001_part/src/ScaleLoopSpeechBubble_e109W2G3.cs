/*
 * Pulses every object in table between its scale and targetScale with ping-pong tweens; StopAction
 * halts all tweens on them and snaps them back to defaultScale.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ScaleLoopSpeechBubble_e109W2G3 : MonoBehaviour
{
	public GameObject[] table;

	public Vector3 defaultScale;
	public Vector3 targetScale;
	public float delayTime;
	public float playTime;

	public virtual void Start()
	{
		// Plays as soon as the object starts.
		PlayAction();
	}

	public virtual void PlayAction()
	{
		foreach(GameObject ui in table)
			iTween.ScaleTo(ui.gameObject, iTween.Hash("scale", targetScale, "delay", delayTime, "time", playTime, "LoopType", "PingPong"));
	}

	public virtual void StopAction()
	{
		foreach(GameObject ui in table)
		{
			iTween.Stop(ui.gameObject);
			ui.transform.localScale = defaultScale;
		}
	}
}

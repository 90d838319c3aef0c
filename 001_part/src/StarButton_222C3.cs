/*
 * Runs a star that pops in, spins to a random tilt and shrinks away unless tapped. A tap plays a
 * random drum sound and shows a rating text picked from the star's current size. The star then
 * pops and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class StarButton_222C3 : MonoBehaviour
{
	public GameObject outline;

	public WaitingMessage waitMessage;

	public GameObject[] successText;

	public GameObject[] drumSoundEffect;

	private Vector3 textPoint;

	public virtual void Start()
	{
		// The text point sits 0.35 toward the screen centre from the star and 0.15 above it.
		textPoint = transform.position;
		if (!(transform.position.x <= 0))
		{
			textPoint.x -= 0.35f;
		}
		else
		{
			textPoint.x += 0.35f;
		}
		textPoint.y += 0.15f;
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		// Starting from zero scale lets the 0.2-second bounce pop the star in each time it is
		// enabled.
		gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
		StartAction();
	}

	public virtual void StartAction()
	{
		int angle = UnityEngine.Random.Range(-80, 81);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.2f, "delay", 0, "easetype", "easeOutBounce"));
		iTween.RotateTo(gameObject, iTween.Hash("z", angle, "easeType", "linear", "delay", 0f, "time", 1f));
		// After 0.8 seconds, the star shrinks to zero over 1 second and then destroys itself.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 1, "delay", 0.8f, "easetype", "linear", "oncomplete", "SelfDestroy", "oncompletetarget", gameObject));
	}

	public virtual void OnMouseDown()
	{
		drumSoundEffect[UnityEngine.Random.Range(0, drumSoundEffect.Length)].SetActive(true);
		waitMessage.WaitingRestart();
		// Disabling the collider prevents a second tap.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		outline.SetActive(true);
		// Stopping the tweens freezes the current scale, which ShowSuccessText then reads.
		iTween.Stop(gameObject);
		ShowSuccessText();
		iTween.ScaleBy(gameObject, iTween.Hash("x", 1.6f, "y", 1.6f, "z", 1.6f, "time", 0.3f, "delay", 0, "easetype", "easeOutBounce", "oncomplete", "SelfDestroy", "oncompletetarget", gameObject));
	}

	public virtual void SelfDestroy()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void ShowSuccessText()
	{
		int num = 0;
		float scale = gameObject.transform.localScale.x;
		// A scale in (0.8, 1] selects text 0, (0.6, 0.8] selects 1, and (0.4, 0.6] selects 2. Any
		// other scale keeps 0. For example, a tap at scale 0.7 shows successText[1].
		if (scale <= 1f && scale > 0.8f)
		{
			num = 0;
		}
		else if (scale <= 0.8f && scale > 0.6f)
		{
			num = 1;
		}
		else if (scale <= 0.6f && scale > 0.4f)
		{
			num = 2;
		}
		GameObject text = UnityEngine.Object.Instantiate(successText[num].gameObject, textPoint, successText[num].transform.rotation);
		text.SetActive(true);
	}

	public virtual void Main()
	{
	}
}

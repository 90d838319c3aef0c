using UnityEngine;

/// <summary>
/// The twinkle hint: TwinkleStart pulses the object's scale in and out until TwinkleStop gives the
/// scale back. Some senders repeat the messages every frame, so a running twinkle goes on as it is.
/// </summary>
public class TwinkleAction : MonoBehaviour
{
	public float scaleRate = 0.2f;		// the pulse's top is the scale * (1 + scaleRate)
	public float pulseTime = 0.5f;		// one pulse out and back, in seconds

	private bool isTwinkle;
	private float fTime;
	private Vector3 baseScale;

	void Update()
	{
		if (isTwinkle)
		{
			fTime += Time.deltaTime;
			transform.localScale = baseScale * (1f + scaleRate * Mathf.PingPong(fTime * 2f / pulseTime, 1f));
		}
	}

	public void TwinkleStart()
	{
		if (!isTwinkle)
		{
			isTwinkle = true;
			fTime = 0f;
			baseScale = transform.localScale;
		}
	}

	public void TwinkleStop()
	{
		if (isTwinkle)
		{
			isTwinkle = false;
			transform.localScale = baseScale;
		}
	}
}

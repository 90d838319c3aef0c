/*
 * Rocks objects back and forth about one axis, driven by a coroutine. After delayTime, each step
 * waits time seconds and then rotates. The first step tilts by -rotation; later steps alternate
 * +2·rotation and -2·rotation, so the swing stays centred on the start angle. Without bLoop, the
 * swing stops after shakeCount·2 steps and returns to the start. ActionStop restores the saved
 * angles. time is read on every wait, so changes made from outside apply to the next step.
 */
using System.Collections;
using UnityEngine;

public class Shaker_quiz111 : MonoBehaviour
{
	public GameObject[] shakeObject;
	public float rotation;
	public bool bLoop;
	public float time = 0.5f;
	public float delayTime = 1.0f;
	public int shakeCount = 10;
	public string shakeRotationAxis = "z"; // x, y, z

	private bool bShaking;
	private bool bEndAction;
	private bool bStartAction = true;
	private int count;

	private Vector3[] originRotate;

	private void Start()
	{
		// Each step is half a swing, so a shakeCount of 10 becomes 20 steps. Start runs once, so
		// the doubling happens once.
		shakeCount *= 2;

		originRotate = new Vector3[shakeObject.Length];
		for (int i = 0; i < shakeObject.Length; i++)
		{
			// These starting angles are what ActionStop restores.
			originRotate[i] = shakeObject[i].transform.eulerAngles;
		}
	}

	private void UpdateMotion()
	{
		for (int i = 0; i < shakeObject.Length; i++)
		{
			switch (shakeRotationAxis)
			{
				case "x":
					// Trace: count 0 gives -r; count 1 gives +2r, reaching +r; count 2 gives -2r,
					// reaching -r; and so on.
					if (count == 0)
					{
						shakeObject[i].transform.Rotate(-rotation, 0.0f, 0.0f);
					}
					else if (count % 2 == 0)
					{
						shakeObject[i].transform.Rotate(-rotation * 2, 0.0f, 0.0f);
					}
					else
					{
						shakeObject[i].transform.Rotate(rotation * 2, 0.0f, 0.0f);
					}

					if (!bLoop)
					{
						// With shakeCount 20, the tilt is +r after count 19. Count 20 turns it by
						// -2r to -r, and this extra +r brings it back to 0.
						if (shakeCount <= count)
						{
							shakeObject[i].transform.Rotate(rotation, 0.0f, 0.0f);
						}
					}
					break;
				case "y":
					if (count == 0)
					{
						shakeObject[i].transform.Rotate(0.0f, -rotation, 0.0f);
					}
					else if (count % 2 == 0)
					{
						shakeObject[i].transform.Rotate(0.0f, -rotation * 2, 0.0f);
					}
					else
					{
						shakeObject[i].transform.Rotate(0.0f, rotation * 2, 0.0f);
					}

					if (!bLoop)
					{
						if (shakeCount <= count)
						{
							shakeObject[i].transform.Rotate(0.0f, rotation, 0.0f);
						}
					}
					break;
				case "z":
					if (count == 0)
					{
						shakeObject[i].transform.Rotate(0.0f, 0.0f, -rotation);
					}
					else if (count % 2 == 0)
					{
						shakeObject[i].transform.Rotate(0.0f, 0.0f, -rotation * 2);
					}
					else
					{
						shakeObject[i].transform.Rotate(0.0f, 0.0f, rotation * 2);
					}

					if (!bLoop)
					{
						if (shakeCount <= count)
						{
							shakeObject[i].transform.Rotate(0.0f, 0.0f, rotation);
						}
					}
					break;
			}
		}

		if (!bLoop)
		{
			if (shakeCount <= count)
			{
				// The count is set to -1 so that the increment below leaves it at 0.
				count = -1;
				bEndAction = true;
				bShaking = false;
			}
		}

		count++;
	}

	private void ActionStart()
	{
		// A start request while a shake is running is ignored.
		if (bShaking)
		{
			return;
		}

		bShaking = true;
		bStartAction = true;
		bEndAction = false;
		count = 0;
		// The string forms of Start and StopCoroutine are used together, so the stop by name finds
		// the previous run.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	private void ActionStop()
	{
		bStartAction = false;
		bEndAction = true;
		bShaking = false;
		StopCoroutine("TimeCheck");
		for (int i = 0; i < shakeObject.Length; i++)
		{
			shakeObject[i].transform.eulerAngles = originRotate[i];
		}
	}

	private IEnumerator TimeCheck()
	{
		while (true)
		{
			// Only the first pass waits delayTime; every later pass waits time and then takes one
			// step.
			if (bStartAction)
			{
				yield return new WaitForSeconds(delayTime);
				bStartAction = false;
			}
			else
			{
				yield return new WaitForSeconds(time);
				UpdateMotion();
			}

			if (bEndAction)
			{
				// The coroutine ends only after a non-looping finish; in loop mode it runs until
				// ActionStop stops it.
				yield break;
			}
		}
	}
}

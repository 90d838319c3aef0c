/*
 * Spawns tappable star buttons in timed phases. PlaySong records a start time and, after one
 * second, begins a CreateButton chain that places one star per second on a random side. When the
 * phase has run comboTimeArray[comboIter] seconds, comboIter advances and SetComboButton drops
 * four stars 0.5 seconds apart on the opposite side. The chain then returns to single stars.
 * StopSong cancels both Invoke chains.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameController_222C3 : MonoBehaviour
{
	public WaitingMessage waitMessage;

	public Transform[] rightPoint;

	public Transform[] leftPoint;

	public GameObject touchStarButton;

	private bool right;

	private bool left;

	private int comboPointIndex;

	private float startPlayTime;

	private float playTimer;

	private int comboIter;

	private int[] comboTimeArray;

	public GameController_222C3()
	{
		comboTimeArray = new int[6];
	}

	public virtual void Start()
	{
		// Phase lengths in seconds: 29 seconds of single stars, then a combo, then 18 seconds, and
		// so on.
		comboTimeArray[0] = 29;
		comboTimeArray[1] = 18;
		comboTimeArray[2] = 8;
		comboTimeArray[3] = 29;
		comboTimeArray[4] = 16;
		comboTimeArray[5] = 100;
	}

	public virtual void Update()
	{
	}

	public virtual void NULLHitObject()
	{
	}

	public virtual void PlaySong()
	{
		waitMessage.WaitingStart();
		Invoke("CreateButton", 1f);
		startPlayTime = Time.time;
	}

	public virtual void StopSong()
	{
		if (IsInvoking("CreateButton"))
		{
			CancelInvoke("CreateButton");
		}
		CancelInvoke("SetComboButton");
		comboPointIndex = 0;
	}

	public virtual void CreateButton()
	{
		// For example, in phase 0 the combo fires on the first call at least 29 seconds after
		// startPlayTime.
		if (!(Time.time - startPlayTime < comboTimeArray[comboIter]))
		{
			comboIter++;
			startPlayTime = Time.time;
			SetComboButton();
			return;
		}
		SetStarButton();
		Invoke("CreateButton", 1f);
	}

	public virtual void SetStarButton()
	{
		Vector3 vector = default(Vector3);
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			vector = rightPoint[UnityEngine.Random.Range(0, rightPoint.Length)].position;
			right = true;
			left = false;
		}
		else
		{
			vector = leftPoint[UnityEngine.Random.Range(0, leftPoint.Length)].position;
			right = false;
			left = true;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(touchStarButton, vector, touchStarButton.transform.rotation);
		gameObject.SetActive(true);
	}

	public virtual void SetComboButton()
	{
		bool x = true;
		// right is true when the last single star went right, so the combo goes left. Before any
		// star has spawned, both flags are false and the combo goes right.
		if (right == x)
		{
			// The post-increment walks points 0 to 3, so each point array needs at least four
			// entries.
			GameObject gameObject2 = UnityEngine.Object.Instantiate(touchStarButton, leftPoint[comboPointIndex++].position, touchStarButton.transform.rotation);
			gameObject2.SetActive(true);
		}
		else
		{
			GameObject gameObject4 = UnityEngine.Object.Instantiate(touchStarButton, rightPoint[comboPointIndex++].position, touchStarButton.transform.rotation);
			gameObject4.SetActive(true);
		}
		// After the fourth star, comboPointIndex is reset and single stars resume one second
		// later.
		if (comboPointIndex < 4)
		{
			Invoke("SetComboButton", 0.5f);
			return;
		}
		comboPointIndex = 0;
		Invoke("CreateButton", 1f);
	}

	public virtual void Main()
	{
	}
}

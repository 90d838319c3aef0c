/*
 * Taps are read through UICamera and matched by object name. Milk's sound is started through a
 * one-second coroutine rather than played at once. While chkTimer is set, timeCHK pulses the
 * active children of Ingredient after WAITTIMESPACE idle seconds, and each counted tap restarts
 * that wait. Update only counts; the end scene appears only when isEndSelect is called and finds
 * the count at TOTALSELECTSTEPS.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Drives the ingredient scene: the first tap on each named ingredient shows its bowl item, plays a drop
/// sound and adds one to the selection count.
/// </summary>
[Serializable]
public class Touch_106C2 : MonoBehaviour
{
	public GameObject Ingredient;

	public GameObject setActiveBakingSoda;

	public GameObject setActiveButter;

	public GameObject setActiveEgg;

	public GameObject setActiveFlour;

	public GameObject setActiveMilk;

	public GameObject setActiveSugar;

	public Camera UICamera;

	/// <summary>
	/// Time.time of the last tap, timer reset or pulse, from which timeCHK measures idle time.
	/// </summary>
	public float oldTime;

	public uint WAITTIMESPACE = 5u;

	public bool chkTimer;

	/// <summary>
	/// Gate returned by getTouch; set by EnableTouch and by each counted tap, and cleared only by
	/// DisableTouch.
	/// </summary>
	public bool isTouch;

	/// <summary>
	/// Six, one for each ingredient branch in Update.
	/// </summary>
	public uint TOTALSELECTSTEPS = 6u;

	/// <summary>
	/// Counted taps; reaches six once all six bowl items have been shown.
	/// </summary>
	public uint endSelectCounter;

	public GameObject ActiveEndScene;

	public AudioClip dropMilkSE;

	public AudioClip dropSugarSE;

	public AudioClip dropEggSE;

	public AudioClip dropButterSE;

	public AudioClip waitingEffect;

	public virtual void Start()
	{
		oldTime = Time.time;
	}

	public virtual void Update()
	{
		RaycastHit hit = default(RaycastHit);
		GameObject hitObject = null;
		Ray ray = UICamera.ScreenPointToRay(Input.mousePosition);
		// Touch begins off, since isTouch defaults to false, until EnableTouch is called. An
		// ingredient whose bowl item is already shown is not counted again.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 20f) && getTouch())
		{
			// A paused game (timeScale 0) ignores the tap and skips this frame's idle check.
			if (!((double)Time.timeScale > 0.0))
			{
				return;
			}
			oldTime = Time.time;
			hitObject = hit.transform.gameObject;
			string name = hitObject.name;
			if (name == "Item01_Butter" && !setActiveButter.active)
			{
                this.audio.PlayOneShot(dropButterSE);
				setActiveButter.active = true;
				isTouch = true;
				endSelectCounter = (uint)((int)endSelectCounter + 1);
				ResetWaitingTimer();
			}
			else if (name == "Item02_Sugar" && !setActiveSugar.active)
			{
                this.audio.PlayOneShot(dropSugarSE);
				setActiveSugar.active = true;
				isTouch = true;
				endSelectCounter = (uint)((int)endSelectCounter + 1);
				ResetWaitingTimer();
			}
			else if (name == "Item03_Egg" && !setActiveEgg.active)
			{
                this.audio.PlayOneShot(dropEggSE);
				setActiveEgg.active = true;
				isTouch = true;
				endSelectCounter = (uint)((int)endSelectCounter + 1);
				ResetWaitingTimer();
			}
			else if (name == "Item04_Milk" && !setActiveMilk.active)
			{
				// Milk's sound comes from playDropMilkSE one second later rather than here.
				setActiveMilk.active = true;
				isTouch = true;
				endSelectCounter = (uint)((int)endSelectCounter + 1);
				StartCoroutine_Auto(playDropMilkSE());
				ResetWaitingTimer();
			}
			else if (name == "Item05_Flour" && !setActiveFlour.active)
			{
                this.audio.PlayOneShot(dropSugarSE);
				setActiveFlour.active = true;
				isTouch = true;
				endSelectCounter = (uint)((int)endSelectCounter + 1);
				ResetWaitingTimer();
			}
			else if (name == "Item06_BakingSoda" && !setActiveBakingSoda.active)
			{
                this.audio.PlayOneShot(dropSugarSE);
				setActiveBakingSoda.active = true;
				isTouch = true;
				endSelectCounter = (uint)((int)endSelectCounter + 1);
				ResetWaitingTimer();
			}
		}
		if (chkTimer)
		{
			timeCHK();
		}
	}

	public virtual IEnumerator playDropMilkSE()
	{
		// WaitForSeconds uses scaled time, so a slowed timeScale lengthens this delay.
		yield return new WaitForSeconds(1f);
        this.audio.PlayOneShot(dropMilkSE);
	}

	public virtual void timeCHK()
	{
		// Example: with oldTime 20 and a wait of 5, it fires from Time.time 25 and then resets, so
		// pulses repeat every five idle seconds.
		if (!(oldTime + WAITTIMESPACE > Time.time))
		{
			StartCoroutine_Auto(IngredientScaleUpDown());
			oldTime = Time.time;
		}
	}

	public virtual IEnumerator IngredientScaleUpDown()
	{
		Transform child = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Ingredient.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			child = (Transform)current;
			if (child.gameObject.active)
			{
				// Targets are read from the current localScale when queued: a child at scale 2
				// grows to 2.6 from 0.5 s to 1 s, then returns to 2 from 1.2 s to 1.7 s.
				iTween.ScaleTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", child.gameObject.transform.localScale.x * 1.3f, "y", child.gameObject.transform.localScale.y * 1.3f, "z", child.gameObject.transform.localScale.z * 1.3f, "delay", 0.5f, "easeType",
					"linear", "time", 0.5f
				}));
				UnityRuntimeServices.Update(enumerator, child);
				iTween.ScaleTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", child.gameObject.transform.localScale.x, "y", child.gameObject.transform.localScale.y, "z", child.gameObject.transform.localScale.z, "delay", 1.2f, "easeType", "linear",
					"time", 0.5f
				}));
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		yield return new WaitForSeconds(1f);
        this.audio.PlayOneShot(waitingEffect);
	}

	public virtual void EnableTouch()
	{
		isTouch = true;
	}

	public virtual void DisableTouch()
	{
		isTouch = false;
	}

	public virtual bool getTouch()
	{
		return isTouch;
	}

	public virtual void isEndSelect()
	{
		// Uses >= so any count at or above six shows the end scene.
		if (endSelectCounter >= TOTALSELECTSTEPS)
		{
			ActiveEndScene.active = true;
		}
	}

	public virtual void StartWaitingTimer()
	{
		// Restarting the gap makes the first pulse come WAITTIMESPACE seconds after this call.
		chkTimer = true;
		oldTime = Time.time;
	}

	public virtual void ResetWaitingTimer()
	{
		oldTime = Time.time;
	}

	public virtual void StopWaitingTimer()
	{
		chkTimer = false;
	}

	public virtual void Main()
	{
	}
}

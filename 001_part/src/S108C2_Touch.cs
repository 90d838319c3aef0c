/*
 * Drives a cookie-cutter selection scene. Each tap on a Heart, Star, Rabbit or Fish cutter records
 * the shape, shows a reaction and sends the cutter through a press-and-lift tween onto the next
 * table slot. Touch is off for that tween and comes back on in isNextScence when the lift
 * completes; after the fourth selection, isNextScence switches to the next scene instead. Tween
 * callbacks reveal the matching pressed cookie, while AlignCookies, moveCookiesBeforeObject and
 * setCookiesObject move the revealed cookies onward. An idle timer pulses the active cutter group
 * when nothing is tapped for WAITTIMESPACE seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class S108C2_Touch : MonoBehaviour
{
	public GameObject setActiveHeart;

	public GameObject setActiveStar;

	public GameObject setActiveFish;

	public GameObject setActiveRabbit;

	public GameObject[] TouchReaction;

	public GameObject CutterShapes;

	public GameObject CutterAnimals;

	public Camera viewTableCamera;

	public Camera viewMainCamera;

	/// <summary>
	/// Time of the last tap or idle pulse; timeCHK measures idle time from here.
	/// </summary>
	public float oldTime;

	public bool chkTimer;

	public uint WAITTIMESPACE = 5u;

	public bool TouchEnable;

	public uint TOTALSELECTSTEPS = 8u;

	public uint endSelectCounter;

	public GameObject ActiveNextScene;

	/// <summary>
	/// Eight table slots indexed by endSelectCounter; entries four to seven repeat the first four.
	/// </summary>
	public Array arrPosition = new Array();

	/// <summary>
	/// Four oven pan slots, filled by AlignCookies in child order.
	/// </summary>
	public Array arrOvenpanPosition = new Array();

	/// <summary>
	/// Four final slots, 0.08 apart along x, filled by setCookiesObject in selection order.
	/// </summary>
	public Array arrEndOvenpanPosition = new Array();

	/// <summary>
	/// Shapes in the order they were chosen; setCookiesObject matches each one to a child name
	/// through its ToString text.
	/// </summary>
	public Array arrSelectedItems = new Array();

	public GameObject nowActiveGameObject;

	public Vector3 nowActivePosition;

	public string nowActiveName;

	public Transform parentCookiesObject;

	public Transform parentCookiesBeforeObject;

	public AudioClip soundEffect01;

	public AudioClip soundEffect02;

	public AudioClip soundEffect03;

	public virtual void Start()
	{
		oldTime = Time.time;
		iTween.CameraFadeAdd();
		// Covers the screen fully and fades the cover out over 2 s, so the scene fades in.
		iTween.CameraFadeFrom(iTween.Hash("amount", 1f, "time", 2));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -18.4f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -18.4f));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -18.4f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -18.4f));
		arrOvenpanPosition.Push(new Vector3(-1.03f, 5.05f, -17.11f));
		arrOvenpanPosition.Push(new Vector3(1.13f, 5.05f, -17.11f));
		arrOvenpanPosition.Push(new Vector3(-1.03f, 5.05f, -18.34f));
		arrOvenpanPosition.Push(new Vector3(1.13f, 5.05f, -18.34f));
		arrEndOvenpanPosition.Push(new Vector3(-6.3f, 0.48f, -12.36f));
		arrEndOvenpanPosition.Push(new Vector3(-6.22f, 0.48f, -12.36f));
		arrEndOvenpanPosition.Push(new Vector3(-6.14f, 0.48f, -12.36f));
		arrEndOvenpanPosition.Push(new Vector3(-6.06f, 0.48f, -12.36f));
	}

	public virtual void Update()
	{
		RaycastHit raycastHit = default(RaycastHit);
		GameObject gameObject = null;
		Ray ray = viewTableCamera.ScreenPointToRay(Input.mousePosition);
		Vector3 tPos = default(Vector3);
		// A tap counts only within 20 units of the table camera and while TouchEnable is set; the
		// tap is ignored while time is paused.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out raycastHit, 20f) && GetTouch())
		{
			if (Time.timeScale == 0)
			{
				return;
			}
			oldTime = Time.time;
			gameObject = raycastHit.transform.gameObject;
			string name = gameObject.name;
			// The four branches differ only in the shape shown and the value pushed. Each reads
			// the slot at the pre-increment counter, so the first pick uses arrPosition[0] and
			// leaves endSelectCounter at 1.
			if (name == "Heart")
			{
				// No tap is taken until the lift tween's isNextScence callback re-enables touch,
				// so tweens don't overlap.
				DisableTouch();
				ResetWaitingTimer();
				setActiveHeart.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems_S108_C2.Heart);
				uint num;
				endSelectCounter = (num = endSelectCounter) + 1;
				tPos = (Vector3)arrPosition[(int)num];
				nowActiveGameObject = gameObject;
				nowActivePosition = tPos;
				nowActiveName = gameObject.name;
				setImprint(gameObject, tPos);
			}
			else if (name == "Star")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveStar.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems_S108_C2.Star);
				uint num2;
				endSelectCounter = (num2 = endSelectCounter) + 1;
				tPos = (Vector3)arrPosition[(int)num2];
				nowActiveGameObject = gameObject;
				nowActivePosition = tPos;
				nowActiveName = gameObject.name;
				setImprint(gameObject, tPos);
			}
			else if (name == "Rabbit")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveRabbit.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems_S108_C2.Rabbit);
				uint num3;
				endSelectCounter = (num3 = endSelectCounter) + 1;
				tPos = (Vector3)arrPosition[(int)num3];
				nowActiveGameObject = gameObject;
				nowActivePosition = tPos;
				nowActiveName = gameObject.name;
				setImprint(gameObject, tPos);
			}
			else if (name == "Fish")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveFish.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems_S108_C2.Fish);
				uint num4;
				endSelectCounter = (num4 = endSelectCounter) + 1;
				tPos = (Vector3)arrPosition[(int)num4];
				nowActiveGameObject = gameObject;
				nowActivePosition = tPos;
				nowActiveName = gameObject.name;
				setImprint(gameObject, tPos);
			}
		}
		if (chkTimer)
		{
			timeCHK();
		}
	}

	public virtual void timeCHK()
	{
		// Fires once WAITTIMESPACE seconds pass without a reset; with oldTime 10 and WAITTIMESPACE
		// 5 it fires at 15, and the reset moves the next pulse to 20.
		if (!(oldTime + WAITTIMESPACE > Time.time))
		{
			if (CutterShapes.active)
			{
				StartCoroutine_Auto(ShapeCutterScaleUpDown());
			}
			if (CutterAnimals.active)
			{
				StartCoroutine_Auto(AnimalCutterScaleUpDown());
			}
			oldTime = Time.time;
		}
	}

	public virtual void setImprint(GameObject hitGO, Vector3 tPos)
	{
		// Three queued tweens run from this call. The cutter lifts to 6 above the slot in 0.55 s,
		// then drops to 0.1 above it from 0.6 s to 1.1 s and reveals the pressed cookie. From 2.5
		// s it rises to 20 above in 0.4 s with a sound and ends in isNextScence.
		iTween.MoveTo(hitGO, iTween.Hash("x", tPos.x, "y", tPos.y + 6, "z", tPos.z, "easeType", "linear", "time", 0.55f));
		iTween.MoveTo(hitGO, iTween.Hash("y", tPos.y + 0.1f, "easeType", "linear", "delay", 0.6f, "time", 0.5f, "oncomplete", "setCookiesBeforeObject", "oncompletetarget", gameObject));
		iTween.MoveTo(hitGO, iTween.Hash("y", tPos.y + 20, "delay", 2.5f, "easeType", "linear", "time", 0.4f, "oncomplete", "isNextScence", "oncompletetarget", gameObject, "onstart", "CutterMoveUpSoundEffect", "onstarttarget", gameObject));
	}

	public virtual void EnableTouch()
	{
		TouchEnable = true;
	}

	public virtual void DisableTouch()
	{
		TouchEnable = false;
	}

	public virtual bool GetTouch()
	{
		return TouchEnable;
	}

	public virtual void rmdTouchReaction()
	{
		int num = UnityEngine.Random.Range(0, TouchReaction.Length);
		TouchReaction[num].active = true;
	}

	public virtual void setCookiesBeforeObject()
	{
		// Reveals the pressed cookie whose child name equals the cutter's name and places it at
		// the cutter's slot.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parentCookiesBeforeObject);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			if (nowActiveName == transform.gameObject.name)
			{
				transform.gameObject.transform.position = nowActivePosition;
				UnityRuntimeServices.Update(enumerator, transform);
				transform.gameObject.active = true;
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
		audio.PlayOneShot(soundEffect01);
	}

	public virtual void setCookiesObject()
	{
		uint num = 0u;
		// Slots are taken in selection order, one per matching child. Picks Star then Heart put
		// Star at x -6.3 and Heart at -6.22; a shape picked twice is moved again, to the later
		// slot.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(arrSelectedItems);
		while (enumerator.MoveNext())
		{
			enumSelectedItems_S108_C2 selectedItem = (enumSelectedItems_S108_C2)enumerator.Current;
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(parentCookiesObject);
			while (enumerator2.MoveNext())
			{
				Transform transform = (Transform)RuntimeServices.Coerce(enumerator2.Current, typeof(Transform));
				if (selectedItem.ToString() == transform.gameObject.name)
				{
					transform.gameObject.active = true;
					UnityRuntimeServices.Update(enumerator2, transform);
					Transform obj = transform.gameObject.transform;
					Array array = arrEndOvenpanPosition;
					uint num2;
					num = (num2 = num) + 1;
					obj.position = (Vector3)array[(int)num2];
					UnityRuntimeServices.Update(enumerator2, transform);
				}
			}
		}
	}

	public virtual void isNextScence()
	{
		EnableTouch();
		// Only the fourth completed selection ends the step; earlier ones just re-enable touch for
		// the next tap.
		if (endSelectCounter == 4)
		{
			CutterShapes.active = false;
			ActiveNextScene.active = true;
			DisableTouch();
		}
	}

	public virtual void moveCookiesBeforeObject()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parentCookiesBeforeObject);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			// Only revealed cookies slide, each 50 units toward negative x over 2 s after a 1 s
			// delay.
			if (transform.gameObject.active)
			{
				iTween.MoveTo(transform.gameObject, iTween.Hash("x", transform.gameObject.transform.position.x - 50f, "delay", 1f, "easeType", "linear", "time", 2));
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	public virtual void AlignCookies()
	{
		Vector3 tPos = new Vector3(-1.5f, 5.05f, -17.5f);
		float time = 0.6f;
		float delay = 1f;
		uint num = 0u;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parentCookiesBeforeObject);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			// Revealed cookies take oven pan slots in child order, not selection order, and move
			// instantly.
			if (transform.gameObject.active)
			{
				Transform obj = transform.gameObject.transform;
				Array array = arrOvenpanPosition;
				uint num2;
				num = (num2 = num) + 1;
				obj.position = (Vector3)array[(int)num2];
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	public virtual void SetTimeSlow()
	{
		// Update ignores taps only at time scale 0, so taps still register while slowed.
		Time.timeScale = 0.7f;
	}

	public virtual void DefaultTimeScale()
	{
		Time.timeScale = 1f;
	}

	public virtual IEnumerator ShapeCutterScaleUpDown()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CutterShapes.transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			if (transform.gameObject.active)
			{
				// Grows to 1.3 from 0.5 s to 1 s, then shrinks back from 1.2 s to 1.7 s. The 1 s
				// wait below runs in scaled time, so the sound plays as the grow finishes.
				iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "delay", 0.5f, "easeType", "linear", "time", 0.5f));
				UnityRuntimeServices.Update(enumerator, transform);
				iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "delay", 1.2f, "easeType", "linear", "time", 0.5f));
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
		yield return new WaitForSeconds(1f);
		audio.PlayOneShot(soundEffect02);
	}

	public virtual IEnumerator AnimalCutterScaleUpDown()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CutterAnimals.transform);
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			if (transform.gameObject.active)
			{
				// Same pulse as ShapeCutterScaleUpDown, applied to the animal cutters.
				iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "delay", 0.5f, "easeType", "linear", "time", 0.5f));
				UnityRuntimeServices.Update(enumerator, transform);
				iTween.ScaleTo(transform.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "delay", 1.2f, "easeType", "linear", "time", 0.5f));
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
		yield return new WaitForSeconds(1f);
		audio.PlayOneShot(soundEffect02);
	}

	/// <summary>
	/// Idle pulses start only once chkTimer is set; restarting the clock keeps the first pulse
	/// WAITTIMESPACE seconds away.
	/// </summary>
	public virtual void StartWaitingTimer()
	{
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

	public virtual void CutterMoveUpSoundEffect()
	{
		audio.PlayOneShot(soundEffect03);
	}

	public virtual void Main()
	{
	}
}

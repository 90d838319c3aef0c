/*
 * Runs a cookie-stamping step: a tap on a named cutter, seen through the table camera, stamps that
 * cutter at the next of eight preset slots, records the choice and shows a matching cookie. Update
 * handles the tap, turns touch off and starts setImprint's three queued iTween moves. The drop's
 * oncomplete calls setCookiesBeforeObject, and the lift's oncomplete calls isNextScence, which
 * turns touch back on. The shared fields endSelectCounter, nowActiveName and nowActivePosition
 * carry each stamp from Update to those callbacks, so the next tap is accepted only after the
 * previous cycle ends. Once StartWaitingTimer has run, idle periods make the visible cutters
 * pulse.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Touch2_106C2 : MonoBehaviour
{
	/// <summary>
	/// Update only switches each setActive* object on, when the cutter with the matching name is
	/// tapped.
	/// </summary>
	public GameObject setActiveCircle;

	public GameObject setActiveHeart;

	public GameObject setActiveSquare;

	public GameObject setActiveStar;

	public GameObject setActiveTriangle;

	public GameObject setActiveBear;

	public GameObject setActiveDuck;

	public GameObject setActiveElephant;

	public GameObject setActiveFish;

	public GameObject setActiveRabbit;

	/// <summary>
	/// Candidate reaction objects; rmdTouchReaction switches on one of them, picked at random, for
	/// each stamp.
	/// </summary>
	public GameObject[] TouchReaction;

	/// <summary>
	/// Parent of the shape cutters; while it is active, timeCHK pulses its active children, and
	/// isNextScence deactivates it after the fourth stamp.
	/// </summary>
	public GameObject CutterShapes;

	public GameObject CutterAnimals;

	public Camera viewTableCamera;

	public Camera viewMainCamera;

	/// <summary>
	/// Time.time of the last tap, timer reset or idle pulse; timeCHK measures the idle gap from
	/// here.
	/// </summary>
	public float oldTime;

	public bool chkTimer;

	/// <summary>
	/// Seconds of idle time before the cutters pulse.
	/// </summary>
	public uint WAITTIMESPACE = 5u;

	/// <summary>
	/// Gate for taps; cleared at each stamp and set again by isNextScence while fewer than
	/// TOTALSELECTSTEPS stamps are done.
	/// </summary>
	public bool TouchEnable = true;

	/// <summary>
	/// Eight stamps match the eight entries in arrPosition and in each pan grid.
	/// </summary>
	public uint TOTALSELECTSTEPS = 8u;

	/// <summary>
	/// Number of stamps made so far, which is also the arrPosition index for the next stamp.
	/// </summary>
	public uint endSelectCounter;

	public GameObject ActiveNextScene;

	public GameObject ActiveEndScene;

	/// <summary>
	/// Stamp targets filled in Start: a two-by-two grid listed twice, so stamps 1 and 5 land on the
	/// same point.
	/// </summary>
	public Array arrPosition = (new Array());

	/// <summary>
	/// Two rows of four slots, one unit apart along x, used by AlignCookies.
	/// </summary>
	public Array arrOvenpanPosition = (new Array());

	/// <summary>
	/// Two rows of four slots, 0.08 units apart along x, used by setCookiesObject.
	/// </summary>
	public Array arrEndOvenpanPosition = (new Array());

	/// <summary>
	/// enumSelectedItems values in tap order, read back by setCookiesObject.
	/// </summary>
	public Array arrSelectedItems = (new Array());

	/// <summary>
	/// Hand-off from Update to setCookiesBeforeObject, which runs later as a tween callback and
	/// takes no arguments.
	/// </summary>
	public GameObject nowActiveGameObject;

	public Vector3 nowActivePosition;

	public string nowActiveName;

	public Transform parentCookiesObject;

	public Transform parentCookiesBeforeObject;

	public AudioClip soundEffect01;

	public AudioClip soundEffect02;

	public virtual void Start()
	{
		oldTime = Time.time;
		// Adds the fade overlay that CameraFadeFrom then fades out from full cover over two
		// seconds.
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash(new object[] { "amount", 1f, "time", 2 }));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -18.4f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -18.4f));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -17.25f));
		arrPosition.Push(new Vector3(-0.7f, 5.25f, -18.4f));
		arrPosition.Push(new Vector3(0.65f, 5.25f, -18.4f));
		arrOvenpanPosition.Push(new Vector3(-1.4f, 5.05f, -17.3f));
		arrOvenpanPosition.Push(new Vector3(-0.4f, 5.05f, -17.3f));
		arrOvenpanPosition.Push(new Vector3(0.6f, 5.05f, -17.3f));
		arrOvenpanPosition.Push(new Vector3(1.6f, 5.05f, -17.3f));
		arrOvenpanPosition.Push(new Vector3(-1.4f, 5.05f, -18.3f));
		arrOvenpanPosition.Push(new Vector3(-0.4f, 5.05f, -18.3f));
		arrOvenpanPosition.Push(new Vector3(0.6f, 5.05f, -18.3f));
		arrOvenpanPosition.Push(new Vector3(1.6f, 5.05f, -18.3f));
		arrEndOvenpanPosition.Push(new Vector3(-6.3f, 0.48f, -12.31f));
		arrEndOvenpanPosition.Push(new Vector3(-6.22f, 0.48f, -12.31f));
		arrEndOvenpanPosition.Push(new Vector3(-6.14f, 0.48f, -12.31f));
		arrEndOvenpanPosition.Push(new Vector3(-6.06f, 0.48f, -12.31f));
		arrEndOvenpanPosition.Push(new Vector3(-6.3f, 0.48f, -12.39f));
		arrEndOvenpanPosition.Push(new Vector3(-6.22f, 0.48f, -12.39f));
		arrEndOvenpanPosition.Push(new Vector3(-6.14f, 0.48f, -12.39f));
		arrEndOvenpanPosition.Push(new Vector3(-6.06f, 0.48f, -12.39f));
	}

	public virtual void Update()
	{
		RaycastHit hit = default(RaycastHit);
		GameObject hitObject = null;
		Ray ray = viewTableCamera.ScreenPointToRay(Input.mousePosition);
		Vector3 targetPos = default(Vector3);
		// A tap counts only if the button went down this frame, a ray from the table camera hits a
		// collider within 20 units, and touch is enabled.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 20f) && GetTouch())
		{
			// A paused game (timeScale 0) ignores the tap; this return also skips the idle check
			// for this frame.
			if (!((double)Time.timeScale > 0.0))
			{
				return;
			}
			oldTime = Time.time;
			hitObject = hit.transform.gameObject;
			string name = hitObject.name;
			uint index;
			// Every branch repeats the same steps for its cutter: lock touch until isNextScence,
			// restart the idle timer, show the cutter's object, fire a random reaction, record the
			// choice, take the next slot, store the hand-off fields and start the tweens. A name
			// that matches no branch changes nothing.
			if (name == "Circle")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveCircle.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Circle);
				Array positions = arrPosition;
				// Post-increment, so the current count is the slot index. Example: a count of 2
				// stamps at arrPosition[2] (-0.7, 5.25, -18.4) and leaves the count at 3.
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Heart")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveHeart.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Heart);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Square")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveSquare.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Square);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Star")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveStar.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Star);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Triangle")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveTriangle.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Triangle);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Bear")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveBear.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Bear);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Duck")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveDuck.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Duck);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Elephant")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveElephant.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Elephant);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Rabbit")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveRabbit.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Rabbit);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
			else if (name == "Fish")
			{
				DisableTouch();
				ResetWaitingTimer();
				setActiveFish.active = true;
				rmdTouchReaction();
				arrSelectedItems.Push(enumSelectedItems.Fish);
				Array positions = arrPosition;
				endSelectCounter = (uint)((int)(index = endSelectCounter) + 1);
				targetPos = (Vector3)positions[(int)index];
				nowActiveGameObject = hitObject;
				nowActivePosition = targetPos;
				nowActiveName = hitObject.name;
				setImprint(hitObject, targetPos);
			}
		}
		// Runs every frame, tapped or not, once StartWaitingTimer has set chkTimer.
		if (chkTimer)
		{
			timeCHK();
		}
	}

	public virtual void timeCHK()
	{
		// Fires once at least WAITTIMESPACE seconds have passed. Example: with oldTime 10 and a
		// wait of 5, it fires from Time.time 15 on, and resetting oldTime makes the pulse repeat
		// every five idle seconds.
		if (!(oldTime + WAITTIMESPACE > Time.time))
		{
			// Either set of cutters, or both, pulse, depending on which parents are active.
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
		// All three tweens are queued at once and timed by their delays: rise to 6 above the slot
		// over 0.55 s, drop to 0.1 above from 0.6 s to 1.1 s, then lift to 20 above from 2.5 s to
		// 2.9 s. For a slot at y 5.25 that gives 11.25, 5.35 and 25.25.
		iTween.MoveTo(hitGO, iTween.Hash(new object[]
		{
			"x", tPos.x, "y", tPos.y + 6f, "z", tPos.z, "easeType", "linear", "time",
			0.55f
		}));
		// Ending the drop calls setCookiesBeforeObject on this script's object, so the cookie
		// appears as the cutter touches down.
		iTween.MoveTo(hitGO, iTween.Hash(new object[]
		{
			"y", tPos.y + 0.1f, "easeType", "linear", "delay", 0.6f, "time", 0.5f, "oncomplete", "setCookiesBeforeObject", "oncompletetarget",
			base.gameObject
		}));
		// Ending the lift calls isNextScence, which decides whether touch comes back.
		iTween.MoveTo(hitGO, iTween.Hash(new object[]
		{
			"y", tPos.y + 20f, "delay", 2.5f, "easeType", "linear", "time", 0.4f, "oncomplete", "isNextScence", "oncompletetarget",
			base.gameObject
		}));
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

	public virtual void isEndSelect()
	{
		// Uses >= so any count at or past the limit shows the end scene.
		if (endSelectCounter >= TOTALSELECTSTEPS)
		{
			ActiveEndScene.active = true;
		}
	}

	public virtual void rmdTouchReaction()
	{
		// The int overload excludes the maximum, so the index runs from 0 to Length - 1.
		int index = UnityEngine.Random.Range(0, TouchReaction.Length);
		TouchReaction[index].active = true;
	}

	public virtual void setCookiesBeforeObject()
	{
		Transform child = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parentCookiesBeforeObject);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			child = (Transform)current;
			// Matches on nowActiveName, so a cookie under this parent must share its cutter's
			// name; each match is moved to the stamp point and shown.
			if (nowActiveName == child.gameObject.name)
			{
                child.gameObject.transform.position = nowActivePosition;
				UnityRuntimeServices.Update(enumerator, child);
                child.gameObject.active = true;
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
        // Plays once per call, whether or not any child matched.
        this.audio.PlayOneShot(soundEffect01);
	}

	public virtual void setCookiesObject()
	{
		// Advances per matching child rather than per selection, so each match takes the next
		// end-pan slot.
		uint index = 0u;
		IEnumerator items = UnityRuntimeServices.GetEnumerator(arrSelectedItems);
		while (items.MoveNext())
		{
			enumSelectedItems selectedItem = (enumSelectedItems)items.Current;
			IEnumerator children = UnityRuntimeServices.GetEnumerator(parentCookiesObject);
			while (children.MoveNext())
			{
				object current = children.Current;
				if (!(current is Transform))
				{
					current = RuntimeServices.Coerce(current, typeof(Transform));
				}
				Transform child = (Transform)current;
				// Enum ToString gives the member name, such as "Circle". Example: selecting Circle
				// and then Star places the Circle child at (-6.3, 0.48, -12.31) and the Star child
				// at (-6.22, 0.48, -12.31).
				if (selectedItem.ToString() == child.gameObject.name)
				{
					child.gameObject.active = true;
					UnityRuntimeServices.Update(children, child);
					child.gameObject.transform.position = (Vector3)arrEndOvenpanPosition[(int)(index++)];
					UnityRuntimeServices.Update(children, child);
				}
			}
		}
	}

	/// <summary>
	/// Runs after the lift tween. After the fourth stamp the shape cutters close and the next scene
	/// opens; after the eighth the end scene opens. Touch comes back on until the eighth stamp.
	/// </summary>
	public virtual void isNextScence()
	{
		// Both checks are equality tests, so each branch runs for one exact count only.
		uint counter = endSelectCounter;
		if (counter < TOTALSELECTSTEPS)
		{
			EnableTouch();
		}
		if (counter == 4)
		{
			CutterShapes.active = false;
			ActiveNextScene.active = true;
		}
		else if (counter == TOTALSELECTSTEPS)
		{
			ActiveEndScene.active = true;
		}
	}

	public virtual void moveCookiesBeforeObject()
	{
		Transform child = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parentCookiesBeforeObject);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			child = (Transform)current;
			// Only cookies already shown slide away; each moves 50 units toward negative x,
			// starting after 1 s and taking 2 s.
			if (child.gameObject.active)
			{
				iTween.MoveTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", child.gameObject.transform.position.x - 50f, "delay", 1f, "easeType", "linear", "time",
					2
				}));
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}

	public virtual void AlignCookies()
	{
		// Slots go to active children only, in child order; inactive children use no slot.
		uint index = 0u;
		Transform child = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(parentCookiesBeforeObject);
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
                child.gameObject.transform.position = (Vector3)arrOvenpanPosition[(int)(index++)];
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}

	public virtual void SetTimeSlow()
	{
		// Slows tweens and WaitForSeconds to 0.7 of normal speed; Update's pause check still
		// passes.
		Time.timeScale = 0.7f;
	}

	public virtual void DefaultTimeScale()
	{
		Time.timeScale = 1f;
	}

	public virtual IEnumerator ShapeCutterScaleUpDown()
	{
		Transform child = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CutterShapes.transform);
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
				// Both scale tweens start now and are separated by delays: grow to 1.3 from 0.5 s
				// to 1 s, then return to 1 from 1.2 s to 1.7 s. The target scales are absolute,
				// not relative to the current scale.
				iTween.ScaleTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", 1.3f, "y", 1.3f, "z", 1.3f, "delay", 0.5f, "easeType", "linear", "time",
					0.5f
				}));
				UnityRuntimeServices.Update(enumerator, child);
				iTween.ScaleTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", 1, "y", 1, "z", 1, "delay", 1.2f, "easeType", "linear", "time",
					0.5f
				}));
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		// The sound plays one second after the pulses are queued, as the grow tween ends.
		yield return new WaitForSeconds(1f);
        this.audio.PlayOneShot(soundEffect02);
	}

	public virtual IEnumerator AnimalCutterScaleUpDown()
	{
		Transform child = default(Transform);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CutterAnimals.transform);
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
				// Same pulse as ShapeCutterScaleUpDown, applied to the animal cutters.
				iTween.ScaleTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", 1.3f, "y", 1.3f, "z", 1.3f, "delay", 0.5f, "easeType", "linear", "time",
					0.5f
				}));
				UnityRuntimeServices.Update(enumerator, child);
				iTween.ScaleTo(child.gameObject, iTween.Hash(new object[]
				{
					"x", 1, "y", 1, "z", 1, "delay", 1.2f, "easeType", "linear", "time",
					0.5f
				}));
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
		yield return new WaitForSeconds(1f);
        this.audio.PlayOneShot(soundEffect02);
	}

	public virtual void StartWaitingTimer()
	{
		// Restarting the gap makes the first pulse come WAITTIMESPACE seconds after this call.
		chkTimer = true;
		oldTime = Time.time;
	}

	public virtual void ResetWaitingTimer()
	{
		// Pushes the next idle pulse back without turning the check on.
		oldTime = Time.time;
	}

	public virtual void StopWaitingTimer()
	{
		// Leaves oldTime as it is; StartWaitingTimer resets it.
		chkTimer = false;
	}

	public virtual void Main()
	{
	}
}

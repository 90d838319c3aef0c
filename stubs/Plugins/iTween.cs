// Stand-in for iTween, the third-party tweening asset (global namespace): each tween is an iTween component on
// the target object, driven by Update in game time (so it pauses with Time.timeScale and stops with its
// object). Move/scale/rotate/look/fade/shake tweens, the camera fade, the usual eases, loops and the
// onstart/onupdate/oncomplete messages, as the game's scripts call them. Written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component. Launch adds it to the target and registers it in the static
/// live list, where Stop, Pause and Resume find it. Update then steps it by Time.deltaTime until it
/// completes and destroys itself. Unlike iTween, this stub never reads the "ignoretimescale" key,
/// so every tween here halts while Time.timeScale is zero.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	// The project's copy of iTween has this: it scales the overshoot of the spring and elastic eases
	// (Effect_Spring sets 1 / springDamping before its elastic pop); 1 gives the ordinary curves.
	public static float heightRatio = 1f;

	// What the tween is. Public, so that Instantiate copies a tween onto the clone as Unity would.
	public string type, method, tweenName;
	public float time, delay;
	public EaseType easeType = EaseType.easeOutExpo;
	public LoopType loopType;
	public bool isRunning, isPaused;
	public Hashtable tweenArguments;

	// The full-screen fade made by CameraFadeAdd: a colour laid over the whole view (black, clear until a fade runs).
	public class CameraFadeOverlay : MonoBehaviour
	{
		public Color color = new Color(0f, 0f, 0f, 0f);
		public int depth = 999999;
	}

	static readonly List<iTween> live = new List<iTween>();
	static GameObject cameraFade;
	const float Eps = 1e-4f;

	static iTween() { Engine.Resetting += () => { live.Clear(); cameraFade = null; heightRatio = 1f; }; }

	// ---- run state (not copied by Instantiate) ----
	Dictionary<string, object> args;
	bool prepared, stopped, begun, holding = true, reverse, islocal, pathMode;
	float clock, speed;
	Space space = Space.Self;
	Vector3 from, to, applied;
	readonly bool[] mask = new bool[3];
	Vector3[] dense; float[] denseLen;
	Renderer[] fadeRenderers; float[] fadeFrom; float fadeTo;
	Quaternion qFrom, qTo;
	CameraFadeOverlay overlay;

	// ---- public API ----
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		if (args == null) return h;
		// With an odd count this logs the error but still returns a table of the whole pairs,
		// dropping the last key. iTween logs and returns null instead.
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments; it takes key, value pairs.");
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "move", "add"); }
	public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Hash("amount", amount, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, "scale", "by"); }
	public static void ScaleBy(GameObject target, Vector3 amount, float time) { ScaleBy(target, Hash("amount", amount, "time", time)); }
	public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, args, "scale", "add"); }
	public static void ScaleAdd(GameObject target, Vector3 amount, float time) { ScaleAdd(target, Hash("amount", amount, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotate", "from"); }
	public static void RotateFrom(GameObject target, Vector3 rotation, float time) { RotateFrom(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void RotateBy(GameObject target, Vector3 amount, float time) { RotateBy(target, Hash("amount", amount, "time", time)); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
	public static void RotateAdd(GameObject target, Vector3 amount, float time) { RotateAdd(target, Hash("amount", amount, "time", time)); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "look", "to"); }
	public static void LookTo(GameObject target, Vector3 looktarget, float time) { LookTo(target, Hash("looktarget", looktarget, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade", "to"); }
	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake", "rotation"); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { ShakeRotation(target, Hash("amount", amount, "time", time)); }

	/// <summary>
	/// The object made here only carries a CameraFadeOverlay colour, so CameraFadeTo and
	/// CameraFadeFrom change a value that nothing draws. In iTween, the fade object covers the
	/// screen with a texture.
	/// </summary>
	public static GameObject CameraFadeAdd()
	{
		if (cameraFade != null) return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.AddComponent<CameraFadeOverlay>();
		return cameraFade;
	}
	public static void CameraFadeFrom(Hashtable args) { CameraFade(args, "from"); }
	public static void CameraFadeFrom(float amount, float time) { CameraFadeFrom(Hash("amount", amount, "time", time)); }
	public static void CameraFadeTo(Hashtable args) { CameraFade(args, "to"); }
	public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }
	static void CameraFade(Hashtable args, string how)
	{
		if (cameraFade == null) { Debug.LogError("iTween: call CameraFadeAdd() before a camera fade."); return; }
		Launch(cameraFade, args, "camerafade", how);
	}

	public static void Stop() { foreach (iTween tw in live.ToArray()) tw.TweenEnd(); }
	public static void Stop(string type) { foreach (iTween tw in live.ToArray()) if (tw.IsOfType(type)) tw.TweenEnd(); }
	public static void Stop(GameObject target) { foreach (iTween tw in On(target, false)) tw.TweenEnd(); }
	public static void Stop(GameObject target, bool includechildren) { foreach (iTween tw in On(target, includechildren)) tw.TweenEnd(); }
	public static void Stop(GameObject target, string type) { foreach (iTween tw in On(target, false)) if (tw.IsOfType(type)) tw.TweenEnd(); }
	public static void StopByName(string name) { foreach (iTween tw in live.ToArray()) if (tw.tweenName == name) tw.TweenEnd(); }
	public static void StopByName(GameObject target, string name) { foreach (iTween tw in On(target, false)) if (tw.tweenName == name) tw.TweenEnd(); }
	public static void Pause() { foreach (iTween tw in live.ToArray()) tw.isPaused = true; }
	public static void Pause(GameObject target) { foreach (iTween tw in On(target, false)) tw.isPaused = true; }
	public static void Pause(GameObject target, bool includechildren) { foreach (iTween tw in On(target, includechildren)) tw.isPaused = true; }
	public static void Resume() { foreach (iTween tw in live.ToArray()) tw.isPaused = false; }
	public static void Resume(GameObject target) { foreach (iTween tw in On(target, false)) tw.isPaused = false; }
	public static void Resume(GameObject target, bool includechildren) { foreach (iTween tw in On(target, includechildren)) tw.isPaused = false; }
	public static int Count(GameObject target) { return On(target, false).Count; }

	// ---- launching ----
	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null) throw new NullReferenceException("iTween: the object to tween is null or destroyed.");
		var tw = target.AddComponent<iTween>();
		tw.type = type; tw.method = method;
		tw.tweenArguments = args == null ? new Hashtable() : new Hashtable(args);
		tw.TweenPrepare();
	}

	static List<iTween> On(GameObject target, bool children)
	{
		if (target == null) throw new NullReferenceException("iTween: the object is null or destroyed.");
		var list = new List<iTween>();
		foreach (iTween tw in children ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>())
			if (!tw.stopped) list.Add(tw);
		return list;
	}

	bool IsOfType(string t) { return t != null && (type + method).StartsWith(t, StringComparison.OrdinalIgnoreCase); }

	void TweenPrepare()
	{
		prepared = true;
		isRunning = false;
		args = new Dictionary<string, object>();
		foreach (DictionaryEntry e in tweenArguments)
		{
			string k = Convert.ToString(e.Key, CultureInfo.InvariantCulture).ToLowerInvariant();
			args[k == "easytype" ? "easetype" : k] = e.Value;
		}
		time = Num("time", 1f);
		delay = Num("delay", 0f);
		speed = Num("speed", -1f);
		easeType = args.TryGetValue("easetype", out object ev) ? ToEnum(ev, EaseType.easeOutExpo) : EaseType.easeOutExpo;
		loopType = args.TryGetValue("looptype", out object lv) ? ToEnum(lv, LoopType.none) : LoopType.none;
		tweenName = args.TryGetValue("name", out object nv) && nv != null ? nv.ToString() : null;
		islocal = Flag("islocal");
		if (args.TryGetValue("space", out object sv)) space = ToEnum(sv, Space.Self);
		if (!live.Contains(this)) live.Add(this);
	}

	// ---- the frame ----
	void Update()
	{
		if (stopped) return;
		if (!prepared)
		{
			if (tweenArguments == null || string.IsNullOrEmpty(type)) { TweenEnd(); return; }
			TweenPrepare();
		}
		if (isPaused) return;
		clock += Time.deltaTime;
		if (holding)
		{
			if (clock < delay - Eps) return;
			clock = Math.Max(0f, clock - delay);
			holding = false;
			if (!begun)
			{
				begun = true;
				if (!TweenBegin()) return;
				isRunning = true;
			}
			SendCallback("onstart");
			if (stopped) return;
		}
		float t = time <= 0f ? 1f : clock / time;
		if (t >= 1f - Eps) t = 1f;
		TweenApply(reverse ? 1f - t : t);
		SendCallback("onupdate");
		if (stopped || t < 1f) return;
		if (loopType == LoopType.none)
		{
			isRunning = false;
			stopped = true;
			SendCallback("oncomplete");
			TweenEnd();
			return;
		}
		if (loopType == LoopType.pingPong) reverse = !reverse;
		clock = 0f;
		holding = true;
	}

	void OnDestroy() { stopped = true; isRunning = false; live.Remove(this); }

	void TweenEnd()
	{
		stopped = true;
		isRunning = false;
		live.Remove(this);
		if (this != null) Destroy(this);
	}

	// Starts the tween after its delay: replaces a running tween of the same kind on the object (or gives
	// way to it when both were asked with the same arguments), then reads the values to go from and to.
	bool TweenBegin()
	{
		foreach (iTween o in gameObject.GetComponents<iTween>())
		{
			if (ReferenceEquals(o, this) || o.stopped || !o.isRunning || o.type != type || o.method != method) continue;
			if (SameArgs(o.tweenArguments, tweenArguments)) { TweenEnd(); return false; }
			o.TweenEnd();
		}
		switch (type)
		{
			case "move": return method == "by" || method == "add" ? BeginAmount(1f) : BeginMove();
			case "scale": return BeginScale();
			case "rotate": return method == "by" ? BeginAmount(360f) : method == "add" ? BeginAmount(1f) : BeginRotate();
			case "look": return BeginLook();
			case "fade": return BeginFade();
			case "shake": from = CurrentPos(); qFrom = transform.localRotation; to = AmountOf(Vector3.zero); return true;
			case "camerafade": return BeginCameraFade();
		}
		TweenEnd();
		return false;
	}

	bool BeginMove()
	{
		Vector3 c = CurrentPos();
		if (args.TryGetValue("path", out object pv))
		{
			List<Vector3> pts = Points(pv);
			if (pts.Count == 0) { Debug.LogError("iTween: MoveTo got an empty or missing path."); TweenEnd(); return false; }
			if ((pts[0] - c).sqrMagnitude > 1e-8f) pts.Insert(0, c);
			BuildPath(pts);
			pathMode = true;
			if (speed > 0f) time = denseLen[denseLen.Length - 1] / speed;
			return true;
		}
		Vector3 goal = GoalOf("position", c, 0);
		if (method == "from") { from = goal; to = c; SetPos(goal); }
		else { from = c; to = goal; }
		if (speed > 0f) time = (to - from).magnitude / speed;
		return true;
	}

	// By/Add: an amount laid on bit by bit (Translate/Rotate in `space`, the object's own axes by default).
	bool BeginAmount(float unit)
	{
		to = AmountOf(Vector3.zero) * unit;
		applied = Vector3.zero;
		if (speed > 0f) time = to.magnitude / speed;
		return true;
	}

	bool BeginScale()
	{
		Vector3 c = transform.localScale;
		Vector3 goal;
		if (method == "by") goal = Vector3.Scale(c, AmountOf(Vector3.one));
		else if (method == "add") goal = c + AmountOf(Vector3.zero);
		else goal = GoalOf("scale", c, 1);
		if (method == "from") { from = goal; to = c; transform.localScale = goal; }
		else { from = c; to = goal; }
		if (speed > 0f) time = (to - from).magnitude / speed;
		return true;
	}

	bool BeginRotate()
	{
		Vector3 c = islocal ? transform.localEulerAngles : transform.eulerAngles;
		Vector3 goal = GoalOf("rotation", c, 2);
		Vector3 a = method == "from" ? goal : c, b = method == "from" ? c : goal;
		from = a;
		to = new Vector3(a.x + Mathf.DeltaAngle(a.x, b.x), a.y + Mathf.DeltaAngle(a.y, b.y), a.z + Mathf.DeltaAngle(a.z, b.z));
		if (method == "from") SetRot(Quaternion.Euler(a));
		if (speed > 0f) time = (to - from).magnitude / speed;
		return true;
	}

	/// <summary>
	/// This turns the object fully toward the look target and ignores the "axis" key, which iTween
	/// reads to limit LookTo to a single axis.
	/// </summary>
	bool BeginLook()
	{
		qFrom = transform.rotation;
		qTo = qFrom;
		if (args.TryGetValue("looktarget", out object lt) && TryVec(lt, false, out Vector3 p))
		{
			Vector3 d = p - transform.position;
			if (d.sqrMagnitude > 1e-12f) qTo = Quaternion.LookRotation(d, Vector3.up);
		}
		if (speed > 0f) time = Quaternion.Angle(qFrom, qTo) / speed;
		return true;
	}

	bool BeginFade()
	{
		bool children = !args.ContainsKey("includechildren") || Flag("includechildren");
		var list = new List<Renderer>();
		if (children) list.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
		else { Renderer r = gameObject.GetComponent<Renderer>(); if (r != null) list.Add(r); }
		fadeRenderers = list.ToArray();
		fadeFrom = new float[fadeRenderers.Length];
		for (int i = 0; i < fadeRenderers.Length; i++)
		{
			Material m = fadeRenderers[i].material;
			fadeFrom[i] = m != null ? m.color.a : 1f;
		}
		fadeTo = args.ContainsKey("alpha") ? Num("alpha", 0f) : Num("amount", 0f);
		return true;
	}

	bool BeginCameraFade()
	{
		overlay = GetComponent<CameraFadeOverlay>();
		if (overlay == null) { TweenEnd(); return false; }
		float amount = args.ContainsKey("amount") ? Num("amount", 1f) : Num("alpha", 1f);
		if (method == "from") { fadeFrom = new[] { amount }; fadeTo = overlay.color.a; SetOverlay(amount); }
		else { fadeFrom = new[] { overlay.color.a }; fadeTo = amount; }
		return true;
	}

	void TweenApply(float p)
	{
		if (type == "shake") { ShakeStep(p); return; }
		float e = Ease(easeType, p);
		switch (type)
		{
			case "move":
				if (method == "by" || method == "add") { Vector3 w = L(Vector3.zero, to, e); transform.Translate(w - applied, space); applied = w; }
				else if (pathMode) { SetPos(PathAt(e)); if (Flag("orienttopath")) Orient(e); }
				else SetPos(Masked(CurrentPos(), e));
				// The object faces the look target at once on every frame, and any "looktime" key
				// is ignored. iTween reads "looktime" to ease the turn toward the target over
				// time.
				if (args.TryGetValue("looktarget", out object lt) && TryVec(lt, false, out Vector3 look)) transform.LookAt(look);
				break;
			case "scale": transform.localScale = Masked(transform.localScale, e); break;
			case "rotate":
				if (method == "by" || method == "add") { Vector3 w = L(Vector3.zero, to, e); transform.Rotate(w - applied, space); applied = w; }
				else SetRot(Quaternion.Euler(L(from, to, e)));
				break;
			case "look": transform.rotation = e >= 1f ? qTo : Quaternion.SlerpUnclamped(qFrom, qTo, e); break;
			case "fade":
				for (int i = 0; i < fadeRenderers.Length; i++)
				{
					if (fadeRenderers[i] == null) continue;
					Material m = fadeRenderers[i].material;
					if (m == null) continue;
					Color c = m.color;
					c.a = Mathf.Clamp01(L(fadeFrom[i], fadeTo, e));
					m.color = c;
				}
				break;
			case "camerafade": if (overlay != null) SetOverlay(Mathf.Clamp01(L(fadeFrom[0], fadeTo, e))); break;
		}
	}

	// A random offset within +-amount that shrinks to nothing over the tween, then the start again.
	void ShakeStep(float p)
	{
		Vector3 off = Vector3.zero;
		if (p < 1f)
		{
			float k = 1f - p;
			off = new Vector3(Jitter(to.x) * k, Jitter(to.y) * k, Jitter(to.z) * k);
		}
		if (method == "position") SetPos(from + off);
		else transform.localRotation = qFrom * Quaternion.Euler(off);
	}
	static float Jitter(float a) { return a == 0f ? 0f : UnityEngine.Random.Range(-a, a); }

	void SetOverlay(float a) { Color c = overlay.color; c.a = a; overlay.color = c; }

	// ---- callbacks ----
	void SendCallback(string key)
	{
		if (!args.TryGetValue(key, out object cb) || !(cb is string name) || name.Length == 0) return;
		args.TryGetValue(key + "target", out object tv);
		GameObject target = tv is GameObject g ? g : tv is Component comp ? comp.gameObject : gameObject;
		if (target == null) return;
		if (args.TryGetValue(key + "params", out object p)) target.SendMessage(name, p, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}

	// ---- values ----
	Vector3 CurrentPos() { return islocal ? transform.localPosition : transform.position; }
	void SetPos(Vector3 v) { if (islocal) transform.localPosition = v; else transform.position = v; }
	void SetRot(Quaternion q) { if (islocal) transform.localRotation = q; else transform.rotation = q; }

	// The goal of a To/From tween: the whole vector key (Vector3 or Transform), then x/y/z one axis each.
	// kind: 0 position, 1 scale, 2 rotation (euler). Only the axes given are tweened.
	Vector3 GoalOf(string key, Vector3 current, int kind)
	{
		Vector3 goal = current;
		mask[0] = mask[1] = mask[2] = false;
		if (args.TryGetValue(key, out object v) && v != null)
		{
			if (v is Transform tr) goal = kind == 0 ? tr.position : kind == 1 ? tr.localScale : islocal ? tr.localEulerAngles : tr.eulerAngles;
			else if (TryVec(v, false, out Vector3 g)) goal = g;
			mask[0] = mask[1] = mask[2] = true;
		}
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args.ContainsKey(axes[i])) { goal[i] = Num(axes[i], goal[i]); mask[i] = true; }
		return goal;
	}

	// The "amount" vector of By/Add/shake tweens, x/y/z overriding one axis each.
	Vector3 AmountOf(Vector3 fallback)
	{
		Vector3 a = fallback;
		bool whole = args.TryGetValue("amount", out object v) && TryVec(v, false, out a);
		if (!whole) a = fallback;
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			mask[i] = whole || args.ContainsKey(axes[i]);
			if (args.ContainsKey(axes[i])) a[i] = Num(axes[i], a[i]);
		}
		return a;
	}

	Vector3 Masked(Vector3 current, float e)
	{
		for (int i = 0; i < 3; i++) if (mask[i]) current[i] = L(from[i], to[i], e);
		return current;
	}

	static float L(float a, float b, float e) { return e == 1f ? b : e == 0f ? a : a + (b - a) * e; }
	static Vector3 L(Vector3 a, Vector3 b, float e) { return new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e)); }

	float Num(string key, float fallback)
	{
		if (!args.TryGetValue(key, out object v) || v == null) return fallback;
		try { return Convert.ToSingle(v, CultureInfo.InvariantCulture); } catch (Exception) { return fallback; }
	}

	bool Flag(string key)
	{
		if (!args.TryGetValue(key, out object v) || v == null) return false;
		if (v is bool b) return b;
		return bool.TryParse(v.ToString(), out bool r) && r;
	}

	static T ToEnum<T>(object v, T fallback) where T : struct
	{
		if (v is T t) return t;
		if (v is string s) return Enum.TryParse(s.Trim(), true, out T r) ? r : fallback;
		if (v is IConvertible) { try { return (T)Enum.ToObject(typeof(T), Convert.ToInt32(v, CultureInfo.InvariantCulture)); } catch (Exception) { } }
		return fallback;
	}

	static bool TryVec(object v, bool local, out Vector3 p)
	{
		switch (v)
		{
			case Vector3 a: p = a; return true;
			case Vector2 b: p = b; return true;
			case Transform t when t != null: p = local ? t.localPosition : t.position; return true;
			case GameObject g when g != null: p = local ? g.transform.localPosition : g.transform.position; return true;
			case Component c when c != null: p = local ? c.transform.localPosition : c.transform.position; return true;
		}
		p = Vector3.zero;
		return false;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a == null || b == null || a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	// ---- paths: a Catmull-Rom curve through the points, walked at an even pace ----
	static List<Vector3> Points(object v)
	{
		var list = new List<Vector3>();
		if (v is IEnumerable e && !(v is string))
			foreach (object o in e) if (TryVec(o, false, out Vector3 p)) list.Add(p);
		return list;
	}

	/// <summary>
	/// Sampling the curve densely and looking positions up by arc length in PathAt moves the object
	/// along the path at an even speed. iTween instead gives each segment between two points an
	/// equal share of the tween's time, whatever the segment's length, so legs of unequal length
	/// take different times than they do with the asset.
	/// </summary>
	void BuildPath(List<Vector3> pts)
	{
		const int Steps = 24;
		if (pts.Count == 1) pts.Add(pts[0]);
		int n = pts.Count;
		var curve = new List<Vector3>();
		for (int i = 0; i < n - 1; i++)
		{
			Vector3 p0 = i == 0 ? 2f * pts[0] - pts[1] : pts[i - 1];
			Vector3 p1 = pts[i], p2 = pts[i + 1];
			Vector3 p3 = i + 2 < n ? pts[i + 2] : 2f * pts[n - 1] - pts[n - 2];
			for (int s = i == 0 ? 0 : 1; s <= Steps; s++)
			{
				float u = s / (float)Steps, u2 = u * u, u3 = u2 * u;
				curve.Add(s == Steps ? p2 : 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3));
			}
		}
		dense = curve.ToArray();
		denseLen = new float[dense.Length];
		for (int i = 1; i < dense.Length; i++) denseLen[i] = denseLen[i - 1] + (dense[i] - dense[i - 1]).magnitude;
	}

	Vector3 PathAt(float s)
	{
		if (s >= 1f) return dense[dense.Length - 1];
		if (s <= 0f) return dense[0];
		float total = denseLen[denseLen.Length - 1], d = s * total;
		if (total <= 0f) return dense[dense.Length - 1];
		int hi = Array.BinarySearch(denseLen, d);
		if (hi >= 0) return dense[hi];
		hi = ~hi;
		if (hi >= dense.Length) return dense[dense.Length - 1];
		int lo = hi - 1;
		float seg = denseLen[hi] - denseLen[lo];
		return seg <= 0f ? dense[hi] : Vector3.LerpUnclamped(dense[lo], dense[hi], (d - denseLen[lo]) / seg);
	}

	void Orient(float e)
	{
		float a = Mathf.Clamp01(e), b = Mathf.Min(1f, a + 0.05f);
		if (b - a < 0.01f) { a = Mathf.Max(0f, b - 0.05f); }
		Vector3 dir = PathAt(b) - PathAt(a);
		if (islocal && transform.parent != null) dir = transform.parent.TransformDirection(dir);
		if (dir.sqrMagnitude > 1e-12f) transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
	}

	// ---- eases: the share of the way at time share t (0..1); exactly 0 and 1 at the ends ----
	static float Ease(EaseType k, float t)
	{
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		switch (k)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return In(t, 2);
			case EaseType.easeOutQuad: return Out(t, 2);
			case EaseType.easeInOutQuad: return InOut(t, 2);
			case EaseType.easeInCubic: return In(t, 3);
			case EaseType.easeOutCubic: return Out(t, 3);
			case EaseType.easeInOutCubic: return InOut(t, 3);
			case EaseType.easeInQuart: return In(t, 4);
			case EaseType.easeOutQuart: return Out(t, 4);
			case EaseType.easeInOutQuart: return InOut(t, 4);
			case EaseType.easeInQuint: return In(t, 5);
			case EaseType.easeOutQuint: return Out(t, 5);
			case EaseType.easeInOutQuint: return InOut(t, 5);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
			case EaseType.easeInExpo: return Mathf.Pow(2f, 10f * t - 10f);
			case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo: return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, 10f - 20f * t)) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
			case EaseType.easeInBack: return BackIn(t);
			case EaseType.easeOutBack: return 1f - BackIn(1f - t);
			case EaseType.easeInOutBack: return t < 0.5f ? BackIn(2f * t, 2.5949095f) / 2f : 1f - BackIn(2f - 2f * t, 2.5949095f) / 2f;
			case EaseType.easeInBounce: return 1f - BounceOut(1f - t);
			case EaseType.easeOutBounce: return BounceOut(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			case EaseType.easeInElastic: return Overshoot(1f - ElasticOut(1f - t));
			case EaseType.easeOutElastic: return Overshoot(ElasticOut(t));
			case EaseType.easeInOutElastic:
				return Overshoot(t < 0.5f ? (1f - ElasticOut(1f - 2f * t)) / 2f : (1f + ElasticOut(2f * t - 1f)) / 2f);
			// The spring curve is a damped cosine of this stub's own, not iTween's spring formula,
			// so its overshoot comes at other moments and sizes than with the asset.
			case EaseType.spring:
				// A damped spring: past the goal by about a sixth at a third of the way, settled at the end.
				return Overshoot(1f - Mathf.Exp(-4f * t) * Mathf.Cos(3f * Mathf.PI * t) * (1f - t));
			case EaseType.punch:
				return 1f - Mathf.Exp(-6f * t) * Mathf.Cos(6f * Mathf.PI * t) * (1f - t);
		}
		return t;
	}
	static float In(float t, int n) { return Mathf.Pow(t, n); }
	static float Out(float t, int n) { return 1f - Mathf.Pow(1f - t, n); }
	static float InOut(float t, int n) { return t < 0.5f ? Mathf.Pow(2f, n - 1) * Mathf.Pow(t, n) : 1f - Mathf.Pow(2f - 2f * t, n) / 2f; }
	static float BackIn(float t, float s = 1.70158f) { return t * t * ((s + 1f) * t - s); }
	static float BounceOut(float t)
	{
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
	static float ElasticOut(float t) { return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * (2f * Mathf.PI / 3f)) + 1f; }
	static float Overshoot(float f) { return f > 1f ? 1f + (f - 1f) * heightRatio : f < 0f ? f * heightRatio : f; }
}

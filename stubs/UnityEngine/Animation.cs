// Stand-in for the Unity engine's animation (legacy Animation with clips and states, Animator with parameters
// and a current state): no poses are computed, but states play in game time (Time.deltaTime × speed) for their
// clip's length, loop or stop by wrap mode, and report time, normalizedTime and names as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object
	{
		public AnimationClip() { name = ""; }
		public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		internal bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
	}

	public sealed class AnimationState
	{
		internal AnimationState(Animation owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; }
		readonly Animation owner;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float weight { get; set; }
		public bool enabled { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }
		internal WrapMode Effective
		{
			get
			{
				WrapMode w = wrapMode != WrapMode.Default ? wrapMode : clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
				return w == WrapMode.Default ? WrapMode.Once : w;
			}
		}
		internal AnimationState CopyFor(Animation o)
		{
			return new AnimationState(o, clip, name) { speed = speed, wrapMode = wrapMode, layer = layer };
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		int lastSeenFrame = -1, lastPlayFrame = -1;
		bool autoDone;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) { Debug.LogError("Animation.AddClip: clip is null"); return; }
			AnimationState s = Find(newName);
			if (s != null) { s.clip = clip; return; }
			states.Add(new AnimationState(this, clip, newName));
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public AnimationClip GetClip(string name) { return Find(name)?.clip; }
		public int GetClipCount() { return states.Count; }

		// An unknown name gets a 1-second state, so scripts that set animation["x"].speed before playing work.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = Find(name);
				// Unity's indexer gives null for a name with no state.
				if (s == null) { s = new AnimationState(this, new AnimationClip(name, 1f), name); states.Add(s); }
				return s;
			}
		}
		AnimationState Find(string name) { return states.FirstOrDefault(s => s.name == name); }

		public bool isPlaying { get { EnsureStarted(); return Live && states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { EnsureStarted(); AnimationState s = Find(name); return Live && s != null && s.enabled; }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			EnsureStarted();
			if (clip == null) return false;
			if (Find(clip.name) == null) AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			EnsureStarted();
			AnimationState s = Find(animation);
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			if (!Live) return false;
			lastPlayFrame = Time.frameCount;
			foreach (AnimationState o in states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			// A state already playing goes on without rewinding, as in Unity.
			if (!s.enabled) s.time = 0f;
			s.enabled = true; s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// fadeLength is ignored, so the state jumps to full weight at once, where Unity fades it
		/// in over that time and fades out the states it stops.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Stop() { EnsureStarted(); foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { EnsureStarted(); AnimationState s = Find(name); if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0f; }
		/// <summary>
		/// Does nothing in this stub, whereas Unity applies the current states' pose to the object.
		/// </summary>
		public void Sample() { }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		bool Live { get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; } }
		// Play automatically: the default clip starts when the component first runs, and again each time it is enabled.
		void EnsureStarted()
		{
			if (autoDone || !Live) return;
			autoDone = true;
			if (playAutomatically && clip != null) Play();
		}

		internal override void EngineFrame(float dt)
		{
			if (!enabled) return;
			int frame = Time.frameCount;
			if (lastSeenFrame >= 0 && lastSeenFrame < frame - 1 && lastPlayFrame <= lastSeenFrame)
			{
				foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
				autoDone = false;
			}
			lastSeenFrame = frame;
			EnsureStarted();
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.Effective;
				if ((w == WrapMode.Once) && (s.time >= s.length || s.time < 0f)) { s.enabled = false; s.time = 0f; }
			}
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var a = (Animation)clone;
			a.clip = clip; a.playAutomatically = playAutomatically; a.wrapMode = wrapMode;
			foreach (AnimationState s in states) a.states.Add(s.CopyFor(a));
		}
	}

	public class RuntimeAnimatorController : Object
	{
		// A state's length (and looping) comes from the clip of the same name; a state with no clip lasts 1 s.
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
		// Not in Unity's API (the state graph lives in the asset): the entry state, and state tags.
		public string defaultState { get; set; } = "Idle";
		public Dictionary<string, string> stateTags { get; } = new Dictionary<string, string>();
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
		public int shortNameHash { get; internal set; }
		public int nameHash { get { return fullPathHash; } }
		public int tagHash { get; internal set; }
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public float speed { get; internal set; }
		public bool loop { get; internal set; }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == fullPathHash || h == shortNameHash; }
		public bool IsTag(string tag) { return Animator.StringToHash(tag) == tagHash; }
	}

	public sealed class Animator : Behaviour
	{
		static readonly RuntimeAnimatorController none = new RuntimeAnimatorController();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		float stateTime;
		(string name, float normalizedTime)? pending;
		int lastSeenFrame = -1;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Always no motion in this stub, whereas Unity reports the root motion of the last
		/// evaluated frame.
		/// </summary>
		public Vector3 deltaPosition { get { return Vector3.zero; } }
		public Quaternion deltaRotation { get { return Quaternion.identity; } }
		/// <summary>
		/// Fixed at one layer in this stub, whereas Unity counts the layers of the assigned
		/// controller.
		/// </summary>
		public int layerCount { get { return 1; } }

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		/// <summary>
		/// A trigger here stays set until ResetTrigger, since no transition consumes it, while in
		/// Unity the transition that uses a trigger clears it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }

		// The state changes at the Animator's next update (after Update), as in Unity. Without a given time, a state
		// already current goes on; another starts from its beginning.
		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { pending = (ShortName(stateName), normalizedTime); }
		/// <summary>
		/// transitionDuration is ignored, so the switch is immediate and IsInTransition gives
		/// false, whereas Unity blends over that duration and reports the transition while it runs.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
		public bool IsInTransition(int layerIndex) { return false; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (layerIndex != 0) return new AnimatorStateInfo();
			EnsureState();
			float len = LengthOf(state);
			Controller.stateTags.TryGetValue(state, out string tag);
			return new AnimatorStateInfo
			{
				fullPathHash = StringToHash("Base Layer." + state), shortNameHash = StringToHash(state), tagHash = StringToHash(tag ?? ""),
				normalizedTime = len > 0f ? stateTime / len : 0f, length = len, speed = speed, loop = Loops(state)
			};
		}

		RuntimeAnimatorController Controller { get { return runtimeAnimatorController ?? none; } }
		static string ShortName(string s) { return s != null && s.StartsWith("Base Layer.") ? s.Substring("Base Layer.".Length) : s; }
		AnimationClip ClipOf(string s) { return Controller.animationClips?.FirstOrDefault(c => c != null && c.name == s); }
		float LengthOf(string s) { AnimationClip c = ClipOf(s); return c != null ? c.length : 1f; }
		bool Loops(string s) { AnimationClip c = ClipOf(s); return c != null ? c.Loops : s == Controller.defaultState; }
		void EnsureState() { if (state == null) { state = Controller.defaultState; stateTime = 0f; } }

		// Each update: a pending Play takes effect, then the state advances by dt × speed; a state that does not
		// loop goes back to the default state when it ends (the usual exit-time transition).
		internal override void EngineFrame(float dt)
		{
			if (!enabled) return;
			int frame = Time.frameCount;
			if (lastSeenFrame >= 0 && lastSeenFrame < frame - 1) { state = null; }   // re-enabled: back to the entry state
			lastSeenFrame = frame;
			EnsureState();
			if (pending.HasValue)
			{
				var (name, nt) = pending.Value;
				pending = null;
				if (name != state || !float.IsNegativeInfinity(nt))
				{
					state = name;
					stateTime = float.IsNegativeInfinity(nt) ? 0f : nt * LengthOf(name);
				}
			}
			stateTime += dt * speed;
			float len = LengthOf(state);
			if (!Loops(state) && len > 0f && stateTime >= len && state != Controller.defaultState)
			{
				stateTime -= len;
				state = Controller.defaultState;
			}
			// Then the scripts of this object get OnAnimatorMove (they move the object in place of root motion), as in Unity.
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && gameObject.activeInHierarchy)
					Engine.Guard(() => Messages.Callback(mb, "OnAnimatorMove"));
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var a = (Animator)clone;
			a.runtimeAnimatorController = runtimeAnimatorController; a.speed = speed; a.applyRootMotion = applyRootMotion;
		}

		// CRC-32 of the UTF-8 name, as a signed int.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return unchecked((int)~crc);
		}
	}
}

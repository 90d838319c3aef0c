// Stand-in for the Unity engine's audio (AudioClip, AudioSource with PlayOneShot and PlayClipAtPoint): no sound
// is made, but a source plays for its clip's length on the engine's unscaled clock (audio ignores
// Time.timeScale, as in Unity), and every sound started is recorded in Engine.SoundsPlayed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip() { }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public bool isReadyToPlay { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			if (lengthSamples < 0 || channels <= 0 || frequency <= 0) throw new ArgumentException("AudioClip.Create: length, channels and frequency must be positive");
			return new AudioClip { name = name ?? "", samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public static partial class Engine
	{
		/// <summary>Names of the clips that started sounding (AudioSource.Play/PlayDelayed once the delay is over,
		/// PlayOneShot, AudioSource.PlayClipAtPoint, play on awake), in order; cleared by Reset.</summary>
		public static List<string> SoundsPlayed { get { return AudioLog.Played; } }
	}

	internal static class AudioLog
	{
		internal static readonly List<string> Played = new List<string>();
		static AudioLog() { Engine.Resetting += () => Played.Clear(); }
		internal static void Add(AudioClip clip) { Played.Add(clip.name); }
	}

	public sealed class AudioSource : Behaviour
	{
		AudioClip clipField;
		float pitchField = 1f;
		bool playing, paused, logPending;
		double anchorClock, anchorPos;        // clip position anchorPos (s) at unscaled clock anchorClock
		double pausedAt;
		readonly List<double> oneShotEnds = new List<double>();
		int lastSeenFrame = -1, lastPlayFrame = -1;
		bool awakeDone;

		public AudioClip clip { get { return clipField; } set { if (clipField != value) { StopClip(); clipField = value; } } }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float panStereo { get; set; }
		public float pitch
		{
			get { return pitchField; }
			set { double pos = Position(); pitchField = value; if (playing) { anchorPos = pos; anchorClock = paused ? pausedAt : Now; } }
		}

		static double Now { get { return Time.unscaledTime; } }
		bool Live { get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; } }

		double Position()
		{
			if (!playing) return 0;
			double at = paused ? pausedAt : Now;
			return anchorPos + (at - anchorClock) * pitchField;
		}
		bool ClipSounding()
		{
			if (!playing || clipField == null) return false;
			double pos = Position();
			if (loop || pos < 0) return true;   // a negative position is a PlayDelayed still waiting
			return pos < clipField.length;
		}

		public bool isPlaying
		{
			get
			{
				if (!Live) return false;
				EnsureAwake();
				if (paused) return false;   // a paused source is not playing, as in Unity
				if (ClipSounding()) return true;
				double now = paused ? pausedAt : Now;
				return oneShotEnds.Any(e => e > now);
			}
		}
		public float time
		{
			get
			{
				if (!ClipSounding()) return 0f;
				double pos = Math.Max(0, Position());
				return (float)(loop && clipField.length > 0 ? pos % clipField.length : pos);
			}
			set { if (playing) { anchorPos = value; anchorClock = paused ? pausedAt : Now; } }
		}

		public void Play() { PlayAt(0.0); }
		public void Play(ulong delay) { PlayAt(delay / 44100.0); }   // delay in samples at 44.1 kHz, as in Unity
		public void PlayDelayed(float delay) { PlayAt(Math.Max(0f, delay)); }
		void PlayAt(double delay)
		{
			if (!CanPlay()) return;
			lastPlayFrame = Time.frameCount;
			awakeDone = true;
			if (clipField == null) { StopClip(); return; }
			playing = true; paused = false;
			anchorClock = Now; anchorPos = -delay * pitchField;
			logPending = true;
			if (delay <= 0) FlushLog();
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!CanPlay()) return;
			EnsureAwake();
			lastPlayFrame = Time.frameCount;
			if (clip == null) return;
			oneShotEnds.Add((paused ? pausedAt : Now) + clip.length / Math.Max(0.01, Math.Abs(pitchField)));
			AudioLog.Add(clip);
		}
		public void Stop()
		{
			if (Live) awakeDone = true;
			StopClip();
			oneShotEnds.Clear();
		}
		public void Pause()
		{
			EnsureAwake();
			if (paused || !playing && oneShotEnds.Count == 0) return;
			paused = true; pausedAt = Now;
		}
		public void UnPause()
		{
			if (!paused) return;
			double shift = Now - pausedAt;
			paused = false;
			anchorClock += shift;
			for (int i = 0; i < oneShotEnds.Count; i++) oneShotEnds[i] += shift;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var src = go.AddComponent<AudioSource>();
			src.clipField = clip;
			src.volume = volume;
			src.Play();
			// Unity's own timing for the temporary object: the clip length in scaled time.
			Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		}

		void StopClip() { playing = false; paused = false; logPending = false; }
		bool CanPlay()
		{
			if (Live) return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}
		void FlushLog()
		{
			if (logPending && playing && clipField != null && Position() >= 0) { logPending = false; AudioLog.Add(clipField); }
		}
		// Play on awake: when the source first runs, and again each time it is enabled after being off.
		void EnsureAwake()
		{
			if (awakeDone || !Live) return;
			awakeDone = true;
			if (playOnAwake && clipField != null) PlayAt(0.0);
		}

		internal override void EngineFrame(float dt)
		{
			if (!enabled) return;
			int frame = Time.frameCount;
			if (lastSeenFrame >= 0 && lastSeenFrame < frame - 1)
			{
				// The source was off in between: Unity stopped it then, and plays it on awake again now.
				if (lastPlayFrame <= lastSeenFrame) { StopClip(); oneShotEnds.Clear(); awakeDone = false; }
			}
			lastSeenFrame = frame;
			EnsureAwake();
			FlushLog();
			if (playing && !loop && clipField != null && Position() >= clipField.length) StopClip();
			double now = paused ? pausedAt : Now;
			oneShotEnds.RemoveAll(e => e <= now);
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var a = (AudioSource)clone;
			a.clipField = clipField; a.volume = volume; a.pitchField = pitchField; a.loop = loop; a.mute = mute;
			a.playOnAwake = playOnAwake; a.panStereo = panStereo;
		}
	}
}

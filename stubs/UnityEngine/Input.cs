// Stand-in for the Unity engine's Input, fed by the host driver (Engine.MouseDown/TouchBegin/KeyDown...):
// mouse position and buttons, touches with phases, keys and buttons. On Android or iPhone a finger also
// moves the mouse (finger 0), and the mouse is finger 0, as on a phone.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get { return position; } }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324 }

	public static class Input
	{
		class Finger { public Vector2 pos, last; public TouchPhase phase; public bool ended; }
		static readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();
				static readonly List<(int finger, Vector2 pos, int kind, bool mouse)> events = new List<(int, Vector2, int, bool)>();
		static readonly bool[] button = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		static readonly List<(string key, bool press)> keyEvents = new List<(string, bool)>();
		static Vector3 mouse;
		static Touch[] current = new Touch[0];

		/// <summary>
		/// Nothing in this stub reads this flag, so it changes neither touches nor the mouse; Unity
		/// uses it to decide whether more than one touch is reported.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Ignored here: on Android or iPhone, finger 0 still drives the mouse when this is false,
		/// whereas Unity stops making mouse events from touches.
		/// </summary>
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int b) { return b >= 0 && b < 3 && button[b]; }
		public static bool GetMouseButtonDown(int b) { return b >= 0 && b < 3 && down[b]; }
		public static bool GetMouseButtonUp(int b) { return b >= 0 && b < 3 && up[b]; }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool anyKey { get { return keys.Count > 0 || button.Any(b => b) || current.Length > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down.Any(b => b); } }
		/// <summary>
		/// A name that matches no key just gives false in this stub, unlike Unity, which throws an
		/// ArgumentException for an unknown key name.
		/// </summary>
		public static bool GetKey(string name) { int b = MouseKey(name); return b >= 0 ? GetMouseButton(b) : keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { int b = MouseKey(name); return b >= 0 ? GetMouseButtonDown(b) : keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { int b = MouseKey(name); return b >= 0 ? GetMouseButtonUp(b) : keysUp.Contains(name.ToLowerInvariant()); }
		// As Unity: the key names "mouse 0", "mouse 1", … are the mouse buttons.
		static int MouseKey(string name) { int b; return name != null && name.StartsWith("mouse ") && int.TryParse(name.Substring(6), out b) ? b : -1; }
		/// <summary>
		/// KeyCode.Mouse0 becomes "mouse0" with no space, so MouseKey does not match it and only
		/// the key set is read; in Unity it reports the left mouse button.
		/// </summary>
		public static bool GetKey(KeyCode k) { return GetKey(KeyName(k)); }
		public static bool GetKeyDown(KeyCode k) { return GetKeyDown(KeyName(k)); }
		public static bool GetKeyUp(KeyCode k) { return GetKeyUp(KeyName(k)); }
		// Unity's default "Fire1" is also the left mouse button.
		public static bool GetButton(string name) { return GetKey(name) || (name == "Fire1" && GetMouseButton(0)); }
		public static bool GetButtonDown(string name) { return GetKeyDown(name) || (name == "Fire1" && GetMouseButtonDown(0)); }
		public static bool GetButtonUp(string name) { return GetKeyUp(name) || (name == "Fire1" && GetMouseButtonUp(0)); }
		/// <summary>
		/// Always 0 in this stub, unlike Unity, which returns the value of the axis set up in the
		/// Input Manager.
		/// </summary>
		public static float GetAxis(string name) { return 0f; }
		static string KeyName(KeyCode k) { return k.ToString().ToLowerInvariant(); }

		static bool Phone { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }

		// kind: 0 begin, 1 move, 2 end.
		internal static void Queue(int finger, Vector2 pos, int kind, bool fromMouse) { events.Add((finger, pos, kind, fromMouse)); }
		internal static void QueueKey(string key, bool press) { keyEvents.Add((key.ToLowerInvariant(), press)); }

		internal static void BeginFrame()
		{
			foreach (var k in fingers.Where(f => f.Value.ended).Select(f => f.Key).ToArray()) fingers.Remove(k);
			foreach (Finger f in fingers.Values) { f.phase = TouchPhase.Stationary; f.last = f.pos; }
			for (int i = 0; i < 3; i++) { down[i] = false; up[i] = false; }
			keysDown.Clear(); keysUp.Clear();
			foreach (var (key, press) in keyEvents)
			{
				if (press) { if (keys.Add(key)) keysDown.Add(key); }
				else if (keys.Remove(key)) keysUp.Add(key);
			}
			keyEvents.Clear();
			foreach (var (finger, pos, kind, fromMouse) in events)
			{
				if (!fromMouse || Phone) ApplyFinger(fromMouse ? 0 : finger, pos, kind);
				if (fromMouse || finger == 0 && Phone)
				{
					mouse = new Vector3(pos.x, pos.y, 0f);
					if (kind == 0 && !button[0]) { button[0] = true; down[0] = true; }
					if (kind == 2 && button[0]) { button[0] = false; up[0] = true; }
				}
			}
			events.Clear();
			// tapCount is fixed at 1 here, while Unity counts quick repeated taps.
			current = fingers.OrderBy(f => f.Key).Select(f => new Touch
			{
				fingerId = f.Key, position = f.Value.pos, deltaPosition = f.Value.pos - f.Value.last,
				deltaTime = Time.deltaTime, tapCount = 1, phase = f.Value.phase
			}).ToArray();
		}

		static void ApplyFinger(int finger, Vector2 pos, int kind)
		{
			fingers.TryGetValue(finger, out Finger f);
			if (kind == 0)
			{
				fingers[finger] = new Finger { pos = pos, last = pos, phase = TouchPhase.Began };
			}
			else if (f != null && kind == 1)
			{
				f.pos = pos;
				if (f.phase != TouchPhase.Began) f.phase = TouchPhase.Moved;
			}
			else if (f != null && kind == 2)
			{
				f.pos = pos; f.phase = TouchPhase.Ended; f.ended = true;
			}
		}

		internal static void ResetState()
		{
			fingers.Clear(); events.Clear(); keyEvents.Clear(); keys.Clear(); keysDown.Clear(); keysUp.Clear();
			for (int i = 0; i < 3; i++) { button[i] = down[i] = up[i] = false; }
			mouse = Vector3.zero; current = new Touch[0];
			multiTouchEnabled = true;
		}

		internal static Vector2 MouseScreen { get { return mouse; } }
	}

	public static partial class Engine
	{
		/// <summary>Presses the mouse (finger 0 on a phone) at a screen point; seen on the next frame.</summary>
		public static void MouseDown(Vector2 screen) { Input.Queue(0, screen, 0, true); }
		/// <summary>Moves the pressed (or hovering) mouse; finger 0 moves too on a phone.</summary>
		public static void MouseMove(Vector2 screen) { Input.Queue(0, screen, 1, true); }
		/// <summary>Releases the mouse where it is.</summary>
		public static void MouseUp() { Input.Queue(0, Input.MouseScreen, 2, true); }
		/// <summary>Down, a frame, up, a frame.</summary>
		public static void Click(Vector2 screen) { MouseDown(screen); Step(); MouseUp(); Step(); }
		/// <summary>Drags from one point to another over the given frames, then releases.</summary>
		public static void Drag(Vector2 from, Vector2 to, int frames = 6)
		{
			MouseDown(from); Step();
			for (int i = 1; i <= frames; i++) { MouseMove(Vector2.Lerp(from, to, i / (float)frames)); Step(); }
			MouseUp(); Step();
		}
		public static void TouchBegin(int finger, Vector2 screen) { Input.Queue(finger, screen, 0, false); }
		public static void TouchMove(int finger, Vector2 screen) { Input.Queue(finger, screen, 1, false); }
		public static void TouchEnd(int finger, Vector2 screen) { Input.Queue(finger, screen, 2, false); }
		public static void KeyDown(string key) { Input.QueueKey(key, true); }
		public static void KeyUp(string key) { Input.QueueKey(key, false); }
	}
}

// Stand-in for the Unity engine's player loop, and the host-side driver `UnityEngine.Engine` (used by
// host/ and the tests only): the scene, the frame loop in game time (Awake, OnEnable, Start, FixedUpdate,
// Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, Destroy, level loads), Reset, Step, Run, Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Every frame advances game time by exactly this much, times timeScale, whereas Unity's
		/// frame time follows the real clock.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
		static float fixedAccumulator;
		internal static object pendingLevel;

		/// <summary>Every Debug line (also printed), in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Level names by build index.</summary>
		public static readonly List<string> Levels = new List<string>();
		/// <summary>Raised after a level load (index, name), once the old scene is gone.</summary>
		public static event Action<int, string> LevelLoaded;
		/// <summary>Print the log lines to the console as well.</summary>
		public static bool Echo = true;
		/// <summary>Work of other stand-ins to clear on Reset (iTween's registry, web server state...).</summary>
		public static event Action Resetting;
		internal static event Action FixedStep;
		internal static event Action BeforeUpdate;

		class Invocation
		{
			public MonoBehaviour owner; public string method; public float time; public float repeat;
		}

		public static void Reset()
		{
			Resetting?.Invoke();
			foreach (GameObject go in Objects.ToArray()) { go.destroyed = true; foreach (Component comp in go.components) comp.destroyed = true; }
			Objects.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			Log.Clear(); Exceptions.Clear();
			LevelLoaded = null;
			pendingLevel = null;
			fixedAccumulator = 0f;
			Time.ResetClock();
			Application.ResetState();
			Input.ResetState();
			PlayerPrefs.ResetStore();
			Resources.Clear();
			Random.InitState(0);
			Screen.width = 1024; Screen.height = 768;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			Step(frames);
		}

		static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			if (Time.deltaTime > 0f && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator += Time.deltaTime;
				int steps = 0;
				// At most 20 fixed steps run in one frame, and anything left over is dropped at
				// that cap. Unity bounds catch-up through maximumDeltaTime instead, which this
				// stub stores but never reads.
				while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && steps < 20)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					steps++;
					ForEachBehaviour(mb => Messages.Callback(mb, "FixedUpdate"));
					FixedStep?.Invoke();
				}
				if (steps == 20) fixedAccumulator = 0f;
			}
			BeforeUpdate?.Invoke();
			ForEachBehaviour(mb => Messages.Callback(mb, "Update"));
			RunInvokes();
			RunCoroutines(false);
			float dt = Time.deltaTime;
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed) Guard(() => c.EngineFrame(dt));
			ForEachBehaviour(mb => Messages.Callback(mb, "LateUpdate"));
			// OnGUI is called once per frame here; Unity calls it once per GUI event, usually
			// several times a frame.
			ForEachBehaviour(mb => Messages.Callback(mb, "OnGUI"));
			RunCoroutines(true);
			RunDestroys();
			if (pendingLevel != null) DoLoadLevel();
		}

		internal static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { ReportException(e); }
		}
		internal static void ReportException(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void ForEachBehaviour(Action<MonoBehaviour> a)
		{
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy) a(mb);
			}
		}

		static void RunStarts()
		{
			for (int round = 0; round < 10; round++)
			{
				var pending = new List<MonoBehaviour>();
				foreach (GameObject go in Objects.ToArray())
					if (go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.enabled && !mb.destroyed) pending.Add(mb);
				if (pending.Count == 0) return;
				foreach (MonoBehaviour mb in pending)
				{
					if (mb.started || mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Messages.Callback(mb, "Start");
				}
			}
		}

		// ---- scene registry and lifecycle ----
		internal static void Register(GameObject go) { if (!Objects.Contains(go)) Objects.Add(go); }
		internal static void Unregister(GameObject go) { Objects.Remove(go); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Callback(mb, "Awake");
			}
			if (mb.enabled && !mb.enableSeen && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.enableSeen = true;
				Messages.Callback(mb, "OnEnable");
			}
		}

		// Awake and OnEnable through a newly active (or newly made) hierarchy, parents first.
		internal static void HierarchyCreated(GameObject root)
		{
			if (root.activeInHierarchy) ActivateTree(root);
		}

		static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
			foreach (Transform child in go.transform.Children()) ActivateTree(child.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Transform child in go.transform.Children())
				if (child.gameObject.selfActive) DeactivateTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					StopCoroutines(mb, co => true);
					if (mb.enableSeen) { mb.enableSeen = false; Messages.Callback(mb, "OnDisable"); }
				}
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			if (nowActive) ActivateTree(go); else DeactivateTree(go);
		}

		internal static void BehaviourEnabledChanged(Behaviour b, bool enabled)
		{
			if (!(b is MonoBehaviour mb)) return;
			if (enabled) Wake(mb);
			else if (mb.enableSeen) { mb.enableSeen = false; Messages.Callback(mb, "OnDisable"); }
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj.destroyQueued && t > 0f) return;
			pendingDestroy.Add((obj, Time.time + t));
			if (t <= 0f) obj.destroyQueued = true;
		}

		static void RunDestroys()
		{
			foreach (var d in pendingDestroy.ToArray())
			{
				if (d.time > Time.time + 1e-5f) continue;
				pendingDestroy.Remove(d);
				if (!d.obj.destroyed) DestroyNow(d.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, wasActive);
				go.transform.SetParentSilently(null);
				go.destroyed = true;
				Objects.Remove(go);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool wasActive)
		{
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, co => true);
				invokes.RemoveAll(i => i.owner == mb);
				if (wasActive && mb.enableSeen) { mb.enableSeen = false; Messages.Callback(mb, "OnDisable"); }
				if (mb.awoken) Messages.Callback(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ---- levels ----
		static void DoLoadLevel()
		{
			object level = pendingLevel;
			pendingLevel = null;
			int index; string name;
			// An index outside Levels still loads, under the name Level plus the index, and an
			// unknown name is added to Levels and loaded. Unity refuses a level missing from the
			// build settings and logs an error.
			if (level is int i) { index = i; name = i >= 0 && i < Levels.Count ? Levels[i] : "Level" + i; }
			else
			{
				name = (string)level;
				index = Levels.IndexOf(name);
				if (index < 0) { Levels.Add(name); index = Levels.Count - 1; }
			}
			foreach (GameObject go in Objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			pendingDestroy.RemoveAll(d => d.obj.destroyed);
			Application.SetLoaded(index, name);
			Debug.Log("Loaded level " + index + " (" + name + ")");
			LevelLoaded?.Invoke(index, name);
			foreach (GameObject go in Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.enabled) Messages.Callback(mb, "OnLevelWasLoaded", index, true);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + Math.Max(0f, time), repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return invokes.Any(i => i.owner == mb && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.OrderBy(i => i.time).ToArray())
			{
				if (!invokes.Contains(inv) || inv.time > Time.time + 1e-5f) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0f) inv.time += inv.repeat; else invokes.Remove(inv);
				if (!inv.owner.gameObject.activeInHierarchy && inv.repeat > 0f) continue;
				MethodInfo m = Messages.Find(inv.owner.GetType(), inv.method, null, false);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
				Messages.Call(inv.owner, m, null);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, root = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == mb && which(co)) { co.done = true; coroutines.Remove(co); }
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.resumeTime >= 0f && Time.time + 1e-5f < co.resumeTime) continue;
				if (co.waitUntil != null && !co.waitUntil()) continue;
				Advance(co);
			}
		}

		static void Advance(Coroutine co)
		{
			co.resumeTime = -1f; co.endOfFrame = false; co.waitUntil = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { ReportException(e); Finish(co); return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				switch (y)
				{
					case null: return;
					case WaitForSeconds w: co.resumeTime = Time.time + w.seconds; return;
					case WaitForEndOfFrame _: co.endOfFrame = true; return;
					case Coroutine other: co.waitUntil = () => other.done; return;
					case CustomYieldInstruction cy: co.waitUntil = () => !cy.keepWaiting; return;
					case AsyncOperation op: co.waitUntil = () => op.isDone; return;
					case WWW www: co.waitUntil = () => www.isDone; return;
					case IEnumerator nested: co.stack.Push(nested); continue;
					default: return;
				}
			}
			Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This equals frameCount times FrameTime, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		internal static float levelLoadTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// This is the same as time here; in Unity it is the time of the latest fixed step and
		/// moves in fixedDeltaTime steps.
		/// </summary>
		public static float fixedTime { get { return time; } }
		/// <summary>
		/// Not smoothed, unlike Unity: with the fixed frame time it is just deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		internal static void ResetClock()
		{
			time = 0f; deltaTime = 0f; unscaledTime = 0f; frameCount = 0; scale = 1f; fixedDeltaTime = 0.02f; levelLoadTime = 0f;
		}
		internal static void Advance()
		{
			frameCount++;
			deltaTime = Engine.FrameTime * scale;
			time += deltaTime;
			unscaledTime += Engine.FrameTime;
		}
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Engine.Log.Add(line);
			if (Engine.Echo) Console.WriteLine(line);
		}
		static string Text(object o) { return o == null ? "Null" : o.ToString(); }
		public static void Log(object message) { Write(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
		/// <summary>
		/// Warnings and errors become plain log lines marked by a prefix; Unity keeps the message
		/// unchanged and records the log type separately.
		/// </summary>
		public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.ReportException(e); }
		/// <summary>
		/// The draw and break calls do nothing here; in Unity they draw in the Scene view or pause
		/// the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		/// <summary>
		/// Always true here; Unity gives false in a non-development player.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}
	public enum SystemLanguage { English = 10, Korean = 23, Unknown = 42 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataDir;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		public static int levelCount { get { return Engine.Levels.Count; } }
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static string version { get; set; } = "1.0";
		public static string bundleIdentifier { get; set; } = "com.example.game";
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool QuitRequested { get; private set; }
		public static readonly List<string> OpenedUrls = new List<string>();
		public static string persistentDataPath
		{
			get
			{
				if (dataDir == null)
				{
					dataDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
					System.IO.Directory.CreateDirectory(dataDir);
				}
				return dataDir;
			}
			set { dataDir = value; if (value != null) System.IO.Directory.CreateDirectory(value); }
		}
		public static string temporaryCachePath { get { string p = System.IO.Path.Combine(persistentDataPath, "Cache"); System.IO.Directory.CreateDirectory(p); return p; } }
		/// <summary>
		/// Both paths point under persistentDataPath, a temporary folder for each process; in Unity
		/// they are the game's own data folders, apart from persistentDataPath.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }
		public static string streamingAssetsPath { get { return System.IO.Path.Combine(persistentDataPath, "StreamingAssets"); } }

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// The operation reports done at once, though the load only happens at the end of the
		/// current frame; Unity's operation completes over later frames and reports progress
		/// meanwhile.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation { isDone = true }; }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation { isDone = true }; }
		public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// No file is written here; Unity saves a screenshot.
		/// </summary>
		public static void CaptureScreenshot(string file) { }

		internal static void SetLoaded(int index, string name) { loadedLevel = index; loadedLevelName = name; Time.levelLoadTime = Time.time; }
		internal static void ResetState()
		{
			loadedLevel = 0; loadedLevelName = Engine.Levels.Count > 0 ? Engine.Levels[0] : "";
			QuitRequested = false; OpenedUrls.Clear(); platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";
		public static string deviceModel { get { return "Stand-in"; } }
		public static string operatingSystem { get { return "Android OS (stand-in)"; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static string FilePath { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, object> Store
		{
			get
			{
				if (store == null) store = Load();
				return store;
			}
		}
		static Dictionary<string, object> Load()
		{
			var d = new Dictionary<string, object>();
			try
			{
				if (!System.IO.File.Exists(FilePath)) return d;
				using var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(FilePath));
				foreach (var p in doc.RootElement.EnumerateObject())
				{
					string kind = p.Value.GetProperty("t").GetString();
					var v = p.Value.GetProperty("v");
					d[p.Name] = kind == "i" ? v.GetInt32() : kind == "f" ? (object)v.GetSingle() : v.GetString();
				}
			}
			catch (Exception) { }
			return d;
		}
		public static void Save()
		{
			var o = new Dictionary<string, object>();
			foreach (var kv in Store)
				o[kv.Key] = new Dictionary<string, object> { { "t", kv.Value is int ? "i" : kv.Value is float ? "f" : "s" }, { "v", kv.Value } };
			// Prefs go to a JSON file under persistentDataPath, each value tagged with its type;
			// Unity keeps them in a platform store, such as the registry on Windows.
			System.IO.File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(o));
		}
		internal static void ResetStore()
		{
			store = new Dictionary<string, object>();
			try { System.IO.File.Delete(FilePath); } catch (Exception) { }
		}
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Store.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Store.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }
		/// <summary>Keys now held (for the host and tests).</summary>
		public static IEnumerable<string> Keys { get { return Store.Keys.ToArray(); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>The host or a test registers what a Resources folder would hold.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }
		/// <summary>
		/// Only assets registered through Register are found, by exact path, whereas Unity searches
		/// Resources folders.
		/// </summary>
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
		public static Object Load(string path, Type t) { Object o = Load(path); return o != null && t.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// Nothing is unloaded; it only returns a finished operation.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		internal static void Clear() { assets.Clear(); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Holds one type only; Unity's attribute also takes a second and third.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
}

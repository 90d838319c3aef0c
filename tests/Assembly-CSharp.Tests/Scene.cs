// Helpers the tests share: a fresh engine, a main camera, objects with colliders, hidden scene objects,
// components wired before they wake, sounds, screen points and drags.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time under the assembly attribute above, since these helpers drive static
/// Engine state.
/// </summary>
static class Scene
{
	public static void Fresh()
	{
		Engine.Echo = false;
		Engine.Reset();
	}

	public static Camera MainCamera(bool orthographic = true, float size = 5f)
	{
		// The MainCamera tag is what makes Camera.main, used by DragTo, find this camera.
		var go = new GameObject("Main Camera") { tag = "MainCamera" };
		// At z -10, looking down +z, it sees objects placed at z 0; an orthographic size of 5
		// shows 10 world units of height.
		go.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		cam.orthographicSize = size;
		return cam;
	}

	public static GameObject Box(string name, Vector3 position, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		// Unity's default BoxCollider is a 1x1x1 box centred on the object.
		go.AddComponent<BoxCollider>();
		return go;
	}

	public static GameObject Obj(string name, bool active = true, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}
	public static GameObject[] Objs(string name, int n, bool active = false)
	{
		// Names run name0 to name(n-1), e.g. "a" with 3 gives a0, a1, a2; n of 0 gives an empty
		// array.
		return Enumerable.Range(0, n).Select(i => Obj(name + i, active)).ToArray();
	}
	public static GameObject Hidden(string name, Transform parent = null) { return Obj(name, false, parent); }
	public static GameObject[] Hiddens(string name, int n) { return Objs(name, n); }

	// Adds a component with its public fields set before Awake and OnEnable run, as a scene does.
	public static T Wired<T>(GameObject go, Action<T> wire) where T : Component
	{
		bool was = go.activeSelf;
		// While inactive, AddComponent runs neither Awake nor OnEnable; restoring the old state
		// runs them with the fields set, or leaves them for later if the object was inactive.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		wire(c);
		go.SetActive(was);
		return c;
	}

	/// <summary>
	/// Mono, 44100 Hz, truncated to whole samples: 0.1 s gives 4410.
	/// </summary>
	public static AudioClip Clip(string name, float seconds = 0.1f) { return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false); }
	public static AudioSource Source(GameObject go, string clip = null)
	{
		var s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		if (clip != null) s.clip = Clip(clip);
		return s;
	}

	/// <summary>
	/// Drops the depth that WorldToScreenPoint returns in z.
	/// </summary>
	public static Vector2 ScreenOf(Camera cam, Vector3 world) { Vector3 s = cam.WorldToScreenPoint(world); return new Vector2(s.x, s.y); }
	public static void DragTo(GameObject what, Vector3 world)
	{
		// Needs a MainCamera-tagged camera, such as MainCamera creates.
		Engine.Drag(Engine.ScreenPointOf(what), Camera.main.WorldToScreenPoint(world));
	}

	public static void Tap(GameObject target) { Engine.Click(Engine.ScreenPointOf(target)); }

	public static void NoErrors()
	{
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Case-sensitive substring match against each logged line.
	/// </summary>
	public static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }
}

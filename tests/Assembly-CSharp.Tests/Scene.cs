// Helpers the tests share: a fresh engine, a main camera, objects with colliders.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	public static void Fresh()
	{
		Engine.Echo = false;
		Engine.Reset();
	}

	public static Camera MainCamera(bool orthographic = true, float size = 5f)
	{
		var go = new GameObject("Main Camera") { tag = "MainCamera" };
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
		go.AddComponent<BoxCollider>();
		return go;
	}

	public static void Tap(GameObject target) { Engine.Click(Engine.ScreenPointOf(target)); }

	public static void NoErrors()
	{
		Assert.Empty(Engine.Exceptions);
	}

	public static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }
}

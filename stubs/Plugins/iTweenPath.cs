// Stand-in for iTweenPath, the path component of the iTween Visual Path Editor asset (global namespace):
// a named list of nodes, registered by name so that scripts fetch it with iTweenPath.GetPath(name) for
// iTween's "path" key.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public Color pathColor = Color.cyan;
	public List<Vector3> nodes = new List<Vector3> { Vector3.zero, Vector3.zero };
	public int nodeCount;
	public bool initialized;
	public string initialName = "";

	// Paths by lower-cased name.
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	static readonly List<iTweenPath> all = new List<iTweenPath>();

	static iTweenPath() { Engine.Resetting += () => { paths.Clear(); all.Clear(); }; }

	void Awake() { if (!all.Contains(this)) all.Add(this); Register(); }
	void OnEnable() { Register(); }
	void OnDestroy()
	{
		all.Remove(this);
		string key = Key(pathName);
		if (key != null && paths.TryGetValue(key, out iTweenPath p) && ReferenceEquals(p, this)) paths.Remove(key);
	}

	void Register()
	{
		if (!all.Contains(this)) all.Add(this);
		string key = Key(pathName);
		if (key == null) return;
		if (!paths.TryGetValue(key, out iTweenPath p) || p == null) paths[key] = this;
	}

	static string Key(string name) { return string.IsNullOrEmpty(name) ? null : name.ToLowerInvariant(); }

	// A registered path of that name; else a live one whose name was set after it was enabled.
	static iTweenPath Find(string requestedName)
	{
		string key = Key(requestedName);
		if (key == null) return null;
		if (paths.TryGetValue(key, out iTweenPath p) && p != null && Key(p.pathName) == key) return p;
		foreach (iTweenPath q in all.ToArray())
			if (q != null && Key(q.pathName) == key) { paths[key] = q; return q; }
		return null;
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath p = Find(requestedName);
		if (p == null) { Debug.Log("iTweenPath: there is no path named \"" + requestedName + "\"."); return null; }
		return p.nodes.ToArray();
	}

	public static Vector3[] GetPathReversed(string requestedName)
	{
		Vector3[] path = GetPath(requestedName);
		if (path != null) Array.Reverse(path);
		return path;
	}
}

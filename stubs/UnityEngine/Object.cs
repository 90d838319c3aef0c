// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): hierarchy, activation, components, messages, Invoke and coroutines, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	/// <summary>
	/// Only None and HideAndDontSave are defined; the separate flags that Unity combines into
	/// HideAndDontSave are absent here.
	/// </summary>
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object
	{
		static int nextId = 1;
		/// <summary>
		/// IDs count up from 1 in creation order for every object, while Unity gives objects
		/// created at run time negative IDs.
		/// </summary>
		readonly int instanceId = nextId++;
		internal bool destroyed;
		internal bool destroyQueued;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return instanceId; }
		// Instantiate of an asset (texture, material, mesh): a copy where the asset type makes one, else the asset itself.
		internal virtual Object CloneAsset() { return this; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o)
		{
			if (o == null) return destroyed;
			return ReferenceEquals(this, o) && !destroyed;
		}
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{ return (T)Cloner.Clone(original, position, rotation); }
		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{ return Cloner.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			var list = new List<Object>();
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (t.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool keepOnLoad;
		Transform tr;
		public int layer;
		string objTag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// A UI object made with typeof(RectTransform) gets that in place of its Transform, as in Unity.
			tr = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			tr.Attach(this);
			this.components.Add(tr);
			Engine.Register(this);
			foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag; Unity raises an error when the tag is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get { return objTag; } set { objTag = value ?? "Untagged"; } }
		/// <summary>
		/// Compares plainly and gives false for an unknown tag, whereas Unity logs an error when
		/// the tag is not defined.
		/// </summary>
		public bool CompareTag(string t) { return objTag == t; }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (destroyed || selfActive == value) return;
			bool before = activeInHierarchy;
			selfActive = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.HierarchyActiveChanged(this, after);
		}
		public void SetActiveRecursively(bool value)
		{
			SetActive(value);
			foreach (Transform c in tr.Children()) c.gameObject.SetActiveRecursively(value);
		}

		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null && !r.m_Type0.IsAbstract) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(t, true);
			c.Attach(this);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			return t == null ? null : AddComponent(t);
		}

		public Component GetComponent(Type t)
		{
			foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T tc) return tc;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}
		public Component[] GetComponents(Type t) { return components.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).OfType<T>().ToArray();
		}
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false)
		{
			var list = new List<Component>();
			CollectInChildren(t, includeInactive, list);
			return list.ToArray();
		}
		void CollectInChildren(Type t, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents(t));
			foreach (Transform c in tr.Children()) c.gameObject.CollectInChildren(t, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform p = tr; p != null; p = p.parent) { T c = p.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool got = Messages.Deliver(this, methodName, value, value != null);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool got = Broadcast(methodName, parameter);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy) return false;
			bool got = Messages.Deliver(this, methodName, parameter, parameter != null);
			foreach (Transform c in tr.Children()) got |= c.gameObject.Broadcast(methodName, parameter);
			return got;
		}
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool got = false;
			for (Transform p = tr; p != null; p = p.parent) got |= Messages.Deliver(p.gameObject, methodName, value, value != null);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Engine.Objects.ToArray())
				{
					if (root.tr.parent != null || root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform t = parts.Length == 1 ? root.tr : root.tr.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.Objects.ToArray()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just gives null here; Unity throws for such a tag.
			foreach (GameObject go in Engine.Objects.ToArray()) if (go.objTag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(go => go.objTag == tag && go.activeInHierarchy).ToArray();
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Cylinder, Plane and Quad get a BoxCollider here; in Unity a Cylinder gets a
			// CapsuleCollider and a Plane or Quad a MeshCollider.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule) go.AddComponent<CapsuleCollider>();
			else go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Component : Object
	{
		GameObject owner;
		internal virtual void Attach(GameObject go) { owner = go; }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner != null) owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.CompareTag(t); }
		public bool active { get { return owner.active; } set { owner.active = value; } }

		public Component GetComponent(Type t) { return owner.GetComponent(t); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(string t) { return owner.GetComponent(t); }
		public Component[] GetComponents(Type t) { return owner.GetComponents(t); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type t) { return owner.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return owner.GetComponentsInChildren(t, includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		public void SendMessage(string m) { owner.SendMessage(m); }
		public void SendMessage(string m, object v) { owner.SendMessage(m, v); }
		public void SendMessage(string m, SendMessageOptions o) { owner.SendMessage(m, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { owner.SendMessage(m, v, o); }
		public void BroadcastMessage(string m) { owner.BroadcastMessage(m); }
		public void BroadcastMessage(string m, object v) { owner.BroadcastMessage(m, v); }
		public void BroadcastMessage(string m, SendMessageOptions o) { owner.BroadcastMessage(m, o); }
		public void BroadcastMessage(string m, object v, SendMessageOptions o) { owner.BroadcastMessage(m, v, o); }
		public void SendMessageUpwards(string m) { owner.SendMessageUpwards(m); }
		public void SendMessageUpwards(string m, object v) { owner.SendMessageUpwards(m, v); }
		public void SendMessageUpwards(string m, SendMessageOptions o) { owner.SendMessageUpwards(m, o); }
		public void SendMessageUpwards(string m, object v, SendMessageOptions o) { owner.SendMessageUpwards(m, v, o); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }
		public Camera camera { get { return owner.camera; } }
		public GUIText guiText { get { return owner.guiText; } }

		// Per-frame work of the engine's own components (audio, animation, physics bodies...).
		internal virtual void EngineFrame(float dt) { }
		// Copies engine-side state into a clone made by Instantiate.
		internal virtual void CopyTo(Component clone, Func<object, object> map) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && !destroyed) Engine.BehaviourEnabledChanged(this, value);
			}
		}
		internal void SetEnabledSilently(bool value) { isEnabled = value; }
		public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator root;
		internal string methodName;
		internal bool done;
		internal float resumeTime = -1f;
		internal bool endOfFrame;
		internal Func<bool> waitUntil;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal bool enableSeen;
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = Messages.Call(this, m, value);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => ReferenceEquals(c.root, routine)); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => ReferenceEquals(c, routine)); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
	}

	// Finds and calls script methods by name, any access modifier, through the class hierarchy.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo[] All(Type t, string name)
		{
			lock (cache)
			{
				if (cache.TryGetValue((t, name), out MethodInfo[] found)) return found;
				var list = new List<MethodInfo>();
				var seen = new HashSet<string>();
				for (Type k = t; k != null && k != typeof(Component) && k != typeof(object); k = k.BaseType)
					foreach (MethodInfo m in k.GetMethods(Flags))
					{
						if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
						string sig = string.Join(",", m.GetParameters().Select(p => p.ParameterType.FullName));
						if (seen.Add(sig)) list.Add(m);
					}
				found = list.ToArray();
				cache[(t, name)] = found;
				return found;
			}
		}

		internal static MethodInfo Find(Type t, string name, object value, bool hasValue)
		{
			MethodInfo[] all = All(t, name);
			if (all.Length == 0) return null;
			if (hasValue)
			{
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) return m;
				}
				foreach (MethodInfo m in all) if (m.GetParameters().Length == 1 && CanConvert(value, m.GetParameters()[0].ParameterType)) return m;
				foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
				return all[0];
			}
			foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
			return all[0];
		}

		static bool CanConvert(object v, Type t)
		{
			if (v == null) return !t.IsValueType;
			if (v is IConvertible && (t.IsPrimitive || t.IsEnum || t == typeof(string))) return true;
			return false;
		}

		internal static object Convert(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			if (t.IsEnum) return Enum.ToObject(t, System.Convert.ToInt32(v));
			try { return System.Convert.ChangeType(v, t); } catch { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		}

		internal static object Call(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new[] { Convert(value, ps[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Engine.ReportException(e.InnerException ?? e); return null; }
		}

		// Calls every component's method of that name on an active object; IEnumerator results start as coroutines.
		internal static bool Deliver(GameObject go, string name, object value, bool hasValue)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = Find(c.GetType(), name, value, hasValue);
				if (m == null) continue;
				got = true;
				object r = Call(mb, m, value);
				if (r is IEnumerator e && mb.gameObject.activeInHierarchy) Engine.StartCoroutine(mb, e, null);
			}
			return got;
		}

		// Engine callbacks (Awake, Start, Update, OnTriggerEnter...): one method of that name, no value or one.
		internal static object Callback(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Find(mb.GetType(), name, arg, hasArg);
			if (m == null) return null;
			object r = Call(mb, m, arg);
			if (r is IEnumerator e && name != "Awake" && !mb.destroyed && mb.gameObject.activeInHierarchy) Engine.StartCoroutine(mb, e, name);
			return r;
		}
	}

	// Instantiate: clones a hierarchy with every component; references into the copy point at the copy.
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clones = new List<(Component, Component)>();
			GameObject root = CloneTree(src, null, map, clones);
			root.name = src.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			Func<object, object> remap = v => v is Object o && map.TryGetValue(o, out object m) ? m : v;
			foreach (var (from, to) in clones)
			{
				from.CopyTo(to, remap);
				if (from is MonoBehaviour) CopyFields(from, to, map);
				if (from is Behaviour fb) ((Behaviour)to).SetEnabledSilently(fb.enabled);
			}
			Engine.HierarchyCreated(root);
			return map[original] as Object;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> clones)
		{
			var go = new GameObject(src.name);
			Engine.Unregister(go);
			go.tag = src.tag; go.layer = src.layer; go.selfActive = src.selfActive;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParentSilently(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.Attach(go);
				go.components.Add(nc);
				map[c] = nc;
				clones.Add((c, nc));
			}
			Engine.Register(go);
			foreach (Transform child in src.transform.Children()) CloneTree(child.gameObject, go.transform, map, clones);
			return go;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || depth > 6) return v;
			if (v is System.Array arr)
			{
				var copy = System.Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
				return list;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null && t.Namespace != "System.Collections")
			{
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			// Anything else, such as an instance of a class without [Serializable], is shared by
			// reference between original and clone; Unity does not serialize such fields, so its
			// clone keeps its own initial value.
			return v;
		}
	}

	public class ScriptableObject : Object
	{
	}
}

// Stand-in for the Unity engine's physics queries and contact events (Physics, RaycastHit, Collision,
// ContactPoint): raycasts against enabled colliders of active objects, nearest hit first; at each fixed
// step the bodies move, then OnTriggerEnter/Stay/Exit and OnCollisionEnter/Stay/Exit go to both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector2 m_UV;
		internal int m_Triangle;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		// As Unity: the rigidbody's transform if the collider belongs to one, else the collider's.
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				return body != null ? body.transform : m_Collider != null ? m_Collider.transform : null;
			}
		}
		// As Unity: the UV at the hit point for a mesh collider, zero for the other shapes.
		public Vector2 textureCoord { get { return m_UV; } }
		/// <summary>
		/// textureCoord2 returns the same UV as textureCoord in this stub, whereas Unity reads the
		/// mesh's secondary UV set here.
		/// </summary>
		public Vector2 textureCoord2 { get { return m_UV; } }
		public int triangleIndex { get { return m_Triangle; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
		public float separation { get; internal set; }
	}

	public class Collision
	{
		internal Collider other;
		internal Rigidbody otherBody;
		public Collider collider { get { return other; } }
		public Rigidbody rigidbody { get { return otherBody; } }
		public GameObject gameObject { get { return otherBody != null ? otherBody.gameObject : other != null ? other.gameObject : null; } }
		public Transform transform { get { return otherBody != null ? otherBody.transform : other != null ? other.transform : null; } }
		public Vector3 relativeVelocity { get; internal set; }
		/// <summary>
		/// Always zero in this stub, whereas Unity reports the total impulse applied to resolve the
		/// contact.
		/// </summary>
		public Vector3 impulse { get { return Vector3.zero; } }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
		public int contactCount { get { return contacts.Length; } }
		public ContactPoint GetContact(int index) { return contacts[index]; }
	}

	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;
		static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity { get; set; } = DefaultGravity;
		public static bool queriesHitTriggers { get; set; } = true;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray, Mathf.Infinity, DefaultRaycastLayers, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray, maxDistance, DefaultRaycastLayers, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(ray, maxDistance, layerMask, out hitInfo); }
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, maxDistance, layerMask, out _); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{ return Cast(new Ray(origin, direction), maxDistance, layerMask, out _); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Cast(new Ray(origin, direction), Mathf.Infinity, DefaultRaycastLayers, out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Cast(new Ray(origin, direction), maxDistance, DefaultRaycastLayers, out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{ return Cast(new Ray(origin, direction), maxDistance, layerMask, out hitInfo); }

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return All(ray, maxDistance, layerMask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{ return All(new Ray(origin, direction), maxDistance, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			// This stub returns trigger colliders whatever queriesHitTriggers says; in Unity this
			// overload uses QueryTriggerInteraction.UseGlobal, so triggers are left out when
			// queriesHitTriggers is false.
			return Colliders(layerMask).Where(c => (c.Closest(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) Contacts.ignored.Add(Contacts.Key(collider1, collider2)); else Contacts.ignored.Remove(Contacts.Key(collider1, collider2));
		}
		public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
		{
			return collider1 != null && collider2 != null && Contacts.ignored.Contains(Contacts.Key(collider1, collider2));
		}

		internal static void ResetState() { gravity = DefaultGravity; queriesHitTriggers = true; }

		// Enabled colliders of active objects whose layer is in the mask.
		internal static List<Collider> Colliders(int layerMask)
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.Objects)
			{
				if (((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider col && col.Live) list.Add(col);
			}
			return list;
		}

		static bool Cast(Ray ray, float maxDistance, int layerMask, out RaycastHit best)
		{
			best = default(RaycastHit);
			bool any = false;
			if (ray.direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return false;
			foreach (Collider c in Colliders(layerMask))
			{
				if (c.isTrigger && !queriesHitTriggers) continue;
				if (c.Cast(ray, maxDistance, out RaycastHit h) && (!any || h.distance < best.distance)) { best = h; any = true; }
			}
			return any;
		}

		static RaycastHit[] All(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			if (ray.direction.sqrMagnitude < 1e-12f || maxDistance < 0f) return hits.ToArray();
			foreach (Collider c in Colliders(layerMask))
				if ((!c.isTrigger || queriesHitTriggers) && c.Cast(ray, maxDistance, out RaycastHit h)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	// The fixed-step work: bodies move, then contact pairs get their Enter/Stay/Exit messages.
	internal static class Contacts
	{
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(int, int), Pair> previous = new Dictionary<(int, int), Pair>();

		class Pair { public Collider a, b; public bool trigger; }

#pragma warning disable CA2255 // the engine subscribes its physics and mouse work once, when the assembly loads
		[System.Runtime.CompilerServices.ModuleInitializer]
#pragma warning restore CA2255
		internal static void Init()
		{
			Engine.FixedStep += () => Engine.Guard(Step);
			Engine.BeforeUpdate += () => Engine.Guard(MouseEvents.Frame);
			Engine.Resetting += () => { ignored.Clear(); previous.Clear(); Physics.ResetState(); MouseEvents.Clear(); };
		}

		internal static (int, int) Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		static bool Dynamic(Rigidbody r) { return r != null && !r.isKinematic; }

		static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (GameObject go in Engine.Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Rigidbody rb && !rb.destroyed) rb.Simulate(dt);

			List<Collider> cols = Physics.Colliders(Physics.AllLayers);
			Rigidbody[] bodies = cols.Select(c => c.attachedRigidbody).ToArray();
			var now = new Dictionary<(int, int), Pair>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null) continue;
					if (ra != null && (ra == rb || !ra.detectCollisions) || rb != null && !rb.detectCollisions) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Dynamic(ra) && !Dynamic(rb)) continue;
					var key = Key(a, b);
					if (ignored.Contains(key) || !Overlap(a, b)) continue;
					now[key] = new Pair { a = a, b = b, trigger = trigger };
				}

			Dictionary<(int, int), Pair> before = previous;
			previous = now;
			foreach (var kv in before)
				if (!now.TryGetValue(kv.Key, out Pair p) || p.trigger != kv.Value.trigger) Send(kv.Value, "Exit");
			foreach (var kv in now)
				Send(kv.Value, before.TryGetValue(kv.Key, out Pair p) && p.trigger == kv.Value.trigger ? "Stay" : "Enter");
		}

		// Exact for a sphere against any shape; the world boxes otherwise.
		static bool Overlap(Collider a, Collider b)
		{
			if (a.Sphere(out Vector3 ca, out float ra))
			{
				if (b.Sphere(out Vector3 cb, out float rb)) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
				return (b.Closest(ca) - ca).sqrMagnitude <= ra * ra;
			}
			if (b.Sphere(out Vector3 cb2, out float rb2)) return (a.Closest(cb2) - cb2).sqrMagnitude <= rb2 * rb2;
			return a.WorldBounds().Intersects(b.WorldBounds());
		}

		static void Send(Pair p, string phase)
		{
			if (p.trigger)
			{
				Deliver(p.a, "OnTrigger" + phase, p.b);
				Deliver(p.b, "OnTrigger" + phase, p.a);
			}
			else
			{
				Deliver(p.a, "OnCollision" + phase, MakeCollision(p.a, p.b));
				Deliver(p.b, "OnCollision" + phase, MakeCollision(p.b, p.a));
			}
		}

		static Collision MakeCollision(Collider self, Collider other)
		{
			Rigidbody mine = Body(self), theirs = Body(other);
			Vector3 centre = self.WorldBounds().center, point = other.Closest(centre), normal = centre - point;
			if (normal.sqrMagnitude < 1e-12f) normal = centre - other.WorldBounds().center;
			// The stub builds one contact per collision with separation fixed at zero, while Unity
			// can report several contact points, each with its measured separation.
			var contact = new ContactPoint { point = point, normal = normal.normalized, thisCollider = self, otherCollider = other, separation = 0f };
			return new Collision
			{
				other = other, otherBody = theirs, contacts = new[] { contact },
				relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero)
			};
		}

		static Rigidbody Body(Collider c)
		{
			return c.gameObject == null || c.gameObject.destroyed ? null : c.attachedRigidbody;
		}

		// To the scripts of the collider's object and of its rigidbody's object, disabled scripts included (as Unity).
		static void Deliver(Collider self, string message, object arg)
		{
			GameObject go = self.gameObject;
			Rigidbody body = Body(self);
			SendToScripts(go, message, arg, true);
			if (body != null && body.gameObject != go) SendToScripts(body.gameObject, message, arg, true);
		}

		// An engine event to every script of an active object, enabled or not; IEnumerator results run as coroutines.
		internal static void SendToScripts(GameObject go, string message, object arg, bool hasArg)
		{
			if (go == null || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
					Engine.Guard(() => Messages.Callback(mb, message, arg, hasArg));
		}
	}
}

// Stand-in for the Unity engine's colliders (Collider, BoxCollider, SphereCollider, CapsuleCollider,
// MeshCollider): shapes that follow the transform's position, rotation and lossy scale, with exact ray
// tests, world bounds and closest points. A mesh collider is the box of its mesh's bounds (else the local unit box).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger { get; set; }
		public float contactOffset { get; set; } = 0.01f;
		public Rigidbody attachedRigidbody { get { return gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody>(); } }
		// Unity gives an empty box for a disabled collider or one on an inactive object.
		public Bounds bounds { get { return Live ? WorldBounds() : new Bounds(); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return Live && ray.direction.sqrMagnitude > 1e-12f && maxDistance >= 0f && Cast(ray, maxDistance, out hitInfo);
		}
		public Vector3 ClosestPoint(Vector3 position) { return Closest(position); }
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		internal bool Live { get { return !destroyed && isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		internal virtual bool Cast(Ray ray, float max, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		internal virtual Vector3 Closest(Vector3 p) { return WorldBounds().ClosestPoint(p); }
		// A sphere shape (world centre and radius) for exact overlap tests.
		internal virtual bool Sphere(out Vector3 c, out float r) { c = Vector3.zero; r = 0f; return false; }

		internal RaycastHit MakeHit(Ray ray, float t, Vector3 normal, Vector2 uv)
		{
			// Every hit gets triangle index -1 and the UV passed in; Unity reports the mesh
			// triangle and its texture coordinate for a mesh collider hit.
			return new RaycastHit { point = ray.GetPoint(t), normal = normal.normalized, distance = t, m_Collider = this, m_UV = uv, m_Triangle = -1 };
		}

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var c = (Collider)clone;
			c.isEnabled = isEnabled; c.isTrigger = isTrigger; c.contactOffset = contactOffset;
		}

		internal static float MaxAbs(float a, float b) { return Math.Max(Math.Abs(a), Math.Abs(b)); }

		// Ray against a box given in the transform's local space: slab test there (the ray parameter is the
		// same in both spaces), normal back through the inverse transpose, and the UV on the face hit.
		internal static bool CastBox(Collider col, Bounds box, Ray ray, float max, bool withUV, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Matrix4x4 w = col.transform.worldToLocalMatrix;
			if (w == Matrix4x4.zero) return false;
			Vector3 o = w.MultiplyPoint3x4(ray.origin), d = w.MultiplyVector(ray.direction), lo = box.min, hi = box.max;
			float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity, sign = 0f;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
				if (near > tIn) { tIn = near; axis = i; sign = d[i] > 0f ? -1f : 1f; }
				if (far < tOut) tOut = far;
				if (tIn > tOut) return false;
			}
			if (axis < 0 || tIn < 0f || tIn > max) return false;
			Vector3 normal = new Vector3(w[axis, 0], w[axis, 1], w[axis, 2]) * sign;
			Vector2 uv = Vector2.zero;
			if (withUV)
			{
				Vector3 p = o + d * tIn, size = box.size, n = Vector3.zero;
				for (int i = 0; i < 3; i++) n[i] = size[i] > 1e-9f ? Mathf.Clamp01((p[i] - lo[i]) / size[i]) : 0.5f;
				// As seen from outside the face, u runs to the right and v up (v along z on the top and bottom).
				if (axis == 2) uv = new Vector2(sign < 0f ? n.x : 1f - n.x, n.y);
				else if (axis == 0) uv = new Vector2(sign > 0f ? n.z : 1f - n.z, n.y);
				else uv = new Vector2(sign > 0f ? n.x : 1f - n.x, n.z);
			}
			hit = col.MakeHit(ray, tIn, normal, uv);
			return true;
		}

		internal static Bounds BoxBounds(Transform t, Bounds box)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Vector3 c = m.MultiplyPoint3x4(box.center), e = box.extents, ext = Vector3.zero;
			for (int i = 0; i < 3; i++) ext[i] = Math.Abs(m[i, 0]) * e.x + Math.Abs(m[i, 1]) * e.y + Math.Abs(m[i, 2]) * e.z;
			return new Bounds(c, ext * 2f);
		}

		internal static Vector3 BoxClosest(Transform t, Bounds box, Vector3 p)
		{
			Vector3 l = t.InverseTransformPoint(p);
			return t.TransformPoint(box.ClosestPoint(l));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		Bounds Box { get { return new Bounds(center, size); } }
		internal override Bounds WorldBounds() { return BoxBounds(transform, Box); }
		internal override bool Cast(Ray ray, float max, out RaycastHit hit) { return CastBox(this, Box, ray, max, false, out hit); }
		internal override Vector3 Closest(Vector3 p) { return BoxClosest(transform, Box, p); }
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			base.CopyTo(clone, map);
			var c = (BoxCollider)clone; c.center = center; c.size = size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		internal override bool Sphere(out Vector3 c, out float r)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(center);
			r = Math.Abs(radius) * MaxAbs(MaxAbs(s.x, s.y), s.z);
			return true;
		}
		internal override Bounds WorldBounds() { Sphere(out Vector3 c, out float r); return new Bounds(c, Vector3.one * (2f * r)); }
		internal override bool Cast(Ray ray, float max, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Sphere(out Vector3 c, out float r);
			if (!RaySphere(ray.origin, ray.direction, c, r, out float t) || t > max) return false;
			hit = MakeHit(ray, t, ray.GetPoint(t) - c, Vector2.zero);
			return true;
		}
		internal override Vector3 Closest(Vector3 p)
		{
			Sphere(out Vector3 c, out float r);
			Vector3 d = p - c;
			return d.sqrMagnitude <= r * r ? p : c + d.normalized * r;
		}
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			base.CopyTo(clone, map);
			var c = (SphereCollider)clone; c.center = center; c.radius = radius;
		}

		// Nearest entry of a ray into a sphere; a ray that starts inside does not hit (as Unity).
		internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
		{
			t = 0f;
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r;
			if (cc <= 0f) return false;
			float h = b * b - cc;
			if (h < 0f) return false;
			t = -b - (float)Math.Sqrt(h);
			return t >= 0f;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;

		// World segment (a, b) and radius.
		void Shape(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale, axis = Vector3.zero;
			int d = Mathf.Clamp(direction, 0, 2);
			axis[d] = 1f;
			r = Math.Abs(radius) * MaxAbs(s[(d + 1) % 3], s[(d + 2) % 3]);
			float half = Math.Max(0f, Math.Abs(height * s[d]) * 0.5f - r);
			Vector3 c = transform.TransformPoint(center), w = transform.rotation * axis;
			a = c - w * half; b = c + w * half;
		}
		static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float l = ab.sqrMagnitude;
			return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
		}
		internal override Bounds WorldBounds()
		{
			Shape(out Vector3 a, out Vector3 b, out float r);
			Vector3 e = Vector3.one * r;
			var bb = new Bounds(a, Vector3.zero);
			bb.Encapsulate(b);
			bb.SetMinMax(bb.min - e, bb.max + e);
			return bb;
		}
		internal override bool Cast(Ray ray, float max, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Shape(out Vector3 a, out Vector3 b, out float r);
			Vector3 o = ray.origin, d = ray.direction;
			if ((OnSegment(a, b, o) - o).sqrMagnitude <= r * r) return false;
			float best = float.PositiveInfinity;
			if (SphereCollider.RaySphere(o, d, a, r, out float t)) best = t;
			if (SphereCollider.RaySphere(o, d, b, r, out t) && t < best) best = t;
			Vector3 ba = b - a, oa = o - a;
			float baba = ba.sqrMagnitude, bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
			float qa = baba - bard * bard;
			if (baba > 1e-12f && qa > 1e-9f)
			{
				float qb = baba * Vector3.Dot(d, oa) - baoa * bard, qc = baba * oa.sqrMagnitude - baoa * baoa - r * r * baba;
				float h = qb * qb - qa * qc;
				if (h >= 0f)
				{
					t = (-qb - (float)Math.Sqrt(h)) / qa;
					float y = baoa + t * bard;
					if (t >= 0f && y > 0f && y < baba && t < best) best = t;
				}
			}
			if (float.IsPositiveInfinity(best) || best > max) return false;
			Vector3 p = ray.GetPoint(best);
			hit = MakeHit(ray, best, p - OnSegment(a, b, p), Vector2.zero);
			return true;
		}
		internal override Vector3 Closest(Vector3 p)
		{
			Shape(out Vector3 a, out Vector3 b, out float r);
			Vector3 c = OnSegment(a, b, p), d = p - c;
			return d.sqrMagnitude <= r * r ? p : c + d.normalized * r;
		}
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			base.CopyTo(clone, map);
			var c = (CapsuleCollider)clone; c.center = center; c.radius = radius; c.height = height; c.direction = direction;
		}
	}

	public class MeshCollider : Collider
	{
		/// <summary>
		/// The flag is only stored and copied: no cast, bound or closest point reads it. In Unity,
		/// a convex mesh collider uses the mesh's convex hull.
		/// </summary>
		public bool convex { get; set; }
		public Mesh sharedMesh { get; set; }
		// The bounds of its mesh (or the MeshFilter's) when it has some, else the local unit box.
		Bounds Box
		{
			get
			{
				Mesh m = sharedMesh;
				if (m == null) { MeshFilter f = gameObject.GetComponent<MeshFilter>(); m = f != null ? f.sharedMesh : null; }
				// With no mesh found, this falls back to the local unit box, so the collider can
				// still be hit; in Unity a mesh collider without a mesh has no shape.
				return m != null && m.bounds.size != Vector3.zero ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
			}
		}
		internal override Bounds WorldBounds() { return BoxBounds(transform, Box); }
		/// <summary>
		/// Rays hit the transformed bounding box of the mesh, not its triangles as in Unity, so a
		/// hit can land in empty space inside the box. The UV comes from the box face rather than
		/// the mesh's texture coordinates.
		/// </summary>
		internal override bool Cast(Ray ray, float max, out RaycastHit hit) { return CastBox(this, Box, ray, max, true, out hit); }
		internal override Vector3 Closest(Vector3 p) { return BoxClosest(transform, Box, p); }
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			base.CopyTo(clone, map);
			var c = (MeshCollider)clone; c.convex = convex; c.sharedMesh = (Mesh)map(sharedMesh);
		}
	}
}

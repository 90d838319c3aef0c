// Stand-in for the Unity engine's Camera: orthographic and perspective projection following the camera's
// transform (it looks down its +z), screen (origin bottom-left, Screen.width x Screen.height), viewport and
// world conversions, rays; Camera.main. Also the host's Engine.ScreenPointOf.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		Rect viewport = new Rect(0f, 0f, 1f, 1f);
		float? aspectOverride;

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
		public int cullingMask { get; set; } = -1;

		public Rect rect
		{
			get { return viewport; }
			set
			{
				float x0 = Mathf.Clamp01(value.xMin), y0 = Mathf.Clamp01(value.yMin);
				viewport = Rect.MinMaxRect(x0, y0, Mathf.Clamp(value.xMax, x0, 1f), Mathf.Clamp(value.yMax, y0, 1f));
			}
		}
		public Rect pixelRect
		{
			get { return new Rect(viewport.x * Screen.width, viewport.y * Screen.height, viewport.width * Screen.width, viewport.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect
		{
			get { Rect p = pixelRect; return aspectOverride ?? (p.height > 0f ? p.width / p.height : 1f); }
			set { aspectOverride = value; }
		}
		public void ResetAspect() { aspectOverride = null; }

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		// Enabled cameras of active objects, by depth.
		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (GameObject go in Engine.Objects)
					if (go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera cam && !cam.destroyed && cam.enabled) list.Add(cam);
				return list.OrderBy(c => c.depth).ToArray();
			}
		}
		public static int allCamerasCount { get { return allCameras.Length; } }

		public void Render() { }

		// Half extents of the view at a distance z along the forward axis.
		void HalfSize(float z, out float hw, out float hh)
		{
			hh = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			hw = hh * aspect;
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			HalfSize(v.z, out float hw, out float hh);
			Transform t = transform;
			return t.position + t.rotation * new Vector3((2f * v.x - 1f) * hw, (2f * v.y - 1f) * hh, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 l = Quaternion.Inverse(t.rotation) * (position - t.position);
			HalfSize(l.z, out float hw, out float hh);
			if (Math.Abs(hh) < 1e-12f) hh = 1e-12f;
			if (Math.Abs(hw) < 1e-12f) hw = 1e-12f;
			return new Vector3(l.x / (2f * hw) + 0.5f, l.y / (2f * hh) + 0.5f, l.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		// z of the point is the distance from the camera along its forward axis.
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		// z of the result is the distance from the camera along its forward axis.
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

		// From the near plane: along the forward axis (orthographic) or away from the camera (perspective).
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, dir);
		}
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }

		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var c = (Camera)clone;
			c.orthographic = orthographic; c.orthographicSize = orthographicSize; c.fieldOfView = fieldOfView;
			c.nearClipPlane = nearClipPlane; c.farClipPlane = farClipPlane; c.depth = depth;
			c.backgroundColor = backgroundColor; c.cullingMask = cullingMask; c.viewport = viewport; c.aspectOverride = aspectOverride;
		}
	}

	public static partial class Engine
	{
		/// <summary>
		/// Where <paramref name="target"/> appears on the screen (origin bottom-left) through <paramref name="cam"/>
		/// (Camera.main by default): the centre of its collider's bounds if it has a collider, else its position.
		/// Feed it to Engine.Click or MouseDown to tap the object.
		/// </summary>
		public static Vector2 ScreenPointOf(GameObject target, Camera cam = null)
		{
			if (target == null) throw new ArgumentNullException(nameof(target));
			if (cam == null) cam = Camera.main;
			if (cam == null) throw new InvalidOperationException("ScreenPointOf: no camera given and no enabled camera tagged MainCamera.");
			Collider col = target.GetComponent<Collider>();
			Vector3 p = col != null ? col.WorldBounds().center : target.transform.position;
			return cam.WorldToScreenPoint(p);
		}
	}
}

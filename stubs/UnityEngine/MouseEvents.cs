// Stand-in for the Unity engine's mouse events on colliders (OnMouseDown, OnMouseDrag, OnMouseUp,
// OnMouseUpAsButton, OnMouseEnter, OnMouseOver, OnMouseExit), sent each frame before Update as Unity's
// SendMouseEvents does: a ray through the mouse from the cameras, highest depth first.
using System.Linq;

namespace UnityEngine
{
	internal static class MouseEvents
	{
		static GameObject downTarget, lastTarget;
		static Camera downCamera, lastCamera;

		internal static void Clear() { downTarget = lastTarget = null; downCamera = lastCamera = null; }

		// The object whose collider is under the mouse, and the camera that sees it.
		static (GameObject target, Camera camera) Pick(Vector3 mouse)
		{
			Camera main = Camera.main;
			foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth).ThenBy(c => c == main ? 0 : 1))
			{
				if (!cam.pixelRect.Contains(mouse)) continue;
				Ray ray = cam.ScreenPointToRay(mouse);
				float along = Vector3.Dot(ray.direction, cam.transform.forward);
				float distance = along > 1e-6f ? (cam.farClipPlane - cam.nearClipPlane) / along : Mathf.Infinity;
				if (Physics.Raycast(ray, out RaycastHit hit, distance, cam.cullingMask & Physics.DefaultRaycastLayers))
					return (hit.collider.gameObject, cam);
			}
			return (null, null);
		}

		static void Send(GameObject go, string message) { Contacts.SendToScripts(go, message, null, false); }

		internal static void Frame()
		{
			var (target, camera) = Pick(Input.mousePosition);
			bool hasHit = target != null;
			if (Input.GetMouseButtonDown(0))
			{
				if (hasHit) { downTarget = target; downCamera = camera; Send(target, "OnMouseDown"); }
			}
			else if (!Input.GetMouseButton(0))
			{
				if (downTarget != null && downCamera != null)
				{
					GameObject was = downTarget;
					bool same = target == was && camera == downCamera;
					downTarget = null; downCamera = null;
					if (same) Send(was, "OnMouseUpAsButton");
					Send(was, "OnMouseUp");
				}
			}
			else if (downTarget != null && downCamera != null) Send(downTarget, "OnMouseDrag");

			if (target == lastTarget && camera == lastCamera)
			{
				if (hasHit) Send(target, "OnMouseOver");
			}
			else
			{
				if (lastTarget != null && lastCamera != null) Send(lastTarget, "OnMouseExit");
				if (hasHit) { Send(target, "OnMouseEnter"); Send(target, "OnMouseOver"); }
			}
			lastTarget = target; lastCamera = camera;
		}
	}
}

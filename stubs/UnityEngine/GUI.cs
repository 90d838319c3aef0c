// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout areas, GUISkin, GUIStyle): nothing is
// drawn, but GUI.Button answers the mouse as Unity does. GUI rects are screen pixels from the top-left, y down;
// a button is clicked when the mouse is pressed and released over it (true in OnGUI of the release frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { name = ""; }
		public GUIStyle(GUIStyle other) { name = other?.name ?? ""; }
		public string name { get; set; }
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
	}

	public static class GUI
	{
		static GUISkin skinField;
		static Rect? hot;                 // the button (screen rect) the mouse was pressed on
		static int hotFrame = -1;
		static readonly Stack<Rect> areas = new Stack<Rect>();
		static int areaFrame = -1;
		static GUI() { Engine.Resetting += () => { skinField = null; hot = null; hotFrame = -1; areas.Clear(); }; }

		public static GUISkin skin { get { return skinField ?? (skinField = new GUISkin { name = "GameSkin" }); } set { skinField = value; } }

		public static bool Button(Rect position, string text) { return Clicked(position); }

		internal static void PushArea(Rect local)
		{
			SyncFrame();
			Rect outer = areas.Count > 0 ? areas.Peek() : new Rect(0f, 0f, Screen.width, Screen.height);
			areas.Push(new Rect(outer.x + local.x, outer.y + local.y, local.width, local.height));
		}
		internal static void PopArea()
		{
			SyncFrame();
			if (areas.Count == 0) { Debug.LogError("You are pushing more GUIClips than you are popping. Make sure they are balanced."); return; }
			areas.Pop();
		}
		static void SyncFrame()
		{
			if (areaFrame != Time.frameCount) { areaFrame = Time.frameCount; areas.Clear(); }
		}

		static bool Clicked(Rect local)
		{
			SyncFrame();
			Rect r = local;
			bool inside;
			Vector3 m = Input.mousePosition;
			var p = new Vector2(m.x, Screen.height - m.y);
			if (areas.Count > 0)
			{
				Rect area = areas.Peek();
				r = new Rect(area.x + local.x, area.y + local.y, local.width, local.height);
				inside = r.Contains(p) && area.Contains(p);   // an area clips what lies outside it
			}
			else inside = r.Contains(p);
			if (Input.GetMouseButtonDown(0))
			{
				if (hotFrame != Time.frameCount) { hotFrame = Time.frameCount; hot = null; }
				if (inside) hot = r;
				return false;
			}
			return Input.GetMouseButtonUp(0) && inside && hot.HasValue && hot.Value == r;
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUI.PushArea(screenRect); }
		public static void EndArea() { GUI.PopArea(); }
	}
}

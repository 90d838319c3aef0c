// Stand-in for Unity's uGUI pieces the scripts use (UnityEngine.UI Text and Button, with UnityEngine.Events
// UnityEvent for Button.onClick) and the UnityEngine.SceneManagement namespace (imported, no member used).
// Nothing is drawn and no canvas raycast is done: a test presses a Button through button.onClick.Invoke().
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { if (call != null) listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
		internal void CopyTo(UnityEvent other) { other.listeners.AddRange(listeners); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color(0.196f, 0.196f, 0.196f, 1f);
		public int fontSize { get; set; } = 14;
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var t = (Text)clone; t.text = text; t.color = color; t.fontSize = fontSize;
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable { get; set; } = true;
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		internal override void CopyTo(Component clone, Func<object, object> map)
		{
			var b = (Button)clone; b.interactable = interactable; onClick.CopyTo(b.onClick);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The namespace is imported by Select04_Scene_Script.cs; none of its members is used.
	internal static class SceneManagementNamespace { }
}

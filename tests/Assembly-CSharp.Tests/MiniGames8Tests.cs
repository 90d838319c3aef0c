// Jobs of JOBS.md "Mini-games and quizzes (8)", each played from its entry class as a scene joins it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A scene object whose own class is not in the tree: it notes the messages it gets.
public class Heard8 : MonoBehaviour
{
	public List<string> got = new List<string>();
	void ActionStart() { got.Add("ActionStart"); }
	void SetIndex(int i) { got.Add("SetIndex" + i); }
}

public class MiniGames8Tests
{
	static GameObject Hidden(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(false);
		return go;
	}
	static GameObject[] Hiddens(string name, int n) { return Enumerable.Range(0, n).Select(i => Hidden(name + i)).ToArray(); }
	static AudioClip Clip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false); }
	static AudioSource Source(GameObject go, string clip = null)
	{
		var s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		if (clip != null) s.clip = Clip(clip);
		return s;
	}
	static Heard8 Heard(string name) { return new GameObject(name).AddComponent<Heard8>(); }
	static Texture2D Tex(int w, int h, Color c)
	{
		var t = new Texture2D(w, h);
		t.SetPixels(Enumerable.Repeat(c, w * h).ToArray());
		t.Apply();
		return t;
	}

	// ---- ep140c3 ----
	static Ep140C3_Painter Painter(Camera cam, Color[] colours)
	{
		var canvas = new GameObject("canvas");
		canvas.transform.localScale = new Vector3(8f, 8f, 1f);
		canvas.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		canvas.AddComponent<MeshCollider>();
		var p = cam.gameObject.AddComponent<Ep140C3_Painter>();
		p.objectToBePainted = canvas;
		p.baseTexture_Tex = Tex(32, 32, new Color(1, 1, 1, 0));
		p.brushTexture = Tex(8, 8, Color.white);
		p.brushOpacity = 1f;
		p.colour = colours;
		p.dragSound = Source(cam.gameObject, "drag");
		p.completeDrawPercent = 0.05f;
		return p;
	}

	[Fact]
	public void job_ep140c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var items = new[] { Scene.Box("red", new Vector3(-3, 3, 0)), Scene.Box("blue", new Vector3(3, 3, 0)) };
		foreach (var it in items) it.tag = "CollisionBox";
		Ep140C3_Painter painter = Painter(cam, new[] { Color.red, Color.blue });
		var game = new GameObject("select").AddComponent<Ep140C3_SimpleSelectGame>();
		game.cam = cam; game.checkItem = items; game.waitDelayTime = 1f;
		Heard8 sel = Heard("selectAction"), wait = Heard("waitAction");
		game.selectActionItem = sel.gameObject; game.waitActionItem = wait.gameObject; game.drawingController = cam.gameObject;
		Engine.Step();
		game.SendMessage("ActionStart");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "ActionStart" }, wait.got);              // idle prompt
		Scene.Tap(items[1]);
		Assert.Equal(new[] { "SetIndex1", "ActionStart" }, sel.got);
		Scene.Tap(items[0]);                                          // input stopped after a pick
		Assert.Equal(2, sel.got.Count);
		cam.SendMessage("PainterStart");
		GameObject canvas = painter.objectToBePainted;
		Engine.MouseDown(Engine.ScreenPointOf(canvas)); Engine.Step(2);
		Assert.True(painter.isPainting());
		Assert.Contains("drag", Engine.SoundsPlayed);
		Engine.MouseUp(); Engine.Step();
		var tex = (Texture2D)canvas.renderer.sharedMaterial.mainTexture;
		Assert.Equal(Color.blue, tex.GetPixel(16, 16));               // colour of the picked item
		Assert.Equal(64, painter._count);
		Assert.True(painter.isPaintComplete());
		Assert.Equal(0f, painter.baseTexture_Tex.GetPixel(16, 16).a); // the original stays clean
		Scene.NoErrors();
	}

	[Fact]
	public void ep140c3_unlisted_box_is_ignored_and_rim_strokes_leave_no_paint()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var other = Scene.Box("other", new Vector3(0, 3, 0)); other.tag = "CollisionBox";
		var game = new GameObject("select").AddComponent<Ep140C3_SimpleSelectGame>();
		Heard8 sel = Heard("selectAction");
		game.cam = cam; game.checkItem = new GameObject[0]; game.waitDelayTime = 10f;
		game.selectActionItem = sel.gameObject; game.waitActionItem = sel.gameObject; game.drawingController = sel.gameObject;
		Ep140C3_Painter painter = Painter(cam, new[] { Color.red });
		Engine.Step();
		game.SendMessage("ActionStart");
		Scene.Tap(other);
		Assert.Empty(sel.got);
		GameObject canvas = painter.objectToBePainted;
		Scene.Tap(canvas);                                            // before PainterStart
		cam.SendMessage("PainterStart");
		Vector2 rim = Engine.ScreenPointOf(canvas) + new Vector2(0, 4 * 768f / 10f - 4f); // near the top edge
		Scene.Tap(canvas); Engine.Step();
		Engine.Click(rim);
		var tex = (Texture2D)canvas.renderer.sharedMaterial.mainTexture;
		Assert.Equal(64, painter._count);                             // only the middle stroke
		Assert.Equal(0f, tex.GetPixel(16, 31).a);
		Scene.NoErrors();
	}
}

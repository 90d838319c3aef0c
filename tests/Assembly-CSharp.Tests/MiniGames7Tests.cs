// Mini-games 005, 105, 141c1, 141c2, 000_c1, 005_c3, 006_c1, e000_w1, e105_w1, e105_w2, e108_w1, e205w2,
// e206_w4 and ep002_c3, each played from its entry class as a scene joins it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scene;

// The scene's action items (cutscenes) that take these messages: no class of the tree is joined to
// them, so this one notes what each is sent.
public class CutsceneMessages : MonoBehaviour
{
	/// <summary>
	/// Each message is stored as text in arrival order, for example "SetIndex 3" then
	/// "ActionStart", so an assertion against the whole list fails on any extra, missing or
	/// reordered call.
	/// </summary>
	public List<string> got = new List<string>();
	/// <summary>
	/// Private on purpose: Unity's SendMessage finds a method by name whatever its access, so the
	/// game under test can still reach these.
	/// </summary>
	void SetIndex(int i) { got.Add("SetIndex " + i); }
	void ActionStart() { got.Add("ActionStart"); }
}

/// <summary>
/// Every Fact first calls Scene.Fresh and ends with Scene.NoErrors. In between it wires only the
/// fields that entry class reads, then drives it with taps, drags and elapsed time through Engine,
/// and checks which objects are shown, which colliders are enabled and which sounds were played.
/// </summary>
public class MiniGames7Tests
{
	static AudioSource Sound(string clip, GameObject go = null)
	{
		// With a target object the AudioSource joins it, as the conveyor belt and speaker setups
		// need. Otherwise a new object is named after the clip. With playOnAwake off, a clip only
		// counts as played when the game starts it.
		var s = (go ?? new GameObject(clip)).AddComponent<AudioSource>();
		s.playOnAwake = false;
		s.clip = Clip(clip);
		return s;
	}
	static GameObject Tagged(string name, Vector3 pos, string tag, Transform parent = null)
	{
		// The tag is what the games' ray tests filter on: "TargetPoint" for tappable goals,
		// "CollisionBox" for drop zones and "Player" for characters.
		var go = Scene.Box(name, pos, parent);
		go.tag = tag;
		return go;
	}
	static Texture2D Tex(int w, int h, Color c)
	{
		var t = new Texture2D(w, h);
		// Fills all w*h pixels, so a 16x16 texture gets 256 SetPixel calls. Apply then uploads
		// them, which is needed before the texture is used for rendering.
		for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) t.SetPixel(x, y, c);
		t.Apply();
		return t;
	}
	// A picture to paint on: renderer with its own material, and a mesh collider for the texture coordinate.
	static GameObject Panel(string name, Vector3 pos, float size, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		// Only x and y are scaled, so a size of 4 gives a 4 by 4 face and z stays 1.
		go.transform.localScale = new Vector3(size, size, 1f);
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
		go.AddComponent<MeshCollider>();
		return go;
	}
	// The dialog must be shown; the player lets it finish (it hides itself), then play goes on.
	static void Close(GameObject dialog, float run = 0.2f)
	{
		// Fails at once if the expected dialog isn't the one showing, so a wrong scene order is
		// caught at the step where it goes wrong.
		Assert.True(dialog.activeSelf, dialog.name + " should be shown");
		dialog.SetActive(false);
		// The run gives the controller time to notice the hidden dialog and show the next one.
		// Callers pass longer runs where the game waits before moving on, for example 1.2 s after
		// the first e105_w1 dialog.
		Engine.Run(run);
	}
	/// <summary>
	/// Returns the one active index in from..to. For from 1 and to 3 it checks indices 1, 2 and 3.
	/// Single throws if none or more than one is active, so a random pick is also checked to be
	/// unique.
	/// </summary>
	static int Shown(GameObject[] d, int from, int to) { return Enumerable.Range(from, to - from + 1).Single(i => d[i].activeSelf); }
	static T Field<T>(object o, string name)
	{
		// Reads a field by reflection, public or not, on the runtime type. If no such instance
		// field is declared, GetField returns null and GetValue throws. A wrong T makes the cast
		// throw.
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
	}
	static void Drag(GameObject from, GameObject to, Camera cam = null)
	{
		// Each input event is followed by at least one step, so the press, the move and the
		// release each reach the scripts in their own frame. Without the steps all three could
		// land in one Update.
		Engine.MouseDown(Engine.ScreenPointOf(from, cam)); Engine.Step();
		Engine.MouseMove(Engine.ScreenPointOf(to, cam)); Engine.Step(2);
		Engine.MouseUp(); Engine.Step();
	}
	static void DragTo(GameObject from, Vector2 to, Camera cam = null)
	{
		Engine.MouseDown(Engine.ScreenPointOf(from, cam)); Engine.Step();
		// The target is a raw screen point, not an object, which lets tests drop onto empty space
		// such as (1000, 700).
		Engine.MouseMove(to); Engine.Step(2);
		Engine.MouseUp(); Engine.Step();
	}

	// ---- 005 ----
	static SanPainter_005 Painter005(out GameObject panel, out GameController_005_C3_game game)
	{
		// The painter is added to the camera object and the game and painter are linked both ways,
		// so the game's dialogs can switch painting on and the painter can show the game's pen and
		// sound objects.
		Camera cam = Scene.MainCamera();
		panel = Panel("erase", Vector3.zero, 4f);
		game = new GameObject("game").AddComponent<GameController_005_C3_game>();
		game.drawSound = Hidden("drawSound"); game.effectDrawPen = Hidden("effectDrawPen");
		var painter = cam.gameObject.AddComponent<SanPainter_005>();
		// The base texture is fully clear, so any pixel with alpha above zero afterwards was
		// painted.
		painter.objectToBePainted = panel; painter.baseTexture_Tex = Tex(16, 16, Color.clear);
		painter.brushTexture = Tex(4, 4, Color.white); painter.brushOpacity = 1f; painter.colour = Color.red;
		painter.GuidePen = new GameObject("GuidePen"); painter.GameController = game;
		game.painter = painter;
		// One step lets the components' start-up code run, including whatever texture the painter
		// puts on the panel before the first assertion.
		Engine.Step();
		return painter;
	}

	[Fact]
	public void job_005()
	{
		Scene.Fresh();
		SanPainter_005 painter = Painter005(out GameObject panel, out GameController_005_C3_game game);
		// Read after setup, this is the texture the painter actually draws on.
		var used = (Texture2D)panel.renderer.sharedMaterial.mainTexture;
		Assert.NotSame(painter.baseTexture_Tex, used);
		Vector2 p = Engine.ScreenPointOf(panel);
		game.EffHandTouch = new GameObject("hand");
		painter.paintable = true;
		Engine.MouseDown(p); Engine.Step(2);
		Assert.True(game.effectDrawPen.activeSelf && game.drawSound.activeSelf);
		Assert.False(game.EffHandTouch.activeSelf);                      // painting hides the hand hint
		// Pixel (8, 8) is the middle of the 16x16 texture, where the screen centre of the panel
		// maps. With opacity 1 the brush colour red should replace the clear pixel outright.
		Color c = used.GetPixel(8, 8);
		Assert.True(c.r > 0.9f && c.a > 0.9f && c.g < 0.1f);
		Assert.Equal(0f, painter.baseTexture_Tex.GetPixel(8, 8).a);    // the asset is untouched
		// Pixel (1, 1) is far from the middle, so a 4x4 brush stamped there must leave it clear.
		Assert.Equal(0f, used.GetPixel(1, 1).a);
		float x0 = painter.GuidePen.transform.position.x;
		// A 60 pixel move to the right, then two frames so the pen position is updated from the
		// new hit.
		Engine.MouseMove(p + new Vector2(60f, 0f)); Engine.Step(2);
		Assert.True(painter.GuidePen.transform.position.x > x0 + 0.5f); // the pen follows the drag
		Engine.MouseUp(); Engine.Step(5);
		// Both effects are on only while the button is held: five frames after release they must
		// be off again.
		Assert.False(game.effectDrawPen.activeSelf || game.drawSound.activeSelf);
		Assert.True(painter._count >= 16);
		Scene.NoErrors();
	}

	[Fact]
	public void painter_005_paints_nothing_unless_paintable_and_on_the_picture()
	{
		Scene.Fresh();
		SanPainter_005 painter = Painter005(out GameObject panel, out GameController_005_C3_game game);
		var used = (Texture2D)panel.renderer.sharedMaterial.mainTexture;
		// With paintable still false, a press on the picture must leave the draw sound off.
		Engine.MouseDown(Engine.ScreenPointOf(panel)); Engine.Step(3); Engine.MouseUp(); Engine.Step();
		Assert.False(game.drawSound.activeSelf);
		painter.paintable = true;
		Engine.MouseDown(new Vector2(1000f, 700f)); Engine.Step(3);   // the ray hits nothing
		Assert.False(game.drawSound.activeSelf);
		Engine.MouseUp(); Engine.Step();
		// Checks all 256 pixels, so no stamp landed anywhere in either the not-paintable or the
		// off-picture case.
		for (int y = 0; y < 16; y++) for (int x = 0; x < 16; x++) Assert.Equal(0f, used.GetPixel(x, y).a);
		Scene.NoErrors();
	}

	// ---- 105 ----
	[Fact]
	public void job_105()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject panel = Panel("panel", Vector3.zero, 4f);
		var painter = cam.gameObject.AddComponent<SanPainter_e105>();
		painter.objectToBePainted = panel; painter.baseTexture_Tex = Tex(16, 16, Color.clear);
		// Half opacity makes the blending visible: a single stamp can't reach full blue.
		painter.brushTexture = Tex(4, 4, Color.white); painter.brushOpacity = 0.5f; painter.colour = Color.blue;
		Engine.Step();
		var used = (Texture2D)panel.renderer.sharedMaterial.mainTexture;
		Vector2 p = Engine.ScreenPointOf(panel);
		Engine.MouseDown(p); Engine.Step(2); Engine.MouseUp(); Engine.Step();
		Assert.Equal(0f, used.GetPixel(8, 8).a);                       // not paintable yet
		painter.paintable = true;
		Engine.MouseDown(p); Engine.Step();
		// One frame, one stamp: from clear, opacity 0.5 gives a blue channel near 0.5.
		Assert.True(Mathf.Abs(used.GetPixel(8, 8).b - 0.5f) < 0.05f);   // half the brush colour
		Engine.Step();
		// Under a plain blend the second stamp gives 0.5 + 0.5 * (1 - 0.5) = 0.75, which the bound
		// of 0.7 accepts while still ruling out a single stamp.
		Assert.True(used.GetPixel(8, 8).b > 0.7f);                       // a second stamp blends further
		Engine.MouseUp(); Engine.Step();
		Assert.True(painter._count >= 16);
		Scene.NoErrors();
	}

	// ---- 141c1 ----
	static gameManager_141C1 Leaves(out GameObject[] leaves, out GameObject[] bugs)
	{
		Camera cam = Scene.MainCamera();
		var g = new GameObject("gameManager").AddComponent<gameManager_141C1>();
		g.cam = cam;
		g.randMgr = new GameObject("rand").AddComponent<randomNumMgr_141C1>();
		// Three slots drawn from 0..3, one per leaf; job_141c1 later checks that the three picks
		// are distinct.
		g.randMgr.randNumArray = new int[3]; g.randMgr.rangeMin = 0; g.randMgr.rangeMax = 3;
		g.leafOriginPos = new GameObject("leafOrigin");
		g.leafOriginPos.transform.position = new Vector3(0f, 4f, 0f);
		// Leaves at x = -3, 0 and 3, tagged CollisionBox. The same array is handed to the game and
		// returned to the test.
		leaves = g.leaf = new[] { -3f, 0f, 3f }.Select((x, i) => Tagged("leaf" + i, new Vector3(x, 0f, 0f), "CollisionBox")).ToArray();
		g.leafPath = Enumerable.Range(0, 3).Select(i => new GameObject("leafPath" + i)).ToArray();
		g.bugPath = Enumerable.Range(0, 2).Select(i => new GameObject("bugPath" + i)).ToArray();
		foreach (GameObject path in g.leafPath.Concat(g.bugPath))
			for (int k = 0; k < 2; k++) { var w = new GameObject("p" + k); w.transform.position = new Vector3(k, 2f - 8f * k, 0f); w.transform.parent = path.transform; }
		bugs = g.bugs = new[] { Tagged("npc_violet_ladybug", new Vector3(-2f, -3f, 0f), "Player"), Tagged("npc_butterfly", new Vector3(2f, -3f, 0f), "Player") };
		// Each bug gets its own origin marker copied from its start position, so a returning bug
		// can be compared with exactly where it began.
		g.bugOriginPos = bugs.Select(b => { var o = new GameObject(b.name + "Origin"); o.transform.position = b.transform.position; return o; }).ToArray();
		g.successleaf = Hiddens("successleaf", 3);
		// Only the first counter image starts visible; each leaf found moves the visible one up by
		// one.
		g.nums = Hiddens("num", 4); g.nums[0].SetActive(true);
		g.showPicture = Hiddens("picture", 3);
		g.handEff = Hidden("hand"); g.windEff = Hidden("wind");
		g.failDialog = Hiddens("fail", 1); g.waitDialog = Hidden("wait"); g.completeScene = Hidden("complete");
		g.clickSE = Sound("leafClick"); g.failSE = Sound("bugFail");
		g.saveName = "leaf141C1"; g.leafSpeed = 1f;
		Engine.Step();
		return g;
	}

	[Fact]
	public void job_141c1()
	{
		Scene.Fresh();
		gameManager_141C1 g = Leaves(out GameObject[] leaves, out GameObject[] bugs);
		// This tap comes before ClickEnable, so the leaf must stay active.
		Scene.Tap(leaves[0]);
		Assert.True(leaves[0].activeSelf);                             // before ClickEnable: no input
		g.SendMessage("ClickEnable");
		for (int i = 0; i < 3; i++)
		{
			Scene.Tap(leaves[i]);
			Assert.False(leaves[i].activeSelf);
			// After the i-th leaf, successleaf[i] and nums[i + 1] are on and nums[i] is off, so
			// after all three, nums[3] is the visible counter.
			Assert.True(g.successleaf[i].activeSelf && g.nums[i + 1].activeSelf);
			Assert.False(g.nums[i].activeSelf);
		}
		Assert.Equal(3, Engine.SoundsPlayed.Count(s => s == "leafClick"));
		Assert.True(g.completeScene.activeSelf);
		// Once the last leaf is found, the bugs are hidden and the three flags stay false.
		Assert.False(bugs[0].activeSelf || bugs[1].activeSelf || g.bStart || g.bTime || g.bMove);
		int[] picks = g.randMgr.randNumArray;
		Assert.Equal(3, picks.Distinct().Count());
		// Sent by name, as the scene's animation would send it. The picture shown and the value
		// saved under saveName must both be the first random pick.
		g.SendMessage("ShowLeafPicture");
		Assert.True(g.showPicture[picks[0]].activeSelf);
		Assert.Equal(picks[0], PlayerPrefs.GetInt("leaf141C1"));
		Scene.NoErrors();
	}

	[Fact]
	public void leaves_141c1_bug_tap_fails_idle_hint_wind_and_respawn()
	{
		Scene.Fresh();
		gameManager_141C1 g = Leaves(out GameObject[] leaves, out GameObject[] bugs);
		g.SendMessage("ClickEnable");
		// Tapping a bug is a miss: fail sound, fail dialog, and the bug's collider turns off while
		// it runs away at bugSpeed 1.
		Scene.Tap(bugs[1]);
		Assert.Contains("bugFail", Engine.SoundsPlayed);
		Assert.True(g.failDialog[0].activeSelf);
		Assert.False(bugs[1].collider.enabled);
		Assert.Equal(1f, g.bugSpeed);
		Engine.Run(1f);
		// The bug starts at x = 2, so after one second it must have moved left past 1.5.
		Assert.True(bugs[1].transform.position.x < 1.5f);               // flees along x toward -1.6
		Engine.Run(1.5f);
		// After 2.5 s in total the bug is back at its own origin, its collider is on again and
		// bugSpeed is 0, so it can be tapped again.
		Assert.Equal(g.bugOriginPos[1].transform.position, bugs[1].transform.position);  // back home: its own origin
		Assert.True(bugs[1].collider.enabled);
		Assert.Equal(0f, g.bugSpeed);
		Scene.Tap(leaves[1]);                                           // this tap resets the hint timer
		Assert.False(g.handEff.activeSelf);
		Assert.False(leaves[1].activeSelf);
		// Time since ClickEnable is now 1 + 1.5 + 0.6 = 3.1 s, just past the 3 s after which the
		// leaves return.
		Engine.Run(0.6f);                                              // leafTime 3 s: all leaves come back
		Assert.True(leaves[1].activeSelf);
		// Total time is now 5.7 s, past the 5 s wind time, but only 3.2 s since the leaf tap, so
		// the hand hint is still off.
		Engine.Run(2.6f);                                              // wind every waitTime (5 s)
		Assert.True(g.windEff.activeSelf);
		Assert.False(g.handEff.activeSelf);                            // the leaf tap restarted the hint wait
		// Total time is now 7.7 s: the wind has had its 2 s, and 5.2 s have passed since the leaf
		// tap, so the hand and the wait dialog are now shown.
		Engine.Run(2f);
		Assert.False(g.windEff.activeSelf);                            // hidden after 2 s
		Assert.True(g.handEff.activeSelf && g.waitDialog.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ratio_and_persona_141c1_pin_to_the_edge_and_set_the_actor()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var item = Panel("item", new Vector3(-2f, 1f, 0f), 2f);
		var ratio = item.AddComponent<UIRatioMgr_141C1>();
		ratio.cam = cam;
		var actor = new GameObject("actor");
		actor.AddComponent<Animator>();
		ActorChar ac = actor.AddComponent<ActorChar>();
		var persona = actor.AddComponent<personaManager_141C1>();
		Engine.Step();
		// The expected x is -5 * 1024 / 768 + 1, that is -6.667 + 1 = -5.667: the panel has size
		// 2, so half its width is 1.
		Assert.True(Mathf.Abs(item.transform.position.x - (-5f * 1024f / 768f + 1f)) < 0.01f);  // left edge + half width
		Assert.True(Mathf.Abs(item.transform.position.y - 1f) < 0.01f);
		// Starting the persona manager on the same object turns persona on in the ActorChar. The
		// two messages then turn it off and disable the component.
		Assert.True(ac.persona);
		actor.SendMessage("DeactivatePersona");
		actor.SendMessage("DeactivateActorChar");
		Assert.False(ac.persona || ac.enabled);
		Scene.NoErrors();
	}

	// ---- 141c2 ----
	[Fact]
	public void job_141c2()
	{
		Scene.Fresh();
		var road = new GameObject("road141");
		var parent = new GameObject("parents");
		parent.transform.position = new Vector3(5f, 0f, 0f);
		var set = new GameObject("setTrans");
		set.transform.position = new Vector3(1f, 2f, 3f);
		set.transform.localScale = new Vector3(2f, 2f, 2f);
		set.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		var mgr = new GameObject("SetDataMgr").AddComponent<SetDataMgr_141C2>();
		// The manager finds the road by name, not by reference, so the object here only has to be
		// named "road141".
		mgr.findObjName = "road141"; mgr.parentsObj = parent; mgr.setTrans = set.transform; mgr.tempObj = Hidden("temp");
		Engine.Step();
		// The found object is tagged, hidden and put under the parent, and its world position and
		// scale come from setTrans.
		Assert.Equal("DontDestroyObject", road.tag);
		Assert.False(road.activeSelf);
		Assert.Same(parent.transform, road.transform.parent);
		// The world position is (1, 2, 3) even though the parent sits at x = 5, so the position is
		// set in world space, not local.
		Assert.True((road.transform.position - new Vector3(1f, 2f, 3f)).magnitude < 0.001f);
		Assert.Equal(new Vector3(2f, 2f, 2f), road.transform.localScale);
		mgr.SendMessage("ActiveObj");
		Assert.True(road.activeSelf);
		mgr.SendMessage("DeactiveObj");
		Assert.False(road.activeSelf);
		mgr.SendMessage("DestroyObj");
		// Destroy takes effect at the end of the frame, so a step is needed before Unity's
		// overloaded == reports the object as null.
		Engine.Step();
		Assert.True(road == null);
		// With the road gone, ActiveObj and DeactiveObj act on tempObj instead, which must be
		// shown and hidden in turn.
		mgr.SendMessage("ActiveObj");                                   // gone: the stand-in object shows
		Assert.True(mgr.tempObj.activeSelf);
		mgr.SendMessage("DeactiveObj");
		Assert.False(mgr.tempObj.activeSelf);
		Scene.NoErrors();
	}

	// ---- _000_c1 ----
	static GameController_000_c1_game1 Touch000(out GameObject target)
	{
		Camera cam = Scene.MainCamera();
		target = Tagged("target", Vector3.zero, "TargetPoint");
		var g = new GameObject("game").AddComponent<GameController_000_c1_game1>();
		// Eleven dialogs are indexed by the game's SCENE_TYPE. The tests use index 0 for Start01,
		// 1 for Question01, 6 for Wait01, 7 for AutoWait01, 8 for Clear and 9 for the end.
		g.DialogData = Hiddens("dlg", 11); g.GameCamera = cam; g.EffHandTouch = Hiddens("hand", 1);
		Engine.Step();
		g.SendMessage("GameStart");                                     // the scene starts the game
		// The short run lets the first dialog come up before Close asserts that it is shown.
		Engine.Run(0.2f);
		Close(g.DialogData[0]);                                          // Start01 → Question01
		Close(g.DialogData[1]);                                          // Question01 → hand
		return g;
	}

	[Fact]
	public void job__000_c1()
	{
		Scene.Fresh();
		GameController_000_c1_game1 g = Touch000(out GameObject target);
		Assert.True(g.EffHandTouch[0].activeSelf);
		// Input is switched on directly so the tap can be checked apart from the dialog flow.
		g.isInputUser = true;
		Scene.Tap(target);
		Assert.False(g.EffHandTouch[0].activeSelf);
		for (int i = 0; i < 3; i++)
		{
			// Adding i % 2 to the enum picks Success01 for i = 0 and 2 and the next member for i =
			// 1, which the test pairs with dialog 3.
			g.ActiveDialog(GameController_000_c1_game1.SCENE_TYPE.Success01 + (i % 2));
			Close(g.DialogData[2 + (i % 2)]);
			// After the first two successes the question comes back. After the third, the next
			// dialog is Clear, at index 8.
			if (i < 2) Close(g.DialogData[1]);                            // back to the question
		}
		Close(g.DialogData[8]);                                          // Clear → GameEnd
		Assert.True(g.DialogData[9].activeSelf);
		Assert.Equal(GameController_000_c1_game1.SCENE_TYPE.TheEnd, g.sceneType);
		Scene.NoErrors();
	}

	[Fact]
	public void touch_000_c1_idle_hints_pause_and_off_target_taps()
	{
		Scene.Fresh();
		GameController_000_c1_game1 g = Touch000(out GameObject target);
		g.isInputUser = true;
		// A plain box is hit by the ray but lacks the TargetPoint tag, so the hand hint stays.
		Scene.Tap(Scene.Box("plain", new Vector3(3f, 3f, 0f)));          // not a TargetPoint: nothing
		Assert.True(g.EffHandTouch[0].activeSelf);
		// With the time scale at zero the tap is ignored. Setting the scale back to 1 before any
		// run keeps the idle timers below from freezing.
		Time.timeScale = 0f;
		Scene.Tap(target);
		Time.timeScale = 1f;
		Assert.True(g.EffHandTouch[0].activeSelf);                       // paused: ignored
		// 10.1 s of no valid taps brings up Wait01. After 5.1 s more, AutoWait01 also switches
		// input and the hand off.
		Engine.Run(10.1f);
		Assert.True(g.DialogData[6].activeSelf);                         // Wait01
		Engine.Run(5.1f);
		Assert.True(g.DialogData[7].activeSelf);                         // AutoWait01: input off, hand off
		Assert.False(g.isInputUser || g.EffHandTouch[0].activeSelf);
		Scene.NoErrors();
	}

	// ---- _005_c3 ----
	static GameController_005_C3_game Draw005(out GameObject[] points, int n = 6)
	{
		// Builds on the 005 painter setup, so the game and painter are already linked before the
		// drawing fields are added.
		SanPainter_005 painter = Painter005(out GameObject panel, out GameController_005_C3_game g);
		painter.objectToBePainted = panel;
		g.DialogData = Hiddens("dlg", 10); g.ClearDialog = Hiddens("clear", 4);
		g.GameCamera = Camera.main; g.EffHandTouch = Hidden("hand");
		// n TargetPoint markers along y = 3 at x = -3, -2, …, with z = -1 so they sit in front of
		// the pictures at z = 0.
		points = g.TargetPoint = Enumerable.Range(0, n).Select(i => Tagged("point" + i, new Vector3(-3f + i, 3f, -1f), "TargetPoint")).ToArray();
		g.magicPen = Hidden("magicPen");
		// The painter's guide pen is now the game's magic pen, so the pen the game shows is the
		// one that follows the stroke.
		painter.GuidePen = g.magicPen;
		// Four pictures, each with a paintable child named "erase" at child index 0. The tests
		// check that child to see whether a picture has been cleared.
		g.objPictures = Enumerable.Range(0, 4).Select(i => { var pic = Hidden("picture" + i); Panel("erase", Vector3.zero, 1f, pic.transform); return pic; }).ToArray();
		g.guidePicture = Hidden("guidePicture"); new GameObject("erase").transform.parent = g.guidePicture.transform;
		g.guidePass = new GameObject("guidePass");
		g.guidePass.AddComponent<iTweenPath>().pathName = "guidePass";
		// Both paths run from the first marker to (2, 3, -1), the sixth marker, so a replay passes
		// over the six default points.
		g.guidePass.GetComponent<iTweenPath>().nodes = new List<Vector3> { new Vector3(-3f, 3f, -1f), new Vector3(2f, 3f, -1f) };
		g.swiperPass = Enumerable.Range(0, 2).Select(i => new GameObject("swiper" + i)).ToArray();
		foreach (GameObject s in g.swiperPass)
		{
			var path = s.AddComponent<iTweenPath>();
			path.pathName = s.name;
			path.nodes = new List<Vector3> { new Vector3(-3f, 3f, -1f), new Vector3(2f, 3f, -1f) };
		}
		g.pointPaper = Enumerable.Range(0, 3).Select(i => new GameObject("paper" + i).transform).ToArray();
		g.pointPen = Enumerable.Range(0, 2).Select(i => new GameObject("pen" + i).transform).ToArray();
		g.sndMove = Sound("move"); g.sndGuideStart = Sound("guideStart"); g.sndGuideEnd = Sound("guideEnd");
		// One second per path replay. The 1.1 s and 1.2 s runs in the tests are chosen to outlast
		// it.
		g.guidePass_PlayTime = 1f; g.swiperPass_PlayTime = 1f;
		Engine.Step();
		return g;
	}

	static void Stroke(GameObject[] points)
	{
		// The press is on the first point. Each later point gets its own move and frame, so the
		// painter sees the pen cross every marker in order.
		Engine.MouseDown(Engine.ScreenPointOf(points[0])); Engine.Step();
		foreach (GameObject p in points) { Engine.MouseMove(Engine.ScreenPointOf(p)); Engine.Step(); }
		Engine.MouseUp(); Engine.Step();
	}

	[Fact]
	public void job__005_c3()
	{
		Scene.Fresh();
		GameController_005_C3_game g = Draw005(out GameObject[] points);
		g.ActiveDialog(GameController_005_C3_game.SCENE_TYPE.Start01);
		Engine.Step();
		Close(g.DialogData[0]);
		Assert.True(g.painter.paintable && g.EffHandTouch.activeSelf);
		g.SendMessage("GameStart");                                      // the scene picks a random picture
		Engine.Step();
		// GameStart picks only among pictures 0..2; picture 3 is the one GameStart_UserPhoto uses
		// later.
		int sel = Enumerable.Range(0, 3).Single(i => g.objPictures[i].activeSelf);
		GameObject erase = g.objPictures[sel].transform.GetChild(0).gameObject;
		// The painter's target has moved to the chosen picture's erase child.
		Assert.Same(erase, g.painter.objectToBePainted);
		// Points 0 to 4 are not enough: the picture stays and painting stays on.
		Stroke(points.Take(5).ToArray());                                // five points: too few
		Assert.True(erase.activeSelf);
		Assert.True(g.painter.paintable);
		Stroke(points);
		// A full stroke over all six points turns every marker's collider off. The picture's erase
		// layer is hidden a moment later.
		Assert.True(points.All(p => !p.GetComponent<BoxCollider>().enabled));
		Engine.Run(0.3f);
		Assert.False(erase.activeSelf);
		// The success dialog index is 2 + sel, so picture 0 shows dialog 2 and picture 2 shows
		// dialog 4.
		Close(g.DialogData[2 + sel]);                                     // Success0n → Start02
		Close(g.DialogData[1]);
		g.SendMessage("GameStart_UserPhoto");
		Engine.Step();
		// The user-photo round turns the markers' colliders back on, so the same points can be
		// drawn again.
		Assert.True(points.All(p => p.GetComponent<BoxCollider>().enabled));
		Stroke(points);
		Engine.Run(0.3f);
		Assert.False(g.objPictures[3].transform.GetChild(0).gameObject.activeSelf);
		Close(g.DialogData[5]);                                           // Success04 → GameEnd
		Assert.True(g.DialogData[9].activeSelf);
		Assert.Equal(GameController_005_C3_game.SCENE_TYPE.TheEnd, g.sceneType);
		Scene.NoErrors();
	}

	[Fact]
	public void draw_005_c3_guide_replay_then_idle_hints_clear_the_picture()
	{
		Scene.Fresh();
		GameController_005_C3_game g = Draw005(out GameObject[] points);
		g.SendMessage("GuidePaperIn");
		g.SendMessage("MagicPenIn");
		// 1.1 s outlasts the 1 s the guide paper and pen take to come in.
		Engine.Run(1.1f);
		g.SendMessage("GameGuideStart");
		// GameGuideStart sets the painter's GuideStart flag. After 1.5 s the replay has cleared
		// the guide picture's erase child.
		Assert.True(g.painter.GuideStart);
		Engine.Run(1.5f);
		Assert.False(g.guidePicture.transform.GetChild(0).gameObject.activeSelf);
		Close(g.DialogData[8], 0.3f);                                    // GuideEnd → Start01
		Close(g.DialogData[0]);
		g.SendMessage("GameStart");
		Engine.Step();
		int sel = Enumerable.Range(0, 3).Single(i => g.objPictures[i].activeSelf);
		g.SendMessage("MagicPenIn");
		Engine.Run(10.1f);
		Assert.True(g.DialogData[6].activeSelf);                          // Wait01
		// Hidden by hand without a run so the idle timer keeps counting to the AutoWait dialog.
		g.DialogData[6].SetActive(false);
		Engine.Run(5.1f);
		Close(g.DialogData[7]);                                           // AutoWait → hint replay 1
		// During a hint replay, user painting is off and HintStart is set on the painter.
		Assert.False(g.painter.paintable);
		Assert.True(g.painter.HintStart);
		Engine.Run(1.2f);
		Assert.True(g.DialogData[6].activeSelf && g.painter.paintable);   // back to Start01
		// A second AutoWait is forced directly. Its replay clears the chosen picture and shows
		// that picture's success dialog.
		g.ActiveDialog(GameController_005_C3_game.SCENE_TYPE.AutoWait);
		Close(g.DialogData[7], 1.5f);                                     // the second replay clears the picture
		Assert.False(g.objPictures[sel].transform.GetChild(0).gameObject.activeSelf);
		Assert.True(g.DialogData[2 + sel].activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void draw_005_c3_each_picture_needs_point_4()
	{
		Scene.Fresh();
		GameController_005_C3_game g = Draw005(out GameObject[] points, 7);
		// Seven markers with index 4 dropped leaves six, the same count as a full stroke in the
		// other tests, so only the missing point can explain a failure.
		GameObject[] without4 = points.Where((p, i) => i != 4).ToArray();
		g.ActiveDialog(GameController_005_C3_game.SCENE_TYPE.Start01);
		Engine.Step();
		Close(g.DialogData[0]);
		g.SendMessage("GameStart");
		Engine.Step();
		int sel = Enumerable.Range(0, 3).Single(i => g.objPictures[i].activeSelf);
		Stroke(without4);                                                // six points, but not point 4
		Engine.Run(0.3f);
		Assert.True(g.objPictures[sel].transform.GetChild(0).gameObject.activeSelf);
		// A one-point stroke over point 4 completes the picture, so points touched in the earlier
		// stroke still count.
		Stroke(new[] { points[4] });
		Engine.Run(0.3f);
		Close(g.DialogData[2 + sel]);
		Close(g.DialogData[1]);
		g.SendMessage("GameStart_UserPhoto");                            // the user photo asks for point 4 again
		Engine.Step();
		// In the user-photo round the same six points without point 4 leave picture 3 in place and
		// its success dialog 5 hidden.
		Stroke(without4);
		Engine.Run(0.3f);
		Assert.True(g.objPictures[3].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(g.DialogData[5].activeSelf);
		Scene.NoErrors();
	}

	// ---- _006_c1 ----
	static GameController_006_C1_game Laundry(out GameObject[] laundrys)
	{
		Camera cam = Scene.MainCamera();
		var g = new GameObject("game").AddComponent<GameController_006_C1_game>();
		g.DialogData = Hiddens("dlg", 9); g.GameCamera = cam;
		// Camera object 0 is the normal view and object 1 the zoomed one; the game swaps which is
		// active.
		g.moveCameraObject = new[] { new GameObject("camObj0"), Hidden("camObj1") };
		g.EffHandTouch = Hidden("hand"); g.touchWait = Hidden("touchWait");
		// Four pieces of laundry at x = -3, -1, 1 and 3, all tagged TargetPoint.
		laundrys = g.Laundrys = Enumerable.Range(0, 4).Select(i => Tagged("laundry" + i, new Vector3(-3f + 2f * i, 2f, 0f), "TargetPoint")).ToArray();
		g.Laundrys_Deco = Enumerable.Range(0, 4).Select(i => new GameObject("deco" + i)).ToArray();
		g.effectSelect = Hiddens("effect", 4);
		g.zoomPoint_Laundrys = Enumerable.Range(0, 4).Select(i => { var t = new GameObject("zoom" + i).transform; t.position = new Vector3(0f, -2f, -3f); return t; }).ToArray();
		g.sndZoomIn = Sound("zoomIn"); g.sndZoomOut = Sound("zoomOut");
		// Short delays keep the zoom and decoration steps inside the 2.5 s runs.
		g.zoomIn_DelayTime = 0.1f; g.zoomOut_DelayTime = 0.1f; g.DecoDelayTime = 0.1f;
		// Two steps let start-up finish and the first question's hand and touchWait appear.
		Engine.Step(2);
		return g;
	}

	[Fact]
	public void job__006_c1()
	{
		Scene.Fresh();
		GameController_006_C1_game g = Laundry(out GameObject[] laundrys);
		Assert.True(g.EffHandTouch.activeSelf && g.touchWait.activeSelf);
		for (int i = 0; i < 4; i++)
		{
			Scene.Tap(laundrys[i]);
			Assert.True(g.effectSelect[i].activeSelf);
			Assert.False(g.EffHandTouch.activeSelf);
			// 2.5 s covers the zoom in: the piece is hidden and the zoomed camera object is
			// active.
			Engine.Run(2.5f);
			Assert.False(laundrys[i].activeSelf);
			Assert.True(g.moveCameraObject[1].activeSelf && !g.moveCameraObject[0].activeSelf);
			// Dialogs 1 to 4 follow the pieces in order: piece i shows dialog 1 + i.
			Close(g.DialogData[1 + i]);
			if (i < 3)
			{
				// For the first three pieces the decoration is hidden, the normal camera comes
				// back and the game asks again. The fourth piece leads to dialog 7 and TheEnd.
				Assert.False(g.Laundrys_Deco[i].activeSelf);
				Assert.True(g.moveCameraObject[0].activeSelf && g.EffHandTouch.activeSelf);
				Assert.Equal(GameController_006_C1_game.SCENE_TYPE.Question01, g.sceneType);
			}
		}
		Assert.True(g.DialogData[7].activeSelf);
		Assert.Equal(GameController_006_C1_game.SCENE_TYPE.TheEnd, g.sceneType);
		Assert.Contains("zoomIn", Engine.SoundsPlayed);
		Assert.Contains("zoomOut", Engine.SoundsPlayed);
		Scene.NoErrors();
	}

	[Fact]
	public void laundry_006_c1_misses_pause_and_idle_hints()
	{
		Scene.Fresh();
		GameController_006_C1_game g = Laundry(out GameObject[] laundrys);
		Scene.Tap(Scene.Box("pole", new Vector3(0f, -3f, 0f)));           // not a TargetPoint
		// A click at a screen corner hits no collider at all.
		Engine.Click(new Vector2(5f, 5f));                                 // empty space
		Time.timeScale = 0f;
		Scene.Tap(laundrys[0]);
		Time.timeScale = 1f;
		// None of the three inputs (wrong tag, empty space, paused) picked a piece.
		Assert.DoesNotContain(g.effectSelect, e => e.activeSelf);
		Engine.Run(10.1f);
		Assert.True(g.DialogData[5].activeSelf);                           // Wait01
		Engine.Run(5.1f);
		Assert.True(g.DialogData[6].activeSelf);                           // AutoWait: input off
		// While AutoWait is showing, input is off, so this tap must not select piece 0.
		Scene.Tap(laundrys[0]);
		Assert.False(g.effectSelect[0].activeSelf);
		Close(g.DialogData[6]);                                            // the hint closes: a piece is picked by itself
		Engine.Run(2.5f);
		// Closing the AutoWait hint makes the game pick exactly one piece by itself. Assert.Single
		// fails if none or more are hidden.
		Assert.Single(laundrys, l => !l.activeSelf);
		Scene.NoErrors();
	}

	// ---- e000_w1 ----
	[Fact]
	public void job_e000_w1()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject target = Tagged("target", Vector3.zero, "TargetPoint");
		var g = new GameObject("game").AddComponent<GameController_e000_w1_game1>();
		// Twelve dialogs: 1 is Question01, 8 is Wait01, 9 is AutoWait and 10 follows GameEnd.
		g.DialogData = Hiddens("dlg", 12); g.GameCamera = cam; g.EffHandTouch = Hidden("hand");
		Engine.Step();
		g.ActiveDialog(GameController_e000_w1_game1.SCENE_TYPE.Question01);
		Engine.Step();
		Scene.Tap(target);
		// isInputUser is read through Field because it isn't reachable from here as a field.
		Assert.False(Field<bool>(g, "isInputUser"));                      // dialog still open
		Close(g.DialogData[1]);
		Assert.True(Field<bool>(g, "isInputUser"));
		Scene.Tap(Scene.Box("plain", new Vector3(3f, 3f, 0f)));
		Assert.True(Field<bool>(g, "isInputUser"));                       // not a TargetPoint
		Scene.Tap(target);
		// The valid tap turns input off again, so a second tap in the same question does nothing.
		Assert.False(Field<bool>(g, "isInputUser"));                      // one tap per question
		g.ActiveDialog(GameController_e000_w1_game1.SCENE_TYPE.Start01);
		// The hand is shown by hand so the AutoWait step can be seen switching it off.
		g.EffHandTouch.SetActive(true);
		Engine.Run(10.1f);
		Assert.True(g.DialogData[8].activeSelf);                          // Wait01
		Engine.Run(5.1f);
		Assert.True(g.DialogData[9].activeSelf);                          // AutoWait, hand off
		Assert.False(g.EffHandTouch.activeSelf);
		g.ActiveDialog(GameController_e000_w1_game1.SCENE_TYPE.GameEnd);
		Assert.True(g.DialogData[10].activeSelf);
		Assert.Equal(GameController_e000_w1_game1.SCENE_TYPE.TheEnd, g.sceneType);
		Scene.NoErrors();
	}

	// ---- e105_w1 ----
	class E105W1
	{
		public GameController_e105_w1_2 g;
		public UiTouchAction_e105_w1_2 ui1;
		public UiTouchAction_e105_w1_2_2 ui2;
		public UiTouchAction_e105_w1_2_3 ui3;
		public GameObject[] boxes;
	}
	static E105W1 Cake105()
	{
		Camera cam = Scene.MainCamera();
		var s = new E105W1();
		var g = s.g = new GameObject("game").AddComponent<GameController_e105_w1_2>();
		g.DialogData = Hiddens("dlg", 40);
		g.GameCarema = new GameObject("GameCarema");
		// The game plays "02_camera_move" on this object; job_e105_w1 checks for that in the log.
		g.GameCarema.AddComponent<Animation>().AddClip(new AnimationClip("02_camera_move", 1f), "02_camera_move");
		g.EffHandTouch = Hidden("hand"); g.EffHandTouch2 = Hidden("hand2");
		var ui1 = new GameObject("ui1");
		ui1.AddComponent<Animation>().AddClip(new AnimationClip("fruit_scale_01", 1f), "fruit_scale_01");
		s.ui1 = ui1.AddComponent<UiTouchAction_e105_w1_2>();
		s.ui1.cam = cam; s.ui1.GameController = g;
		// Three fruits at x = -3, 0 and 3 on y = 3 for the first stage.
		s.ui1.fruits = Enumerable.Range(0, 3).Select(i => Tagged("tapFruit" + i, new Vector3(-3f + 3f * i, 3f, 0f), "TargetPoint")).ToArray();
		g.fruit = new GameObject("fruit");
		g.fruit.AddComponent<Animation>().AddClip(new AnimationClip("fruit_scale_02", 1f), "fruit_scale_02");
		s.ui2 = g.fruit.AddComponent<UiTouchAction_e105_w1_2_2>();
		s.ui2.cam = cam; s.ui2.GameController = g;
		// The second stage's fruits use the same x positions on y = 0, each with its own effect
		// object.
		s.ui2.fruits = Enumerable.Range(0, 3).Select(i => Tagged("pickFruit" + i, new Vector3(-3f + 3f * i, 0f, 0f), "TargetPoint")).ToArray();
		s.ui2.effectFruits = Hiddens("fruitEffect", 3);
		// The third handler lives on the UI03 dialog object, so it becomes active only when the
		// game shows UI03.
		GameObject ui3 = g.DialogData[(int)GameController_e105_w1_2.SCENE_TYPE.UI03];  // shown with UI03
		s.ui3 = ui3.AddComponent<UiTouchAction_e105_w1_2_3>();
		s.ui3.cam = cam; s.ui3.GameController = g;
		s.ui3.candles = Enumerable.Range(0, 6).Select(i =>
		{
			var c = new GameObject("candle" + i);
			c.transform.position = new Vector3(-5f + 2f * i, -3f, 0f);
			// Each candle has one child "wick" at the candle's position; that child carries the
			// TargetPoint tag and collider that drags start from.
			Tagged("wick", c.transform.position, "TargetPoint", c.transform);
			return c;
		}).ToArray();
		s.ui3.outlines = Enumerable.Range(0, 6).Select(i => { var o = new GameObject("outline" + i); o.AddComponent<MeshRenderer>(); return o; }).ToArray();
		// Boxes box_1 to box_6 line up with the candles (x = -5 + 2i) one unit higher and one unit
		// back, so candle i is dragged to box i.
		s.boxes = Enumerable.Range(0, 6).Select(i => Tagged("box_" + (i + 1), new Vector3(-5f + 2f * i, -1f, 1f), "CollisionBox")).ToArray();
		s.ui3.sndFail = Sound("candleFail"); s.ui3.sndSelect = Sound("candleSelect");
		Engine.Step();
		return s;
	}

	[Fact]
	public void job_e105_w1()
	{
		Scene.Fresh();
		E105W1 s = Cake105();
		GameObject[] d = s.g.DialogData;
		// The 1.2 s run lets UI01 and Question01 come up after Start01.
		Close(d[0], 1.2f);                                                 // Start01 → UI01, Question01
		Assert.True(d[(int)GameController_e105_w1_2.SCENE_TYPE.UI01].activeSelf);
		for (int i = 0; i < 3; i++)
		{
			Close(d[1 + i]);                                               // Question0n → input, hand
			Assert.True(s.g.EffHandTouch.activeSelf);
			Scene.Tap(s.ui1.fruits[i]);
			Assert.False(s.ui1.fruits[i].collider.enabled);
			// Any of dialogs 7 to 9 is accepted, as the success message is not fixed.
			Assert.Contains(Enumerable.Range(7, 3), k => d[k].activeSelf);  // a SuccessMsg
			// The first two successes are given 2.1 s for the next question to appear. After the
			// third, the next dialog is GameEnd01.
			Close(d[4 + i], i < 2 ? 2.1f : 0.2f);
		}
		Close(d[(int)GameController_e105_w1_2.SCENE_TYPE.GameEnd01], 1.1f);
		for (int i = 0; i < 3; i++)
		{
			// The first fruit of stage two has its own question dialog, 11. Later fruits reuse
			// dialog 12.
			Close(d[i == 0 ? 11 : 12]);                                     // Question2_0n → ActiveInput
			Scene.Tap(s.ui2.fruits[i]);
			Assert.True(s.ui2.effectFruits[i].activeSelf);
			Engine.Run(0.4f);
			Assert.False(s.ui2.fruits[i].activeSelf);
			Close(d[13 + i], i < 2 ? 2.6f : 0.2f);                          // SuccessApple/Kiwi/Orange
			if (i == 0) Assert.True(Scene.Logged("02_camera_move Played"));
		}
		Close(d[(int)GameController_e105_w1_2.SCENE_TYPE.GameEnd02], 1.1f);
		Assert.True(s.ui3.gameObject.activeSelf);                          // UI03
		Close(d[16]);                                                      // Question3_01
		for (int i = 0; i < 6; i++)
		{
			Drag(s.ui3.candles[i].transform.GetChild(0).gameObject, s.boxes[i]);
			Assert.False(s.ui3.candles[i].activeSelf || s.ui3.outlines[i].activeSelf);
			// Even candles use dialog 17 + i and odd ones 17 + i + 6: candles 0 to 5 give 17, 24,
			// 19, 26, 21 and 28.
			Assert.True(d[17 + i + (i % 2 == 1 ? 6 : 0)].activeSelf);      // SuccessCandle(n)_01, _02 for odd candles
			// After the last candle 1.1 s passes before GameEnd03 is expected.
			Close(d[17 + i + (i % 2 == 1 ? 6 : 0)], i < 5 ? 0.2f : 1.1f);
		}
		Close(d[(int)GameController_e105_w1_2.SCENE_TYPE.GameEnd03]);
		Assert.Equal(GameController_e105_w1_2.SCENE_TYPE.GameEnd, s.g.sceneType);
		Scene.NoErrors();
	}

	[Fact]
	public void cake_e105_w1_wrong_fruit_fails_and_a_candle_off_the_box_returns()
	{
		Scene.Fresh();
		E105W1 s = Cake105();
		GameObject[] d = s.g.DialogData;
		Close(d[0], 1.2f);
		// Closing the question and then idling 10.1 s shows the same question again.
		Close(d[1], 10.1f);
		Assert.True(d[1].activeSelf);                                      // idle 10 s: the question replays
		Close(d[1]);
		// A wrong fruit shows Fail01 but leaves input on and the fruit's collider enabled, so the
		// player can try again.
		Scene.Tap(s.ui1.fruits[2]);                                        // the first fruit is asked
		Assert.True(d[10].activeSelf);                                     // Fail01
		Assert.True(s.g.isInputUser && s.ui1.fruits[2].collider.enabled);
		Scene.Tap(s.ui1.fruits[0]);
		Assert.True(d[4].activeSelf);
		s.ui1.gameObject.SetActive(false);
		// The test jumps to the candle stage by hiding UI01 and showing UI03 itself.
		s.g.DialogData[(int)GameController_e105_w1_2.SCENE_TYPE.UI03].SetActive(true);
		s.g.ActiveDialog(GameController_e105_w1_2.SCENE_TYPE.Question3_01);
		Close(d[16]);
		GameObject candle = s.ui3.candles[2];
		Vector3 at = candle.transform.position;
		// Dropped on empty screen space, the candle is not placed: fail sound, the candle goes
		// back within 0.01 units, and it and its wick's collider stay on.
		DragTo(candle.transform.GetChild(0).gameObject, new Vector2(1000f, 700f));
		Assert.Contains("candleFail", Engine.SoundsPlayed);
		Assert.True((candle.transform.position - at).magnitude < 0.01f);
		Assert.True(candle.activeSelf && candle.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
		Scene.NoErrors();
	}

	// ---- e105_w2 ----
	[Fact]
	public void job_e105_w2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var g = new GameObject("game").AddComponent<GameController_e105_w2_game>();
		g.cam = cam; g.DialogData = Hiddens("dlg", 10); g.sndTouchStar = Sound("star");
		// Three panels of size 3 at x = -4, 0 and 4. paintPanels[i] pairs with paintColors[i] and
		// with touch object i.
		g.paintPanels = Enumerable.Range(0, 3).Select(i => Panel("panel" + i, new Vector3(-4f + 4f * i, 0f, 0f), 3f)).ToArray();
		g.paintColors = new[] { Color.red, Color.green, Color.blue };
		var painter = g.painter = cam.gameObject.AddComponent<SanPainter_e105>();
		painter.objectToBePainted = g.paintPanels[0]; painter.baseTexture_Tex = Tex(8, 8, Color.clear);
		painter.brushTexture = Tex(2, 2, Color.white); painter.brushOpacity = 1f;
		var touches = Enumerable.Range(0, 3).Select(i =>
		{
			var t = new GameObject("touch_" + (i + 1)).AddComponent<TouchAction_e105_w2_1>();
			t.cam = cam; t.painter = painter; t.GameController = g;
			t.targetPoints = Enumerable.Range(0, 2).Select(k =>
			{
				// The two stars of touch i sit at x = -4.5 + 4i and -3.5 + 4i, both on panel i,
				// with z = -1 in front of it.
				var star = Tagged("star", new Vector3(-4.5f + 4f * i + k, 0f, -1f), "TargetPoint");
				star.AddComponent<Animation>().AddClip(new AnimationClip("star_rotate_01", 1f), "star_rotate_01");
				return star;
			}).ToArray();
			return t;
		}).ToArray();
		// 0.2 s lets the Start dialog come up before the loop closes it.
		Engine.Run(0.2f);
		for (int i = 0; i < 3; i++)
		{
			Close(g.DialogData[0], 0.7f);                                  // Start → Question0n
			Close(g.DialogData[1 + i]);
			Assert.True(painter.paintable);
			Assert.Same(g.paintPanels[i], painter.objectToBePainted);
			// Each panel gets its own copy of the texture; the asset itself is never shown.
			Assert.NotSame(painter.baseTexture_Tex, g.paintPanels[i].renderer.sharedMaterial.mainTexture);
			// Only in round one, 10 s idle after the question brings up the Wait dialog, index 7.
			if (i == 0) { Engine.Run(10f); Assert.True(g.DialogData[7].activeSelf); }  // idle 10 s: Wait
			// Dragging from one star to the other finishes the round: both stars lose their
			// colliders and spin, and painting is turned off.
			Drag(touches[i].targetPoints[0], touches[i].targetPoints[1]);
			Assert.All(touches[i].targetPoints, s => Assert.True(!s.collider.enabled && s.animation.IsPlaying("star_rotate_01")));
			Assert.False(painter.paintable);
			Engine.Run(1.1f);
			Close(g.DialogData[4 + i], i < 2 ? 1.1f : 0.2f);               // Success0n
		}
		// Two stars touched in each of three rounds give six "star" sounds.
		Assert.Equal(6, Engine.SoundsPlayed.Count(s => s == "star"));
		Assert.True(g.DialogData[8].activeSelf);
		Assert.Equal(GameController_e105_w2_game.SCENE_TYPE.TheEnd, g.sceneType);
		Scene.NoErrors();
	}

	[Fact]
	public void blender_e105_w2_right_fruit_goes_in_wrong_fruit_and_misses_return()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var g = new GameObject("game2").AddComponent<GameController_e105_w2_game2>();
		g.cam = cam; g.DialogData = Hiddens("dlg", 13);
		g.sndFail = Sound("blenderFail"); g.sndClick = Sound("fruitClick"); g.sndOpen = Sound("lidOpen");
		// Fruits in order kiwi, apple, orange at x = -3, 0 and 3, each with a looping scale
		// animation the game plays on the one it asks for.
		g.fruits = new[] { "kiwi", "apple", "orange" }.Select((n, i) =>
		{
			var f = Tagged(n, new Vector3(-3f + 3f * i, -2f, 0f), "TargetPoint");
			f.AddComponent<Animation>().AddClip(new AnimationClip("fruit_scale_03", 1f, WrapMode.Loop), "fruit_scale_03");
			return f;
		}).ToArray();
		g.blender = new GameObject("blender");
		var lid = g.blender.AddComponent<Animation>();
		foreach (string c in new[] { "01_blender_open", "01_blender_close", "01_blender_plane" }) lid.AddClip(new AnimationClip(c, 0.2f), c);
		// The blender mouth is not set on any field of the controller; drags reach it only through
		// its position and CollisionBox tag.
		GameObject mouth = Tagged("blender_box", new Vector3(0f, 2f, 0f), "CollisionBox");
		Engine.Step();
		g.SendMessage("StartKiwi");                                        // the scene asks for the kiwi
		Engine.Step();
		// StartKiwi starts the kiwi's scale loop, marking it as the fruit asked for.
		Assert.True(g.fruits[0].animation.IsPlaying("fruit_scale_03"));
		Vector3 appleAt = g.fruits[1].transform.position;
		// The apple is the wrong fruit: the lid still opens, then dialog 7 (Fail02) shows, the
		// scene goes to Wait01, and the apple goes back exactly to its start.
		Drag(g.fruits[1], mouth);                                          // wrong fruit
		Engine.Run(0.3f);
		Assert.True(g.DialogData[7].activeSelf);                           // Fail02
		Assert.Equal(GameController_e105_w2_game2.SCENE_TYPE.Wait01, g.sceneType);
		Assert.Equal(appleAt, g.fruits[1].transform.position);
		Assert.Contains("lidOpen", Engine.SoundsPlayed);
		Engine.Run(1f);
		// A drop on empty screen space is a miss: fail sound, and the orange's collider stays on
		// for another try.
		DragTo(g.fruits[2], new Vector2(1000f, 10f));                        // dropped outside
		Assert.Contains("blenderFail", Engine.SoundsPlayed);
		Assert.True(g.fruits[2].collider.enabled);
		Engine.Run(1f);
		// The kiwi is accepted: it is hidden, Input01 (dialog 0) shows, and 1.1 s later the
		// controller object is deactivated.
		Drag(g.fruits[0], mouth);
		Engine.Run(0.2f);
		Assert.True(g.DialogData[0].activeSelf);                           // Input01
		Assert.False(g.fruits[0].activeSelf);
		Engine.Run(1.1f);
		Assert.False(g.gameObject.activeSelf);
		Scene.NoErrors();
	}

	// ---- e108_w1 ----
	static GameController_e108_w1_game1 UpDown(out GameObject up, out GameObject down)
	{
		Camera cam = Scene.MainCamera();
		var g = new GameObject("game").AddComponent<GameController_e108_w1_game1>();
		// 24 dialogs. The tests use 1 to 3 for the random questions, 4 to 6 for Action, 7 to 9 for
		// Appear, 10 and 11 for SuccessUp and SuccessDown, 12 to 14 for Success, 15 and 16 for the
		// fail pair, 19 to 21 for Wait and 22 for the end.
		g.DialogData = Hiddens("dlg", 24); g.GameCarema = cam; g.EffHandTouch = Hidden("hand");
		up = g.effectTouchWaitUp = Tagged("up", new Vector3(0f, 2f, 0f), "TargetPoint");
		down = g.effectTouchWaitDown = Tagged("down", new Vector3(0f, -2f, 0f), "TargetPoint");
		// Both targets start hidden; the game shows them only while a question waits for an
		// answer.
		up.SetActive(false); down.SetActive(false);
		Engine.Run(0.2f);
		Close(g.DialogData[0]);                                            // Start01
		return g;
	}

	[Fact]
	public void job_e108_w1()
	{
		Scene.Fresh();
		GameController_e108_w1_game1 g = UpDown(out GameObject up, out GameObject down);
		GameObject[] d = g.DialogData;
		// Five rounds in a fixed order. Order 1 is answered with the lower target and orders 0 and
		// 2 with the upper one.
		int[] orders = { 0, 1, 2, 1, 0 };
		foreach (int o in orders)
		{
			Close(d[4 + o]);                                               // Action0x
			Close(d[7 + o]);                                               // Appear0x
			// The question is one of dialogs 1 to 3; Shown finds which and fails unless exactly
			// one is up.
			Close(d[Shown(d, 1, 3)]);                                      // a random question
			Assert.True(up.activeSelf && down.activeSelf && g.EffHandTouch.activeSelf);
			Scene.Tap(o == 1 ? down : up);
			Assert.True(d[o == 1 ? 11 : 10].activeSelf);                    // SuccessUp / SuccessDown
			Assert.False(up.activeSelf || down.activeSelf || g.EffHandTouch.activeSelf);
			// Both success dialogs are hidden by hand, then 0.2 s passes before Success0x, dialog
			// 12 + o, is closed.
			d[10].SetActive(false); d[11].SetActive(false);
			Engine.Run(0.2f);
			Close(d[12 + o]);                                              // Success0x
		}
		Assert.True(d[22].activeSelf);
		Assert.Equal(GameController_e108_w1_game1.SCENE_TYPE.TheEnd, g.sceneType);
		Scene.NoErrors();
	}

	[Fact]
	public void updown_e108_w1_wrong_target_fails_then_asks_again_and_idle_waits()
	{
		Scene.Fresh();
		GameController_e108_w1_game1 g = UpDown(out GameObject up, out GameObject down);
		GameObject[] d = g.DialogData;
		Close(d[4]); Close(d[7]);
		Close(d[Shown(d, 1, 3)]);
		Engine.Run(10.1f);
		// After 10.1 s idle, exactly one of the three Wait dialogs is shown.
		Assert.Single(Enumerable.Range(19, 3), i => d[i].activeSelf); // a random Wait
		Scene.Tap(down);                                                    // round 1 asks for the upper one
		Assert.True(d[15].activeSelf);                                      // FailOops
		// 0.6 s after FailOops the game moves on to Fail01, dialog 16.
		Engine.Run(0.6f);
		// The 2.2 s run covers the 2 s wait before a new random question appears.
		Close(d[16], 2.2f);                                                 // Fail01 → a new question after 2 s
		Assert.Single(Enumerable.Range(1, 3), i => d[i].activeSelf);
		Scene.NoErrors();
	}

	// ---- e205w2 ----
	static CutsceneMessages Receiver(string name) { return new GameObject(name).AddComponent<CutsceneMessages>(); }

	[Fact]
	public void job_e205w2()
	{
		Scene.Fresh();
		// gameIndex is static, so each test sets it before building the select game; without this,
		// values from another test would carry over.
		e205W2_GameIndexInfo.gameIndex = new int[4];
		Camera cam = Scene.MainCamera();
		var sel = new GameObject("select").AddComponent<e205W2_SimpleSelectGame>();
		sel.cam = cam;
		sel.checkItem = Enumerable.Range(0, 4).Select(i => Tagged("char" + i, new Vector3(-3f + 2f * i, 0f, 0f), "Player")).ToArray();
		var start = Receiver("start"); sel.startActionItem = start.gameObject;
		CutsceneMessages[] success = Enumerable.Range(0, 4).Select(i => Receiver("success" + i)).ToArray();
		sel.successActionItem = success.Select(r => r.gameObject).ToArray();
		// A 100 s delay keeps the wait cutscene from firing during this test.
		sel.waitActionItem = Receiver("wait").gameObject; sel.waitDelayTime = 100f;
		sel.touchWaitEffect = Hiddens("guide", 4); sel.touchSound = Sound("touch");
		Engine.Step();
		// On start, the start cutscene receives SetIndex first and ActionStart second.
		Assert.Equal(new[] { "SetIndex 0", "ActionStart" }, start.got);
		for (int i = 0; i < 4; i++)
		{
			sel.SendMessage("TouchEnable");                                  // the animation line turns touch on
			Assert.True(sel.touchWaitEffect[i].activeSelf);
			Scene.Tap(sel.checkItem[i]);
			// The first three taps send SetIndex 0 to their success cutscene and the fourth sends
			// SetIndex 1. After the tap every guide is hidden until the next TouchEnable.
			Assert.Equal(new[] { "SetIndex " + (i < 3 ? 0 : 1), "ActionStart" }, success[i].got);
			Assert.DoesNotContain(sel.touchWaitEffect, e => e.activeSelf);
		}
		// After one tap on each character the shared array reads {1, 1, 1, 2}.
		Assert.Equal(new[] { 1, 1, 1, 2 }, e205W2_GameIndexInfo.gameIndex);
		Assert.Equal(4, Engine.SoundsPlayed.Count(s => s == "touch"));

		var rhythm = new GameObject("rhythm").AddComponent<e205W2_RythmeGameController>();
		rhythm.charactors = Enumerable.Range(0, 4).Select(i => { var c = new GameObject("dancer" + i); c.AddComponent<Animator>(); c.AddComponent<e205W2_Charactor>(); return c; }).ToArray();
		// Local helper: true when dancer i's Animator is currently in the named state on layer 0.
		bool Acts(int i, string state) => rhythm.charactors[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		rhythm.playCutscene = Hiddens("cut", 4); rhythm.cam = cam;
		var end = Receiver("end"); rhythm.endActionItem = end.gameObject;
		// A one-second clip bounds the song, so the end cutscene is due about a second after
		// ActionStart.
		rhythm.bgm = Sound("song"); rhythm.bgm.clip = Clip("song", 1f);
		var notes = new GameObject("notes").AddComponent<e205W2_NoteCreator>(); rhythm.noteCreator = notes.gameObject;
		notes.bgm = rhythm.bgm; notes.interval = 0.5f;
		notes.notes = Enumerable.Range(0, 4).Select(i => Tagged("note" + i, new Vector3(i, 3f, 0f), "CollisionBox")).ToArray();
		// All notes start hidden; the rhythm game shows only the one it expects.
		foreach (GameObject n in notes.notes) n.SetActive(false);
		GameObject note = notes.notes[3];
		Engine.Step();
		// Index 3, the entry the select loop left at 2, is the cutscene shown here and later the
		// note and the end cutscene's SetIndex.
		Assert.True(rhythm.playCutscene[3].activeSelf);
		Assert.All(Enumerable.Range(0, 4), i => Assert.True(Acts(i, "IdleLoopAction")));
		rhythm.SendMessage("ActionStart");
		Engine.Step();
		Assert.True(rhythm.bgm.isPlaying);
		// Dancer 0 plays its loop and dancer 3 waits until its note is tapped.
		Assert.True(note.activeSelf && !notes.notes[0].activeSelf);       // the playing kid's note
		Assert.True(Acts(0, "PlayLoopAction") && Acts(3, "IdleLoopAction"));
		Scene.Tap(note);
		Engine.Click(new Vector2(5f, 5f));                                 // not a note: nothing
		Assert.False(note.activeSelf);
		Assert.True(Acts(3, "PlayAction"));
		// After the 0.5 s interval the note comes back.
		Engine.Run(0.5f);
		Assert.True(note.activeSelf);                                      // the next note
		// A further 0.6 s makes 1.1 s, past the 1 s song: the end cutscene gets SetIndex 3 and
		// ActionStart, and the note stays hidden.
		Engine.Run(0.6f);
		Assert.Equal(new[] { "SetIndex 3", "ActionStart" }, end.got);
		Assert.False(note.activeSelf);                                     // the song is over
		Scene.NoErrors();
	}

	[Fact]
	public void select_e205w2_chosen_character_only_sounds_and_idle_reminds()
	{
		Scene.Fresh();
		// Character 0 is marked as chosen before, so the start cutscene gets SetIndex 1 and
		// character 0 has no guide.
		e205W2_GameIndexInfo.gameIndex = new int[] { 1, 0, 0, 0 };
		Camera cam = Scene.MainCamera();
		var sel = new GameObject("select").AddComponent<e205W2_SimpleSelectGame>();
		sel.cam = cam;
		sel.checkItem = Enumerable.Range(0, 4).Select(i => Tagged("char" + i, new Vector3(-3f + 2f * i, 0f, 0f), "Player")).ToArray();
		var start = Receiver("start"); sel.startActionItem = start.gameObject;
		CutsceneMessages[] success = Enumerable.Range(0, 4).Select(i => Receiver("success" + i)).ToArray();
		sel.successActionItem = success.Select(r => r.gameObject).ToArray();
		var wait = Receiver("wait"); sel.waitActionItem = wait.gameObject; sel.waitDelayTime = 1f;
		sel.touchWaitEffect = Hiddens("guide", 4); sel.touchSound = Sound("touch");
		Engine.Step();
		Assert.Equal("SetIndex 1", start.got[0]);                         // someone was chosen before
		Scene.Tap(sel.checkItem[0]);                                       // touch not on yet
		Assert.DoesNotContain("touch", Engine.SoundsPlayed);
		sel.SendMessage("TouchEnable");
		Assert.False(sel.touchWaitEffect[0].activeSelf);                   // the chosen one has no guide
		// Tapping the chosen character plays the touch sound but sends nothing to its success
		// cutscene and leaves touch on, with the next guide shown.
		Scene.Tap(sel.checkItem[0]);
		Assert.Contains("touch", Engine.SoundsPlayed);
		Assert.Empty(success[0].got);
		Assert.True(sel.touchWaitEffect[1].activeSelf);                    // touch stays on
		// With waitDelayTime 1, 1.1 s idle sends SetIndex 1 and ActionStart to the wait cutscene.
		Engine.Run(1.1f);
		Assert.Equal(new[] { "SetIndex 1", "ActionStart" }, wait.got);
		Scene.NoErrors();
	}

	// ---- e206_w4 ----
	[Fact]
	public void job_e206_w4()
	{
		Scene.Fresh();
		var g = new GameObject("game").AddComponent<ButtonSettingGame_E206_W4>();
		g.actorCam = new GameObject("actorCam");
		g.actorCam.transform.position = new Vector3(0f, 0f, -10f);
		var rig = new GameObject("rig"); rig.transform.parent = g.actorCam.transform; rig.transform.localPosition = Vector3.zero;
		// The camera sits two levels under actorCam at zero local offset, so moving actorCam moves
		// the view used by the ray tests.
		var camGo = new GameObject("cam"); camGo.transform.parent = rig.transform; camGo.transform.localPosition = Vector3.zero;
		camGo.tag = "MainCamera";
		Camera cam = camGo.AddComponent<Camera>(); cam.orthographic = true; cam.orthographicSize = 5f;
		g.gameObjsMoveWithCam = new GameObject("moveWithCam").transform;
		g.clothes = new[] { new GameObject("a_b_V"), new GameObject("a_b_W") };
		// The second garment is at x = 20, the same x as the second camera position, so moving the
		// camera there frames it.
		g.clothes[1].transform.position = new Vector3(20f, 0f, 0f);
		g.boxes = new[] { Scene.Box("boxV", new Vector3(-3f, -3f, 0f)), Scene.Box("boxW", new Vector3(3f, -3f, 0f)) };
		GameObject[] boxes = g.boxes.ToArray();
		g.boxesTouchInduceEffs = Hiddens("induce", 2); g.boxesTouchEffs = Hiddens("touchEff", 2);
		g.introduceAlphabetScenes = Hiddens("intro", 2); g.boxOpenScenes = Hiddens("open", 2); g.boxCloseScenes = Hiddens("close", 2);
		g.boxFailScenes = Hiddens("boxFail", 2); g.emphasisEffs = Hiddens("emphasis", 2);
		g.announceAlphabetScenes = Hiddens("announce", 2);
		g.camZoomInPos = new GameObject("zoomIn").transform; g.camZoomInPos.position = new Vector3(0f, 0f, -8f);
		g.camZoomOutPos = new GameObject("zoomOut").transform; g.camZoomOutPos.position = new Vector3(0f, 0f, -10f);
		foreach (GameObject a in g.announceAlphabetScenes)
			a.AddComponent<CutsceneMgr>().steps = new[] { new CutsceneStep { action = CutsceneStep.Action.MoveTo, target = g.camZoomInPos } };
		g.vButtons = new[] { Scene.Box("v0", new Vector3(-1f, -1f, 0f)), Scene.Box("v1", new Vector3(1f, -1f, 0f)) };
		// The W buttons sit at z = 5, behind the V buttons; the test picks whichever set matches
		// clothes[0].
		g.wButtons = new[] { Scene.Box("w0", new Vector3(-1f, -1f, 5f)), Scene.Box("w1", new Vector3(1f, -1f, 5f)) };
		g.buttonShowPositions = new[] { -2f, 2f }.Select(x => { var t = new GameObject("show").transform; t.position = new Vector3(x, 1f, 0f); return t; }).ToArray();
		// The destinations are boxes with colliders, so a drag can end on them, and each one's
		// collider is turned off once it is filled.
		g.buttonDestPositions = new[] { -1f, 1f }.Select(x => Scene.Box("dest", new Vector3(x, 3.5f, 0f)).transform).ToArray();
		g.camPositions = new[] { new Vector3(0f, 0f, -10f), new Vector3(20f, 0f, -10f) }.Select(p => { var t = new GameObject("camPos").transform; t.position = p; return t; }).ToArray();
		g.boxTouchStartScenes = Hiddens("boxTouchStart", 3);
		// Scene 0 has no cutscene and the other two have empty step lists, so showing them has
		// nothing to play.
		foreach (GameObject b in g.boxTouchStartScenes.Skip(1)) b.AddComponent<CutsceneMgr>().steps = new CutsceneStep[0];
		g.correctReactionScenes = Hiddens("correct", 1); g.correctReactionScenesAfterFirstTime = Hiddens("correctAgain", 2);
		g.incorrectReactionScenes = Hiddens("incorrect", 1); g.clothCompleteReactionScenes = Hiddens("complete", 1);
		g.introWaitScenes = Hiddens("introWait", 1); g.dragWaitScenes = Hiddens("dragWait", 1);
		var speaker = new GameObject("speaker"); AudioSource voice = Sound("keepBox", speaker); voice.clip = Clip("keepBox", 2f);
		// A one-step cutscene that moves the speaker toward (1, 0, 0) over 1 s, so its position
		// shows how far the wait scene ran.
		g.introWaitScenes[0].AddComponent<CutsceneMgr>().steps = new[] { new CutsceneStep { actor = speaker, pos = Vector3.right, time = 1f } };
		g.dragWaitScenes[0].AddComponent<CutsceneMgr>().steps = new CutsceneStep[0];
		g.conbeyorbelt = new GameObject("belt");
		var belt = g.conbeyorbelt.AddComponent<Animation>(); belt.clip = new AnimationClip("belt", 1f, WrapMode.Loop); belt.AddClip(belt.clip, "belt");
		Sound("beltNoise", g.conbeyorbelt);
		g.shadowPlane = new GameObject("shadow");
		g.shadowPlaneUpPos = new GameObject("shadowUp").transform; g.shadowPlaneUpPos.position = new Vector3(0f, 1f, 0f);
		g.shadowPlaneDownPos = new GameObject("shadowDown").transform; g.shadowPlaneDownPos.position = new Vector3(0f, -1f, 0f);
		g.dragInduceEff = Hidden("dragInduce"); g.dragSuccessEff = Hidden("dragSuccess");
		g.endScene = Hidden("end"); g.touchSound = Sound("buttonTouch");
		// After start-up the first box-touch scene is shown and the boxes have been moved under
		// gameObjsMoveWithCam.
		Engine.Step();
		Assert.True(g.boxTouchStartScenes[0].activeSelf);
		Assert.Same(g.gameObjsMoveWithCam, boxes[0].transform.parent);
		GameObject right = g.boxes[0], wrong = g.boxes[1];                 // after the shuffle, index 0 is this garment's
		g.SendMessage("AskCorrectBox");                                     // cutscenes call these by name
		Assert.True(g.boxesTouchInduceEffs.All(e => e.activeSelf));
		// 10.2 s idle after AskCorrectBox shows the intro wait scene, and its 1 s step has moved
		// the speaker part of the way.
		Engine.Run(10.2f);
		Assert.True(g.introWaitScenes[0].activeSelf);                       // idle 10 s
		Assert.InRange(speaker.transform.position.x, 0.1f, 0.9f);          // its step moves the speaker
		voice.Play();
		// A wrong box stops the voice, ends the wait scene, disables that box's collider and shows
		// its fail scene with the incorrect reaction.
		Scene.Tap(wrong);                                                   // wrong box
		Assert.False(voice.isPlaying || g.introWaitScenes[0].activeSelf);  // the wait scene ends
		Assert.False(wrong.collider.enabled);
		Assert.True(g.boxFailScenes[1].activeSelf && g.incorrectReactionScenes[0].activeSelf);
		// Touch has been off since the wrong tap. This tap is ignored until SetIsTouchEnable turns
		// it back on.
		Scene.Tap(right);
		Assert.False(g.boxesTouchEffs[0].activeSelf);                       // touch is off until a cutscene
		g.SendMessage("SetIsTouchEnable");
		Scene.Tap(right);
		Assert.True(g.boxesTouchEffs[0].activeSelf && g.correctReactionScenes[0].activeSelf);
		Assert.False(right.collider.enabled);
		g.SendMessage("SetGameConAfterSuccess");
		Assert.True(g.announceAlphabetScenes[0].activeSelf);
		Assert.Equal(g.camZoomInPos.position, g.announceAlphabetScenes[0].GetComponent<CutsceneMgr>().steps[0].pos);
		g.SendMessage("ZoomInCamera");
		// Buttons are chosen by the name of clothes[0], so the test follows whichever garment came
		// first.
		GameObject[] buttons = g.clothes[0].name == "a_b_V" ? g.vButtons : g.wButtons;
		Assert.True(g.boxOpenScenes[0].activeSelf);
		// 2.2 s lets the box open and close, the buttons reach their show positions and the camera
		// reach the zoom-in point.
		Engine.Run(2.2f);
		Assert.True(g.boxCloseScenes[0].activeSelf);
		Assert.True((buttons[1].transform.position - g.buttonShowPositions[1].position).magnitude < 0.01f);
		Assert.True((g.actorCam.transform.position - g.camZoomInPos.position).magnitude < 0.01f);
		Vector3 back = buttons[0].transform.position;
		// Dropped on empty screen space, the button returns exactly to where it was.
		DragTo(buttons[0], new Vector2(1000f, 10f), cam);                   // dropped elsewhere: snaps back
		Assert.Equal(back, buttons[0].transform.position);
		g.SendMessage("SetIsTouchEnable");
		for (int i = 0; i < 2; i++)
		{
			// Each button is dragged onto its own destination, plays the touch sound and becomes a
			// child of the garment.
			Drag(buttons[i], g.buttonDestPositions[i].gameObject, cam);
			Assert.Contains("buttonTouch", Engine.SoundsPlayed);
			Assert.Same(g.clothes[0].transform, buttons[i].transform.parent);
			Assert.False(g.buttonDestPositions[i].collider.enabled);
			Engine.Run(1.1f);
		}
		Assert.True(g.clothCompleteReactionScenes[0].activeSelf);
		// The speaker's x is still below 1, so the wait cutscene was stopped before its step
		// finished.
		Assert.True(speaker.transform.position.x < 0.99f);                 // and stopped short of pos
		Engine.Run(0.6f);
		// 0.6 s after the garment is complete the shadow plane has risen to its up position.
		Assert.True((g.shadowPlane.transform.position - g.shadowPlaneUpPos.position).magnitude < 0.01f);
		g.SendMessage("MoveCamOriginPosition");
		// The belt runs while the camera travels. After 3.5 s in total the camera is at the second
		// garment, the next box-touch scene is shown and the belt has stopped.
		Engine.Run(1.5f);
		Assert.True(belt.isPlaying);
		Engine.Run(2f);
		Assert.True((g.actorCam.transform.position - g.camPositions[1].position).magnitude < 0.01f);
		Assert.True(g.boxTouchStartScenes[1].activeSelf);
		Assert.False(belt.isPlaying);
		// With no garment left, the second call ends the game: the end scene shows and the
		// controller object is deactivated.
		g.SendMessage("MoveCamOriginPosition");
		Engine.Run(1.2f);
		Assert.True(g.endScene.activeSelf);
		Assert.False(g.gameObject.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void jump_e206_w4_jumps_bobs_and_returns()
	{
		Scene.Fresh();
		var go = new GameObject("jumper");
		var jump = go.AddComponent<JumpAction_E206_W4>();
		// Jump height 1, 0.2 s to go up, 1 s held at the top.
		jump.jumpYPos = 1f; jump.playTime = 0.2f; jump.delayTime = 1f;
		Engine.Step();
		go.SendMessage("ActionStart");
		Engine.Run(0.25f);
		// At 0.25 s the 0.2 s rise is over, so y is near 1.
		Assert.True(go.transform.position.y > 0.85f);
		Engine.Run(0.5f);
		// At 0.75 s the jumper is still inside the 1 s delay, where y stays within 0.85 to 1.15.
		Assert.InRange(go.transform.position.y, 0.85f, 1.15f);             // bobbing ±jumpYPos/10
		Engine.Run(0.8f);
		// At 1.55 s the delay and the way down are done and y is back at 0.
		Assert.True(Mathf.Abs(go.transform.position.y) < 0.01f);
		Scene.NoErrors();
	}

	// ---- ep002_c3 ----
	[Fact]
	public void job_ep002_c3()
	{
		Scene.Fresh();
		var frog = new GameObject("frog");
		var anim = frog.AddComponent<Animator>();
		// The controller has one clip named "Action" of 0.5 s, which the frog's jumps play.
		anim.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip("Action", 0.5f) } };
		AudioSource voice = frog.AddComponent<AudioSource>(); voice.playOnAwake = false;
		var f = frog.AddComponent<EP002_C3_Frog>();
		Transform Spot(string n, Vector3 p) { var t = new GameObject(n).transform; t.position = p; return t; }
		f.DefaultPosition = Spot("default", new Vector3(-3f, 0f, 0f));
		f.JumpUpPosition = Spot("up", new Vector3(0f, 2f, 0f));
		f.JumpDownPosition = Spot("down", new Vector3(3f, 0f, 0f));
		f.Eff_Water = Hidden("water");
		f.SE_JumpUp = Sound("jumpUp").gameObject; f.SE_JumpDown = Sound("jumpDown").gameObject; f.SE_Frog = Sound("croak").gameObject;
		Engine.Step();
		// Start puts the frog at DefaultPosition.
		Assert.Equal(new Vector3(-3f, 0f, 0f), frog.transform.position);
		// StopLoopJump before any jump leaves isRunStop false.
		frog.SendMessage("StopLoopJump");                                   // before a jump: ignored
		Engine.Step();
		Assert.False(f.isRunStop);
		frog.SendMessage("GoJumpUpPosition");
		Engine.Step();
		// The jump up plays "Action" with ActionType 3 and the jumpUp sound.
		Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Action"));
		Assert.Equal(3f, anim.GetFloat("ActionType"));
		Assert.Contains("jumpUp", Engine.SoundsPlayed);
		Engine.Run(1f);
		Assert.True((frog.transform.position - f.JumpUpPosition.position).magnitude < 0.01f);
		Assert.True(anim.GetBool("LoopAction"));
		// Once at the top after 1 s, the frog sets LoopAction and loops the croak on its own
		// AudioSource.
		Assert.True(voice.loop && voice.isPlaying && voice.clip.name == "croak");
		// Stopping clears LoopAction. Within 1.1 s the frog jumps down with ActionType 2, the
		// croak stops looping and the jumpDown sound plays.
		frog.SendMessage("StopLoopJump");
		Engine.Step();
		Assert.False(anim.GetBool("LoopAction"));
		Engine.Run(1.1f);
		Assert.True((frog.transform.position - f.JumpDownPosition.position).magnitude < 0.01f);
		Assert.Equal(2f, anim.GetFloat("ActionType"));
		Assert.False(voice.loop);
		Assert.Contains("jumpDown", Engine.SoundsPlayed);
		// Instantiate names a copy after its source plus "(Clone)", so the splash is found by that
		// name and must sit exactly on JumpDownPosition.
		GameObject splash = GameObject.Find("water(Clone)");
		Assert.True(splash != null && splash.activeSelf);
		Assert.Equal(f.JumpDownPosition.position, splash.transform.position);
		// At the end both isJump and isRunStop are false again.
		Assert.False(f.isJump || f.isRunStop);
		Scene.NoErrors();
	}
}

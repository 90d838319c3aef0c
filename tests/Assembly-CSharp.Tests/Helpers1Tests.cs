// Reusable input, action, effect and layout helpers, each run from its entry
// class as a scene joins it, then the rules and error paths they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// A scene's game controller as Touch_Controller(_Multi) talks to it: records each message it gets.
public class TouchMessages : MonoBehaviour
{
	/// <summary>
	/// Messages are appended in arrival order, and several tests compare this list to an exact
	/// sequence. Order and count both matter, not just which messages arrived.
	/// </summary>
	public List<string> got = new List<string>();
	public void HitObject(Transform t) { got.Add("Hit " + t.name); }
	/// <summary>
	/// Takes no argument, so a press that hits nothing is logged as the bare string "NULL".
	/// </summary>
	public void NULLHitObject() { got.Add("NULL"); }
	public void DragObject(Transform t) { got.Add("Drag " + t.name); }
	public void ActionObject(Transform t) { got.Add("Action " + t.name); }
	/// <summary>
	/// The position itself is dropped and only "Pos" is stored, so tests can count how many frames
	/// reported feedback.
	/// </summary>
	public void TouchPositionFeedback(Vector3 v) { got.Add("Pos"); }
}

/// <summary>
/// Every test calls Scene.Fresh() before building its objects, and most end with Scene.NoErrors().
/// Objects, timers and logs from one test therefore do not carry into the next.
/// </summary>
public class Helpers1Tests
{
	// An ActionStart receiver made of the project's own helpers: SendMessageEvent passes AddCount on to
	// Count, which shows one more of its objects each time; its cnt tells how often ActionStart came.
	static Count Counter(string name)
	{
		GameObject go = Obj(name);
		// The SendMessageEvent's target is its own object, so the message it passes on reaches the
		// Count component added just below on the same object.
		go.AddComponent<SendMessageEvent>().successActionItem = go;
		Count count = go.AddComponent<Count>();
		// Twenty objects named like Next0…Next19 are made with Obj's second argument false. The
		// tests treat them as hidden until Count shows them, and the file's tests need only a
		// handful.
		count.obj = Enumerable.Range(0, 20).Select(i => Obj(name + i, false)).ToArray();
		return count;
	}

	static GameObject Shown(string name, Color color)
	{
		// A box at the origin with a renderer whose material colour the alpha and tint tests start
		// from and read back.
		GameObject go = Scene.Box(name, Vector3.zero);
		go.AddComponent<MeshRenderer>().material.color = color;
		return go;
	}

	/// <summary>
	/// Passes when the two points are less than 0.01 apart, so float drift from dragging or easing
	/// is tolerated; the failure message shows both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	// A component added to an inactive object gets its fields before Awake, as a scene's do.

	static float Yaw(GameObject g) { return (float)System.Math.Round(Mathf.DeltaAngle(0f, g.transform.eulerAngles.y), 1); }
	/// <summary>
	/// DeltaAngle turns an euler angle into the range -180..180, so 350 reads as -10. Rounding to
	/// one decimal removes float noise, letting Swings compare against exact values such as 10 and
	/// -10.
	/// </summary>
	static float Roll(GameObject g) { return (float)System.Math.Round(Mathf.DeltaAngle(0f, g.transform.eulerAngles.z), 1); }

	// Runs the frames of `seconds` and lists each object's angles as they change (the start included).
	static List<float>[] Swings(float seconds, System.Func<GameObject, float> angle, params GameObject[] gos)
	{
		// Each list starts with the angle before any frame runs, so an object that never moves
		// yields a one-element list such as [0].
		var seen = gos.Select(g => new List<float> { angle(g) }).ToArray();
		// Runs ceil(seconds × 30) frames: 1.5 s gives 45 steps, 1.9 s gives 57, and 0.5 s gives
		// 15.
		for (int f = 0; f < Mathf.CeilToInt(seconds * 30f); f++)
		{
			Engine.Step();
			// A value is added only when it differs from the last one recorded. A pose held over
			// many frames counts once, and a return to an earlier value after a different one is
			// recorded again.
			for (int i = 0; i < gos.Length; i++) if (angle(gos[i]) != seen[i].Last()) seen[i].Add(angle(gos[i]));
		}
		return seen;
	}

	// ---------------------------------------------------------------- input-touch-controller

	[Fact]
	public void job_input_touch_controller()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// The gimmick and the message log share the one object given as game_Controller, so the
		// log sees the same messages the gimmick answers.
		var ctl = new GameObject("GameController");
		var gimmick = ctl.AddComponent<Gimmick_lv1_Review_4th_C4>();
		var log = ctl.AddComponent<TouchMessages>();
		// Sound and effect start inactive; the asserts after the release check that the sound
		// object was switched on and that a copy of the effect exists.
		gimmick.sound = new[] { Obj("cymbals_sound", false) };
		gimmick.effect = new[] { Obj("cymbals_effect", false) };
		GameObject ufo = Scene.Box("cymbals_01", new Vector3(-2f, 0f, 0f));
		ufo.tag = "UFO";
		var ufoScale = ufo.AddComponent<Object_lv1_Review_4th_C4>();
		// GetSelected is asserted true after the release, so the box's scale component must end up
		// selected by the gimmick's answer.
		ufoScale.orignalScale = Vector3.one; ufoScale.targetScale = Vector3.one * 1.5f;
		var touch = new GameObject("Touch").AddComponent<Touch_Controller>();
		touch.game_Controller = ctl; touch.targetCamera = cam; touch.dragFeedback = true;
		// The AudioSource lets the down and up clips play; Engine.SoundsPlayed is then checked for
		// their names in order.
		touch.gameObject.AddComponent<AudioSource>();
		// 4410 mono samples at 44100 Hz make each clip 0.1 s long.
		touch.downSound = AudioClip.Create("down", 4410, 1, 44100, false);
		touch.upSound = AudioClip.Create("up", 4410, 1, 44100, false);
		touch.dragSound = Obj("DragSound", false);

		// Press on the box, drag it one unit to the right (the drag sound on meanwhile), release.
		Engine.MouseDown(Engine.ScreenPointOf(ufo)); Engine.Step();
		// From x = -2 to x = -1 on the same plane is the one-unit drag that the position assert
		// checks after release.
		Engine.MouseMove(ScreenOf(cam, new Vector3(-1f, 0f, 0f))); Engine.Step();
		// The drag sound is an object, not a clip: it is shown during the drag, hidden on release,
		// and never appears in SoundsPlayed.
		Assert.True(touch.dragSound.activeSelf);
		Engine.MouseUp(); Engine.Step();
		Assert.False(touch.dragSound.activeSelf);
		// Exactly two clips, the press clip then the release clip; the drag adds none.
		Assert.Equal(new[] { "down", "up" }, Engine.SoundsPlayed);
		Assert.Equal(-1f, ufo.transform.position.x, 2);
		// Hit comes first and Action last, with at least one Drag between them; the number of Drag
		// messages is not fixed.
		Assert.Equal("Hit cymbals_01", log.got.First());
		Assert.Contains("Drag cymbals_01", log.got);
		Assert.Equal("Action cymbals_01", log.got.Last());
		// The game controller's answer to the release: the cymbals sound, a copy of the effect, a pop.
		Assert.True(gimmick.sound[0].activeSelf);
		// Find looks up the copy by Unity's "(Clone)" suffix, so the assert checks the copy's
		// state, not the original effect object.
		Assert.True(GameObject.Find("cymbals_effect(Clone)").activeSelf);
		Assert.True(ufoScale.GetSelected());
		// A press on empty space.
		log.got.Clear();
		// A screen point away from the box, so the press finds no object and the log holds only
		// "NULL".
		Engine.Click(new Vector2(1000f, 700f));
		Assert.Equal(new[] { "NULL" }, log.got);
		Scene.NoErrors();
	}

	[Fact]
	public void touch_controller_filters_presses()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var log = new GameObject("GameController").AddComponent<TouchMessages>();
		GameObject a = Scene.Box("A", new Vector3(-2f, 0f, 0f)), b = Scene.Box("B", new Vector3(2f, 0f, 0f));
		var touch = new GameObject("Touch").AddComponent<Touch_Controller>();
		touch.game_Controller = log.gameObject; touch.targetCamera = cam;
		// onlyTouchDrag: a press on another object is dropped without a message.
		touch.Set_OnlyTouchDragObject(a);
		Scene.Tap(b);
		Assert.Empty(log.got);
		// The restriction is cleared first, so the ignore-list check below is not masked by it.
		touch.Null_OnlyTouchDragObject();
		// An ignored name still gets HitObject and ActionObject, but is not dragged.
		touch.ignoreTouchObject = new[] { b };
		// The drag ends at (3, 1), yet B keeps (2, 0, 0) and no Drag message appears, while Hit
		// and Action still come.
		Engine.Drag(Engine.ScreenPointOf(b), ScreenOf(cam, new Vector3(3f, 1f, 0f)));
		Assert.Equal(new[] { "Hit B", "Action B" }, log.got);
		Assert.Equal(new Vector3(2f, 0f, 0f), b.transform.position);
		// coolTime: after a release, taps are ignored until Enable_Touch comes.
		log.got.Clear();
		// With a one-second cool time, the second tap comes too soon and adds nothing, so the log
		// still holds two entries.
		touch.coolTime = 1f;
		Scene.Tap(a);
		Scene.Tap(a);
		Assert.Equal(new[] { "Hit A", "Action A" }, log.got);
		// After a second has passed, taps register again: the third tap adds Hit and Action,
		// bringing the count to 4.
		Engine.Run(1f);
		Scene.Tap(a);
		Assert.Equal(4, log.got.Count);
		// Nothing while touch is off.
		touch.Disable_Touch();
		Scene.Tap(a);
		Engine.Click(new Vector2(1000f, 700f));
		Assert.Equal(4, log.got.Count);
		Scene.NoErrors();
	}

	[Fact]
	public void touch_controller_drag_clamps_freezes_and_slows()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var log = new GameObject("GameController").AddComponent<TouchMessages>();
		GameObject a = Scene.Box("A", new Vector3(1f, 1f, 0f));
		var touch = new GameObject("Touch").AddComponent<Touch_Controller>();
		touch.game_Controller = log.gameObject; touch.targetCamera = cam;
		// Grabbed off-centre, the box keeps its offset; x stops at scopeMaxX, y is frozen.
		touch.scopeMaxX = 3f; touch.freezeDragYaxis = true;
		Engine.Drag(ScreenOf(cam, new Vector3(1.2f, 1.2f, 0f)), ScreenOf(cam, new Vector3(5f, -2f, 0f)));
		Near(new Vector3(3f, 1f, 0f), a.transform.position);
		// dragSlowSpeed 0.5: each frame the box covers half of what is left to the pointer (at its own depth).
		touch.scopeMaxX = 0f; touch.freezeDragYaxis = false; touch.dragSlowSpeed = 0.5f;
		// The press is on the box's centre, so there is no grab offset this time.
		Engine.MouseDown(Engine.ScreenPointOf(a)); Engine.Step();
		Engine.MouseMove(ScreenOf(cam, new Vector3(5f, 1f, 0f))); Engine.Step();
		// The pointer is at x = 5 and the box at 3, so half the gap gives 4 after one frame. The
		// next frame halves the remaining 1, giving 4.5.
		Assert.Equal(4f, a.transform.position.x, 2);
		Engine.Step();
		Assert.Equal(4.5f, a.transform.position.x, 2);
		// The pointer stays at y = 1, so y does not change even with freezing off.
		Assert.Equal(1f, a.transform.position.y, 2);
		Engine.MouseUp(); Engine.Step();
		Scene.NoErrors();
	}

	[Fact]
	public void touch_controller_multi_on_a_phone()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var log = new GameObject("GameController").AddComponent<TouchMessages>();
		GameObject a = Scene.Box("A", new Vector3(-2f, 0f, 0f)), b = Scene.Box("B", new Vector3(2f, 0f, 0f));
		var multi = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
		multi.game_Controller = log.gameObject; multi.targetCamera = cam;
		// A finger drags A; the release comes once no finger is down.
		Engine.TouchBegin(0, Engine.ScreenPointOf(a)); Engine.Step();
		Engine.TouchMove(0, ScreenOf(cam, new Vector3(-1f, 1f, 0f))); Engine.Step();
		// Both x and y follow the finger, with no clamp or freeze set on this controller.
		Near(new Vector3(-1f, 1f, 0f), a.transform.position);
		Engine.TouchEnd(0, ScreenOf(cam, new Vector3(-1f, 1f, 0f))); Engine.Step(2);
		// An exact sequence with no Drag entry: unlike Touch_Controller in the first test, the
		// multi-touch controller is not shown sending DragObject while it moves A.
		Assert.Equal(new[] { "Hit A", "Action A" }, log.got);
		// An ignored object gets no message at all.
		log.got.Clear();
		// Unlike Touch_Controller, where an ignored object still gets Hit and Action, here the tap
		// on B leaves the log empty.
		multi.ignoreTouchObject = new[] { b };
		Scene.Tap(b);
		Assert.Empty(log.got);
		// Feedback mode reports the finger's position each frame instead.
		multi.EnableTouchPositionFeedbackMode();
		Engine.TouchBegin(0, Engine.ScreenPointOf(a)); Engine.Step(3);
		// Three frames with the finger down give three "Pos" entries and no Hit, even though the
		// finger is on A.
		Assert.Equal(new[] { "Pos", "Pos", "Pos" }, log.got);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- input-tap-trigger

	[Fact]
	public void job_input_tap_trigger()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject button = Scene.Box("Button", Vector3.zero);
		GameObject item = Obj("SuccessAction");
		var disappear = item.AddComponent<ActionDisappear1>();
		disappear.obj = Obj("Cloud"); disappear.time = 0.5f;
		// Wired sets the fields before Awake. The tap must hide the button itself and start the
		// item, whose ActionDisappear1 hides Cloud after 0.5 s.
		Wired<TouchManager>(Obj("Touch"), t => { t.cam = cam; t.myCollider = button; t.successActionItem = item; });
		Scene.Tap(button);
		Assert.False(button.activeSelf);
		// 0.6 s is just past the 0.5 s disappear time.
		Engine.Run(0.6f);
		Assert.False(disappear.obj.activeSelf);

		// onclickchange1 turns its controller on after dTime, then a tap starts the action.
		Count count = Counter("Next");
		GameObject next = Scene.Box("NextButton", new Vector3(2f, 0f, 0f));
		// The controller starts inactive and dTime is 1, so 1.1 s of running is enough for it to
		// come on.
		var change = Wired<onclickchange1>(Obj("Change"), c => { c.cam = cam; c.myCollider = next; c.successActionItem = count.gameObject; c.controller = Obj("Controller", false); c.dTime = 1f; });
		Engine.Run(1.1f);
		Assert.True(change.controller.activeSelf);
		Scene.Tap(next);
		Assert.Equal(1, count.cnt);

		// OnClickCheck: the same, on the release.
		Count count2 = Counter("Check");
		// Fields are set after AddComponent, and a Step runs before the tap.
		var check = new GameObject("Check").AddComponent<OnClickCheck>();
		GameObject box = Scene.Box("CheckBox", new Vector3(-2f, 0f, 0f));
		check.cam = cam; check.myCollider = box; check.successActionItem = count2.gameObject; check.dialog = Obj("Dialog", false);
		Engine.Step();
		Scene.Tap(box);
		Assert.Equal(1, count2.cnt);
		Scene.NoErrors();
	}

	[Fact]
	public void tap_trigger_ignores_other_colliders_pause_and_replays()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Count count = Counter("Next");
		GameObject mine = Scene.Box("Mine", Vector3.zero), other = Scene.Box("Other", new Vector3(2f, 0f, 0f));
		var change = new GameObject("Change").AddComponent<onclickchange1>();
		change.cam = cam; change.myCollider = mine; change.successActionItem = count.gameObject;
		Engine.Step();
		// A tap on another collider and a tap while time is stopped both leave the count at 0.
		Scene.Tap(other);
		Time.timeScale = 0f;
		Scene.Tap(mine);
		// Time scale goes back to 1 at once, so the following taps run at normal speed.
		Time.timeScale = 1f;
		Assert.Equal(0, count.cnt);
		Scene.Tap(mine);
		// Two taps on its own collider give only one action: without replayMode only the first tap
		// plays.
		Scene.Tap(mine);
		Assert.Equal(1, count.cnt);
		// With replayMode every tap plays; autoPlay fires once when delayTime is over.
		var fresh = new GameObject("Change2").AddComponent<onclickchange1>();
		// Both components send to the same counter. Only the new one listens to Other, so each of
		// its two taps adds one, taking the count from 1 to 3.
		fresh.cam = cam; fresh.myCollider = other; fresh.successActionItem = count.gameObject; fresh.replayMode = true;
		Scene.Tap(other);
		Scene.Tap(other);
		Assert.Equal(3, count.cnt);
		// autoPlay is switched on after the component is running; within 0.3 s it fires exactly
		// once more, not once per 0.1 s.
		fresh.autoPlay = true; fresh.delayTime = 0.1f;
		Engine.Run(0.3f);
		Assert.Equal(4, count.cnt);
		Count auto = Counter("Auto");
		var play = new GameObject("Auto").AddComponent<OnClickCheck>();
		play.cam = cam; play.myCollider = mine; play.successActionItem = auto.gameObject; play.dialog = Obj("D", false);
		// Even with replayMode set, autoPlay fires once in 0.3 s with no tap at all.
		play.autoPlay = true; play.delayTime = 0.1f; play.replayMode = true;
		Engine.Run(0.3f);
		Assert.Equal(1, auto.cnt);
		Scene.NoErrors();
	}

	[Fact]
	public void tap_trigger_idle_dialog_waits_for_ten_quiet_seconds_on_a_phone()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject box = Scene.Box("Box", Vector3.zero);
		var check = new GameObject("Check").AddComponent<OnClickCheck>();
		check.cam = cam; check.myCollider = box; check.successActionItem = Counter("C").gameObject;
		// time = 1 is the extra wait on top of the ten idle seconds before the dialog opens.
		check.dialog = Obj("Dialog", false); check.replayMode = true; check.time = 1f;
		// A child tapping every 3 s never sees the idle dialog (touches reset the idle clock too).
		for (int i = 0; i < 5; i++) { Engine.Run(3f); Scene.Tap(box); }
		Assert.False(check.dialog.activeSelf);
		// 10 s without a tap, plus `time`, brings it up.
		Engine.Run(11.2f);
		Assert.True(check.dialog.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- input-surface-drag

	static GameObject Surface(string name, float w, float h)
	{
		GameObject surface = new GameObject(name);
		// The surface's size is carried only by its scale; the drag tests read their expected
		// positions relative to that size.
		surface.transform.localScale = new Vector3(w, h, 1f);
		surface.AddComponent<MeshCollider>();
		return surface;
	}

	[Fact]
	public void job_input_surface_drag()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// DragCamera maps the UV of a 12 x 9 surface onto -(6,4.5) + UV*(12,9): the view follows the finger.
		GameObject surface = Surface("Surface", 12f, 9f);
		GameObject view = Obj("View");
		// The view's z of -5 is kept through the drag; only x and y follow the surface.
		view.transform.position = new Vector3(0f, 0f, -5f);
		var drag = Wired<DragCamera>(Obj("Drag"), d => { d.obj_Target = view; d.obj_Collider = surface; d.guide_Item = Obj("Guide"); d.cam = cam; d.bDragStart = true; });
		Engine.Drag(ScreenOf(cam, Vector3.zero), ScreenOf(cam, new Vector3(3f, 2.25f, 0f)));
		// The guide item is shown at the start and hidden once a drag has happened.
		Assert.False(drag.guide_Item.activeSelf);
		Near(new Vector3(3f, 2.25f, -5f), view.transform.position);
		// Surface goes off before Small is made; both sit at the origin.
		surface.SetActive(false);

		// DragMoveObject: a 7 x 4 surface, live only once ActionStart + delayTime have passed.
		GameObject small = Surface("Small", 7f, 4f);
		GameObject piece = Obj("Piece");
		Wired<DragMoveObject>(piece, d => { d.obj_Target = piece; d.obj_Collider = small; d.guide_Item = Obj("Guide2"); d.cam = cam; d.bDragStart = true; d.delayTime = 0.5f; });
		Engine.Drag(ScreenOf(cam, Vector3.zero), ScreenOf(cam, new Vector3(1f, 1f, 0f)));
		// Before ActionStart the drag does nothing, even with bDragStart set.
		Assert.Equal(Vector3.zero, piece.transform.position);
		piece.SendMessage("ActionStart");
		// 0.6 s covers the 0.5 s delay, so the second, identical drag now moves the piece.
		Engine.Run(0.6f);
		Engine.Drag(ScreenOf(cam, Vector3.zero), ScreenOf(cam, new Vector3(1f, 1f, 0f)));
		Near(new Vector3(1f, 1f, 0f), piece.transform.position);

		// DragMoveObject3D: ActionStart lets it drag at once.
		GameObject piece3 = Obj("Piece3");
		// bDragStart is not set here; ActionStart alone is enough.
		Wired<DragMoveObject3D>(piece3, d => { d.obj_Target = piece3; d.obj_Collider = small; d.guide_Item = Obj("Guide3"); d.cam = cam; });
		piece3.SendMessage("ActionStart");
		Engine.Drag(ScreenOf(cam, Vector3.zero), ScreenOf(cam, new Vector3(-2f, -1f, 0f)));
		Near(new Vector3(-2f, -1f, 0f), piece3.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void surface_drag_ignores_other_colliders_and_pause()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject surface = Surface("Surface", 12f, 9f);
		// A box placed in front of the surface at (2, 2); a drag that starts and ends on it must
		// not move the view.
		Scene.Box("Cover", new Vector3(2f, 2f, -1f));
		GameObject view = Obj("View");
		var drag = Wired<DragCamera>(Obj("Drag"), d => { d.obj_Target = view; d.obj_Collider = surface; d.guide_Item = Obj("Guide"); d.cam = cam; d.bDragStart = true; });
		Engine.Drag(ScreenOf(cam, new Vector3(2f, 2f, 0f)), ScreenOf(cam, new Vector3(2f, 2f, 0f)), 1);
		Time.timeScale = 0f;
		Engine.Drag(ScreenOf(cam, Vector3.zero), ScreenOf(cam, new Vector3(-3f, 0f, 0f)));
		Time.timeScale = 1f;
		// The view stays at the origin where Obj made it, and the guide is still shown, so neither
		// drag was counted.
		Assert.Equal(Vector3.zero, view.transform.position);
		Assert.True(drag.guide_Item.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-touch-feedback

	[Fact]
	public void job_fx_touch_feedback()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject bg = Obj("Background");
		var fx = bg.AddComponent<touchEffect>();
		// The tutorial object starts shown and the marker hidden; one press swaps them.
		fx.tutorialObj = Obj("Tutorial"); fx.touchObj = Obj("Marker", false); fx.Effect2DCamera = cam;
		fx.waitingComments = new[] { Obj("Comment", false) };
		Engine.MouseDown(ScreenOf(cam, new Vector3(2f, 1f, 0f))); Engine.Step();
		Assert.False(fx.tutorialObj.activeSelf);
		Assert.True(fx.touchObj.activeSelf);
		Assert.Equal(2f, fx.touchObj.transform.position.x, 2);
		// The press is at y = 1, yet the marker is expected at y = 1.5: half a unit above the
		// pressed point, at the same x.
		Assert.Equal(1.5f, fx.touchObj.transform.position.y, 2);
		Engine.MouseUp(); Engine.Step();
		// Between 4.8 s and 5.1 s after the release, the waiting comment comes on.
		Engine.Run(4.8f);
		Assert.False(fx.waitingComments[0].activeSelf);
		Engine.Run(0.3f);
		Assert.True(fx.waitingComments[0].activeSelf);

		// note16: a sparkle at the tap, gone a second later.
		var note = new GameObject("Note").AddComponent<note16TouchEffect>();
		note.fxObj = Obj("Sparkle"); note.musicEffect2DCamera = cam;
		// A Step runs before the click, after the component is added.
		Engine.Step();
		Engine.Click(ScreenOf(cam, new Vector3(-3f, 0f, 0f)));
		GameObject spark = GameObject.Find("Sparkle(Clone)");
		Assert.Equal(-3f, spark.transform.position.x, 2);
		Engine.Run(1f);
		// Unity's == null is true for a destroyed object, which is why this check is not
		// Assert.Null on the variable.
		Assert.True(spark == null);

		// The drag icon follows the pointer and hides on release.
		var icon = new GameObject("IconDrag").AddComponent<DragingIconItemObject>();
		// pos_z is given, but only the icon's x and y are checked against the pointer.
		icon.cam = cam; icon.obj_Icon = Obj("Icon", false); icon.pos_z = 10f;
		Engine.MouseDown(ScreenOf(cam, new Vector3(1f, 1f, 0f))); Engine.Step();
		Engine.MouseMove(ScreenOf(cam, new Vector3(2f, -1f, 0f))); Engine.Step();
		Assert.True(icon.obj_Icon.activeSelf);
		// The icon follows the moved pointer at (2, -1), not the press point at (1, 1).
		Assert.Equal(2f, icon.obj_Icon.transform.position.x, 2);
		Assert.Equal(-1f, icon.obj_Icon.transform.position.y, 2);
		Engine.MouseUp(); Engine.Step();
		Assert.False(icon.obj_Icon.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void touch_feedback_idle_timer_pauses_while_pressed_and_autoplay_ignores_clicks()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var fx = Obj("Background").AddComponent<touchEffect>();
		fx.tutorialObj = Obj("Tutorial"); fx.touchObj = Obj("Marker", false); fx.Effect2DCamera = cam;
		fx.waitingComments = new[] { Obj("Comment", false) };
		Engine.MouseDown(ScreenOf(cam, Vector3.zero));
		// The button is held for 8 s, longer than the roughly 5 s of idle that showed the comment
		// after a release in the previous test, yet the comment stays off.
		Engine.Run(8f);
		Assert.False(fx.waitingComments[0].activeSelf);
		var note = new GameObject("Note").AddComponent<note16TouchEffect>();
		// autoPlay is set while the button is still down; the release and click that follow must
		// not spawn a sparkle.
		note.fxObj = Obj("Sparkle"); note.musicEffect2DCamera = cam; note.autoPlay = true;
		Engine.MouseUp(); Engine.Step();
		Engine.Click(ScreenOf(cam, Vector3.zero));
		Assert.Null(GameObject.Find("Sparkle(Clone)"));
		Engine.Run(0.5f);
		// Within half a second a sparkle appears anyway, from autoPlay alone.
		Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- act-repeat

	[Fact]
	public void job_act_repeat()
	{
		Scene.Fresh();
		Count count = Counter("Hint");
		// With delayTime 1, running 2.1 s gives two ActionStarts, so the count is 2 and the second
		// object is shown.
		var wait = Wired<TimeWaitManager>(Obj("Wait"), w => { w.waitActionItem = count.gameObject; w.delayTime = 1f; });
		Engine.Run(2.1f);
		Assert.Equal(2, count.cnt);
		Assert.True(count.obj[1].activeSelf);
		// TimerStop pauses it; so does a disabled component; TimerStart starts the full delay again.
		wait.TimerStop();
		Engine.Run(2f);
		wait.TimerStart();
		// TimerStart then disabling: the 2 s spent disabled do not count toward the delay.
		wait.enabled = false;
		Engine.Run(2f);
		Assert.Equal(2, count.cnt);
		wait.enabled = true;
		// After re-enabling, 0.9 s is still short of the full 1 s delay, and 1.1 s passes it,
		// making the count 3.
		Engine.Run(0.9f);
		Assert.Equal(2, count.cnt);
		Engine.Run(0.2f);
		Assert.Equal(3, count.cnt);

		// WaitingActionItemObject: shows its item and sends it ActionStart every delayTime until stopped.
		Count item = Counter("Item");
		// The item starts hidden so the assert below can check that the waiter shows it.
		item.gameObject.SetActive(false);
		GameObject waiter = Obj("Waiter");
		Wired<WaitingActionItemObject>(waiter, w => { w.obj_WaitActionItem = item.gameObject; w.delayTime = 1f; });
		waiter.SendMessage("WaitActionStart");
		// delayTime 1 over 2.1 s gives two ActionStarts.
		Engine.Run(2.1f);
		Assert.True(item.gameObject.activeSelf);
		Assert.Equal(2, item.cnt);
		waiter.SendMessage("WaitActionStop");
		// After WaitActionStop, three more seconds add no call.
		Engine.Run(3f);
		Assert.Equal(2, item.cnt);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- act-show-hide

	[Fact]
	public void job_act_show_hide()
	{
		Scene.Fresh();
		GameObject root = Obj("Action");
		// The three receivers are children of root, so one BroadcastMessage from root reaches all
		// of them.
		var disappear = Obj("Hide", true, root.transform).AddComponent<ActionDisappear1>();
		disappear.obj = Obj("Cloud"); disappear.time = 1f;
		var random = Obj("Random", true, root.transform).AddComponent<TurnOnRandom>();
		random.obj = new[] { Obj("Star0", false), Obj("Star1", false) };
		GameObject counter = Obj("Counter", true, root.transform);
		counter.AddComponent<SendMessageEvent>().successActionItem = counter;
		var count = counter.AddComponent<Count>();
		count.obj = new[] { Obj("Step0", false), Obj("Step1", false) };
		root.BroadcastMessage("ActionStart");
		Engine.Step();
		Assert.True(disappear.obj.activeSelf);
		// Rnum is the index TurnOnRandom picked, so the assert checks whichever star it chose.
		Assert.True(random.obj[random.Rnum].activeSelf);
		// One ActionStart shows the first step object only.
		Assert.Equal(new[] { true, false }, count.obj.Select(o => o.activeSelf));
		root.BroadcastMessage("ActionStart");
		Engine.Run(1f);
		// After the second broadcast and one second, Cloud is gone and both step objects are
		// shown.
		Assert.False(disappear.obj.activeSelf);
		Assert.Equal(new[] { true, true }, count.obj.Select(o => o.activeSelf));
		Scene.NoErrors();
	}

	[Fact]
	public void show_hide_random_picks_only_the_first_two()
	{
		Scene.Fresh();
		var random = Obj("Random").AddComponent<TurnOnRandom>();
		random.obj = new[] { Obj("Star0", false), Obj("Star1", false), Obj("Star2", false) };
		// After 30 draws Star0 and Star1 are on and Star2 is still off; the third object is never
		// picked.
		for (int i = 0; i < 30; i++) random.gameObject.SendMessage("ActionStart");
		Assert.Equal(new[] { true, true, false }, random.obj.Select(o => o.activeSelf));
	}

	// ---------------------------------------------------------------- act-trigger-zone

	static GameObject Ball(string name, Vector3 at)
	{
		GameObject ball = Scene.Box(name, at);
		// Unity raises trigger events only when a Rigidbody is involved. Turning gravity off keeps
		// the ball where the test places it.
		ball.AddComponent<Rigidbody>().useGravity = false;
		return ball;
	}

	[Fact]
	public void job_act_trigger_zone()
	{
		Scene.Fresh();
		GameObject zone = Scene.Box("Goal", Vector3.zero);
		zone.GetComponent<BoxCollider>().isTrigger = true;
		AudioSource sound = zone.AddComponent<AudioSource>();
		// 44100 × 3 mono samples at 44100 Hz make a 3 s clip. It is still playing when the ball
		// leaves a moment later, so the isPlaying check shows the sound was stopped.
		sound.playOnAwake = false; sound.clip = AudioClip.Create("goal", 44100 * 3, 1, 44100, false);
		GameObject ball = Ball("Ball", new Vector3(5f, 0f, 0f));
		// The message goes to a project receiver: ActionDisappear1 hides the door on ActionStart.
		GameObject receiver = Obj("Receiver");
		var door = receiver.AddComponent<ActionDisappear1>();
		door.obj = Obj("Door");
		var trig = zone.AddComponent<onTriggerEnter_sendmessage>();
		trig.targetObj = ball; trig.sendMessageObj = receiver; trig.stringMessage = "ActionStart";
		trig.eff = Obj("Sparkle", false); trig.sound = sound; trig.deleyTime = 0.2f;
		Engine.Step();
		// Moving the ball to x = 0.5 puts it inside the goal box at the origin.
		ball.transform.position = new Vector3(0.5f, 0f, 0f);
		Engine.Step();
		// Nothing shows on the very next frame; the effect waits the 0.2 s deleyTime.
		Assert.False(trig.eff.activeSelf);
		Engine.Run(0.3f);
		Assert.True(trig.eff.activeSelf);
		Assert.Contains("goal", Engine.SoundsPlayed);
		Assert.False(door.obj.activeSelf);
		ball.transform.position = new Vector3(5f, 0f, 0f);
		// Once the ball is back at x = 5, the effect is hidden and the sound stopped.
		Engine.Step(2);
		Assert.False(trig.eff.activeSelf);
		Assert.False(sound.isPlaying);

		// OnTriggerCollision: after delayTime the sound object comes on and the game object goes off.
		GameObject zone2 = Scene.Box("Zone2", new Vector3(0f, 5f, 0f));
		zone2.GetComponent<BoxCollider>().isTrigger = true;
		var col = zone2.AddComponent<OnTriggerCollision>();
		col.col = ball; col.sound = Obj("Sound", false); col.gameOff = Obj("Game"); col.delayTime = 0.5f;
		// pa: a listed object entering slides +3 x and +3 z (left) over movingTime.
		GameObject zone3 = Scene.Box("Zone3", new Vector3(0f, -5f, 0f));
		zone3.GetComponent<BoxCollider>().isTrigger = true;
		GameObject boat = Ball("Boat", new Vector3(5f, -5f, 0f));
		var p = zone3.AddComponent<pa>();
		// Only the left list holds the boat; an empty right array is given rather than none.
		p.obj_left = new[] { boat }; p.obj_right = new GameObject[0]; p.movingTime = 0.5f;
		Engine.Step();
		// The ball enters Zone2 and the boat enters Zone3 on the same frames.
		ball.transform.position = new Vector3(0f, 5f, 0f);
		boat.transform.position = new Vector3(0f, -5f, 0f);
		// 0.7 s covers OnTriggerCollision's 0.5 s delay and pa's 0.5 s slide.
		Engine.Run(0.7f);
		Assert.True(col.sound.activeSelf);
		Assert.False(col.gameOff.activeSelf);
		// The boat entered at (0, -5, 0) and ends at (3, -5, 3).
		Assert.Equal(new Vector3(3f, -5f, 3f), boat.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void trigger_zone_ignores_other_colliders()
	{
		Scene.Fresh();
		GameObject zone = Scene.Box("Goal", Vector3.zero);
		zone.GetComponent<BoxCollider>().isTrigger = true;
		// Stone starts inside the zone; only Ball is named as the target of both components.
		GameObject ball = Ball("Ball", new Vector3(5f, 0f, 0f)), stone = Ball("Stone", new Vector3(0f, 0f, 0f));
		var trig = zone.AddComponent<onTriggerEnter_sendmessage>();
		trig.targetObj = ball; trig.sendMessageObj = Obj("Receiver"); trig.stringMessage = "Anything";
		trig.eff = Obj("Sparkle", false); trig.selfDisable = true;
		var col = zone.AddComponent<OnTriggerCollision>();
		col.col = ball; col.sound = Obj("Sound", false);
		// Half a second with the wrong object inside shows neither the effect nor the sound.
		Engine.Run(0.5f);
		Assert.False(trig.eff.activeSelf);
		Assert.False(col.sound.activeSelf);
		// The right one enters: shown, and the zone turns itself off (selfDisable).
		ball.transform.position = Vector3.zero;
		Engine.Run(0.1f);
		Assert.True(trig.eff.activeSelf);
		Assert.False(zone.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-shake

	[Fact]
	public void job_fx_shake()
	{
		Scene.Fresh();
		GameObject bell = Obj("Bell");
		var shaker = Obj("Shaker").AddComponent<Shaker>();
		// rotation 10, one swing every 0.1 s, a 0.2 s wait used twice, then two shakes.
		shaker.shakeObject = new[] { bell }; shaker.rotation = 10f; shaker.speed = 0.1f; shaker.delayTime = 0.2f; shaker.shakeCount = 2;
		Engine.Step();
		shaker.gameObject.SendMessage("ActionStart");
		// ActionStart waits delayTime, TimeCheck waits it again, then one swing every speed s, back to rest.
		Assert.Equal(new[] { 0f, -10f, 10f, -10f, 10f, 0f }, Swings(1.5f, Roll, bell)[0]);

		// Effect_Shake rocks its target on y by itself and is back at rest after each round.
		GameObject tree = Obj("Tree");
		// totalCount 1 with delayTime 0.5: within 1.9 s there are two rounds of -5, +5, 0, each
		// ending at rest.
		Wired<Effect_Shake>(tree, s => { s.obj_Target = tree; s.rotation = 5f; s.speed = 0.1f; s.delayTime = 0.5f; s.totalCount = 1; });
		Assert.Equal(new[] { 0f, -5f, 5f, 0f, -5f, 5f, 0f }, Swings(1.9f, Yaw, tree)[0]);

		// Effect_ShakeSmooth eases between about +15 and 345 (-15), and is restored after playTime.
		GameObject flag = Obj("Flag");
		var smooth = flag.AddComponent<Effect_ShakeSmooth>();
		// bLoop is off, so playTime ends the swinging.
		smooth.bLoop = false; smooth.playTime = 2f; smooth.speed_rotation = 10f;
		Engine.Step();
		smooth.ActionStart();
		List<float> rolls = Swings(1.8f, Roll, flag)[0];
		Assert.InRange(rolls.Max(), 15f, 17f);
		Assert.Equal(-15f, rolls.Min());
		// The swings plus this run cover 2.3 s, past the 2 s playTime, so the roll is back to 0.
		Engine.Run(0.5f);
		Assert.Equal(0f, Roll(flag));
		Scene.NoErrors();
	}

	[Fact]
	public void shaker_ignores_start_while_shaking_and_restarts_after_stop()
	{
		Scene.Fresh();
		GameObject bell = Obj("Bell");
		var shaker = Obj("Shaker").AddComponent<Shaker>();
		// bLoop keeps it shaking until ActionStop.
		shaker.shakeObject = new[] { bell }; shaker.rotation = 10f; shaker.speed = 0.1f; shaker.delayTime = 0.2f; shaker.bLoop = true;
		Engine.Step();
		shaker.gameObject.SendMessage("ActionStart");
		// 0.6 s gets it past both 0.2 s waits and into swinging.
		Engine.Run(0.6f);
		// A second ActionStart while shaking does not restart the wait: the swings go on.
		shaker.gameObject.SendMessage("ActionStart");
		// At least five distinct angles in 15 frames show it kept swinging after the second
		// ActionStart.
		Assert.True(Swings(0.5f, Roll, bell)[0].Count >= 5);
		shaker.gameObject.SendMessage("ActionStop");
		// ActionStop returns the bell to 0 at once, and it stays there for a second.
		Assert.Equal(new[] { 0f }, Swings(1f, Roll, bell)[0]);
		// After ActionStop a new ActionStart shakes again.
		shaker.gameObject.SendMessage("ActionStart");
		Assert.Contains(-10f, Swings(1f, Roll, bell)[0]);
		Scene.NoErrors();
	}

	[Fact]
	public void shake_smooth_stop_restores_and_hint_toggles_off_and_on()
	{
		Scene.Fresh();
		GameObject flag = Obj("Flag");
		// The flag starts rolled to 30 so the test can see that stopping returns it there, not to
		// 0.
		flag.transform.eulerAngles = new Vector3(0f, 0f, 30f);
		var smooth = flag.AddComponent<Effect_ShakeSmooth>();
		Engine.Step();
		smooth.ActionStart();
		Engine.Run(0.3f);
		Assert.NotEqual(30f, Roll(flag));
		smooth.ActionStop();
		// After ActionStop the roll reads 30 and does not change for a second.
		Assert.Equal(new[] { 30f }, Swings(1f, Roll, flag)[0]);
		// ObjectsShaker: SetActionEnable turns it off (nothing happens), then on again from the start wait.
		var hint = Obj("Hint").AddComponent<ObjectsShaker>();
		hint.obj_Target = new[] { Obj("A") }; hint.obj_Collider = new Collider[] { Scene.Box("SlotA", Vector3.zero).collider };
		hint.obj_Dialog_Action = Obj("Dialog", false); hint.startDelayTime = 1f;
		Engine.Step();
		// The first call turns it off: three seconds pass without the dialog.
		hint.SetActionEnable();
		Engine.Run(3f);
		Assert.False(hint.obj_Dialog_Action.activeSelf);
		// The second call turns it back on, and the 1 s startDelayTime is waited again in full:
		// 0.9 s is too soon, 1.1 s is enough.
		hint.SetActionEnable();
		Engine.Run(0.9f);
		Assert.False(hint.obj_Dialog_Action.activeSelf);
		Engine.Run(0.2f);
		Assert.True(hint.obj_Dialog_Action.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-shake-hint

	[Fact]
	public void job_fx_shake_hint()
	{
		Scene.Fresh();
		GameObject a = Obj("A"), b = Obj("B");
		var hint = Obj("Hint").AddComponent<ObjectsShaker>();
		hint.obj_Target = new[] { a, b };
		hint.obj_Collider = new Collider[] { Scene.Box("SlotA", Vector3.zero).collider, Scene.Box("SlotB", Vector3.one).collider };
		hint.obj_Dialog_Action = Obj("Dialog", false);
		// 0.5 s start wait, 0.1 s swings of ±10, one swing per round, 1 s between rounds.
		hint.startDelayTime = 0.5f; hint.actionTime = 0.5f; hint.speed = 0.1f; hint.rotation = 10f; hint.totalCount = 1; hint.delayTime = 1f;
		// 1.6 s covers the start wait and one round, after which both A and B have gone -10, +10
		// and back to 0, and the dialog is shown.
		List<float>[] round1 = Swings(1.6f, Yaw, a, b);
		Assert.True(hint.obj_Dialog_Action.activeSelf);
		Assert.Equal(new[] { 0f, -10f, 10f, 0f }, round1[0]);
		Assert.Equal(new[] { 0f, -10f, 10f, 0f }, round1[1]);
		// B is solved (its slot goes away): the next round rocks only A.
		hint.obj_Collider[1].gameObject.SetActive(false);
		List<float>[] round2 = Swings(2.5f, Yaw, a, b);
		Assert.Equal(new[] { 0f, -10f, 10f, 0f }, round2[0]);
		Assert.Equal(new[] { 0f }, round2[1]);

		// Effect_SelectLeading rocks only a target whose collision object is still active.
		GameObject c = Obj("C"), d = Obj("D");
		var lead = Obj("Lead").AddComponent<Effect_SelectLeading>();
		// SlotD starts inactive, so D is already treated as done.
		lead.obj_Target = new[] { c, d }; lead.obj_Collision = new[] { Obj("SlotC"), Obj("SlotD", false) };
		lead.rotation = 10f; lead.speed = 0.1f; lead.delayTime = 1f; lead.totalCount = 1;
		// Over 12 s, C is rocked at least once and D never moves.
		List<float>[] led = Swings(12f, Yaw, c, d);
		Assert.Contains(-10f, led[0]);
		Assert.Equal(new[] { 0f }, led[1]);
		Scene.NoErrors();
	}

	[Fact]
	public void select_leading_keeps_hinting_while_an_item_is_left()
	{
		Scene.Fresh();
		GameObject c = Obj("C");
		var lead = Obj("Lead").AddComponent<Effect_SelectLeading>();
		lead.obj_Target = new[] { c, Obj("D"), Obj("E") };
		lead.obj_Collision = new[] { Obj("SlotC"), Obj("SlotD", false), Obj("SlotE", false) };
		lead.rotation = 10f; lead.speed = 0.1f; lead.delayTime = 0.5f; lead.totalCount = 1;
		// Many failed draws of D and E come first; C is still rocked later on.
		Engine.Run(30f);
		Assert.Contains(-10f, Swings(10f, Yaw, c)[0]);
		// Once C is solved too, the hint ends (C stays as it is, mid-swing or not).
		lead.obj_Collision[0].SetActive(false);
		Engine.Run(10f);
		// After C's slot goes off and 10 s pass, five more seconds show no change at all in C's
		// yaw.
		Assert.Single(Swings(5f, Yaw, c)[0]);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-scale-bob

	[Fact]
	public void job_fx_scale_bob()
	{
		Scene.Fresh();
		// Effect_ZoomInOut pulses between min and max.
		GameObject star = Obj("Star");
		var pulse = star.AddComponent<Effect_ZoomInOut>();
		pulse.speed = 1f; pulse.value_MinScale = 1f; pulse.value_MaxScale = 1.2f;
		// lo starts at 9, above any expected scale, so the first reading replaces it.
		float lo = 9f, hi = 0f;
		// 60 frames track the smallest and largest x scale seen.
		for (int i = 0; i < 60; i++) { Engine.Step(); lo = Mathf.Min(lo, star.transform.localScale.x); hi = Mathf.Max(hi, star.transform.localScale.x); }
		Assert.InRange(hi, 1.2f, 1.24f);
		Assert.True(lo < 1.05f);
		star.SendMessage("StopEffect");
		// StopEffect puts the scale back to exactly one.
		Assert.Equal(Vector3.one, star.transform.localScale);

		// ZoomInOut.Action: an elastic pop toward `scale` and back, `number` times.
		GameObject bee = Obj("Bee");
		var zoom = bee.AddComponent<ZoomInOut>();
		Engine.Step();
		zoom.Action();
		float off = 0f;
		// Over nine frames the scale leaves 1 by more than 0.05, then 0.1 s later it is back near
		// one.
		for (int i = 0; i < 9; i++) { Engine.Step(); off = Mathf.Max(off, Mathf.Abs(bee.transform.localScale.x - 1f)); }
		Assert.True(off > 0.05f);
		Engine.Run(0.1f);
		Near(Vector3.one, bee.transform.localScale);

		// Effect_Spring pops x,y from 0 to 1.
		GameObject pop = Obj("Pop");
		var spring = Obj("Spring").AddComponent<Effect_Spring>();
		spring.myGameObject = pop;
		spring.StartEffect();
		// StartEffect sets the scale to 0 at once, and by 0.6 s it is near one.
		Assert.Equal(0f, pop.transform.localScale.x);
		Engine.Run(0.6f);
		Near(Vector3.one, pop.transform.localScale);

		// AutoScaleSet_Blooming turns its targets on and scales them on enable.
		GameObject leaf = Obj("Leaf", false);
		GameObject holder = Obj("Holder", false);
		var auto = holder.AddComponent<AutoScaleSet_Blooming>();
		auto.targetObject = new[] { leaf }; auto.targetScale = new Vector3(2f, 2f, 2f); auto.delayTime = 0.2f; auto.playTime = 0.3f;
		// Fields are set while the holder is inactive, and switching it on shows the leaf at once.
		holder.SetActive(true);
		Assert.True(leaf.activeSelf);
		// 0.6 s covers the 0.2 s delay plus the 0.3 s play time, so the leaf reaches scale 2.
		Engine.Run(0.6f);
		Near(new Vector3(2f, 2f, 2f), leaf.transform.localScale);

		// Effect_UpDown bobs down by dis and back.
		GameObject fish = Obj("Fish");
		fish.AddComponent<Effect_UpDown>();
		Engine.Step();
		Engine.Run(0.5f);
		// With default settings the fish is at about -0.2 after 0.5 s and back at 0 after 1 s,
		// checked to one decimal.
		Assert.Equal(-0.2f, fish.transform.position.y, 1);
		Engine.Run(0.5f);
		Assert.Equal(0f, fish.transform.position.y, 1);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-alpha

	[Fact]
	public void job_fx_alpha()
	{
		Scene.Fresh();
		GameObject glass = Shown("Glass", Color.white);
		var change = Obj("Change").AddComponent<AlphaChange>();
		change.target = glass; change.alphaValue = 0.3f; change.shaderName = "Transparent/Diffuse";
		Engine.Step();
		// Alpha 0.3 and the named shader are applied after one frame.
		Assert.Equal(0.3f, glass.renderer.material.color.a, 3);
		Assert.Equal("Transparent/Diffuse", glass.renderer.material.shader.name);
		// The colour is reset to white by hand, and one frame later alpha is 0.3 again.
		glass.renderer.material.color = Color.white;
		Engine.Step();
		Assert.Equal(0.3f, glass.renderer.material.color.a, 3);

		GameObject ghost = Shown("Ghost", Color.red);
		var manager = Obj("Manager").AddComponent<AlphaManager>();
		manager.obj_Target = ghost; manager.value_Alpha = 0.5f; manager.delayTime = 0.5f;
		manager.gameObject.SendMessage("ActionStart");
		Engine.Run(0.4f);
		// At 0.4 s, before the 0.5 s delay, alpha is still 1.
		Assert.Equal(1f, ghost.renderer.material.color.a);
		Engine.Run(0.2f);
		// Only alpha changes; the red channel and the zero green and blue are kept.
		Assert.Equal(new Color(1f, 0f, 0f, 0.5f), ghost.renderer.material.color);

		GameObject mist = Shown("Mist", Color.white);
		var fade = Obj("Fade").AddComponent<Effect_Fade_Out>();
		fade.target = mist; fade.speed = 2f; fade.delayTime = 0.3f;
		Engine.Run(0.25f);
		// At 0.25 s alpha is 1 − 2 × 0.25 = 0.5.
		Assert.Equal(0.5f, mist.renderer.material.color.a, 1);
		Engine.Run(0.4f);
		// By 0.65 s alpha is exactly 0, not negative.
		Assert.Equal(0f, mist.renderer.material.color.a);
		// ActionStart re-arms it after delayTime.
		mist.renderer.material.color = Color.white;
		fade.gameObject.SendMessage("ActionStart");
		// This time the fade waits: at 0.25 s, inside the 0.3 s delay, alpha is still 1, and by
		// 0.95 s it is 0.
		Engine.Run(0.25f);
		Assert.Equal(1f, mist.renderer.material.color.a);
		Engine.Run(0.7f);
		Assert.Equal(0f, mist.renderer.material.color.a);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-tint

	[Fact]
	public void job_fx_tint()
	{
		Scene.Fresh();
		GameObject apple = Shown("Apple", Color.red);
		var fail = Obj("Fail").AddComponent<Fail_Action_Object_RGB>();
		// alphaValue is on a 0–255 scale: 128 shows up as an alpha of 128/255.
		fail.itemObj = apple; fail.delayTime = 0.5f; fail.alphaValue = 128f;
		fail.gameObject.SendMessage("ActionStart", 0);
		Engine.Run(0.4f);
		// Nothing changes before the 0.5 s delay.
		Assert.Equal(Color.red, apple.renderer.material.color);
		Engine.Run(0.2f);
		// Argument 0 gives grey 64/255 on each colour channel with alpha 128/255.
		Assert.Equal(new Color(64 / 255f, 64 / 255f, 64 / 255f, 128 / 255f), apple.renderer.material.color);
		fail.gameObject.SendMessage("ActionStart", 1);
		Engine.Run(0.6f);
		// Argument 1 gives a red channel of 128/255.
		Assert.Equal(128 / 255f, apple.renderer.material.color.r, 4);

		GameObject lamp = Shown("Lamp", Color.white);
		var glow = Obj("Glow").AddComponent<RGBA_Animation_glow>();
		// min 0.5: over 60 frames green swings between 0.5 and 1.
		glow.targetObject = lamp; glow.min = 0.5f; glow.speed = 0.05f;
		float lo = 1f, hi = 0f;
		for (int i = 0; i < 60; i++) { Engine.Step(); float v = lamp.renderer.material.color.g; lo = Mathf.Min(lo, v); hi = Mathf.Max(hi, v); }
		Assert.Equal(0.5f, lo, 3);
		Assert.Equal(1f, hi, 3);

		GameObject leaf = Shown("Leaf", Color.white);
		var shader = Obj("Shader").AddComponent<MaterialShaderController>();
		shader.target = leaf; shader.delayTime = 0.3f;
		shader.gameObject.SendMessage("ActionStart");
		Engine.Run(0.4f);
		// The shader is swapped once ActionStart's 0.3 s delay has passed.
		Assert.Equal("Unlit/Transparent Cutout", leaf.renderer.material.shader.name);

		var picture = new Texture2D(2, 2);
		GameObject frame = Shown("Frame", Color.white);
		GameObject holder = Obj("Holder", false);
		var tex = holder.AddComponent<TextureManager>();
		tex.obj_Texture = picture; tex.obj_Target = new[] { frame };
		// Switching the holder on applies the texture; Assert.Same checks it is the very object
		// assigned.
		holder.SetActive(true);
		Assert.Same(picture, frame.renderer.material.mainTexture);
		Scene.NoErrors();
	}

	[Fact]
	public void fail_tint_skips_a_missing_item()
	{
		Scene.Fresh();
		// itemObj is left unset, and ActionStart with both arguments must still log no errors.
		var fail = Obj("Fail").AddComponent<Fail_Action_Object_RGB>();
		fail.gameObject.SendMessage("ActionStart", 0);
		fail.gameObject.SendMessage("ActionStart", 1);
		Engine.Run(0.2f);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-anim

	[Fact]
	public void job_fx_anim()
	{
		Scene.Fresh();
		GameObject flower = Obj("Flower");
		Animation anim = flower.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("bloom", 2f), "bloom");
		var speed = flower.AddComponent<SetAnimationSpeed_BloomingLIB>();
		// setSpeed 0.5 is applied to the clip named in animationName after one frame.
		speed.animationName = "bloom"; speed.setSpeed = 0.5f;

		GameObject dancer = Obj("Dancer");
		Animator animator = dancer.AddComponent<Animator>();
		var on = Obj("On").AddComponent<animatorOn>();
		// Both components act on the dancer: off at first, and on again after time = 1.
		on.obj = dancer; on.time = 1f;
		var off = Obj("Off").AddComponent<animatorOff>();
		off.obj = dancer;
		Engine.Step();
		Assert.Equal(0.5f, anim["bloom"].speed);
		Assert.False(animator.enabled);
		Engine.Run(1f);
		Assert.True(animator.enabled);

		GameObject belt = Obj("Belt");
		belt.AddComponent<Animation>().AddClip(new AnimationClip("conveyorblet_001_ani", 1f, WrapMode.Loop), "conveyorblet_001_ani");
		var conveyor = belt.AddComponent<ConveyorBeltAnimationMgr>();
		conveyor.playConveyorBeltAni();
		Engine.Step();
		// playConveyorBeltAni plays a clip under this exact name, so the belt's clip is added
		// under it.
		Assert.True(belt.animation.IsPlaying("conveyorblet_001_ani"));
		conveyor.stopConveyorBeltAni();
		// The stop is checked right away, without a frame in between.
		Assert.False(belt.animation.isPlaying);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- fx-guide-hand

	static TouchGuideHandConroller_BloomingLIB GuideHands(out hand_TouchGuideHand_BloomingLIB hand, bool handActive = true)
	{
		// The guide is built inactive and switched on only after all fields are set.
		GameObject guide = Obj("Guide", false);
		GameObject h = Obj("Hand", handActive, guide.transform);
		hand = h.AddComponent<hand_TouchGuideHand_BloomingLIB>();
		hand.parent = guide.transform;
		hand.fingerImg = new[] { Obj("Up", false, h.transform), Obj("Down", false, h.transform) };
		var ctl = guide.AddComponent<TouchGuideHandConroller_BloomingLIB>();
		// aniTime 0.3 between finger swaps, with two presses.
		ctl.handIcon = new[] { h }; ctl.aniTime = 0.3f; ctl.repeatCount = 2;
		guide.SetActive(true);
		return ctl;
	}

	[Fact]
	public void job_fx_guide_hand()
	{
		Scene.Fresh();
		var ctl = GuideHands(out var hand);
		GameObject up = hand.fingerImg[0], down = hand.fingerImg[1];
		Engine.Step();
		// After one frame the up finger shows; after 0.4 s the down finger; after another 0.3 s
		// the up finger again.
		Assert.True(up.activeSelf); Assert.False(down.activeSelf);
		Engine.Run(0.4f);
		Assert.False(up.activeSelf); Assert.True(down.activeSelf);
		Engine.Run(0.3f);
		Assert.True(up.activeSelf); Assert.False(down.activeSelf);
		// Two presses (4 swaps), then the hand stops and asks the controller to End.
		Engine.Run(1f);
		Assert.False(ctl.gameObject.activeSelf);
		Assert.False(up.activeSelf || down.activeSelf);

		// Ver2: the hand presses, slides from start to end, releases, then shows onComplete and goes off.
		GameObject root = Obj("GuideV2", false);
		var v2 = root.AddComponent<GuideHand_Ver2_Controller>();
		v2.startPointObject = Obj("Start"); v2.startPointObject.transform.position = new Vector3(-2f, 0f, 0f);
		v2.endPointObject = Obj("End"); v2.endPointObject.transform.position = new Vector3(2f, 1f, 0f);
		v2.moveHandObject = Obj("HandV2"); v2.upFingerObject = Obj("UpV2", false); v2.downFingerObject = Obj("DownV2", false);
		v2.onComplete = Obj("Next", false); v2.speed = 0.5f; v2.repeatCount = 1;
		root.SetActive(true);
		// Two frames after enabling, the start marker is hidden, the up finger shows and the hand
		// sits at the start point.
		Engine.Step(2);
		Assert.False(v2.startPointObject.activeSelf);
		Assert.True(v2.upFingerObject.activeSelf);
		Assert.Equal(new Vector3(-2f, 0f, 0f), v2.moveHandObject.transform.position);
		Engine.Run(0.25f);
		Assert.True(v2.downFingerObject.activeSelf);
		// speed 0.5: by 1.35 s the hand has reached the end point.
		Engine.Run(1.1f);
		Near(new Vector3(2f, 1f, 0f), v2.moveHandObject.transform.position);
		Engine.Run(0.6f);
		Assert.True(v2.onComplete.activeSelf);
		Assert.False(root.activeSelf);
		// repeatCount is still 1 after the play.
		Assert.Equal(1, v2.repeatCount);
		v2.moveHandObject.transform.position = Vector3.zero;
		// The hand is moved away first, so its return to (-2, 0, 0) shows the play restarted.
		root.SetActive(true);                      // enabled again: it plays from the start once more
		Engine.Step(2);
		Assert.Equal(new Vector3(-2f, 0f, 0f), v2.moveHandObject.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void guide_hand_tap_dismisses_and_inactive_hands_get_nothing()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// This hand starts inactive; in one second neither finger is ever shown.
		var ctl = GuideHands(out var hand, handActive: false);
		Engine.Run(1f);
		Assert.False(hand.fingerImg[0].activeSelf || hand.fingerImg[1].activeSelf);
		var ctl2 = GuideHands(out var hand2);
		Engine.Run(0.4f);
		// A click at a corner point turns off both guides, including the first, whose hand never
		// played, and hides the second hand's fingers.
		Engine.Click(new Vector2(10f, 10f));
		Assert.False(ctl.gameObject.activeSelf);
		Assert.False(ctl2.gameObject.activeSelf);
		Assert.False(hand2.fingerImg[0].activeSelf || hand2.fingerImg[1].activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- layout-align

	[Fact]
	public void job_layout_align()
	{
		// Each tuple pairs a screen size with the x it should give: 4:3 gives 4, 16:10 gives 3,
		// 16:9 gives 2, and the portrait 768 × 1024 gives the default 1.
		foreach (var (w, h, x) in new[] { (1024, 768, 4f), (1280, 800, 3f), (1280, 720, 2f), (768, 1024, 1f) })
		{
			Scene.Fresh();
			Screen.SetResolution(w, h, true);
			GameObject button = Obj("Button");
			button.transform.position = new Vector3(9f, 2f, 1f);
			var align = Obj("Align").AddComponent<RightAlignment_BloomingLIB>();
			align.alignmentObject = new[] { button };
			align.resolution_Default = 1f; align.resolution_16x9 = 2f; align.resolution_16x10 = 3f; align.resolution_4x3 = 4f;
			Engine.Step();
			// Only x is replaced; y = 2 and z = 1 are kept.
			Assert.Equal(new Vector3(x, 2f, 1f), button.transform.position);
		}
		Scene.NoErrors();
	}
}

// Mini-games lv1 review (3rd C2, 4th C2 to C4), S101_C0, s104c2, s104c3, s105c0 to s105c3 and epS204C1 (run
// and jump), each run from its entry class as a scene joins it, then the rules and error paths they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// Stands in for the scene's objects whose scripts are not in the tree (action items and the like):
// records each message it gets.
public class ActionItemMessages : MonoBehaviour
{
	public List<string> got = new List<string>();
	public void ActionStart() { got.Add("ActionStart"); }
	public void PlayDisable() { got.Add("PlayDisable"); }
}

public class MiniGames5Tests
{
	static ActionItemMessages Log(string name) { return new GameObject(name).AddComponent<ActionItemMessages>(); }

	// A component added to an inactive object gets its fields before Awake, as a scene's do.

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.playOnAwake = false;
		a.clip = AudioClip.Create(clip, 4410, 1, 44100, false);
		return a;
	}

	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

	static int Alive(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

	// ---------------------------------------------------------------- lv1_review_3rd_c2

	// Pieces at (-3, 2i), their goals at (3, 2i), dragged by a Touch_Controller_Multi.
	static GameController_lv1_Review_3rd_C2 Pieces(int n)
	{
		Camera cam = Scene.MainCamera();
		var game = new GameObject("GameController").AddComponent<GameController_lv1_Review_3rd_C2>();
		game.DISTANCEVALUE = 1f;
		game.endDialog = Obj("EndDialog", false);
		game.dragObject = new GameObject[n]; game.successPoint = new GameObject[n];
		var touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
		touch.game_Controller = game.gameObject; touch.targetCamera = cam;
		for (int i = 0; i < n; i++)
		{
			var drag = (game.dragObject[i] = Scene.Box("Piece" + i, new Vector3(-3f, 2f * i, 0f))).AddComponent<DragObject_lv1_Review_3rd_C2>();
			drag.moveSpeed = 0.5f; drag.gameController = game.gameObject;
			drag.basePosition = Obj("Base" + i).transform; drag.basePosition.position = drag.transform.position;
			var goal = (game.successPoint[i] = Obj("Goal" + i)).AddComponent<SuccessPoint_lv1_Review_3rd_C2>();
			goal.transform.position = new Vector3(3f, 2f * i, 0f);
			goal.successObject = Obj("Success", false, goal.transform); goal.guideObject = Obj("Guide", true, goal.transform);
		}
		Engine.Step();
		return game;
	}

	static void Drop(GameObject piece, Vector3 at) { DragTo(piece, at); Engine.Step(); } // the ended touch still counts on its frame

	[Fact]
	public void job_lv1_review_3rd_c2()
	{
		Scene.Fresh();
		var game = Pieces(2);
		GameObject piece = game.dragObject[0];
		var goal = game.successPoint[0].GetComponent<SuccessPoint_lv1_Review_3rd_C2>();
		// Dropped on another piece's goal: it glides home.
		Drop(piece, new Vector3(3f, 2f, 0f));
		Engine.Run(0.6f);
		Near(new Vector3(-3f, 0f, 0f), piece.transform.position);
		// Dropped near its own goal: it glides in, not grabbable meanwhile, then goes; the goal shows success.
		Drop(piece, new Vector3(2.5f, 0.5f, 0f));
		Assert.False(piece.GetComponent<Collider>().enabled);
		Assert.False(goal.successObject.activeSelf);
		Engine.Run(0.6f);
		Near(new Vector3(3f, 0f, 0f), piece.transform.position);
		Assert.False(piece.activeSelf);
		Assert.True(goal.successObject.activeSelf);
		Assert.False(goal.guideObject.activeSelf);
		Assert.False(game.endDialog.activeSelf);
		// The last piece on its goal ends the game.
		Drop(game.dragObject[1], new Vector3(3f, 2f, 0f));
		Engine.Run(0.6f);
		Assert.True(game.endDialog.activeSelf);
		Assert.False(Logged("no receiver"));
		Scene.NoErrors();
	}

	[Fact]
	public void lv1_review_3rd_c2_goal_without_point()
	{
		Scene.Fresh();
		var game = Pieces(1);
		// No success point: the piece still goes and the game advances.
		game.dragObject[0].SendMessage("GotoTargetPosition", Vector3.zero);
		Engine.Run(0.6f);
		Assert.False(game.dragObject[0].activeSelf);
		Assert.True(game.endDialog.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- lv1_review_4th_c2

	class Paint { public GameController_lv1_Review_4th_C2 game; public GameObject board, panel; public Camera cam; }

	// Each picture's two dots lie at (-3, 3) and (-1, 3).
	static GameObject Picture(string name, GameObject game)
	{
		var picture = Obj(name).AddComponent<GuideDotObject_lv1_Review_4th_C2>();
		picture.gameController = game;
		picture.guideDot = new[] { -3f, -1f }.Select(x => Scene.Box("dot", new Vector3(x, 3f, 0f), picture.transform).transform).ToArray();
		return picture.gameObject;
	}

	static bool[] Dots(GameObject picture) { return picture.GetComponent<GuideDotObject_lv1_Review_4th_C2>().guideDot.Select(d => d.gameObject.activeSelf).ToArray(); }

	static void PaintDots(Camera cam) { Engine.Drag(ScreenOf(cam, new Vector3(-3f, 3f, 0f)), ScreenOf(cam, new Vector3(-1f, 3f, 0f))); }

	static Paint PaintScene()
	{
		var p = new Paint();
		p.cam = Scene.MainCamera();
		p.panel = Obj("WaitingPanel", false);
		var waiting = new GameObject("Waiting").AddComponent<WaitingMessage2>();
		waiting.waitingPanel = p.panel; waiting.waitingTime = 2f;
		p.board = Obj("Board");
		var painter = Obj("Painter", true, p.board.transform).AddComponent<Painter_lv1_Review_4th_C2>();
		painter.paintRange = 0.5f;
		p.game = new GameObject("GameController").AddComponent<GameController_lv1_Review_4th_C2>();
		p.game.waitingMessageObject = waiting; p.game.moveTargetObject = p.board; p.game.targetCamera = p.cam;
		p.game.painter = painter.gameObject;
		p.game.paintPlan = new[] { "owl", "pig", "rabbit" }.Select(n => Picture(n, p.game.gameObject)).ToArray();
		p.game.completeAction = Objs("animal", 5);
		p.game.endDialog = Obj("EndDialog", false);
		Engine.Step();
		return p;
	}

	[Fact]
	public void job_lv1_review_4th_c2()
	{
		Scene.Fresh();
		Paint p = PaintScene();
		p.game.gameObject.SendMessage("EnableInput");
		p.game.gameObject.SendMessage("ChangePaintPlan", "pig");
		// Idle: the waiting panel shows; a press hides it and the board follows the mouse at z -1.
		Engine.Run(2.1f);
		Assert.True(p.panel.activeSelf);
		Engine.MouseDown(ScreenOf(p.cam, new Vector3(1f, 1f, 0f))); Engine.Step();
		Assert.False(p.panel.activeSelf);
		Engine.MouseMove(ScreenOf(p.cam, new Vector3(3f, -2f, 0f))); Engine.Step();
		Near(new Vector3(3f, -2f, -1f), p.board.transform.position);
		Engine.MouseUp(); Engine.Step();
		Engine.MouseMove(ScreenOf(p.cam, new Vector3(0f, 0f, 0f))); Engine.Step();
		Near(new Vector3(3f, -2f, -1f), p.board.transform.position);
		Engine.Run(2.1f);
		Assert.True(p.panel.activeSelf);
		// The pen painted along the pig's dots clears them, not the owl's; a second picture done shows an animal.
		PaintDots(p.cam);
		Assert.Equal(new[] { false, false }, Dots(p.game.paintPlan[1]));
		Assert.Equal(new[] { true, true }, Dots(p.game.paintPlan[0]));
		Assert.DoesNotContain(p.game.completeAction, a => a.activeSelf);
		p.game.ChangePaintPlan("rabbit");
		PaintDots(p.cam);
		Assert.Equal(new[] { false, false, true, false, false }, p.game.completeAction.Select(a => a.activeSelf));
		p.game.End();
		Assert.True(p.game.endDialog.activeSelf);
		Assert.False(Logged("no receiver"));
		Scene.NoErrors();
	}

	[Fact]
	public void lv1_review_4th_c2_rules()
	{
		Scene.Fresh();
		Paint p = PaintScene();
		// Input off: a drag does not move the board.
		Engine.Drag(ScreenOf(p.cam, Vector3.zero), ScreenOf(p.cam, new Vector3(2f, 2f, 0f)));
		Near(Vector3.zero, p.board.transform.position);
		// An unknown plan leaves the painter on its picture.
		p.game.ChangePaintPlan("owl");
		p.game.ChangePaintPlan("cat");
		p.game.EnableInput();
		PaintDots(p.cam);
		Assert.Equal(new[] { false, false }, Dots(p.game.paintPlan[0]));
		// DisableInput stops a drag in progress.
		Engine.MouseDown(ScreenOf(p.cam, Vector3.zero)); Engine.Step();
		p.game.DisableInput();
		Engine.MouseMove(ScreenOf(p.cam, new Vector3(2f, 2f, 0f))); Engine.Step();
		Assert.True(p.board.transform.position.x < 0.1f);
		Engine.MouseUp(); Engine.Step();
		// A picture with a dot still shown is not complete.
		var picture = new GameObject("Picture").AddComponent<GuideDotObject_lv1_Review_4th_C2>();
		picture.gameController = p.game.gameObject;
		picture.guideDot = new[] { Obj("dot", false).transform, Obj("dot").transform };
		for (int n = 0; n < 3; n++) picture.IsComplete();
		Assert.DoesNotContain(p.game.completeAction, a => a.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- lv1_review_4th_c3

	class Wheels { public GameController_lv1_Review_4th_C3 game; public QuestionManager_lv1_Review_4th_C3 questions; public AzzleBox_lv1_Review_4th_C3[] boards; public Camera cam; }

	static Wheels WheelScene()
	{
		var w = new Wheels();
		w.cam = Scene.MainCamera();
		w.game = new GameObject("GameController").AddComponent<GameController_lv1_Review_4th_C3>();
		w.game.distancePoint = Obj("AnswerSpot").transform;
		w.game.distancePoint.position = new Vector3(0f, 3f, 0f);
		w.game.DISTANCEVALUE = 1f;
		w.game.failDialog = Obj("FailDialog", false);
		w.game.soundFail = Obj("SoundFail", false);
		w.game.successAction = Objs("Success", 3);
		var touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
		touch.game_Controller = w.game.gameObject; touch.targetCamera = w.cam;
		w.boards = new AzzleBox_lv1_Review_4th_C3[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject board = Scene.Box("Board" + i, new Vector3(-3f + 3f * i, -2f, 0f));
			board.tag = "Player";
			GameObject loop = Obj("Loop", true, board.transform);
			var scale = loop.AddComponent<ScaleLoopBox_lv1_Review_4th_C3>();
			scale.box = new[] { Obj("Wheel", true, board.transform) };
			scale.defaultScale = Vector3.one; scale.targetScale = Vector3.one * 1.5f; scale.playTime = 0.3f;
			var box = w.boards[i] = board.AddComponent<AzzleBox_lv1_Review_4th_C3>();
			box.alphabet = Enumerable.Range(0, 26).Select(n => Obj("Letter" + n, false, board.transform).transform).ToArray();
			box.scaleLoop = loop; box.baseVector3 = board.transform.localPosition; box.moveSpeed = 0.5f;
		}
		w.questions = new GameObject("QuestionManager").AddComponent<QuestionManager_lv1_Review_4th_C3>();
		w.questions.azzleBox = w.boards.Select(b => b.transform).ToArray();
		Engine.Step();
		return w;
	}

	static int[] Letters(AzzleBox_lv1_Review_4th_C3 b) { return Enumerable.Range(0, 26).Where(n => b.alphabet[n].gameObject.activeSelf).ToArray(); }

	static void DropOn(Camera cam, GameObject board, Vector3 at, System.Action held = null)
	{
		Engine.MouseDown(Engine.ScreenPointOf(board)); Engine.Step();
		Engine.MouseMove(ScreenOf(cam, at)); Engine.Step(6);
		if (held != null) held();
		Engine.MouseUp(); Engine.Step(2); // the ended touch still counts on its frame
	}

	[Fact]
	public void job_lv1_review_4th_c3()
	{
		Scene.Fresh();
		Wheels w = WheelScene();
		w.questions.SendMessage("NextQuestion");
		// One board shows the asked letter (D) and is the answer; the two others show one other letter each.
		var right = w.boards.Single(b => b.GetIsCorrectAnswer());
		Assert.Equal(new[] { 3 }, Letters(right));
		foreach (var b in w.boards.Where(b => b != right))
		{
			Assert.Single(Letters(b));
			Assert.NotEqual(3, Letters(b)[0]);
		}
		Assert.Equal(2, w.boards.Where(b => b != right).Select(b => Letters(b)[0]).Distinct().Count());
		// Held over the answer spot, its wheel pulses; dropped there, it rises 10 and an animal comes.
		Transform wheel = right.transform.Find("Wheel");
		DropOn(w.cam, right.gameObject, new Vector3(0f, 3f, 0f), () => Assert.True(wheel.localScale.x > 1.05f));
		Near(new Vector3(0f, 13f, 0f), right.transform.position);
		Assert.True(w.game.successAction[0].activeSelf);
		Assert.False(w.game.successAction[1].activeSelf);
		Assert.False(w.game.soundFail.activeSelf);
		Engine.Run(1f);
		Assert.Equal(1f, wheel.localScale.x, 2);
		// The next question asks I.
		foreach (var b in w.boards) b.ReSet();
		w.questions.NextQuestion();
		Assert.Equal(new[] { 8 }, Letters(w.boards.Single(b => b.GetIsCorrectAnswer())));
		Scene.NoErrors();
	}

	[Fact]
	public void lv1_review_4th_c3_wrong_or_out_of_range()
	{
		Scene.Fresh();
		Wheels w = WheelScene();
		w.questions.NextQuestion();
		var right = w.boards.Single(b => b.GetIsCorrectAnswer());
		var wrong = w.boards.First(b => b != right);
		Vector3 home = wrong.transform.position;
		// A wrong board on the spot: fail sound and dialog, and it glides home with its collider off.
		DropOn(w.cam, wrong.gameObject, new Vector3(0f, 3f, 0f));
		Assert.True(w.game.soundFail.activeSelf);
		Assert.True(w.game.failDialog.activeSelf);
		Assert.False(wrong.GetComponent<Collider>().enabled);
		Engine.Run(0.6f);
		Near(home, wrong.transform.position);
		Assert.True(wrong.GetComponent<Collider>().enabled);
		// The right board dropped out of range: the fail sound only, and back home.
		w.game.failDialog.SetActive(false); w.game.soundFail.SetActive(false);
		home = right.transform.position;
		DropOn(w.cam, right.gameObject, new Vector3(2f, 0f, 0f));
		Assert.True(w.game.soundFail.activeSelf);
		Assert.False(w.game.failDialog.activeSelf);
		Engine.Run(0.6f);
		Near(home, right.transform.position);
		Assert.DoesNotContain(w.game.successAction, a => a.activeSelf);
		// A board not tagged Player is not judged.
		w.game.soundFail.SetActive(false);
		wrong.tag = "Untagged";
		DropOn(w.cam, wrong.gameObject, new Vector3(0f, 3f, 0f));
		Assert.False(w.game.soundFail.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- lv1_review_4th_c4

	static Gimmick_lv1_Review_4th_C4 Band(Camera cam)
	{
		var gimmick = new GameObject("GameController").AddComponent<Gimmick_lv1_Review_4th_C4>();
		gimmick.sound = new[] { Obj("cymbals_sound", false), Obj("guitar_sound", false), Obj("drum_sound", false) };
		gimmick.effect = new[] { Obj("cymbals_effect", false), Obj("guitar_effect", false), Obj("drum_effect", false) };
		var touch = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
		touch.game_Controller = gimmick.gameObject; touch.targetCamera = cam;
		return gimmick;
	}

	static Object_lv1_Review_4th_C4 Instrument(string name, float x)
	{
		GameObject go = Scene.Box(name, new Vector3(x, 0f, 0f));
		go.tag = "UFO";
		var o = go.AddComponent<Object_lv1_Review_4th_C4>();
		o.orignalScale = Vector3.one; o.targetScale = Vector3.one * 1.5f;
		return o;
	}

	[Fact]
	public void job_lv1_review_4th_c4()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var gimmick = Band(cam);
		var drum = Instrument("gold_drum_03", 2f);
		// A tap on the drum: it swells to its target size in 0.2 s, a new beat sound and effect come.
		Scene.Tap(drum.gameObject); Engine.Step();
		Assert.Equal(2, gimmick.touchNumber);
		Assert.Equal(1, Alive("drum_sound(Clone)"));
		Assert.Equal(1, Alive("drum_effect(Clone)"));
		Engine.Run(0.15f);
		Assert.True(drum.transform.localScale.x > 1.4f);
		// A second tap while it pulses: another sound and effect, but the pulse is not restarted.
		Scene.Tap(drum.gameObject); Engine.Step();
		Assert.Equal(2, Alive("drum_sound(Clone)"));
		Assert.Equal(2, Alive("drum_effect(Clone)"));
		Assert.False(gimmick.sound[2].activeSelf);
		Engine.Run(0.2f);
		Assert.Equal(1f, drum.transform.localScale.x, 2);
		Assert.False(drum.GetSelected());
		Scene.NoErrors();
	}

	[Fact]
	public void lv1_review_4th_c4_scene_sounds_and_other_tags()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var gimmick = Band(cam);
		// The guitar plays its scene sound object; no copy of it is made.
		var guitar = Instrument("gold_guitar_02", -2f);
		Scene.Tap(guitar.gameObject); Engine.Step();
		Assert.True(gimmick.sound[1].activeSelf);
		Assert.Equal(0, Alive("guitar_sound(Clone)"));
		Assert.Equal(1, Alive("guitar_effect(Clone)"));
		// An instrument not tagged UFO is ignored.
		var drum = Instrument("gold_drum_03", 2f);
		drum.tag = "Untagged";
		Scene.Tap(drum.gameObject); Engine.Step();
		Engine.Step(3);
		Assert.Equal(0, Alive("drum_sound(Clone)"));
		Assert.Equal(1f, drum.transform.localScale.x);
		Assert.Equal(1, gimmick.touchNumber);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s101_c0

	class Check { public CbGameItem_Main_S101_C0 game; public CbCheckItem02_S101_C0 item; public CbMiniGameMgr mgr; public ActionItemMessages start, end, waiting, mgrEnd, mgrFail; public GameObject icon; }

	static Check CheckScene()
	{
		var c = new Check();
		Scene.MainCamera();
		GameObject mgrGo = new GameObject("MiniGameMgr") { tag = "MiniGameMgr" };
		c.mgr = mgrGo.AddComponent<CbMiniGameMgr>();
		c.mgrEnd = Log("MgrEnd"); c.mgrFail = Log("MgrFail");
		c.mgr.endActionItem = c.mgrEnd.gameObject; c.mgr.failActionItem = c.mgrFail.gameObject;
		c.icon = Obj("Icon");
		c.item = Wired<CbCheckItem02_S101_C0>(Scene.Box("CheckItem", Vector3.zero), i => { i.syncedIcon = c.icon; i.checkCollisionItems = new GameObject[0]; });
		c.start = Log("Start"); c.end = Log("End"); c.waiting = Log("Waiting");
		c.game = Wired<CbGameItem_Main_S101_C0>(new GameObject("GameItem"), g =>
		{
			g.checkItems.Add(c.item.gameObject);
			g.startActionItem = c.start.gameObject; g.endActionItem = c.end.gameObject; g.waitingActionItem = c.waiting.gameObject;
			g.startDelayTime = 0.5f; g.nextStepWaitingTime = 2f; g.waitingDelayTime = 1f; g.successStepDelayTime = 0.5f;
		});
		return c;
	}

	[Fact]
	public void job_s101_c0()
	{
		Scene.Fresh();
		Check c = CheckScene();
		Assert.Equal(c.mgr, c.game.miniGameMgr);
		Assert.Equal(new[] { "ActionStart" }, c.start.got);
		// Idle: the waiting prompt comes after start delay + nextStepWaitingTime + waitingDelayTime.
		Engine.Run(3.3f);
		Assert.Empty(c.waiting.got);
		Engine.Run(0.4f);
		Assert.Equal(new[] { "ActionStart" }, c.waiting.got);
		// Press: the icon grows; release on the item: it shrinks back and the item is done.
		Engine.MouseDown(Engine.ScreenPointOf(c.item.gameObject)); Engine.Step();
		Assert.Equal(1.3f, c.icon.transform.localScale.x, 3);
		Engine.MouseUp(); Engine.Step();
		Assert.Equal(1f, c.icon.transform.localScale.x, 3);
		Assert.False(c.item.gameObject.activeSelf);
		Assert.Empty(c.end.got);
		Engine.Run(0.6f);
		Assert.Equal(new[] { "ActionStart" }, c.end.got);
		Assert.Equal(1, c.mgr.countSuccess);
		Assert.Equal(new[] { "ActionStart" }, c.mgrEnd.got);
		Scene.NoErrors();
	}

	[Fact]
	public void s101_c0_slide_off_pause_and_failure()
	{
		Scene.Fresh();
		Check c = CheckScene();
		Engine.Run(0.6f);
		// Pressed on the item, released elsewhere: no success.
		Engine.MouseDown(Engine.ScreenPointOf(c.item.gameObject)); Engine.Step();
		Engine.MouseMove(new Vector2(10f, 10f)); Engine.Step();
		Engine.MouseUp(); Engine.Step();
		Assert.True(c.item.gameObject.activeSelf);
		Assert.Equal(1f, c.icon.transform.localScale.x, 3);
		// While paused, a press is ignored.
		Time.timeScale = 0f;
		Scene.Tap(c.item.gameObject);
		Time.timeScale = 1f;
		Assert.True(c.item.gameObject.activeSelf);
		Assert.Equal(1f, c.icon.transform.localScale.x, 3);
		// A failure reaches the manager and, with replay on, the item comes back.
		c.item.FailStep();
		Assert.False(c.item.gameObject.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal(1, c.mgr.countFail);
		Assert.Equal(new[] { "ActionStart" }, c.mgrFail.got);
		Assert.True(c.item.gameObject.activeSelf);
		Assert.Equal(0, c.mgr.countSuccess);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s104c2

	static s104C2_controller_iceberg_break Iceberg(int items, out CbActionItem_MoveObject[] found, out ActionItemMessages start, out ActionItemMessages end, out ActionItemMessages touch)
	{
		found = Enumerable.Range(0, items).Select(i => Obj(i < 3 ? "Key" + i : i == 3 ? "Box" : "Other" + i).AddComponent<CbActionItem_MoveObject>()).ToArray();
		ActionItemMessages s = start = Log("Start"), e = end = Log("End"), t = touch = Log("Touch");
		CbActionItem_MoveObject[] f = found;
		return Wired<s104C2_controller_iceberg_break>(new GameObject("Controller"), c =>
		{
			c.successActionItem = f.Select(l => l.gameObject).ToArray();
			c.itemTransform = Enumerable.Range(0, 6).Select(i => { Transform p = Obj("Spot" + i).transform; p.position = new Vector3(i, 2f, 0f); return p; }).ToArray();
			c.startActionItem = s.gameObject; c.endActionItem = e.gameObject; c.touchActionItem = t.gameObject;
		});
	}

	[Fact]
	public void job_s104c2()
	{
		Scene.Fresh();
		var game = Iceberg(4, out CbActionItem_MoveObject[] found, out ActionItemMessages start, out ActionItemMessages end, out ActionItemMessages touch);
		Engine.Step();
		Assert.Equal(new[] { "ActionStart" }, start.got);
		// Four finds reveal the three keys and the box, each once, at the spot of its find.
		for (int i = 0; i < 4; i++)
		{
			game.SendMessage("SetSuccessStep", i);
			Assert.Equal(i + 1, found.Count(f => f.posTarget != null));
			Assert.Equal(i == 3 ? 1 : 0, end.got.Count);
		}
		Engine.Run(0.6f);
		Assert.Equal(Enumerable.Range(0, 4).Select(i => new Vector3(i, 2f, 0f)), found.Select(f => f.transform.position).OrderBy(p => p.x));
		// After the end, finds are ignored; a touch still plays its action.
		game.SendMessage("SetSuccessStep", 4);
		Assert.Single(end.got);
		game.SendMessage("TouchEvent");
		Assert.Equal(new[] { "ActionStart" }, touch.got);
		Scene.NoErrors();
	}

	[Fact]
	public void s104c2_ends_only_with_three_keys_and_the_box()
	{
		Scene.Fresh();
		var game = Iceberg(6, out CbActionItem_MoveObject[] found, out ActionItemMessages start, out ActionItemMessages end, out ActionItemMessages touch);
		Engine.Step();
		for (int i = 0; i < 6 && end.got.Count == 0; i++)
		{
			// Before a find, the game has not ended; it ends on the find that completes keys + box.
			game.SetSuccessStep(i);
			bool all = found.Take(4).All(f => f.posTarget != null);
			Assert.Equal(all ? 1 : 0, end.got.Count);
		}
		Assert.Single(end.got);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s104c3

	class Ride { public s104C3_trigger_checker checker; public s104C3_background_manager road; public s104C3_game_manager manager; public s104C3_tunnel_select_game tunnels; public GameObject parent, cube, stop, effects; public ActionItemMessages wait, tunnelStart, tunnelOk, tunnelFail; }

	static Ride RideScene()
	{
		var r = new Ride();
		Camera cam = Scene.MainCamera();
		r.parent = Obj("Road");
		r.cube = Scene.Box("icecube", new Vector3(2f, 0f, 10f), r.parent.transform);
		r.stop = Scene.Box("stop", new Vector3(0f, 0f, 20f), r.parent.transform);
		r.stop.transform.localScale = new Vector3(20f, 1f, 1f);
		r.road = Wired<s104C3_background_manager>(new GameObject("Background"), b =>
		{
			b.backgroundParent = r.parent; b.backgroundChild = new[] { Obj("Ground0", true, r.parent.transform), Obj("Ground1", true, r.parent.transform) };
			b.se_moving = Sound(b.gameObject, "moving"); b.bBackgroundChange = true;
		});
		r.manager = new GameObject("Manager").AddComponent<s104C3_game_manager>();
		r.manager.backgroundMgr = r.road.gameObject;
		r.manager.controller_game = new[] { Obj("TunnelGame", false), Obj("TunnelGame2", false) };
		r.manager.icecube_obj = Objs("Reward", 3);
		r.tunnelStart = Log("TunnelStart"); r.tunnelOk = Log("TunnelOk"); r.tunnelFail = Log("TunnelFail");
		r.tunnels = Wired<s104C3_tunnel_select_game>(r.manager.controller_game[0], t =>
		{
			t.correctIndex = 1; t.cam = cam; t.manager = r.manager.gameObject;
			t.checkItem = Enumerable.Range(0, 3).Select(i => Scene.Box("Tunnel" + i, new Vector3(-3f + 3f * i, 3f, 0f), t.transform)).ToArray();
			t.startActionItem = r.tunnelStart.gameObject; t.successActionItem = r.tunnelOk.gameObject; t.failActionItem = r.tunnelFail.gameObject;
		});
		GameObject sled = Scene.Box("Snowmobile", Vector3.zero);
		sled.GetComponent<BoxCollider>().isTrigger = true;
		sled.AddComponent<Rigidbody>().isKinematic = true;
		r.wait = Log("Wait");
		r.effects = Obj("Effects");
		r.checker = sled.AddComponent<s104C3_trigger_checker>();
		r.checker.cam = cam; r.checker.snowmobile = sled; r.checker.manager = r.manager.gameObject; r.checker.waitActionItem = r.wait.gameObject;
		r.checker.eff_touch = Obj("Spark", false); r.checker.eff_touch_parent = r.effects;
		r.checker.stopCheckItemName = "stop"; r.checker.iceCheckItemName = "icecube";
		r.checker.iceCubeSuccessSound = Sound(sled, "ice_ok"); r.checker.iceCubeFailSound = Sound(r.effects, "ice_fail");
		Engine.Step();
		return r;
	}

	[Fact]
	public void job_s104c3()
	{
		Scene.Fresh();
		Ride r = RideScene();
		Assert.Contains("moving", Engine.SoundsPlayed);
		r.checker.SendMessage("TimerStart");
		// A tap on the ice cube: the success sound, the cube pulses, the snowmobile steers onto it.
		Scene.Tap(r.cube);
		Assert.Contains("ice_ok", Engine.SoundsPlayed);
		Assert.True(r.cube.transform.localScale.x > 1.01f);
		Engine.Run(0.3f);
		Assert.Equal(1f, r.cube.transform.localScale.x, 3);
		// The road scrolls the cube onto the snowmobile: it breaks with a spark left behind.
		Engine.Run(2f);
		Assert.Equal(2f, r.checker.transform.position.x, 2);
		Assert.True(r.cube == null);
		Assert.Equal(1, r.effects.transform.childCount);
		Assert.True(r.effects.transform.GetChild(0).gameObject.activeSelf);
		// At the stop marker: back to the start lane, the road stops and the tunnel game opens.
		Engine.Run(2.2f);
		Assert.True(r.stop == null);
		Assert.True(r.tunnels.gameObject.activeSelf);
		Assert.Equal(new[] { "ActionStart" }, r.tunnelStart.got);
		Engine.Run(1f);
		Assert.Equal(0f, r.checker.transform.position.x, 2);
		float z = r.parent.transform.position.z;
		Engine.Run(0.5f);
		Assert.Equal(z, r.parent.transform.position.z);
		// The right tunnel: the road goes on and the cube reward shows.
		Scene.Tap(r.tunnels.checkItem[1]);
		Assert.Equal(new[] { "ActionStart" }, r.tunnelOk.got);
		Assert.True(r.manager.icecube_obj[1].activeSelf);
		Vector2 at = Engine.ScreenPointOf(r.tunnels.checkItem[1]);
		Engine.Drag(at, at + new Vector2(6f, 0f));           // a finger sliding on it: no second success
		Assert.Equal(new[] { "ActionStart" }, r.tunnelOk.got);
		Engine.Run(0.5f);
		Assert.True(r.parent.transform.position.z < z - 1f);
		Assert.Empty(r.wait.got);
		Scene.NoErrors();
	}

	[Fact]
	public void s104c3_misses_and_repeats()
	{
		Scene.Fresh();
		Ride r = RideScene();
		r.road.AnimationStop();
		r.checker.delayWait = 1f;
		r.checker.TimerStart();
		// A repeat tap on a pulsing cube only resets the idle timer.
		Engine.Run(0.8f);
		Scene.Tap(r.cube);
		Scene.Tap(r.cube);
		Assert.Equal(2, Engine.SoundsPlayed.Count(n => n == "ice_ok"));
		Engine.Run(0.5f);
		Assert.Empty(r.wait.got);
		Engine.Run(0.6f);
		Assert.Equal(new[] { "ActionStart" }, r.wait.got);
		// With a mouse (not a phone), a tap on empty space plays the fail sound.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Engine.Click(new Vector2(5f, 5f));
		Assert.Contains("ice_fail", Engine.SoundsPlayed);
		// A wrong tunnel first: the fail action, then the right one gives no cube reward.
		r.manager.PlayNextStep();
		Engine.Step();
		Scene.Tap(r.tunnels.checkItem[2]);
		Assert.Equal(new[] { "ActionStart" }, r.tunnelFail.got);
		Scene.Tap(r.tunnels.checkItem[1]);
		Assert.Equal(new[] { "ActionStart" }, r.tunnelOk.got);
		Assert.DoesNotContain(r.manager.icecube_obj, c => c.activeSelf);
		Assert.True(r.road.bBackgroundChange);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s105c0

	class Pick { public touchManager_s105c0 game; public ActionItemMessages start, ok, fail, choice1, choice2, wait; public GameObject right, wrong, ufo, app, rock; }

	static GameObject Tagged(string name, string tag, float x)
	{
		GameObject go = Scene.Box(name, new Vector3(x, 0f, 0f));
		go.tag = tag;
		go.AddComponent<ActionItemMessages>(); go.AddComponent<TwinkleAction>();
		return go;
	}

	static Pick PickScene()
	{
		var p = new Pick();
		Camera cam = Scene.MainCamera();
		p.right = Tagged("Right", "Player", -4f); p.wrong = Tagged("Wrong", "CollisionBox", -2f);
		p.ufo = Tagged("Story1", "UFO", 0f); p.app = Tagged("Story2", "AppMgr", 2f); p.rock = Tagged("Rock", "Untagged", 4f);
		p.start = Log("Start"); p.ok = Log("Success"); p.fail = Log("Fail"); p.choice1 = Log("Choice1"); p.choice2 = Log("Choice2"); p.wait = Log("Wait");
		p.game = Wired<touchManager_s105c0>(new GameObject("TouchManager"), t =>
		{
			t.bStart = true; t.waitTime = 1f; t.cam = cam; t.bSaveData = true; t.saveName = "S105C0";
			t.allObj = new[] { p.right, p.wrong, p.ufo, p.app };
			t.startAction = p.start.gameObject; t.successAction = p.ok.gameObject; t.failAction = p.fail.gameObject;
			t.choiceAction1 = p.choice1.gameObject; t.choiceAction2 = p.choice2.gameObject; t.waitAction = p.wait.gameObject;
			t.guideHand = Obj("GuideHand", false); t.failSE = Sound(t.gameObject, "fail");
		});
		return p;
	}

	static List<string> Got(GameObject go) { return go.GetComponent<ActionItemMessages>().got; }

	[Fact]
	public void job_s105c0()
	{
		Scene.Fresh();
		Pick p = PickScene();
		Assert.Equal(new[] { "ActionStart" }, p.start.got);
		// Idle: the guide hand, the twinkles and the waiting action.
		Engine.Run(1.1f);
		Assert.True(p.game.guideHand.activeSelf);
		Assert.True(p.ufo.transform.localScale.x > 1f);
		Assert.Equal(new[] { "ActionStart" }, p.wait.got);
		// Press on the right one: it grows 20%, twinkles stop, the hand goes; release: success, saved 0.
		Engine.MouseDown(Engine.ScreenPointOf(p.right)); Engine.Step();
		Assert.Equal(1.2f, p.right.transform.localScale.x, 3);
		Assert.False(p.game.guideHand.activeSelf);
		Assert.Equal(new[] { "PlayDisable" }, Got(p.right));
		Assert.Equal(Vector3.one, p.ufo.transform.localScale);
		Engine.MouseUp(); Engine.Step();
		Assert.Equal(1f, p.right.transform.localScale.x, 3);
		Assert.Equal(new[] { "ActionStart" }, p.ok.got);
		Assert.Equal(0, PlayerPrefs.GetInt("S105C0", -1));
		// The game is over: no more picks, no more prompts.
		Scene.Tap(p.ufo);
		Engine.Run(1.1f);
		Assert.Empty(p.choice1.got);
		Assert.Single(p.wait.got);
		// The fade helper: after its delay, the colour and shader; ReturnAlphaValue gives white back.
		var fade = p.right.AddComponent<alphaAction_s105c0>();
		p.right.AddComponent<MeshRenderer>();
		fade.target = p.right; fade.shaderName = "Transparent/Diffuse"; fade.alphaValue = 0.3f; fade.delayTime = 0.5f;
		p.right.SendMessage("ActionStart");
		Engine.Run(0.3f);
		Assert.Equal(1f, p.right.renderer.material.color.a);
		Engine.Run(0.3f);
		Assert.Equal(0.3f, p.right.renderer.material.color.a, 3);
		Assert.Equal("Transparent/Diffuse", p.right.renderer.material.shader.name);
		fade.ReturnAlphaValue();
		Assert.Equal(Color.white, p.right.renderer.material.color);
		Scene.NoErrors();
	}

	[Fact]
	public void s105c0_wrong_untagged_and_story_choices()
	{
		Scene.Fresh();
		Pick p = PickScene();
		// Untagged: the fail sound only.
		Scene.Tap(p.rock);
		Assert.Equal(new[] { "fail" }, Engine.SoundsPlayed);
		// Wrong: the fail action, saved 1, and it can't be picked again; the game goes on.
		Scene.Tap(p.wrong);
		Assert.Equal(new[] { "ActionStart" }, p.fail.got);
		Assert.Equal(1, PlayerPrefs.GetInt("S105C0"));
		Assert.False(p.wrong.GetComponent<Collider>().enabled);
		Scene.Tap(p.wrong);
		Assert.Single(p.fail.got);
		// A story choice ends the game: UFO saves 2; another run with AppMgr saves 3.
		Scene.Tap(p.ufo);
		Assert.Equal(new[] { "ActionStart" }, p.choice1.got);
		Assert.Equal(2, PlayerPrefs.GetInt("S105C0"));
		Scene.Tap(p.app);
		Assert.Empty(p.choice2.got);
		Scene.Fresh();
		p = PickScene();
		Scene.Tap(p.app);
		Assert.Equal(new[] { "ActionStart" }, p.choice2.got);
		Assert.Equal(3, PlayerPrefs.GetInt("S105C0"));
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s105c1

	static parabolaMove_s105c1 Hopper(string name, string tag, Vector3 at, Vector3 to)
	{
		GameObject go = Scene.Box(name, at);
		go.tag = tag;
		go.AddComponent<Rigidbody>().useGravity = false;
		var hop = go.AddComponent<parabolaMove_s105c1>();
		hop.parentObject = go; hop.core = Obj("Core", true, go.transform);
		hop.targetPosition = Obj(name + "Target"); hop.targetPosition.transform.position = to;
		hop.lobHeight = 2f; hop.lobTime = 1f; hop.delayTime = 0.2f;
		return hop;
	}

	[Fact]
	public void job_s105c1()
	{
		Scene.Fresh();
		// One of the variants is switched on at start.
		var types = new GameObject("GameTypes").AddComponent<RandomGameTypeMgr_s105c1>();
		types.gameType = Objs("Where", 3);
		Engine.Step();
		Assert.Single(types.gameType, g => g.activeSelf);
		// The trigger starts the hop of the actor that enters it.
		GameObject area = Scene.Box("Area", new Vector3(0f, 0f, 0f));
		area.GetComponent<BoxCollider>().isTrigger = true;
		area.AddComponent<CollisionManager_s105c1where>();
		var hop = Hopper("Rabbit", "IncludeActor", new Vector3(0.5f, 0f, 0f), new Vector3(4f, 0f, 0f));
		Engine.Run(0.2f);
		Assert.Equal(0.5f, hop.transform.position.x, 3);
		// Half-way through the hop the core is up lobHeight; at the end it is down, at the target.
		Engine.Run(0.55f);
		Assert.InRange(hop.core.transform.localPosition.y, 1.8f, 2.01f);
		Assert.InRange(hop.transform.position.x, 1.8f, 2.7f);
		Engine.Run(0.7f);
		Near(new Vector3(4f, 0f, 0f), hop.transform.position);
		Assert.Equal(0f, hop.core.transform.localPosition.y, 2);
		Scene.NoErrors();
	}

	[Fact]
	public void s105c1_other_tags_do_not_hop()
	{
		Scene.Fresh();
		GameObject area = Scene.Box("Area", Vector3.zero);
		area.GetComponent<BoxCollider>().isTrigger = true;
		area.AddComponent<CollisionManager_s105c1where>();
		var hop = Hopper("Stone", "Player", new Vector3(0.5f, 0f, 0f), new Vector3(4f, 0f, 0f));
		Engine.Run(1.5f);
		Assert.Equal(0.5f, hop.transform.position.x, 3);
		Assert.Equal(0f, hop.core.transform.localPosition.y);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s105c2

	// Three groups of three colliders, one group a row; each collider records its ActionStart.
	static GameObject[][] Groups(params string[] names)
	{
		return names.Select((n, row) => Enumerable.Range(0, 3).Select(i =>
		{
			GameObject go = Scene.Box(n + i, new Vector3(-3f + 3f * i, 2f - 2f * row, 0f));
			go.AddComponent<ActionItemMessages>();
			return go;
		}).ToArray()).ToArray();
	}

	[Fact]
	public void job_s105c2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject[][] g = Groups("fire", "police", "ambulance");
		ActionItemMessages success = Log("SuccessAction");
		var game = Wired<touchManager_s105c2_direct_boots>(new GameObject("TouchManager"), t =>
		{
			t.cam = cam; t.CheckCollider_fire = g[0]; t.CheckCollider_police = g[1]; t.CheckCollider_ambulance = g[2];
			t.camCutScene = Obj("CamCutScene", false); t.SuccessAction = success.gameObject; t.delayTime = 1f;
			t.waitDialog = Obj("WaitDialog", false); t.toucheff = Obj("TouchEffect", false); t.touchSound = Sound(t.gameObject, "touch");
		});
		Engine.Step();
		Assert.True(game.toucheff.activeSelf);
		Scene.Tap(Scene.Box("Tree", new Vector3(0f, 4f, 0f)));   // outside the groups: nothing happens
		Assert.False(game.camCutScene.activeSelf);
		// Held on a police car for several frames: one pick, saved as 1.
		Engine.MouseDown(Engine.ScreenPointOf(g[1][2])); Engine.Step(5);
		Engine.MouseUp(); Engine.Step();
		Assert.Equal(new[] { "touch" }, Engine.SoundsPlayed);
		Assert.Equal(1, PlayerPrefs.GetInt("S105C2_boots", -1));
		Assert.All(g.SelectMany(x => x), c => Assert.False(c.GetComponent<Collider>().enabled));
		Assert.False(game.toucheff.activeSelf);
		Assert.True(game.camCutScene.activeSelf);
		Assert.Equal(new[] { "ActionStart" }, g[1][2].GetComponent<ActionItemMessages>().got);
		Assert.Equal(new[] { "ActionStart" }, success.got);
		// The idle prompt is over.
		Engine.Run(1.5f);
		Assert.False(game.waitDialog.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void s105c2_dora_idle_prompt_and_a_hit_outside_the_groups()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject[][] g = Groups("bear", "rabbit", "dinosaur");
		GameObject tree = Scene.Box("Tree", new Vector3(0f, 4f, 0f));
		ActionItemMessages success = Log("SuccessAction");
		var game = Wired<touchManager_s105c2_direct_dora>(new GameObject("TouchManager"), t =>
		{
			t.cam = cam; t.CheckCollider_bear = g[0]; t.CheckCollider_rabbit = g[1]; t.CheckCollider_dinosaur = g[2];
			t.camCutScene = Obj("CamCutScene", false); t.SuccessAction = success.gameObject; t.delayTime = 1f;
			t.waitDialog = Obj("WaitDialog", false); t.toucheff = Obj("TouchEffect", false); t.touchSound = Sound(t.gameObject, "touch");
		});
		Engine.Run(1.1f);
		Assert.True(game.waitDialog.activeSelf);
		// A hit outside the groups does nothing: no cut-scene, nothing saved, the groups stay on.
		Scene.Tap(tree);
		Assert.False(game.camCutScene.activeSelf);
		Assert.Empty(success.got);
		Assert.False(PlayerPrefs.HasKey("S105C2_dora"));
		Assert.Empty(Engine.SoundsPlayed);
		// A group's pick then saves its number.
		Scene.Tap(g[2][0]);
		Assert.Equal(2, PlayerPrefs.GetInt("S105C2_dora"));
		Assert.True(game.camCutScene.activeSelf);
		Assert.Single(success.got);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s105c3

	class Eggs { public gameManager_s105c3 game; public GameObject right, wrong1, wrong2; public ActionItemMessages start, fail, fail2; }

	static GameObject Egg(string name, string tag, float x)
	{
		GameObject go = Scene.Box(name, new Vector3(x, 0f, 0f));
		go.tag = tag;
		Animation anim = go.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("wobble", 1f, WrapMode.Loop), "wobble");
		anim.Play("wobble");
		go.AddComponent<eggAnimationController_s105c3>();
		return go;
	}

	static Eggs EggScene()
	{
		var e = new Eggs();
		Camera cam = Scene.MainCamera();
		e.right = Egg("EggRight", "Player", 0f); e.wrong1 = Egg("EggWrong1", "CollisionBox", -3f); e.wrong2 = Egg("EggWrong2", "CollisionBox", 3f);
		e.start = Log("Start"); e.fail = Log("Fail"); e.fail2 = Log("Fail2");
		e.game = Wired<gameManager_s105c3>(new GameObject("GameManager"), g =>
		{
			g.cam = cam; g.startAction = e.start.gameObject; g.failAction = e.fail.gameObject; g.failAction2 = e.fail2.gameObject;
			// The picked egg itself stops wobbling.
			g.successAction = e.right;
			g.bStart = true; g.waitTime = 1f; g.waitDialog = Obj("WaitDialog", false);
			g.guideHand1 = Obj("Hand1"); g.guideHand2 = Obj("Hand2"); g.clickSE = Sound(g.gameObject, "click");
		});
		return e;
	}

	[Fact]
	public void job_s105c3()
	{
		Scene.Fresh();
		Eggs e = EggScene();
		Assert.Equal(new[] { "ActionStart" }, e.start.got);
		Engine.Run(1.1f);
		Assert.True(e.game.waitDialog.activeSelf);
		e.game.waitDialog.SetActive(false);
		Scene.Tap(e.right);
		Assert.Equal(new[] { "click" }, Engine.SoundsPlayed);
		Assert.False(e.right.GetComponent<Animation>().isPlaying);
		Assert.True(e.wrong1.GetComponent<Animation>().isPlaying);
		Assert.False(e.right.GetComponent<Collider>().enabled);
		Assert.False(e.game.guideHand1.activeSelf);
		Assert.False(e.game.guideHand2.activeSelf);
		// Over: no more prompts, no more picks.
		Engine.Run(1.5f);
		Assert.False(e.game.waitDialog.activeSelf);
		Scene.Tap(e.wrong1);
		Assert.Empty(e.fail.got);
		Scene.NoErrors();
	}

	[Fact]
	public void s105c3_wrong_eggs()
	{
		Scene.Fresh();
		Eggs e = EggScene();
		// The first wrong egg: click sound, the fail action, input off (no prompt either).
		Scene.Tap(e.wrong1);
		Assert.Equal(new[] { "click" }, Engine.SoundsPlayed);
		Assert.Equal(new[] { "ActionStart" }, e.fail.got);
		Assert.False(e.game.guideHand1.activeSelf);
		Scene.Tap(e.wrong2);
		Engine.Run(1.2f);
		Assert.Single(e.fail.got);
		Assert.Empty(e.fail2.got);
		Assert.False(e.game.waitDialog.activeSelf);
		// After EnableClick, later wrong eggs give the second fail action, silently.
		e.game.EnableClick();
		Scene.Tap(e.wrong2);
		Scene.Tap(e.wrong1);
		Assert.Equal(2, e.fail2.got.Count);
		Assert.Single(e.fail.got);
		Assert.Single(Engine.SoundsPlayed);
		Engine.Run(1.1f);
		Assert.True(e.game.waitDialog.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- eps204c1

	class Sled { public epS204C1_Game_Manager game; public epS204C1_Input_Manager input; public epS204C1_Collider_Listener catcher; public epS204C1_Object[] stars, snow; public GameObject map01, left, right; public GameObject[] numberSE; }

	static readonly float[] LaneX = { -0.5f, 1f, 2.5f };

	static epS204C1_Object Thing(string name, objectType type, int number, GameObject[] numberSE)
	{
		GameObject go = Scene.Box(name, new Vector3(1f, 0.7f, -200f));
		var o = go.AddComponent<epS204C1_Object>();
		o.myType = type; o.myNumber = number; o.number_SE = numberSE; o.snow_Move_SE = Obj("SnowMoveSE", false);
		return o;
	}

	static GameObject[] Lanes(string name, float y, float z)
	{
		return LaneX.Select((x, i) => { GameObject g = Obj(name + i); g.transform.position = new Vector3(x, y, z); return g; }).ToArray();
	}

	static Sled SledScene()
	{
		var r = new Sled();
		Camera cam = Scene.MainCamera();
		GameObject dora = Obj("dora"), boots = Obj("boots");
		dora.transform.position = new Vector3(1f, 0f, -216f); boots.transform.position = new Vector3(1f, 0f, -217f);
		GameObject catcher = Scene.Box("t_collider", new Vector3(1f, 0.7f, -215f));
		catcher.GetComponent<BoxCollider>().isTrigger = true;
		catcher.AddComponent<Rigidbody>().isKinematic = true;
		r.numberSE = Objs("NumberSE", 6);
		r.stars = Enumerable.Range(0, 6).Select(i => Thing("star", objectType.eStar, i, r.numberSE)).ToArray();
		r.snow = new[] { Thing("snow_lump", objectType.eSnow, 0, r.numberSE) };
		r.left = Scene.Box("left_TouchPad", new Vector3(-4f, -3f, 0f)); r.right = Scene.Box("right_TouchPad", new Vector3(4f, -3f, 0f));
		r.input = new GameObject("Input_Manager").AddComponent<epS204C1_Input_Manager>();
		r.input.gameObject.AddComponent<AudioSource>();
		r.input.dora = dora; r.input.boots = boots; r.input.t_collider = catcher; r.input.t_collider_Warning = Obj("t_collider_Warning");
		r.input.doraPosition = Lanes("DoraLane", 0f, -216f); r.input.bootsPosition = Lanes("BootsLane", 0f, -217f);
		r.input.ColliderPosition = Lanes("ColliderLane", 0.7f, -215f);
		r.input.targetCamera = cam; r.input.touch_Button = new[] { r.left, r.right };
		r.input.move_SE = AudioClip.Create("move", 4410, 1, 44100, false);
		r.game = new GameObject("Game_Manager").AddComponent<epS204C1_Game_Manager>();
		r.game.gameObject.AddComponent<AudioSource>();
		r.game.dora = dora; r.game.boots = boots; r.game.t_collider = catcher;
		r.game.snow_Object = r.snow.Select(o => o.gameObject).ToArray(); r.game.star_Object = r.stars.Select(o => o.gameObject).ToArray();
		r.game.ui_Star_Number = Objs("UIStar", 6, true);
		r.game.end_Position = Lanes("End", 0f, -150f);
		r.game.guide_Dialog = Obj("GuideDialog", false); r.game.ending_Dialog = Obj("EndingDialog", false);
		r.game.end_SE = AudioClip.Create("end", 4410, 1, 44100, false);
		var map = new GameObject("Map_Manager").AddComponent<epS204C1_Map_Manager>();
		r.map01 = Obj("Map01"); map.moveMap01 = r.map01; map.moveMap02 = Obj("Map02");
		r.catcher = catcher.AddComponent<epS204C1_Collider_Listener>();
		r.catcher.game_Manager = r.game.gameObject; r.catcher.map_Object = map.gameObject;
		r.catcher.effect_Snow_Break = Obj("SnowBreak", false); r.catcher.effect_Star = Obj("StarEffect", false);
		r.catcher.coll_Snow_SE = Obj("SnowSE", false); r.catcher.coll_Star_SE = Obj("StarSE", false); r.catcher.coll_Warning_SE = Obj("WarningSE", false);
		r.catcher.dora_Coll_Action = Obj("DoraHit", false); r.catcher.boots_Coll_Action = Obj("BootsHit", false);
		Engine.Step(2);
		return r;
	}

	static int Lane(float x) { return System.Array.FindIndex(LaneX, l => Mathf.Abs(l - x) < 0.01f); }

	// Plays until `done`: steers the sled into the lane of the nearest moving object of `things`,
	// spawning one with `spawn` when none moves.
	static void Chase(Sled r, epS204C1_Object[] things, System.Action spawn, System.Func<bool> done)
	{
		for (int f = 0; f < 900 && !done(); f++)
		{
			var next = things.Where(t => t.gameObject.activeSelf && t.Get_isMoving()).OrderBy(t => -t.transform.position.z).FirstOrDefault();
			if (next == null) spawn();
			else if (r.input.Get_Touch() && Lane(next.transform.position.x) != r.input.Get_nowPosition())
			{
				Scene.Tap(Lane(next.transform.position.x) > r.input.Get_nowPosition() ? r.right : r.left);
				continue;
			}
			Engine.Step();
		}
	}

	[Fact]
	public void job_eps204c1_run()
	{
		Scene.Fresh();
		Sled r = SledScene();
		Assert.True(r.game.guide_Dialog.activeSelf);
		r.game.SendMessage("Set_eStartInvokeRepeating");
		r.input.SendMessage("Set_Touch_Enable");
		// Lane changes: right moves the sled in 0.25 s with the pads hidden meanwhile; past the edge, nothing.
		Scene.Tap(r.right);
		Assert.False(r.right.activeSelf);
		Engine.Run(0.3f);
		Assert.True(r.right.activeSelf);
		Near(new Vector3(2.5f, 0f, -216f), r.game.dora.transform.position);
		Scene.Tap(r.right);
		Assert.Equal(2, r.input.Get_nowPosition());
		Assert.Equal(new[] { "move" }, Engine.SoundsPlayed);
		// The first object starts at 4 s in a lane and comes down -z.
		Engine.Run(3.7f);
		var first = r.stars.Concat(r.snow).Single(o => o.Get_isMoving());
		Assert.Contains(first.transform.position.x, LaneX);
		Assert.InRange(first.transform.position.z, -207f, -205f);
		// Catching stars: each is hidden, its number plays, its UI slot moves to z 30.
		Chase(r, r.stars, r.game.Set_Start_Star, () => r.stars.Count(s => !s.gameObject.activeSelf) >= 1);
		var caught = r.stars.Single(s => !s.gameObject.activeSelf);
		Assert.True(r.catcher.coll_Star_SE.activeSelf);
		Assert.True(r.numberSE[caught.myNumber].activeSelf);
		Assert.Equal(30f, r.game.ui_Star_Number[caught.myNumber].transform.localPosition.z);
		Assert.Equal(1, r.game.ui_Star_Number.Count(u => u.transform.localPosition.z == 30f));
		// All six: dora and boots run to the end over 12 s, the ending dialog at 3 s.
		Chase(r, r.stars, r.game.Set_Start_Star, () => r.stars.All(s => !s.gameObject.activeSelf));
		Engine.Step();
		Assert.Contains("end", Engine.SoundsPlayed);
		Assert.False(r.left.activeSelf);
		float z0 = r.game.dora.transform.position.z;
		Engine.Run(2.9f);
		Assert.False(r.game.ending_Dialog.activeSelf);
		Engine.Run(0.2f);
		Assert.True(r.game.ending_Dialog.activeSelf);
		Assert.InRange(r.game.dora.transform.position.z - z0, 0.2f * (-150f - z0), 0.3f * (-150f - z0));
		Scene.NoErrors();
	}

	[Fact]
	public void eps204c1_snow_warning_edges_and_hits()
	{
		Scene.Fresh();
		Sled r = SledScene();
		GameObject warn = Scene.Box("t_collider_Warning", new Vector3(1f, 0.7f, -210f));
		warn.transform.localScale = new Vector3(10f, 1f, 1f);
		warn.GetComponent<BoxCollider>().isTrigger = true;
		warn.AddComponent<Rigidbody>().isKinematic = true;
		var warning = warn.AddComponent<epS204C1_Collider_Listener>();
		warning.warningCollider_Listener = true; warning.coll_Warning_SE = Obj("WarningSE2", false);
		r.input.Set_Touch_Enable();
		// The left edge: a second left is ignored.
		Scene.Tap(r.left); Engine.Run(0.3f);
		Scene.Tap(r.left); Engine.Run(0.3f);
		Assert.Equal(0, r.input.Get_nowPosition());
		Assert.Single(Engine.SoundsPlayed);
		// A snow lump in another lane: only the warning sounds.
		r.game.Set_Start_Snow();
		var lump = r.snow[0];
		if (Lane(lump.transform.position.x) == 0) { Scene.Tap(r.right); Engine.Run(0.3f); }
		Engine.Run(1.5f);
		Assert.True(warning.coll_Warning_SE.activeSelf);
		Assert.False(r.catcher.dora_Coll_Action.activeSelf);
		Engine.Run(2f);
		Assert.False(lump.Get_isMoving());
		// A snow lump in the sled's lane: the hit actions, the lump goes back, the map stops 0.6 s.
		Chase(r, r.snow, r.game.Set_Start_Snow, () => r.catcher.dora_Coll_Action.activeSelf);
		Assert.True(r.catcher.boots_Coll_Action.activeSelf);
		Assert.True(r.catcher.coll_Snow_SE.activeSelf);
		Assert.False(lump.Get_isMoving());
		Near(new Vector3(1f, 0.7f, -200f), lump.transform.position);
		Assert.Equal(1, Alive("SnowBreak(Clone)"));
		float z = r.map01.transform.position.z;
		Engine.Run(0.5f);
		Assert.Equal(z, r.map01.transform.position.z);
		Engine.Run(0.2f);
		Assert.True(r.map01.transform.position.z < z);
		Engine.Run(2.5f);
		Assert.Equal(0, Alive("SnowBreak(Clone)"));
		Assert.All(r.game.ui_Star_Number, u => Assert.Equal(0f, u.transform.localPosition.z));
		Scene.NoErrors();
	}

	class Stairs { public epS204C1_JumpGame_Manager game; public epS204C1_JumpInput_Manager input; public GameObject[] stairs; }

	static Stairs StairScene()
	{
		var j = new Stairs();
		Camera cam = Scene.MainCamera();
		j.input = new GameObject("Input_Manager").AddComponent<epS204C1_JumpInput_Manager>();
		j.input.targetCamera = cam;
		j.game = new GameObject("JumpGame_Manager").AddComponent<epS204C1_JumpGame_Manager>();
		j.input.game_Manager = j.game.gameObject;
		j.game.gameObject.AddComponent<AudioSource>();
		j.game.create_Star_Stair_SE = AudioClip.Create("stairs", 4410, 1, 44100, false);
		j.game.dora = Obj("dora"); j.game.dora.transform.position = new Vector3(-6f, -4f, 0f);
		j.game.core = Obj("core", true, j.game.dora.transform);
		j.game.core.transform.localPosition = Vector3.zero;
		j.game.guide_Dialog = Obj("Guide", false); j.game.ending_Dialog = Obj("Ending", false); j.game.dora_Rot230 = Obj("Rot230", false);
		j.game.jump_Start_Ani = Obj("JumpStart", false); j.game.jump_End_Ani = Obj("JumpEnd", false);
		j.game.wait_Dialog = Objs("Wait", 2);
		j.stairs = j.game.star_Stair = Enumerable.Range(1, 6).Select(i => { GameObject s = Scene.Box("star_number0" + i, new Vector3(-7.5f + 2f * i, -2f + 0.5f * i, 0f)); s.SetActive(false); return s; }).ToArray();
		j.game.jumpPosition = j.stairs.Select(s => { GameObject g = Obj("Jump" + s.name); g.transform.position = s.transform.position + Vector3.up; return g; }).ToArray();
		j.game.star_Dialog = Objs("StarDialog", 6); j.game.touch_Effect = Objs("TouchEffect", 6);
		return j;
	}

	[Fact]
	public void job_eps204c1_jump()
	{
		Scene.Fresh();
		Stairs j = StairScene();
		// The stairs come at 1.5 s and fly in over 5 s; the guide shows 1 s after they come.
		Engine.Run(1.6f);
		Assert.Equal(new[] { "stairs" }, Engine.SoundsPlayed);
		Assert.All(j.stairs, s => Assert.True(s.activeSelf));
		Engine.Run(1f);
		Assert.True(j.game.guide_Dialog.activeSelf);
		Engine.Run(5f);
		Near(new Vector3(-5.5f, -1.5f, 0f), j.stairs[0].transform.position);
		Assert.All(j.game.touch_Effect, e => Assert.True(e.activeSelf));
		j.game.SendMessage("Set_ePlay");
		Engine.Step();
		Assert.Equal(new[] { true, false, false, false, false, false }, j.game.touch_Effect.Select(e => e.activeSelf));
		// Stars in order: an arc jump onto each, its dialog, the next star lit; the last ends the game.
		for (int i = 0; i < 6; i++)
		{
			Scene.Tap(j.stairs[i]);
			Assert.True(j.game.star_Dialog[i].activeSelf);
			Engine.Run(0.45f);
			Assert.True(j.game.core.transform.localPosition.y > 1f);
			Engine.Run(0.45f);
			Near(j.game.jumpPosition[i].transform.position, j.game.dora.transform.position);
			Assert.Equal(0f, j.game.core.transform.localPosition.y, 2);
			if (i < 5) Assert.True(j.game.touch_Effect[i + 1].activeSelf);
			Assert.False(j.game.touch_Effect[i].activeSelf);
			Assert.Equal(i == 5, j.game.ending_Dialog.activeSelf);
		}
		Assert.True(j.game.dora_Rot230.activeSelf);
		Assert.True(j.game.jump_End_Ani.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void eps204c1_jump_out_of_order_and_wait_dialog()
	{
		Scene.Fresh();
		Stairs j = StairScene();
		Engine.Run(8f);
		j.game.Set_ePlay();
		Engine.Step();
		// A star other than the next one is ignored.
		Scene.Tap(j.stairs[2]);
		Engine.Run(1f);
		Assert.DoesNotContain(j.game.star_Dialog, d => d.activeSelf);
		Assert.Equal(new Vector3(-6f, -4f, 0f), j.game.dora.transform.position);
		// Ten seconds of idling bring a wait dialog.
		Engine.Run(8.8f);
		Assert.DoesNotContain(j.game.wait_Dialog, d => d.activeSelf);
		Engine.Run(0.3f);
		Assert.Single(j.game.wait_Dialog, d => d.activeSelf);
		Scene.NoErrors();
	}
}

// Mini-games s107c1, s108c2, s201c1, s203c3, s204c2, s208c1, s208c2 and s210c0, each run from its entry
// class as a scene joins it, then the rules and error paths they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// A scene object that the games send messages to: records each one it gets.
public class ActionTimerAndLightMessages : MonoBehaviour
{
	/// <summary>
	/// Names are appended in arrival order and tests compare the whole list with Assert.Equal, so
	/// both the order of messages and any repeats count.
	/// </summary>
	public List<string> got = new List<string>();
	public void ActionStart() { got.Add("ActionStart"); }
	/// <summary>
	/// The argument is part of the recorded text, so a check can tell SetIndex 0 from SetIndex 1.
	/// </summary>
	public void SetIndex(int i) { got.Add("SetIndex " + i); }
	public void SetSuccessCount(int n) { got.Add("SetSuccessCount " + n); }
	public void TimerStart() { got.Add("TimerStart"); }
	public void TimerStop() { got.Add("TimerStop"); }
	public void Create() { got.Add("Create"); }
	public void GameEnd() { got.Add("GameEnd"); }
}

public class MiniGames6Tests
{
	/// <summary>
	/// Returns the recorder itself, so a test can read its got list; callers pass its gameObject
	/// wherever a game expects a target object.
	/// </summary>
	static ActionTimerAndLightMessages Rec(string name) { return Obj(name).AddComponent<ActionTimerAndLightMessages>(); }

	// A component added to an inactive object gets its fields before Awake, as a scene's do.

	static AudioSource Sound(string name)
	{
		// The clip is named after the object; the played-sound checks such as "up" and "fail"
		// match on that name.
		var a = Obj(name).AddComponent<AudioSource>();
		// With playOnAwake off the source stays silent when activated, so only sounds the game
		// plays on purpose show up in Engine.SoundsPlayed.
		a.playOnAwake = false;
		// 4410 samples at 44100 Hz on one channel give a 0.1 s clip; the length only needs to be
		// non-zero.
		a.clip = AudioClip.Create(name, 4410, 1, 44100, false);
		return a;
	}

	/// <summary>
	/// Presses on the object's screen point, then moves the pointer to the target in equal steps
	/// with a frame after each, and leaves the button down so the caller decides when and whether
	/// to release.
	/// </summary>
	static void Drag(Camera cam, GameObject go, Vector3 to, int frames = 10)
	{
		Vector2 a = Engine.ScreenPointOf(go, cam), b = ScreenOf(cam, to);
		Engine.MouseDown(a);
		// One frame with the button down before any move, so the game registers the press on the
		// object before the pointer leaves it.
		Engine.Step();
		// The float division gives fractions 0.1, 0.2 … 1.0 for ten frames, so the last move lands
		// exactly on b; integer division would stay at 0 until the final step.
		for (int i = 1; i <= frames; i++) { Engine.MouseMove(Vector2.Lerp(a, b, i / (float)frames)); Engine.Step(); }
	}

	// ---------------------------------------------------------------- s107c1

	[Fact]
	public void job_s107c1()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject stepGo = Obj("StepManager");
		GameObject eff = Obj("eff", false), dialog = Obj("dialog", false), ui = Obj("UImenu");
		// The step controller gets four start horses and every object it shows or hides; its rand
		// field decides which item the steps skip later on.
		StepController_S107C1 step = Wired<StepController_S107C1>(stepGo, s =>
		{
			s.startHorse = Objs("startHorse", 4); s.index_rand = new int[2];
			s.merryGoRoundCenter = Obj("center"); s.merryGoRoundpillar = Obj("pillar");
			s.UImenu = ui; s.eff = eff; s.dialog = dialog; s.UpUISound = Sound("up");
		});
		GameObject[] items = Objs("item", 3, true);
		ActionTimerAndLightMessages success = Rec("success");
		// The manager's three items, the recorder that receives its success and a link back to the
		// step controller, so steps and manager can reach each other.
		GameManager_S107C1 gm = Wired<GameManager_S107C1>(Obj("GameManager"), g =>
		{
			g.miniGameItems = items.ToList(); g.successInteractionItem = success.gameObject; g.stepManager = stepGo;
		});
		// The drag piece and check box for the first item; shown is what the check box turns on
		// once the drop is accepted.
		var (check, piece, shown) = DragSetup(cam, 0);   // step 0, a sub game item under the manager
		// The sub game item on items[0] owns the check and drag objects and names the manager as
		// its parent, which is where its success is reported.
		Wired<CbGameItem_Sub>(items[0], s => { s.checkItems = new List<GameObject> { check.gameObject }; s.dragItems = new List<GameObject> { piece }; s.parentActionItem = gm.gameObject; });
		// After start-up the horse picked by step.rand is shown, only the first item is active,
		// and the waiting items sit at local y 100 while the first is at 0.
		Engine.Run(0.3f);
		Assert.True(step.startHorse[step.rand].activeSelf);
		Assert.Equal(new[] { true, false, false }, items.Select(i => i.activeSelf));
		Assert.Equal(new[] { 0f, 100f, 100f }, items.Select(i => i.transform.localPosition.y));

		// rand 0: the step after item 0 skips item 1 (the horse's turn) and turns the merry-go-round.
		step.rand = 0;
		// Dragging only works after ClickProcess; the drag-onto-check test shows the piece staying
		// put without it.
		piece.SendMessage("ClickProcess");
		Drag(cam, piece, check.transform.position);
		Engine.MouseUp(); Engine.Step();           // the release checks the drop
		Assert.True(shown.activeSelf);
		Assert.False(piece.activeSelf);
		// With rand 0 the manager jumps from item 0 straight to item 2, and the success recorder
		// is still empty because the last item has not finished.
		Engine.Run(1.1f);                          // the step's success reaches the manager
		Assert.Equal(new[] { false, false, true }, items.Select(i => i.activeSelf));
		Assert.Empty(success.got);
		// The merry-go-round phase ends with the effect and dialog shown and the "up" sound
		// played.
		Engine.Run(2.5f);
		Assert.True(eff.activeSelf && dialog.activeSelf);
		Assert.Contains("up", Engine.SoundsPlayed);
		// Advancing past the last item is what sends the success pair: the count reset, then
		// ActionStart.
		gm.SendMessage("GoToNextGameItem");
		Assert.Equal(new[] { "SetSuccessCount 0", "ActionStart" }, success.got);
		// 1.5 s after success the manager object switches itself off.
		Engine.Run(1.5f);
		Assert.False(gm.gameObject.activeSelf);
		Scene.NoErrors();
	}

	// The skip can carry the count past the last item (rand == the last index): the steps still end.
	[Fact]
	public void s107c1_skip_past_the_last_item_still_succeeds()
	{
		Scene.Fresh();
		GameObject stepGo = Obj("StepManager");
		StepController_S107C1 step = Wired<StepController_S107C1>(stepGo, s => { s.startHorse = Objs("h", 4); s.merryGoRoundCenter = Obj("c"); s.merryGoRoundpillar = Obj("p"); s.UImenu = Obj("u"); s.eff = Obj("e"); s.dialog = Obj("d"); s.UpUISound = Sound("up"); });
		GameObject[] items = Objs("item", 3, true);
		ActionTimerAndLightMessages success = Rec("success");
		GameManager_S107C1 gm = Wired<GameManager_S107C1>(Obj("GameManager"), g => { g.miniGameItems = items.ToList(); g.successInteractionItem = success.gameObject; g.stepManager = stepGo; });
		Engine.Run(0.3f);
		// With rand 9 the first two advances leave the game running and send nothing to the
		// success recorder.
		step.rand = 9;
		gm.SendMessage("GoToNextGameItem");
		gm.SendMessage("GoToNextGameItem");
		Assert.Empty(success.got);
		// Once rand is 2 the third advance reports success with the same two messages as the full
		// run.
		step.rand = 2;
		gm.SendMessage("GoToNextGameItem");
		Assert.Equal(new[] { "SetSuccessCount 0", "ActionStart" }, success.got);
	}

	/// <summary>
	/// Builds a drag piece at x -2 and a trigger check box at x 2 with a fixed check index of 2;
	/// dragIndex decides whether a drop matches, as the wrong-index test shows with 1 failing and
	/// the drag test with 2 passing.
	/// </summary>
	static (CheckItem_S107C1 check, GameObject item, GameObject shown) DragSetup(Camera cam, int dragIndex)
	{
		GameObject item = Scene.Box("dragItem", new Vector3(-2f, 0f, 0f));
		// Unity raises trigger events only when a Rigidbody is involved; gravity is off so the
		// piece stays where it is dragged.
		item.AddComponent<Rigidbody>().useGravity = false;
		ActionTimerAndLightMessages timer = Rec("timer");
		Wired<DragItem_S107C1>(item, d => { d.cam = cam; d.indexDragItem = dragIndex; d.pressSound = Obj("pressSound", false); d.TimerChecker = timer.gameObject; });
		GameObject checkGo = Scene.Box("checkItem", new Vector3(2f, 0f, 0f));
		// As a trigger the check box lets the piece pass into it and reports the entry instead of
		// pushing it away.
		checkGo.GetComponent<BoxCollider>().isTrigger = true;
		GameObject shown = Obj("enter", false);
		// A bare CbGameItemBase stands in as the game script; the wrong-index test switches its
		// bReplayModeOnFailure.
		CbGameItemBase game = Obj("game").AddComponent<CbGameItemBase>();
		CheckItem_S107C1 check = Wired<CheckItem_S107C1>(checkGo, c => { c.indexCheckItem = 2; c.obj_CheckBoxEnter = new[] { shown }; c.sound_Fail = Sound("fail"); c.miniGameItemScript = game; });
		return (check, item, shown);
	}

	[Fact]
	public void s107c1_drag_onto_the_check_item()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var (check, item, shown) = DragSetup(cam, 2);
		// Dragged before ClickProcess: the piece must still be near x -2.
		Drag(cam, item, new Vector3(2f, 0f, 0f));
		Assert.True(item.transform.position.x < -1.9f);   // no drag before "ClickProcess"
		Engine.MouseUp(); Engine.Step();
		// ClickProcess unlocks dragging, so the second drag carries the piece into the trigger.
		item.SendMessage("ClickProcess");
		Drag(cam, item, new Vector3(2f, 0f, 0f));
		// CheckProcess is sent directly while the piece rests inside the check box, without a
		// release; the drop is then judged, the piece hidden, the enter object shown and the check
		// collider turned off so no second drop can land.
		check.SendMessage("CheckProcess");
		Assert.False(item.activeSelf);
		Assert.True(shown.activeSelf);
		Assert.False(check.GetComponent<Collider>().enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void s107c1_wrong_index_fails_the_step()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// bFailMode off: the target is reset for another try, with the fail sound.
		var (check, item, shown) = DragSetup(cam, 1);
		// With bFailMode off a mismatch leaves everything ready for another try: piece shown,
		// enter object hidden, collider on and bStopProcess false.
		check.bFailMode = false;
		item.SendMessage("ClickProcess");
		Drag(cam, item, new Vector3(2f, 0f, 0f));
		check.SendMessage("CheckProcess");
		Assert.True(item.activeSelf && !shown.activeSelf && check.GetComponent<Collider>().enabled);
		Assert.Contains("fail", Engine.SoundsPlayed);
		Assert.False(check.bStopProcess);
		// bFailMode on (no replay): the target stops.
		check.bFailMode = true;
		// Without replay on failure, a mismatch in fail mode ends the step for both sides.
		check.miniGameItemScript.bReplayModeOnFailure = false;
		// The trigger handler is called directly to register the piece again without another drag.
		check.OnTriggerEnter(item.GetComponent<Collider>());
		check.SendMessage("CheckProcess");
		Assert.True(check.bStopProcess);
		Assert.False(check.GetComponent<Collider>().enabled);
		Assert.True(item.GetComponent<DragItem_S107C1>().bStopProcess);
	}

	/// <summary>
	/// Wires the toy manager with four bulbs on and four off, the dialogs, the end scene and six
	/// recorders as turn effects, so every message the game sends them lands somewhere and is
	/// logged.
	/// </summary>
	static gameManager_S107C1_toy Toy(Camera cam, GameObject[] horses)
	{
		return Wired<gameManager_S107C1_toy>(Obj("toy"), t =>
		{
			t.targetCamera = cam; t.horses = horses; t.timer = Rec("timer").gameObject;
			t.merryGoroundCenter = Obj("center"); t.bulbOn = Objs("on", 4); t.bulbOff = Objs("off", 4, true);
			t.dialogfast = Objs("fast", 3); t.dialogSofast = Obj("sofast", false); t.dialogSlow = Obj("slow", false);
			t.dialogwait = Obj("wait", false); t.dialogstart = Obj("start", false); t.dialogcomplete = Obj("complete", false);
			t.dialogDora = Obj("dora", false); t.dialogBoots = Obj("boots", false);
			t.endScene = Obj("end", false); t.Mgroff = Obj("mgr"); t.handEffDrag = Obj("hd"); t.DragLine = Obj("dl"); t.handEffTouch = Obj("ht");
			t.horses_1 = Obj("h1"); t.horses_2 = Obj("h2"); t.dragSE = Sound("drag"); t.guageBar = Obj("guage"); t.camMoveScene = Obj("cam", false);
			t.turnEff = Enumerable.Range(0, 6).Select(i => Rec("turn" + i).gameObject).ToArray();
			t.delaytime = 10f; t.delaytime2 = 10f;
		});
	}

	[Fact]
	public void s107c1_toy_spin_horses_and_ending()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject horse = Scene.Box("horse_white01_bone", new Vector3(-3f, -2f, 0f));
		horse.AddComponent<MoveCharacter_S107C1_toy>();
		gameManager_S107C1_toy toy = Toy(cam, new[] { horse });
		// The swipe target needs a Rigidbody for its trigger contacts with the side colliders; its
		// ontriggerEnter component forwards them to the toy manager.
		GameObject center = Scene.Box("collider_center", new Vector3(0f, 0f, 0f));
		center.AddComponent<Rigidbody>().useGravity = false;
		center.AddComponent<ontriggerEnter_S107C1_toy>().ActionItem = toy.gameObject;
		// Right trigger at (3, 0) and left trigger at (-3, 2); a swipe counts according to which
		// one the centre reaches.
		Scene.Box("collider_right", new Vector3(3f, 0f, 0f)).GetComponent<Collider>().isTrigger = true;
		Scene.Box("collider_left", new Vector3(-3f, 2f, 0f)).GetComponent<Collider>().isTrigger = true;
		Engine.Step();
		// Three right swipes; after each release the centre must be back at the origin so the next
		// swipe starts from the same place.
		for (int i = 0; i < 3; i++)
		{
			Drag(cam, center, new Vector3(3f, 0f, 0f));
			Engine.MouseUp(); Engine.Step(2);
			Assert.Equal(Vector3.zero, center.transform.position);   // snaps back after the swipe
		}
		// After three swipes the speed is 7, the start dialog shows and the timer got TimerStop
		// then ActionStart.
		Assert.Equal(7f, toy.speed);
		Assert.True(toy.dialogstart.activeSelf);
		Assert.Equal(new[] { "TimerStop", "ActionStart" }, toy.timer.GetComponent<ActionTimerAndLightMessages>().got);
		// A fourth right swipe raises the speed from 7 to 9 and lights bulb 3; a left swipe then
		// brings it back to 7, shows the slow dialog and turns bulb 3 off.
		Drag(cam, center, new Vector3(3f, 0f, 0f)); Engine.MouseUp(); Engine.Step(2);
		Assert.Equal(9f, toy.speed);
		Assert.True(toy.bulbOn[3].activeSelf && !toy.bulbOff[3].activeSelf);
		Drag(cam, center, new Vector3(-3f, 2f, 0f)); Engine.MouseUp(); Engine.Step(2);
		Assert.Equal(7f, toy.speed);
		Assert.True(toy.dialogSlow.activeSelf && !toy.bulbOn[3].activeSelf);

		// A tapped horse hops 0.3 with input off until it lands.
		Scene.Tap(horse);
		// Tapping a horse shows the Dora dialog at once.
		Assert.True(toy.dialogDora.activeSelf);
		// Midway through the hop input is off and the horse is above its start height of -2; by 1
		// s it has landed and input is back.
		Engine.Run(0.2f);
		Assert.False(toy.canInput);
		Assert.True(horse.transform.position.y > -2f);
		Engine.Run(0.8f);
		Assert.True(toy.canInput);
		Assert.Equal(-2f, horse.transform.position.y, 2);

		// The gauge fills (10 steps), then the finale and the end scene about 4.5 s later.
		SetOnManager_S107C1_toy gauge = Wired<SetOnManager_S107C1_toy>(Obj("gauge"), g => { g.guage = Objs("g", 10); g.mgr = toy.gameObject; });
		// Ten ActionStart messages fill the gauge; afterwards only the last segment is shown, not
		// the one before it.
		for (int i = 0; i < 10; i++) gauge.SendMessage("ActionStart");
		Assert.True(gauge.guage[9].activeSelf && !gauge.guage[8].activeSelf);
		// The full gauge shows the complete dialog and blocks input; the end scene appears between
		// 4 s and 5 s later, and the merry-go-round object is turned off.
		Assert.True(toy.dialogcomplete.activeSelf && !toy.canInput);
		Engine.Run(4f);
		Assert.False(toy.endScene.activeSelf);
		Engine.Run(1f);
		Assert.True(toy.endScene.activeSelf && !toy.Mgroff.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s108_c2

	static int Count(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

	/// <summary>
	/// Holds the button on the object for the given time without moving, then releases and gives
	/// the release one frame.
	/// </summary>
	static void Stroke(Camera cam, GameObject on, float seconds)
	{
		Engine.MouseDown(Engine.ScreenPointOf(on, cam));
		Engine.Run(seconds);
		Engine.MouseUp();
		Engine.Step();
	}

	/// <summary>
	/// Two rounds: the first cookie needs two strokes and the second one, per touchNums {2, 1}; the
	/// cookies sit at x 0 and x 3.
	/// </summary>
	static CookieDecoratingCon_S108_C2 Cookies(Camera cam)
	{
		return Wired<CookieDecoratingCon_S108_C2>(Obj("con"), c =>
		{
			c.cam = cam; c.playNum = 2; c.touchNums = new[] { 2, 1 };
			c.decoCookieCandidates = new[] { Scene.Box("cookie0", Vector3.zero), Scene.Box("cookie1", new Vector3(3f, 0f, 0f)) };
			c.startActionItems = new[] { Rec("start0").gameObject, Rec("start1").gameObject };
			c.decorations = new[] { Obj("deco") }; c.reactionCutScenes = Objs("reaction", 2);
			c.decoGuides = Objs("guide", 2, true); c.actionItem = Rec("action").gameObject; c.endActionItem = Rec("end").gameObject;
		});
	}

	[Fact]
	public void job_s108_c2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		CookieDecoratingCon_S108_C2 con = Cookies(cam);
		// The first frame starts round 0 and sends ActionStart to start0 only.
		Engine.Step();
		Assert.Equal(new[] { "ActionStart" }, con.startActionItems[0].GetComponent<ActionTimerAndLightMessages>().got);
		// Strokes are ignored until SetIsTouchEnable.
		con.SendMessage("SetIsTouchEnable");
		// Holding for 0.5 s shows one reaction and drops 3 to 6 decorations: one per 0.1 s gives
		// about 5, and the range allows for frame timing.
		Stroke(cam, con.decoCookieCandidates[0], 0.5f);
		Assert.Equal(1, con.reactionCutScenes.Count(r => r.activeSelf));
		int dropped = Count("deco(Clone)");
		Assert.InRange(dropped, 3, 6);   // one every 0.1 s while held
		// Held for 6 s, about 30 more drop: 3 s at one per 0.1 s, within 20 to 31. This second
		// stroke meets touchNums[0] = 2, so round 0 ends.
		Stroke(cam, con.decoCookieCandidates[0], 6f);
		Assert.InRange(Count("deco(Clone)") - dropped, 20, 31);   // for up to 3 s
		Assert.Equal(1, con.reactionCutScenes.Count(r => r.activeSelf));
		ActionTimerAndLightMessages action = con.actionItem.GetComponent<ActionTimerAndLightMessages>();
		Assert.Equal(new[] { "SetIndex 0", "ActionStart" }, action.got);
		// When a round ends, touch is switched off and the round's guide hidden until the next
		// GameSetting.
		Assert.False(con.isTouchEnable || con.decoGuides[0].activeSelf);

		// GameSetting moves to round 1 and sends ActionStart to start1.
		con.SendMessage("GameSetting");
		Assert.Equal(new[] { "ActionStart" }, con.startActionItems[1].GetComponent<ActionTimerAndLightMessages>().got);
		con.SendMessage("SetIsTouchEnable");
		// One 0.2 s stroke is enough here because touchNums[1] is 1; the action item gets SetIndex
		// 1 then ActionStart.
		Stroke(cam, con.decoCookieCandidates[1], 0.2f);
		Assert.Equal(new[] { "SetIndex 0", "ActionStart", "SetIndex 1", "ActionStart" }, action.got);
		// GameSetting after the last round goes to the end item.
		con.SendMessage("GameSetting");
		Assert.Equal(new[] { "ActionStart" }, con.endActionItem.GetComponent<ActionTimerAndLightMessages>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void s108_c2_stroke_off_the_cookie_does_not_count()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		CookieDecoratingCon_S108_C2 con = Cookies(cam);
		Engine.Step();
		con.SendMessage("SetIsTouchEnable");
		// The cookie of the round not yet played does not count.
		Stroke(cam, con.decoCookieCandidates[1], 0.3f);   // the next round's cookie
		Engine.Click(new Vector2(10f, 10f));               // empty space
		// Neither stroke counts, nothing drops and touch stays on.
		Assert.Equal(0, con.touchCnt);
		Assert.Equal(0, Count("deco(Clone)"));
		Assert.True(con.isTouchEnable);
	}

	// ---------------------------------------------------------------- s108c2

	static S108C2_Touch Cutters(Camera cam)
	{
		// Four cutter boxes at x -3, -1, 1 and 3 under CutterShapes; the inactive objects of the
		// same names under cookiesBefore are the cookies each cutter shows.
		GameObject shapes = Obj("CutterShapes");
		string[] names = { "Heart", "Star", "Rabbit", "Fish" };
		for (int i = 0; i < 4; i++) Scene.Box(names[i], new Vector3(-3f + 2f * i, 0f, 0f), shapes.transform);
		GameObject before = Obj("cookiesBefore");
		foreach (string n in names) Obj(n, false, before.transform);
		GameObject go = Obj("touch");
		// The touch object carries its own AudioSource; the clips are named "stamp", "pulse" and
		// "up" for the sound checks.
		AudioSource a = go.AddComponent<AudioSource>(); a.playOnAwake = false;
		return Wired<S108C2_Touch>(go, t =>
		{
			t.viewTableCamera = cam; t.CutterShapes = shapes; t.CutterAnimals = Obj("CutterAnimals", false);
			t.setActiveHeart = Obj("sHeart", false); t.setActiveStar = Obj("sStar", false); t.setActiveRabbit = Obj("sRabbit", false); t.setActiveFish = Obj("sFish", false);
			t.TouchReaction = Objs("reaction", 2); t.ActiveNextScene = Obj("next", false);
			t.parentCookiesBeforeObject = before.transform; t.parentCookiesObject = Obj("cookies").transform;
			t.soundEffect01 = AudioClip.Create("stamp", 4410, 1, 44100, false); t.soundEffect02 = AudioClip.Create("pulse", 4410, 1, 44100, false);
			t.soundEffect03 = AudioClip.Create("up", 4410, 1, 44100, false);
		});
	}

	[Fact]
	public void job_s108c2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		S108C2_Touch touch = Cutters(cam);
		// Two seconds of start-up before touch is switched on.
		Engine.Run(2f);
		touch.SendMessage("EnableTouch");
		// A tap order unlike the layout, so the recorded selection can be told apart from the
		// left-to-right order.
		string[] order = { "Star", "Heart", "Fish", "Rabbit" };
		for (int n = 0; n < 4; n++)
		{
			// GameObject.Find returns only active objects, so this finds the cutter and not the
			// inactive cookie of the same name.
			GameObject cutter = GameObject.Find(order[n]);
			// A tap turns touch off at once, shows the matching "s" object and a touch reaction.
			Scene.Tap(cutter);
			Assert.False(touch.TouchEnable);
			Assert.True(GameObject.Find("s" + order[n]) != null);
			Assert.Contains(touch.TouchReaction, r => r.activeSelf);
			// After 1.3 s the cookie for this cutter is active at arrPosition[n], with one more
			// stamp sound per cutter so far.
			Engine.Run(1.3f);   // hovers above slot n, presses down: the cookie shows there
			Transform cookie = touch.parentCookiesBeforeObject.Find(order[n]);
			Assert.True(cookie.gameObject.activeSelf);
			Assert.Equal((Vector3)touch.arrPosition[n], cookie.position);
			Assert.Equal(n + 1, Engine.SoundsPlayed.Count(c => c == "stamp"));
			// 1.8 s later touch is back for the first three cutters; after the fourth it stays
			// off.
			Engine.Run(1.8f);   // lifts, then touch is back
			Assert.Equal(n < 3, touch.TouchEnable);
		}
		// arrSelectedItems keeps the cutters in tap order, compared through their text form.
		Assert.Equal(order, touch.arrSelectedItems.Cast<object>().Select(e => e.ToString()));
		Assert.False(touch.CutterShapes.activeSelf);
		Assert.True(touch.ActiveNextScene.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void s108c2_taps_while_animating_or_paused_are_ignored_and_idle_pulse()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		S108C2_Touch touch = Cutters(cam);
		Engine.Step();
		// Before EnableTouch a tap is not counted: endSelectCounter stays 0.
		Scene.Tap(GameObject.Find("Heart"));   // touch still off
		Assert.Equal(0u, touch.endSelectCounter);
		touch.SendMessage("EnableTouch");
		// A tap while Time.timeScale is 0 is ignored; the scale is restored before any Run so
		// later time passes again.
		Time.timeScale = 0f;
		Scene.Tap(GameObject.Find("Heart"));
		Time.timeScale = 1f;
		Assert.Equal(0u, touch.endSelectCounter);
		// The second tap lands while the heart is still stamping and is dropped, so the count is
		// 1.
		Scene.Tap(GameObject.Find("Heart"));
		Scene.Tap(GameObject.Find("Star"));    // the heart is still stamping
		Assert.Equal(1u, touch.endSelectCounter);
		// 3.2 s covers the heart's 1.3 s press and 1.8 s lift seen in the full run.
		Engine.Run(3.2f);
		// Idle: every 5 s the visible cutters pulse to 1.3, with a sound.
		touch.chkTimer = true;
		// 2.6 s later the star is scaled above 1.1, and within another 0.6 s the pulse sound has
		// played.
		Engine.Run(2.6f);
		Assert.True(GameObject.Find("Star").transform.localScale.x > 1.1f);
		Engine.Run(0.6f);
		Assert.Contains("pulse", Engine.SoundsPlayed);
	}

	// ---------------------------------------------------------------- s201c1

	static s201C1_02GiftSelectManager Gifts(Camera cam, s201C1_02GameManager houses)
	{
		// Three boxes stacked at the same place, scale 0.3; Enum.Parse turns the name into the
		// size, so each name must match a member of emMyGiftBoxSize exactly.
		GameObject[] boxes = new[] { "small", "medium", "big" }.Select(n =>
		{
			GameObject b = Scene.Box("box_" + n, new Vector3(100f, -101.38f, 5f));
			b.transform.localScale = Vector3.one * 0.3f;
			b.AddComponent<s201C1_02GiftBox>().myGiftBoxSize = (emMyGiftBoxSize)System.Enum.Parse(typeof(emMyGiftBoxSize), n);
			return b;
		}).ToArray();
		GameObject go = Obj("select");
		go.AddComponent<AudioSource>().playOnAwake = false;
		return Wired<s201C1_02GiftSelectManager>(go, g =>
		{
			// The small box is the right answer at first; the full run switches it to big for a
			// second drop.
			g.targetCamera = cam; g.giftBox = boxes; g.correctAnswer = s201C1_02GiftSelectManager.emGiftBoxSize.small;
			g.successEffect = Obj("effect", false); g.successDialog = Obj("good", false); g.failerDialog = Obj("bad", false);
			g.endingScene = Obj("ending", false); g.selectScene = Obj("selectScene", false); g.gameManager = houses.gameObject;
			// Clip names O, X and touch are what the sound checks look for.
			g.waitSelectSound = Obj("waitSound", false); g.O_feedback = Clip("O"); g.X_feedback = Clip("X"); g.touch_feedback = Clip("touch");
		});
	}

	static s201C1_02GameManager Houses(Camera cam)
	{
		foreach (string n in new[] { "BennyHouseColl", "IsaHouseColl", "TicoHouseColl" }) Scene.Box(n, new Vector3(102f, -99f + (n[0] == 'B' ? 0 : n[0] == 'I' ? -1 : -2), 5f));
		GameObject go = Obj("houses");
		go.AddComponent<AudioSource>().playOnAwake = false;
		return Wired<s201C1_02GameManager>(go, h =>
		{
			h.targetCamera = cam; h.touch_feedback = Clip("house"); h.waitDialog = Obj("wait", false); h.endDialog = Obj("end", false);
			h.GoBennyHouseDialog = Obj("goBenny", false); h.GoIsaHouseDialog = Obj("goIsa", false); h.GoTicoHouseDialog = Obj("goTico", false);
		});
	}

	/// <summary>
	/// The camera sits near x 100.5, y -100.3, facing the boxes and houses placed around there.
	/// </summary>
	static Camera GiftCamera()
	{
		Camera cam = Scene.MainCamera(true, 2.5f);
		cam.transform.position = new Vector3(100.5f, -100.3f, -5f);
		return cam;
	}

	[Fact]
	public void job_s201c1()
	{
		Scene.Fresh();
		// Setup: the gifts take the given places, in a random order.
		GameObject gifts = Obj("gifts");
		// Three gifts under the gifts parent and three places at x 0, 2 and 4.
		GameObject[] kids = Objs("gift", 3, true);
		foreach (GameObject k in kids) k.transform.parent = gifts.transform;
		GameObject[] places = Enumerable.Range(0, 3).Select(i => { GameObject p = Obj("place" + i); p.transform.position = new Vector3(i * 2f, 1f, 0f); return p; }).ToArray();
		Wired<s201C1_Setup>(Obj("setup"), s => { s.giftObjects = gifts; s.arrGiftPosition = places; });

		Camera cam = GiftCamera();
		s201C1_02GameManager houses = Houses(cam);
		s201C1_02GiftSelectManager select = Gifts(cam, houses);
		Engine.Step();
		// The order is random, so the x positions are sorted before comparing them with the
		// places.
		Assert.Equal(new[] { 0f, 2f, 4f }, kids.Select(k => k.transform.position.x).OrderBy(x => x));
		GameObject small = select.giftBox[0];
		Assert.Equal(-101.38f, small.transform.position.y, 2);

		// Pressing a box scales it by 1.2: 0.3 × 1.2 = 0.36.
		Engine.MouseDown(Engine.ScreenPointOf(small, cam)); Engine.Step();
		Assert.Equal(0.36f, small.transform.localScale.x, 3);   // a pressed box grows 1.2x
		// Dropped at (99.8, -99.6), inside the small box's rectangle: the O sound plays, the box
		// hides and the success effect and dialog show.
		Engine.MouseMove(ScreenOf(cam, new Vector3(99.8f, -99.6f, 5f))); Engine.Step(2);
		Engine.MouseUp(); Engine.Step();
		Assert.Contains("O", Engine.SoundsPlayed);
		Assert.False(small.activeSelf);
		Assert.True(select.successEffect.activeSelf && select.successDialog.activeSelf);
		// 0.6 s later the select scene shows and the ending does not yet.
		Engine.Run(0.6f);
		Assert.True(select.selectScene.activeSelf && !select.endingScene.activeSelf);

		// The houses: each tap counts, hides its collider and shows where to go.
		foreach (string n in new[] { "BennyHouseColl", "IsaHouseColl", "TicoHouseColl" })
		{
			// Each house tap hides its collider, so a house counts only once.
			GameObject h = GameObject.Find(n);
			Scene.Tap(h);
			Assert.False(h.activeSelf);
		}
		Assert.True(houses.GoBennyHouseDialog.activeSelf && houses.GoIsaHouseDialog.activeSelf && houses.GoTicoHouseDialog.activeSelf);
		Assert.Equal(3, Engine.SoundsPlayed.Count(c => c == "house"));
		// After all three houses CheckEndingScene returns true.
		Assert.True(houses.CheckEndingScene());
		// With big now correct, a drop at (101.2, -100.2) is accepted and this time leads to the
		// ending scene.
		select.correctAnswer = s201C1_02GiftSelectManager.emGiftBoxSize.big;
		GameObject big = select.giftBox[2];
		Engine.MouseDown(Engine.ScreenPointOf(big, cam)); Engine.Step();
		Engine.MouseMove(ScreenOf(cam, new Vector3(101.2f, -100.2f, 5f))); Engine.Step(2);
		Engine.MouseUp(); Engine.Run(0.6f);
		Assert.False(big.activeSelf);
		Assert.True(select.endingScene.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void s201c1_wrong_size_or_outside_the_rectangle_goes_back()
	{
		Scene.Fresh();
		Camera cam = GiftCamera();
		s201C1_02GiftSelectManager select = Gifts(cam, Houses(cam));
		Engine.Step();
		// A tap on a box without a gift component picks nothing up and shows no fail dialog.
		Scene.Tap(Scene.Box("snow", new Vector3(99f, -99.5f, 5f)));   // no gift box: nothing is picked up
		Assert.False(select.failerDialog.activeSelf);
		// The medium box in the small box's rectangle; then the small box above it (y -99).
		foreach (var (box, to) in new[] { (select.giftBox[1], new Vector3(99.8f, -99.6f, 5f)), (select.giftBox[0], new Vector3(99.8f, -99f, 5f)) })
		{
			// Both drops are rejected: the box stays shown, the fail dialog shows, and 1.6 s later
			// the box is back at row height.
			Engine.MouseDown(Engine.ScreenPointOf(box, cam)); Engine.Step();
			Engine.MouseMove(ScreenOf(cam, to)); Engine.Step(2);
			Engine.MouseUp(); Engine.Step();
			Assert.True(box.activeSelf);
			Assert.True(select.failerDialog.activeSelf && !select.successDialog.activeSelf);
			Engine.Run(1.6f);
			Assert.Equal(-101.38f, box.transform.position.y, 2);   // back in the row
		}
		// Two rejected drops play X twice and never O.
		Assert.Equal(2, Engine.SoundsPlayed.Count(c => c == "X"));
		Assert.DoesNotContain("O", Engine.SoundsPlayed);
	}

	[Fact]
	public void s201c1_wait_dialogs_and_ending()
	{
		Scene.Fresh();
		// Four wait dialogs; the timer only starts with ReSetWaitTimer.
		s201C1GameManager gm = Wired<s201C1GameManager>(Obj("gm"), g => { g.waitDialog = Objs("wait", 4); g.endDialog = Obj("end", false); });
		gm.SendMessage("ReSetWaitTimer");
		// 10.1 s of idle shows the first wait dialog.
		Engine.Run(10.1f);
		Assert.True(gm.waitDialog[0].activeSelf);
		gm.SendMessage("AddSuccessGiftCounter");
		// While an object named eff_snow(Clone) exists, the next dialog does not come.
		GameObject snow = Obj("eff_snow(Clone)");
		Engine.Run(10.1f);
		Assert.False(gm.waitDialog[1].activeSelf);   // snow falling resets the timer
		// DestroyImmediate removes it before the next frame, so the following 10.1 s count and the
		// second dialog shows.
		Object.DestroyImmediate(snow);
		Engine.Run(10.1f);
		Assert.True(gm.waitDialog[1].activeSelf);
		// Three more gifts make four in all, 1 + 3, which shows the end dialog and switches the
		// manager off within a frame.
		for (int i = 0; i < 3; i++) gm.SendMessage("AddSuccessGiftCounter");
		Engine.Step();
		Assert.True(gm.endDialog.activeSelf);
		Assert.False(gm.gameObject.activeSelf);
	}

	// ---------------------------------------------------------------- s203c3

	static GameObject[] Clouds() { return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "cloud(Clone)" && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray(); }

	[Fact]
	public void job_s203c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// The template cloud is kept inactive; only its clones are counted by Clouds().
		GameObject cloud = Scene.Box("cloud", Vector3.zero);
		cloud.AddComponent<MeshRenderer>();
		cloud.SetActive(false);
		s203C3_controller_grow_tree tree = Wired<s203C3_controller_grow_tree>(Obj("tree"), t =>
		{
			// One guide round that uses light 0, then two steps that each need one success.
			t.guideCount = 1; t.guideFellDownIndex = new[] { 0 }; t.successStepCount = new[] { 1, 1 };
			t.successActionItem = new[] { Rec("step0").gameObject, Rec("step1").gameObject }; t.endActionItem = Rec("end").gameObject;
			// The controller reaches each light's script by this type name.
			t.itemScriptName = "s203C3_creator_sunlight";
		});
		// Four lights at x -3, -1, 1 and 3, each with a sun at y 4, a step at y 1 and a cloud
		// place at y -2.
		tree.prefab_lights = Enumerable.Range(0, 4).Select(i =>
		{
			GameObject sun = Obj("sun" + i); sun.transform.position = new Vector3(-3f + 2f * i, 4f, 0f);
			GameObject step = Obj("step" + i); step.transform.position = new Vector3(-3f + 2f * i, 1f, 0f);
			GameObject place = Obj("place" + i); place.transform.position = new Vector3(-3f + 2f * i, -2f, 0f);
			return Wired<s203C3_creator_sunlight>(Obj("light" + i), l =>
			{
				l.cam = cam; l.prefab_cloud = cloud; l.prefab_cloud_eff = Obj("pang", false); l.eff_success = Obj("eff", false);
				l.transform_cloud = new[] { place.transform }; l.sunlight_step = new[] { step.transform }; l.sunlight_success = sun; l.controller = tree.gameObject;
			}).gameObject;
		}).ToArray();
		tree.SendMessage("ActionStart");
		Engine.Run(0.5f);
		// The guide: light 0 only. Its cloud fades in with its collider off; the sunlight comes down to its step.
		GameObject first = Clouds().Single();
		Assert.False(first.GetComponent<Collider>().enabled);
		Assert.Equal(-3f, first.transform.position.x, 2);
		Scene.Tap(first);   // half faded: no collider
		Assert.True(first.activeSelf);
		// By 2 s the sun has come down to its step at y 1, no second cloud has appeared and the
		// cloud's collider is on.
		Engine.Run(1.5f);
		Assert.Equal(1f, tree.prefab_lights[0].GetComponent<s203C3_creator_sunlight>().sunlight_success.transform.position.y, 2);
		Assert.Single(Clouds());
		Assert.True(first.GetComponent<Collider>().enabled);
		Scene.Tap(first);
		Assert.False(first.activeSelf);
		// After the tap the sun goes back up to y 4 and step 0 gets ActionStart.
		Engine.Run(1.1f);   // the sunlight went back: SetSuccess(true)
		Assert.Equal(4f, tree.prefab_lights[0].GetComponent<s203C3_creator_sunlight>().sunlight_success.transform.position.y, 2);
		Assert.Equal(new[] { "ActionStart" }, tree.successActionItem[0].GetComponent<ActionTimerAndLightMessages>().got);
		// After the guide, 2 to 4 lights at once.
		Engine.Run(3f);
		GameObject[] clouds = Clouds();
		Assert.InRange(clouds.Length, 1, 4);
		Scene.Tap(clouds.First(c => c.GetComponent<Collider>().enabled));
		// One more success finishes step 1, since successStepCount[1] is 1, and the end item
		// starts as well.
		Engine.Run(2.2f);
		Assert.Equal(new[] { "ActionStart" }, tree.successActionItem[1].GetComponent<ActionTimerAndLightMessages>().got);
		Assert.Equal(new[] { "ActionStart" }, tree.endActionItem.GetComponent<ActionTimerAndLightMessages>().got);
		// GameEnd sends the lights still showing a cloud back up.
		var busy = tree.prefab_lights.Select(l => l.GetComponent<s203C3_creator_sunlight>()).Where(l => l.bAnimationStart).ToArray();
		Engine.Run(1.5f);
		Assert.All(busy, l => Assert.Equal(4f, l.sunlight_success.transform.position.y, 2));
		Scene.NoErrors();
	}

	// With two guide lights, the second comes once the first is answered.
	[Fact]
	public void s203c3_second_guide_light()
	{
		Scene.Fresh();
		ActionTimerAndLightMessages light = Rec("light");
		// A recorder stands in for the single light, so each Create sent to it is logged.
		s203C3_controller_grow_tree tree = Wired<s203C3_controller_grow_tree>(Obj("tree"), t => { t.guideCount = 2; t.guideFellDownIndex = new[] { 0, 0 }; t.prefab_lights = new[] { light.gameObject }; t.successStepCount = new[] { 3 }; t.successActionItem = new[] { Rec("s").gameObject }; t.endActionItem = Rec("end").gameObject; });
		tree.SendMessage("ActionStart");
		Engine.Run(1.5f);
		// Answering the first guide light brings the second one: two Creates.
		tree.SendMessage("SetSuccess", true);
		Engine.Run(1.5f);
		Assert.Equal(new[] { "Create", "Create" }, light.got);
	}

	// An ActionStart during the 1 s wait no longer freezes the loop; the game ends once and stays ended.
	[Fact]
	public void s203c3_second_action_start_does_not_spin()
	{
		Scene.Fresh();
		ActionTimerAndLightMessages light = Rec("light");
		// guideCount is left at its default, so the first Create comes from the normal loop.
		s203C3_controller_grow_tree tree = Wired<s203C3_controller_grow_tree>(Obj("tree"), t => { t.guideFellDownIndex = new[] { 0 }; t.prefab_lights = new[] { light.gameObject }; t.successStepCount = new[] { 1 }; t.successActionItem = new[] { Rec("s").gameObject }; t.endActionItem = Rec("end").gameObject; });
		tree.SendMessage("ActionStart");
		// The second ActionStart comes five frames in, during the wait; 1 s later there is still
		// only one Create.
		Engine.Step(5);
		tree.SendMessage("ActionStart");
		Engine.Run(1f);
		Assert.Equal(new[] { "Create" }, light.got);
		// The success completes the only step and sends GameEnd to the light.
		tree.SendMessage("SetSuccess", true);
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Create", "GameEnd" }, light.got);
		// An ActionStart after the end does not restart the game; the end item has still received
		// ActionStart only once.
		tree.SendMessage("ActionStart");
		Engine.Run(2f);
		Assert.Equal(new[] { "ActionStart" }, tree.endActionItem.GetComponent<ActionTimerAndLightMessages>().got);
	}

	[Fact]
	public void s203c3_ispy_and_quiz()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// Only objects tagged CollisionBox count as answers; they sit at x -2 and 2.
		GameObject[] answers = Enumerable.Range(0, 2).Select(i => { GameObject a = Scene.Box("answer" + i, new Vector3(-2f + 4f * i, 0f, 0f)); a.tag = "CollisionBox"; return a; }).ToArray();
		GameObject other = Scene.Box("tree", new Vector3(0f, 3f, 0f));
		ActionTimerAndLightMessages moveCam = Rec("moveCam");
		s203C3_controller_ispy_move spy = Wired<s203C3_controller_ispy_move>(Obj("spy"), s =>
		{
			s.actionItem_MoveCam = moveCam.gameObject; s.answerItems = answers; s.interactionItems = new GameObject[0]; s.temp_CamPos = Obj("camPos");
			s.actionItem_FindItem = new[] { Rec("find0").gameObject, Rec("find1").gameObject }; s.actionItem_FindEndItem = new[] { Rec("end0").gameObject, Rec("end1").gameObject };
			s.actionItem_Ending = Obj("ending", false); s.actionItem_Ending.AddComponent<ActionTimerAndLightMessages>();
		});
		Scene.Tap(other);   // anything else clears the target
		// With no target, SetTargetCamera sends nothing to the camera mover.
		spy.SendMessage("SetTargetCamera");
		Assert.Empty(moveCam.got);
		Scene.Tap(answers[1]);
		Scene.Tap(answers[0]);   // one find at a time, until ActionStart
		// The find goes to answer 1, the first one tapped; the later tap on answer 0 did not
		// replace it.
		spy.SendMessage("SetTargetCamera");
		Assert.Equal(new[] { "SetIndex 1", "ActionStart" }, spy.actionItem_FindItem[1].GetComponent<ActionTimerAndLightMessages>().got);
		// A found answer's collider is turned off so it cannot be found again.
		Assert.False(answers[1].GetComponent<Collider>().enabled);
		// The camera spot is the answer's position plus (0, 1.5, -5): (2, 0, 0) gives (2, 1.5,
		// -5).
		Assert.Equal(new Vector3(2f, 1.5f, -5f), spy.temp_CamPos.transform.position);
		// ActionStart lets the next find through; the second answer goes to the find-end item,
		// shows the ending and moves the camera a second time.
		spy.SendMessage("ActionStart");
		Scene.Tap(answers[0]);
		spy.SendMessage("SetTargetCamera");
		Assert.Equal(new[] { "SetIndex 0", "ActionStart" }, spy.actionItem_FindEndItem[0].GetComponent<ActionTimerAndLightMessages>().got);
		Assert.True(spy.actionItem_Ending.activeSelf);
		Assert.Equal(new[] { "ActionStart", "ActionStart" }, moveCam.got);

		// The quiz: right → successActionItem, wrong → that item's failActionItem.
		GameObject[] items = Enumerable.Range(0, 3).Select(i => Scene.Box("pick" + i, new Vector3(-3f + 3f * i, -3f, 0f))).ToArray();
		// Item 1 is the right answer; each item has its own fail target.
		s203C3_controller_simple_ui_game quiz = Wired<s203C3_controller_simple_ui_game>(Obj("quiz"), q =>
		{
			q.cam = Camera.main; q.checkItems = items; q.correctIndex = 1; q.startActionItem = Rec("qstart").gameObject;
			q.successActionItem = Rec("qgood").gameObject; q.failActionItem = new[] { Rec("f0").gameObject, Rec("f1").gameObject, Rec("f2").gameObject };
		});
		Engine.Step();
		// A wrong tap sends ActionStart only to that item's fail target.
		Scene.Tap(items[2]);
		Assert.Equal(new[] { "ActionStart" }, quiz.failActionItem[2].GetComponent<ActionTimerAndLightMessages>().got);
		Assert.Empty(quiz.successActionItem.GetComponent<ActionTimerAndLightMessages>().got);
		// The right tap sends ActionStart to the success item and nothing to item 1's fail target.
		Scene.Tap(items[1]);
		Assert.Equal(new[] { "ActionStart" }, quiz.successActionItem.GetComponent<ActionTimerAndLightMessages>().got);
		Assert.Empty(quiz.failActionItem[1].GetComponent<ActionTimerAndLightMessages>().got);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s204c2

	static s204C2_controller_collect_leaf Sweeper(Camera cam, out s204C2_Leaf leaf, out s204C2_Leaf leaf2)
	{
		// The sweeper is a trigger with a Rigidbody at the origin, so its contacts with leaves and
		// the pile are reported.
		GameObject go = Scene.Box("sweeper", Vector3.zero);
		go.GetComponent<Collider>().isTrigger = true;
		go.AddComponent<Rigidbody>().useGravity = false;
		GameObject pile = Scene.Box("pile", new Vector3(6f, -1f, 0f));
		// The pile is stretched on y so both leaf rows, at y 0 and y -3, can be swept into it.
		pile.transform.localScale = new Vector3(1f, 6f, 1f);
		pile.tag = "CollisionBox";
		pile.GetComponent<Collider>().isTrigger = true;
		// The game ends after two leaves reach the pile.
		var c = Wired<s204C2_controller_collect_leaf>(go, k => { k.cam = cam; k.successTotalCount = 2; k.endActionItem = Rec("end").gameObject; });
		// Kinematic leaves move only when code moves them, and each leaf holds the controller it
		// reports to.
		s204C2_Leaf Leaf(Vector3 at) { var l = Scene.Box("leaf", at).AddComponent<s204C2_Leaf>(); l.controller = c; l.gameObject.AddComponent<Rigidbody>().isKinematic = true; return l; }
		leaf = Leaf(new Vector3(3f, 0f, 0f)); leaf2 = Leaf(new Vector3(3f, -3f, 0f));
		return c;
	}

	[Fact]
	public void job_s204c2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		s204C2_controller_collect_leaf sweep = Sweeper(cam, out s204C2_Leaf leaf, out s204C2_Leaf leaf2);
		Engine.Step();
		// The sweeper ends up within 0.01 of the pointer, having pushed the leaf in its path past
		// x 3.1 with z still 0; the lower leaf stays at y -3.
		Drag(cam, sweep.gameObject, new Vector3(3f, 0.5f, 0f), 20);
		Assert.True(Vector3.Distance(new Vector3(3f, 0.5f, 0f), sweep.transform.position) < 0.01f);   // follows the pointer
		Vector3 at = leaf.transform.position;
		Assert.True(at.x > 3.1f && at.z == 0f);                                 // the leaf it meets is swept along
		Assert.Equal(-3f, leaf2.transform.position.y);                          // the other is not
		// A 3 px move pushes the leaf by 0.15.
		Engine.MouseMove(ScreenOf(cam, new Vector3(3f, 0.5f, 0f)) + new Vector2(3f, 0f)); Engine.Step();
		Assert.Equal(at.x + 0.15f, leaf.transform.position.x, 3);              // a short move counts 5 times
		// From the last position this move is (0.5, 0.5) px, about 0.71 px, so no push is sent.
		Engine.MouseMove(ScreenOf(cam, new Vector3(3f, 0.5f, 0f)) + new Vector2(3.5f, 0.5f)); Engine.Step();
		Assert.Equal(at.x + 0.15f, leaf.transform.position.x, 3);              // 1 px or less sends nothing
		// A point off the screen skips the frame, leaving the sweeper and the leaf where they
		// were.
		Engine.MouseMove(new Vector2(-5f, 300f)); Engine.Step();
		Assert.Equal(at.x + 0.15f, leaf.transform.position.x, 3);              // off the screen: the frame is skipped
		Assert.True(sweep.transform.position.x > 2f);
		Engine.MouseUp(); Engine.Step();

		// The first leaf reaching the pile is destroyed, which Unity's == null reports, but with
		// one of two the end item is still silent.
		Drag(cam, sweep.gameObject, new Vector3(6f, 0.5f, 0f), 20);              // into the pile: one of two
		Assert.True(leaf == null);
		Assert.Empty(sweep.endActionItem.GetComponent<ActionTimerAndLightMessages>().got);
		Engine.MouseUp(); Engine.Step();
		Engine.MouseDown(ScreenOf(cam, new Vector3(1.5f, -3f, 0f))); Engine.Step();
		Drag(cam, sweep.gameObject, new Vector3(6f, -3f, 0f), 20);
		// The second leaf finishes the count and sends ActionStart to the end item.
		Assert.True(leaf2 == null);
		Assert.Equal(new[] { "ActionStart" }, sweep.endActionItem.GetComponent<ActionTimerAndLightMessages>().got);
		Engine.MouseUp(); Engine.Step();
		// After the end, dragging no longer moves the sweeper.
		Drag(cam, sweep.gameObject, new Vector3(-3f, 0f, 0f));
		Assert.True(sweep.transform.position.x > 2f);   // drag off
		Scene.NoErrors();

		// The snow drop: the second object first, the first 0.25 s later.
		GameObject[] snow = Enumerable.Range(1, 2).Select(i => { GameObject g = Obj("snow" + i); Animation a = g.AddComponent<Animation>(); a.AddClip(new AnimationClip("snow_drop0" + (3 - i), 1f), "snow_drop0" + (3 - i)); return g; }).ToArray();
		s204C2_Animation_Snow ani = Wired<s204C2_Animation_Snow>(Obj("snowAni"), a => { a.targetObject_01 = snow[0]; a.targetObject_02 = snow[1]; });
		// A coroutine runs up to its first yield inside StartCoroutine, so the second object is
		// already playing before any frame has passed.
		ani.StartCoroutine("playAni");
		Assert.True(snow[1].GetComponent<Animation>().IsPlaying("snow_drop01"));
		Assert.False(snow[0].GetComponent<Animation>().IsPlaying("snow_drop02"));
		// By 0.3 s the first object's clip has started too.
		Engine.Run(0.3f);
		Assert.True(snow[0].GetComponent<Animation>().IsPlaying("snow_drop02"));
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s208_c2

	static Camera CakeCamera()
	{
		Camera cam = Scene.MainCamera();
		// The camera sits 10 above the row at y 9.155 and looks toward the drop point at y 12.
		cam.transform.position = new Vector3(0f, 10f, -10f);
		return cam;
	}

	static s208_C2_CakeObject CakeItem(string name, string type, int id, float x)
	{
		GameObject go = Scene.Box(name, new Vector3(x, 9.155f, 0f));
		go.transform.localScale = Vector3.one * 0.5f;
		// Each item's type and ID pick which cake layer and object it shows; it has its own effect
		// and drag-sound objects.
		return Wired<s208_C2_CakeObject>(go, c => { c.myType = type; c.myID = id; c.myEffect = Obj(name + "Eff", false); c.drag_SE = Obj(name + "Drag", false); });
	}

	static s208_C2_GameManager CakeGame(Camera cam)
	{
		GameObject go = Obj("cakeGame");
		go.AddComponent<AudioSource>().playOnAwake = false;
		return Wired<s208_C2_GameManager>(go, g =>
		{
			// The drop point at (0, 12, 0) is what drops are measured against.
			g.targetCamera = cam; g.drop_Position = Obj("drop"); g.drop_Position.transform.position = new Vector3(0f, 12f, 0f);
			// The per-type arrays hold three entries, one per ID 0 to 2; each layer object array
			// holds two.
			g.cake_Shape = Objs("shape", 3); g.cake_Cream_Ani = Objs("creamAni", 3); g.cake_Syrup_Ani = Objs("syrupAni", 3); g.cake_Fruit_Ani = Objs("fruitAni", 3);
			g.cake_Cream_01 = Objs("cream1_", 2); g.cake_Cream_02 = Objs("cream2_", 2); g.cake_Cream_03 = Objs("cream3_", 2);
			g.cake_Syrup_01 = Objs("syrup1_", 2); g.cake_Syrup_02 = Objs("syrup2_", 2); g.cake_Syrup_03 = Objs("syrup3_", 2);
			g.cake_Kiwi = Objs("kiwi", 2); g.cake_Orange = Objs("orange", 2); g.cake_Strawberry = Objs("strawberry", 2);
			g.step_Scene = Objs("stepScene", 5); g.Wait_Dialog = Objs("waitDialog", 5); g.ending_Dialog = Obj("endingDialog", false);
			g.drop_ItemBackPlane = Obj("backPlane", false); g.success_Effect = Obj("cakeEff", false); g.ending_Effect = Obj("endingEff", false);
			g.hidden_Plane = Obj("hidden", false); g.bad_SE = Clip("bad");
		});
	}

	/// <summary>
	/// Five drag frames, then release and one frame for the release.
	/// </summary>
	static void DropAt(Camera cam, GameObject item, Vector3 at)
	{
		Drag(cam, item, at, 5);
		Engine.MouseUp(); Engine.Step();
	}

	[Fact]
	public void job_s208_c2()
	{
		Scene.Fresh();
		Camera cam = CakeCamera();
		s208_C2_GameManager game = CakeGame(cam);
		// Five items at x -4 to 4: two shapes, then one cream, one syrup and one fruit.
		var items = new[] { CakeItem("shape1", "shape", 1, -4f), CakeItem("cream2", "cream", 2, -2f), CakeItem("syrup0", "syrup", 0, 0f), CakeItem("fruit2", "fruit", 2, 2f), CakeItem("shape0", "shape", 0, 4f) };
		Engine.Step();
		game.SendMessage("Set_eSetup");
		// While idle, a wait dialog appears after 10 s.
		Engine.Run(10.1f);
		Assert.True(game.Wait_Dialog[0].activeSelf);   // every 10 s while idle
		game.SendMessage("Enable_Touch");
		for (int n = 0; n < 5; n++)
		{
			// 0.2 from the drop point is close enough; the far-drop test shows 0.5 is not.
			DropAt(cam, items[n].gameObject, new Vector3(0.2f, 12f, 0f));
			Assert.False(items[n].gameObject.activeSelf);
			Assert.False(game.Get_Touch());
			// 1.6 s after each drop the next step scene shows and touch returns, except after the
			// fifth.
			Engine.Run(1.6f);
			if (n < 4) Assert.True(game.step_Scene[n + 1].activeSelf && game.Get_Touch());
		}
		// Eight effects: one for each shape and two each for the cream, syrup and fruit layers.
		Assert.Equal(8, Count("cakeEff(Clone)"));   // one per layer object shown: 1 + 2 + 2 + 2 + 1
		// Each type's last ID is saved: shape1 and then shape0 leave Shape 0, cream2 gives 2,
		// syrup0 gives 0 and fruit2 gives 2.
		Assert.Equal(new[] { 0, 2, 0, 2 }, new[] { "Shape", "Cream", "Syrup", "Fruit" }.Select(k => PlayerPrefs.GetInt("s208C2_Cake_" + k)));
		Assert.True(game.cake_Shape[1].activeSelf && game.cake_Shape[0].activeSelf && game.cake_Cream_Ani[2].activeSelf);
		// ID 2 picks the third set (cake_Cream_03, strawberry) and ID 0 the first (cake_Syrup_01).
		Assert.True(game.cake_Cream_03.All(o => o.activeSelf) && game.cake_Syrup_01.All(o => o.activeSelf) && game.cake_Strawberry.All(o => o.activeSelf));
		Assert.False(game.cake_Cream_01.Any(o => o.activeSelf) || game.cake_Kiwi.Any(o => o.activeSelf));
		Assert.True(game.drop_ItemBackPlane.activeSelf && game.ending_Effect.activeSelf && game.ending_Dialog.activeSelf);
		// Each item's own effect is spawned once: five in all.
		Assert.Equal(5, new[] { "shape1", "cream2", "syrup0", "fruit2", "shape0" }.Sum(n => Count(n + "Eff(Clone)")));

		// A later scene rebuilds the cake from the saved keys.
		s208_C2_Load_Cake load = Wired<s208_C2_Load_Cake>(Obj("load"), l =>
		{
			l.isAutoLoad = true; l.cake_Shape = Objs("lshape", 3); l.cake_Cream01 = Objs("lc1", 1); l.cake_Cream02 = Objs("lc2", 1); l.cake_Cream03 = Objs("lc3", 1);
			l.cake_Syrup01 = Objs("ls1", 1); l.cake_Syrup02 = Objs("ls2", 1); l.cake_Syrup03 = Objs("ls3", 1); l.cake_Fruit01 = Objs("lf1", 1); l.cake_Fruit02 = Objs("lf2", 1); l.cake_Fruit03 = Objs("lf3", 1);
		});
		Engine.Step();
		Assert.Equal(new[] { true, false, false }, load.cake_Shape.Select(o => o.activeSelf));
		Assert.True(load.cake_Cream03[0].activeSelf && load.cake_Syrup01[0].activeSelf && load.cake_Fruit03[0].activeSelf);
		Assert.False(load.cake_Cream01[0].activeSelf || load.cake_Syrup02[0].activeSelf || load.cake_Fruit01[0].activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void s208_c2_far_drop_goes_back_and_no_keys_loads_defaults()
	{
		Scene.Fresh();
		Camera cam = CakeCamera();
		s208_C2_GameManager game = CakeGame(cam);
		s208_C2_CakeObject item = CakeItem("cream1", "cream", 1, -2f);
		Engine.Step();
		game.SendMessage("Set_eSetup"); Engine.Step(3);
		game.SendMessage("Enable_Touch");
		// 0.5 from the drop point is rejected with the bad sound.
		DropAt(cam, item.gameObject, new Vector3(0.5f, 12f, 0f));   // 0.5 away
		Assert.Contains("bad", Engine.SoundsPlayed);
		// 0.6 s later the item is active again at its start position, no cream key has been saved
		// and touch is back.
		Engine.Run(0.6f);
		Assert.True(item.gameObject.activeSelf);
		Assert.Equal(new Vector3(-2f, 9.155f, 0f), item.transform.position);
		Assert.False(PlayerPrefs.HasKey("s208C2_Cake_Cream"));
		Assert.True(game.Get_Touch());
		s208_C2_Load_Cake load = Wired<s208_C2_Load_Cake>(Obj("load"), l =>
		{
			l.isAutoLoad = true; l.cake_Shape = Objs("lshape", 3); l.cake_Cream01 = Objs("lc1", 1); l.cake_Cream02 = Objs("lc2", 1); l.cake_Cream03 = Objs("lc3", 1);
			l.cake_Syrup01 = Objs("ls1", 1); l.cake_Syrup02 = Objs("ls2", 1); l.cake_Syrup03 = Objs("ls3", 1); l.cake_Fruit01 = Objs("lf1", 1); l.cake_Fruit02 = Objs("lf2", 1); l.cake_Fruit03 = Objs("lf3", 1);
		});
		Engine.Step();
		// With no saved cake keys the load shows the first object of each layer.
		Assert.True(load.cake_Shape[0].activeSelf && load.cake_Cream01[0].activeSelf && load.cake_Syrup01[0].activeSelf && load.cake_Fruit01[0].activeSelf);
	}

	// ---------------------------------------------------------------- s208c1

	static GameObject Shown(GameObject go) { go.AddComponent<MeshRenderer>(); return go; }

	/// <summary>
	/// Red shells at x -3 and blue at x 3, three each with only the first active; six outlines from
	/// x -2.5 to 2.5 at y 2, even ones red and odd ones blue.
	/// </summary>
	static s208C1_Game2_Manager Necklace(Camera cam)
	{
		GameObject[] Shells(string color, float x) => Enumerable.Range(0, 3).Select(i =>
		{
			GameObject g = Shown(Scene.Box("shell_" + color + "_UI", new Vector3(x, -0.83f, 5f)));
			g.transform.localScale = Vector3.one * 0.5f;
			Wired<s208C1_Shell>(g, sh => { sh.myColor = color; sh.drag_SE = Obj("drag", false); sh.touch_SE = Obj("touch", false); });
			g.SetActive(i == 0);
			return g;
		}).ToArray();
		GameObject[] red = Shells("red", -3f), blue = Shells("blue", 3f);
		GameObject[] outlines = Enumerable.Range(0, 6).Select(i =>
		{
			GameObject o = Shown(Scene.Box("outline" + i, new Vector3(-2.5f + i, 2f, 5f)));
			o.transform.localScale = Vector3.one * 0.3f;
			o.AddComponent<s208C1_shell_Outline>().myColor = i % 2 == 0 ? "red" : "blue";
			return o;
		}).ToArray();
		GameObject go = Obj("necklaceGame");
		go.AddComponent<AudioSource>().playOnAwake = false;
		return Wired<s208C1_Game2_Manager>(go, g =>
		{
			g.targetCamera = cam; g.shell_Red = red; g.shell_Blue = blue; g.shell_Outline = outlines;
			// The outline positions are copied into separate objects, which keep them after the
			// outlines are hidden.
			g.shell_Outline_Position = outlines.Select(o => { GameObject p = Obj("pos" + o.name); p.transform.position = o.transform.position; return p; }).ToArray();
			g.Wait_Dialog = Objs("wait", 2); g.success_Effect = Obj("shellEff", false); g.good_SE = Clip("good"); g.bad_SE = Clip("bad"); g.ending_Sound = Clip("ending");
			g.ending_Effect = Obj("endEff", false); g.ending_Dialog = Obj("endDialog", false); g.ui_Object = Obj("ui"); g.shell_Necklace = Obj("necklace", false);
		});
	}

	/// <summary>
	/// Placed shells are marked "complate", so this finds the next shell still to be placed.
	/// </summary>
	static GameObject ActiveShell(GameObject[] shells) { return shells.First(s => s.activeSelf && s.GetComponent<s208C1_Shell>().myColor != "complate"); }

	[Fact]
	public void job_s208c1()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		s208C1_Game2_Manager game = Necklace(cam);
		Engine.Step();
		game.SendMessage("Set_eSetup"); Engine.Step(3);
		game.SendMessage("Enable_Touch");
		for (int n = 0; n < 6; n++)
		{
			GameObject shell = ActiveShell(n % 2 == 0 ? game.shell_Red : game.shell_Blue);
			GameObject outline = game.shell_Outline[n];
			// Dropped 0.2 to the right of the matching outline, which counts as on it.
			DropAt(cam, shell, outline.transform.position + new Vector3(0.2f, 0f, 0f));
			Assert.False(game.Get_Touch());
			Assert.False(outline.activeSelf);
			// Within 0.3 s the shell has moved to the outline's x at y 2, z 5, is marked
			// "complate" and both colliders are off.
			Engine.Run(0.3f);
			Assert.True(Vector3.Distance(new Vector3(outline.transform.position.x, 2f, 5f), shell.transform.position) < 0.01f);
			Assert.Equal("complate", shell.GetComponent<s208C1_Shell>().myColor);
			Assert.False(shell.GetComponent<Collider>().enabled || outline.GetComponent<Collider>().enabled);
			// For the first four drops the next shell of a colour is shown.
			if (n < 4) Assert.True(game.shell_Red[n / 2 + 1].activeSelf == (n % 2 == 0) || game.shell_Blue[n / 2 + 1].activeSelf);
			Engine.Run(1.1f);
			// Touch returns 1.1 s later, except after the sixth drop.
			Assert.Equal(n < 5, game.Get_Touch());
		}
		Assert.Equal(6, Engine.SoundsPlayed.Count(c => c == "good"));
		Assert.Equal(6, Count("shellEff(Clone)"));
		// 1.7 s later the UI has moved down to y -3 and the necklace, ending effect and dialog are
		// shown with the ending sound.
		Engine.Run(1.7f);
		Assert.Equal(-3f, game.ui_Object.transform.position.y, 2);
		Assert.True(game.shell_Necklace.activeSelf && game.ending_Effect.activeSelf && game.ending_Dialog.activeSelf);
		Assert.Contains("ending", Engine.SoundsPlayed);
		Scene.NoErrors();
	}

	[Fact]
	public void s208c1_wrong_colour_far_drop_pause_and_idle()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		s208C1_Game2_Manager game = Necklace(cam);
		Engine.Step();
		game.SendMessage("Set_eSetup"); Engine.Step(3);
		game.SendMessage("Enable_Touch");
		GameObject blue = ActiveShell(game.shell_Blue), red = ActiveShell(game.shell_Red);
		// A blue shell on a red outline, and a red shell 0.5 from its outline, are both sent home.
		foreach (var (shell, to) in new[] { (blue, game.shell_Outline[0].transform.position), (red, game.shell_Outline[0].transform.position + new Vector3(0.5f, 0f, 0f)) })
		{
			Vector3 home = shell.transform.position;
			DropAt(cam, shell, to);
			// The collider is off while the shell goes home and back on by 0.6 s, with the shell
			// within 0.11 of home.
			Assert.False(shell.GetComponent<Collider>().enabled);   // off while it goes back
			Engine.Run(0.6f);
			Assert.True(shell.GetComponent<Collider>().enabled);
			Assert.True(Vector3.Distance(home, shell.transform.position) < 0.11f);
		}
		Assert.Equal(2, Engine.SoundsPlayed.Count(c => c == "bad"));
		// Neither rejected drop hides the outline.
		Assert.True(game.shell_Outline[0].activeSelf);

		// A press while paused is ignored by the shell.
		GameObject touch = red.GetComponent<s208C1_Shell>().touch_SE;
		touch.SetActive(false);
		Time.timeScale = 0f;
		// The press while Time.timeScale is 0 does not turn on the touch sound object.
		Engine.MouseDown(Engine.ScreenPointOf(red, cam)); Engine.Step(); Engine.MouseUp(); Engine.Step();
		Time.timeScale = 1f;
		Engine.Step(2);
		Assert.False(touch.activeSelf);
		// The same press two frames after resuming does.
		Engine.MouseDown(Engine.ScreenPointOf(red, cam)); Engine.Step(2); Engine.MouseUp(); Engine.Step();
		Assert.True(touch.activeSelf);

		// 10 s idle: a wait dialog, and the shells pulse.
		Engine.Run(9.9f);
		Assert.DoesNotContain(game.Wait_Dialog, d => d.activeSelf);
		Engine.Run(0.2f);
		Assert.Contains(game.Wait_Dialog, d => d.activeSelf);
		Assert.True(red.transform.localScale.x > 0.52f);
	}

	[Fact]
	public void s208c1_ispy()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject[] answers = Enumerable.Range(0, 2).Select(i => { GameObject a = Scene.Box("answer" + i, new Vector3(-2f + 4f * i, 0f, 0f)); a.tag = "CollisionBox"; return a; }).ToArray();
		ActionTimerAndLightMessages moveCam = Rec("moveCam");
		s208C1_controller_ispy_move spy = Wired<s208C1_controller_ispy_move>(Obj("spy"), s =>
		{
			s.actionItem_MoveCam = moveCam.gameObject; s.answerItems = answers; s.interactionItems = new GameObject[0]; s.temp_CamPos = Obj("camPos");
			s.actionItem_FindItem = new[] { Rec("find0").gameObject, Rec("find1").gameObject }; s.actionItem_FindEndItem = new[] { Rec("end0").gameObject, Rec("end1").gameObject };
			s.actionItem_Ending = Obj("ending", false);
		});
		// The tap on the rock clears the answer tapped before it, so SetTargetCamera sends
		// nothing.
		Scene.Tap(answers[0]);
		Scene.Tap(Scene.Box("rock", new Vector3(0f, 3f, 0f)));   // anything else clears the target
		spy.SendMessage("SetTargetCamera");
		Assert.Empty(moveCam.got);
		Scene.Tap(answers[0]);
		spy.SendMessage("SetTargetCamera");
		Assert.Equal(new[] { "SetIndex 0", "ActionStart" }, spy.actionItem_FindItem[0].GetComponent<ActionTimerAndLightMessages>().got);
		// This camera spot is the answer plus (0, 0.7, -2.5): answer 0 at (-2, 0, 0) gives (-2,
		// 0.7, -2.5).
		Assert.Equal(new Vector3(-2f, 0.7f, -2.5f), spy.temp_CamPos.transform.position);
		Scene.Tap(answers[1]);
		// The second answer goes to the find-end item at its own index, turns both colliders off
		// and shows the ending.
		spy.SendMessage("SetTargetCamera");
		Assert.Equal(new[] { "SetIndex 1", "ActionStart" }, spy.actionItem_FindEndItem[1].GetComponent<ActionTimerAndLightMessages>().got);
		Assert.False(answers[0].GetComponent<Collider>().enabled || answers[1].GetComponent<Collider>().enabled);
		Assert.True(spy.actionItem_Ending.activeSelf);
		Assert.Equal(new[] { "ActionStart", "ActionStart" }, moveCam.got);
	}

	// ---------------------------------------------------------------- s210c0

	[Fact]
	public void job_s210c0()
	{
		Scene.Fresh();
		// Each message saves a numbered choice; a later choice replaces the earlier one.
		Chapter0_SavePutOn_s210C0 save = Obj("save").AddComponent<Chapter0_SavePutOn_s210C0>();
		save.SendMessage("DoraDress02");
		save.SendMessage("DoraHeadband01");
		Assert.Equal(2, PlayerPrefs.GetInt("S210C0_SelectDress"));
		Assert.Equal(1, PlayerPrefs.GetInt("S210C0_SelectHeadband"));
		save.SendMessage("DoraDress01");
		save.SendMessage("DoraHeadband02");
		Assert.Equal(1, PlayerPrefs.GetInt("S210C0_SelectDress"));
		Assert.Equal(2, PlayerPrefs.GetInt("S210C0_SelectHeadband"));
		Scene.NoErrors();
	}

	// The cloud's pulse (StartZoomInMood), a spinning sun and a turn-to-face helper of s203c3.
	[Fact]
	public void s203c3_motion_helpers()
	{
		Scene.Fresh();
		// With bPlayOnce the pulse runs a single time.
		s203C3_scale_object pulse = Obj("cloud").AddComponent<s203C3_scale_object>();
		pulse.bPlayOnce = true;
		Engine.Step();
		pulse.SendMessage("StartZoomInMood");
		// The scale rises to 1.1 by 0.55 s, is back to 1 by 1.1 s and then stays there.
		Engine.Run(0.55f);
		Assert.Equal(1.1f, pulse.transform.localScale.x, 2);
		Engine.Run(0.55f);
		Assert.Equal(1f, pulse.transform.localScale.x, 2);
		Engine.Run(0.6f);
		Assert.Equal(1f, pulse.transform.localScale.x, 2);   // once only

		s203C3_rotate_object spin = Obj("sun").AddComponent<s203C3_rotate_object>();
		// At 30 degrees per second the angle reaches 30 after 1 s and holds after StopRotation.
		spin.speed_rotation = 30f;
		Engine.Run(1f);
		Assert.Equal(30f, spin.transform.eulerAngles.z, 0);
		spin.SendMessage("StopRotation");
		Engine.Run(1f);
		Assert.Equal(30f, spin.transform.eulerAngles.z, 0);

		GameObject who = Obj("who"), where = Obj("where");
		where.transform.position = new Vector3(5f, 3f, 0f);
		s203C3_lookat_object look = Obj("look").AddComponent<s203C3_lookat_object>();
		// The target turns to face (5, 3, 0) from the origin; only the flat part (5, 0, 0) counts,
		// giving a yaw of 90 and a pitch of 0.
		look.target = who; look.lookatPosition = where;
		look.SendMessage("ActionStart");
		Assert.Equal(90f, who.transform.eulerAngles.y, 1);
		Assert.Equal(0f, who.transform.eulerAngles.x, 1);   // level: only turned, not tilted
		Scene.NoErrors();
	}
}

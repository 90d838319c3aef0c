// Quizzes S104, S109 and 135, each played from its entry class as a scene joins it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// The quiz controller's side, where a test drives an answer step alone: it notes the replies it gets.
public class QuizMessages : MonoBehaviour
{
	/// <summary>
	/// Holds the names of the messages received, in arrival order and with repeats kept, so tests
	/// can compare a whole sequence or check only the last entry.
	/// </summary>
	public List<string> got = new List<string>();
	/// <summary>
	/// These private, argument-free methods are reached only by name through SendMessage, which is
	/// also how the tests start steps themselves.
	/// </summary>
	void EndAnswer() { got.Add("EndAnswer"); }
	void EndAnswer_Right() { got.Add("EndAnswer_Right"); }
	void EndAnswer_Wrong() { got.Add("EndAnswer_Wrong"); }
	void DisableTouch_TimeOver() { got.Add("DisableTouch_TimeOver"); }
	void DisableTouch_Successed() { got.Add("DisableTouch_Successed"); }
	void ActionStartSmall() { got.Add("ActionStartSmall"); }
	void ActionStartBig() { got.Add("ActionStartBig"); }
	void ButtonDown() { got.Add("ButtonDown"); }
	void ActionStartShaker() { got.Add("ActionStartShaker"); }
}

// A scene dialog or animation: it plays for a while, then turns itself off (and may switch on the next object).
public class TimedSceneObject : MonoBehaviour
{
	/// <summary>
	/// The number of seconds of accumulated frame time this object stays on before it switches
	/// itself off.
	/// </summary>
	public float life = 0.2f;
	public GameObject then;
	float t;
	/// <summary>
	/// Resets the clock on every activation, so a dialog shown again plays its full life. Without
	/// this reset, t would still be at or past life, and the dialog would switch off on its next
	/// frame.
	/// </summary>
	void OnEnable() { t = 0f; }
	void Update()
	{
		t += Time.deltaTime;
		if (t < life) return;
		// Switches on the follow-up object before switching itself off, so the hand-over happens
		// in the same frame. Warp relies on this chain, with remindScene leading to remindEnd.
		if (then != null) then.SetActive(true);
		gameObject.SetActive(false);
	}
}

public class QuizS104S109And135Tests
{
	/// <summary>
	/// Builds a bare object named GameController whose QuizMessages records every reply an answer
	/// step sends to it. Tests pass it as a step's GameContoller.
	/// </summary>
	static QuizMessages Replies() { return new GameObject("GameController").AddComponent<QuizMessages>(); }
	/// <summary>
	/// Checks done before each Engine.Step, for at most seconds*30 steps, and then checks once
	/// more. With the default 8 s, that is 240 steps and 241 checks. It returns false on timeout,
	/// so callers wrap it in Assert.True.
	/// </summary>
	static bool Until(System.Func<bool> done, float seconds = 8f)
	{
		for (int i = 0; i < seconds * 30; i++) { if (done()) return true; Engine.Step(); }
		return done();
	}
	static GameObject[] Dialogs(string name, int n, float life = 0.2f)
	{
		// Creates n objects named name0 to name(n-1), each with a TimedSceneObject of the given
		// life, so every dialog ends by itself.
		return Enumerable.Range(0, n).Select(i => { var g = Hidden(name + i); g.AddComponent<TimedSceneObject>().life = life; return g; }).ToArray();
	}
	static SecondStepArray Row(GameObject[] o) { return new SecondStepArray { Obj = o }; }
	static SecondStepArray_Int Nums(params int[] n) { return new SecondStepArray_Int { no = n }; }
	/// <summary>
	/// The Animator is there so a test can read the step's animator parameters, such as LoopAction.
	/// </summary>
	static GameObject Animated(string name) { var g = new GameObject(name); g.AddComponent<Animator>(); return g; }
	/// <summary>
	/// Makes a transform placed at the given position, used as a move or camera target.
	/// </summary>
	static Transform Point(string name, Vector3 at) { var t = new GameObject(name).transform; t.position = at; return t; }

	// The camera flight between quiz scenes, as the S104/118/135 scenes wire it; the remind scene plays 0.2 s.
	static ShowSpaceWarp_CameraBlur Warp(GameObject controller)
	{
		// The camera starts exactly at zoomInPoint (0,1,-5). Its MotionBlur component starts off,
		// and motionBlur points to the same object.
		var cam = new GameObject("WarpCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<MotionBlur>().enabled = false;
		cam.transform.position = new Vector3(0, 1, -5);
		var remindEnd = Hidden("remindEnd");
		var remind = Hidden("remindScene");
		// remindEnd is switched on by the remind scene's timer, and the warp is given it as
		// remindScene_endCheck.
		remind.AddComponent<TimedSceneObject>().then = remindEnd;
		var end = Hidden("effMotionBlurEnd");
		return Wired<ShowSpaceWarp_CameraBlur>(new GameObject("SpaceWarp"), b => {
			b.GameContoller = controller; b.moveCamera = cam; b.motionBlur = cam;
			b.zoomInPoint = Point("zoomIn", new Vector3(0, 1, -5)); b.zoomOutPoint = Point("zoomOut", new Vector3(0, 3, -15));
			b.effMotionBlurStart = new GameObject[0]; b.effMotionBlurEnd = end; b.remindScene = remind; b.remindScene_endCheck = remindEnd;
			b.Ufo = new GameObject("Ufo"); b.ufoQuizPoint = Point("ufoQuiz", Vector3.zero); b.ufoBlurPoint = Point("ufoBlur", Vector3.up);
			b.moveTime = 0.5f; b.Blur_MoveTime = 0.5f; b.effMotionBlurEnd_DelayTime = 0.2f; });
	}

	// The dialogs, items and scenes every two-item quiz controller of this family is wired with
	// (S104, 118, 135 share the field names). Successed/Failed lines outlast the panel's 0.8 s drop.
	static void WireQuiz(dynamic c, Camera cam, GameObject[][] scenes, int[] answers, int items = 2)
	{
		// One round per answer. The quiz, used, answer and type rows below are all sized from this
		// count.
		int rounds = answers.Length;
		// Each field gets two rows, a and b, one per quiz variant (index 0 or 1). Each row holds k
		// dialogs named like questiona0, questiona1 and so on.
		System.Func<string, int, float, SecondStepArray[]> rows = (n, k, life) => new[] { Row(Dialogs(n + "a", k, life)), Row(Dialogs(n + "b", k, life)) };
		// Questions come one per round, while touch prompts and selected lines come one per touch
		// item.
		c.quizDialog = rows("question", rounds, 0.2f); c.waitDialog = rows("touchMsg", items, 0.2f);
		// With 4 rounds, each success and fail row holds 6 one-second lines.
		c.selectedDialog = rows("selected", items, 0.2f); c.successDialog = rows("success", rounds + 2, 1f);
		c.failDialog = rows("fail", rounds + 2, 1f); c.nextDialog = rows("next", 1, 0.2f);
		// Both variants get the same right-answer list. Used and type rows start as zeros, and
		// tests overwrite quizTypeIndex entries where a round needs a different item pair.
		c.usedQuiz = new[] { Nums(new int[rounds]), Nums(new int[rounds]) };
		c.answerQuiz = new[] { Nums(answers), Nums(answers) };
		c.quizTypeIndex = new[] { Nums(new int[rounds]), Nums(new int[rounds]) };
		c.mainScene = new GameObject("mainScene");
		c.quizScene = new[] { Row(scenes[0]), Row(scenes[1]) };
		c.GameCamera = cam; c.EffHandTouch = Hidden("hand"); c.EffTouchWait = new GameObject[0];
		// The shake object carries QuizMessages, so shake requests such as ActionStartShaker are
		// recorded. Q135 also adds a Smooth_Shaker to it.
		c.shakeCamera = new GameObject("shake").AddComponent<QuizMessages>().gameObject;
		c.effectSelected = new[] { Hidden("effSelected0"), Hidden("effSelected1") };
		// Touch items are parented to this panel, so they follow it when the panel moves or is
		// switched off.
		var panel = Hidden("uiPanel"); panel.transform.position = new Vector3(0, -2, 0);
		c.uiPanel = panel;
		// Items alternate between x = -2 and x = 2 at y = -2. With 4 items, items 0 and 2 share
		// one spot and items 1 and 3 share the other, so only the active one of each pair can be
		// tapped.
		c.touchItems = Enumerable.Range(0, items).Select(i => {
			var b = Scene.Box("item" + i, new Vector3(i % 2 == 0 ? -2 : 2, -2, 0), panel.transform);
			// Each item records the messages it receives, such as ButtonDown and
			// ActionStartSmall/Big. Each starts inactive.
			b.AddComponent<QuizMessages>(); b.SetActive(false); return b; }).ToArray();
		c.DialogData = new GameObject[18];
		// The cast is needed because c is dynamic. The warp is bound to the controller's own
		// GameObject.
		c.spaceWarp = Warp(((Component)c).gameObject).gameObject;
	}
	static GameObject[] Scenes(string name, int n) { return Enumerable.Range(0, n).Select(i => Hidden(name + i)).ToArray(); }
	/// <summary>
	/// Reads the recorded replies of an object that was given a QuizMessages component.
	/// </summary>
	static List<string> Got(GameObject go) { return go.GetComponent<QuizMessages>().got; }

	// ---- quizs109 ----
	static AnswerAction_QuizS109_01_04 DragStep(Camera cam, GameObject ctl)
	{
		var step = new GameObject("quiz_01_04").AddComponent<AnswerAction_QuizS109_01_04>();
		// Five seconds of play time. The timeout test checks the clock and the time-over messages
		// against this limit.
		step.GameContoller = ctl; step.GameCamera = cam; step.maxPlayTime = 5f;
		step.quizItem = Hidden("quizItem"); step.answerItem = Hidden("answerItem"); step.timeOverClock = Hidden("clock");
		// Touch items sit at the bottom and are tagged TargetPoint. Slots sit at the top and are
		// tagged Player.
		step.touchItems = new[] { Scene.Box("touch0", new Vector3(-3, -3, 0)), Scene.Box("touch1", new Vector3(3, -3, 0)) };
		foreach (var t in step.touchItems) t.tag = "TargetPoint";
		step.dragItems = new[] { new GameObject("drag0"), new GameObject("drag1") };
		// Each piece starts on its touch item's position. Tests compare against these positions to
		// see that a piece went back home.
		step.dragItems[0].transform.position = new Vector3(-3, -3, 0); step.dragItems[1].transform.position = new Vector3(3, -3, 0);
		step.completeItems = new[] { Scene.Box("slot0", new Vector3(-3, 3, 0)), Scene.Box("slot1", new Vector3(3, 3, 0)) };
		foreach (var c in step.completeItems) c.tag = "Player";
		step.effSelected = new[] { Hidden("eff0"), Hidden("eff1") };
		// Only touch item 1 dropped on slot 0 is right. The failure test checks both other
		// mismatches: item 1 on slot 1, and item 0 on slot 0.
		step.rightAnswer_TouchIndex = 1; step.rightAnswer_CompleteIndex = 0;
		// The fail sound is named "fail", so its plays can be counted in Engine.SoundsPlayed.
		step.sndFail = Source(step.gameObject, "fail"); step.sndDrag = Hidden("dragSound");
		return step;
	}
	static AnswerAction_QuizS109_01_01 ShowStep(GameObject ctl, string name)
	{
		var s = Hidden(name).AddComponent<AnswerAction_QuizS109_01_01>();
		s.GameContoller = ctl; s.quizItem = Hidden(name + "quiz"); s.answerItem = Hidden(name + "answer");
		s.answerItem.AddComponent<TimedSceneObject>();                // the answer animation ends by itself
		return s;
	}

	[Fact]
	public void job_quizs109()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// The controller object exists first so the steps can point at it. Wired later adds
		// GameController_Quiz118 to this same object.
		var go = new GameObject("GameController");
		// the S109 scene: rounds tap (_01_01), camera move (_01_02), tap (_01_01), drag (_01_04), run by Quiz118
		var s1 = ShowStep(go, "round0");
		var s2 = Hidden("round1").AddComponent<AnswerAction_QuizS109_01_02>();
		s2.GameContoller = go; s2.quizItem = Hidden("quiz2"); s2.answerItem = Hidden("answer2");
		s2.moveCamera = new GameObject("sceneCam"); s2.moveTime = 1f; s2.answerItemWaitTime = 1f;
		s2.moveCameraPoint = Point("camPoint", new Vector3(4, 1, -10)); s2.moveCameraPoint.eulerAngles = new Vector3(0, 30, 0);
		AnswerAction_QuizS109_01_04 s4 = DragStep(cam, go);
		// The drag round stays inactive until its turn, and its answer item ends by itself like
		// the tap rounds' answer items.
		s4.gameObject.SetActive(false); s4.answerItem.AddComponent<TimedSceneObject>();
		GameObject[] rounds = { s1.gameObject, s2.gameObject, ShowStep(go, "round2").gameObject, s4.gameObject };
		// All four S109_1 keys are marked used. The rest of the test expects the first row
		// (rounds) to play, while the unused scenes stay idle.
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("Used Quiz S109_1_" + i, 1);
		// The right touch item per round: tap item 1, then 0, then 1. The last value is not a tap,
		// because that round is answered by dragging.
		int[] answers = { 1, 0, 1, 0 };
		var ctl = Wired<GameController_Quiz118>(go, c => {
			WireQuiz(c, cam, new[] { rounds, Scenes("unused", 4) }, answers);
			// The type index of the last round is 1, which sets the drag round apart from the
			// three tap rounds.
			c.touchItemIndex = new[] { Nums(0, 0, 0, 0), Nums(0, 0, 0, 0) }; c.quizTypeIndex = new[] { Nums(0, 0, 0, 1), Nums(0, 0, 0, 1) };
			// isAwakeActiveScene is set and no GameStart is sent in this test. Rounds are awaited
			// directly.
			c.isAwakeActiveScene = true; });
		for (int r = 0; r < 3; r++)
		{
			// Waiting on both input and successCount == r keeps a tap from landing during the
			// previous round's success tail.
			Assert.True(Until(() => ctl.isInputUser && ctl.successCount == r, 10f));
			Assert.True(rounds[r].activeSelf);
			Scene.Tap(ctl.touchItems[answers[r]]);
			// Round 1 is the camera move. Its answer item must appear before the loop moves on.
			if (r == 1) Assert.True(Until(() => s2.answerItem.activeSelf));   // shows halfway through the camera move
		}
		Assert.Equal(new Vector3(4, 1, -10), s2.moveCamera.transform.position);
		// The last argument is a precision of 1 decimal place, which allows for small float error
		// in the Euler angle.
		Assert.Equal(30f, s2.moveCamera.transform.eulerAngles.y, 1);
		// Round 0's quiz item is still shown after later rounds.
		Assert.True(s1.quizItem.activeSelf);
		// the last round: the right piece dragged onto the right slot
		Assert.True(Until(() => ctl.isInputUser && ctl.successCount == 3, 10f));
		// Drags the right pair, touch item 1 onto slot 0, in 8 steps.
		Engine.Drag(Engine.ScreenPointOf(s4.touchItems[1]), Engine.ScreenPointOf(s4.completeItems[0]), 8);
		Assert.True(s4.answerItem.activeSelf);
		Assert.Equal(new Vector3(3, -3, 0), s4.dragItems[1].transform.position); // pieces back
		Assert.DoesNotContain("fail", Engine.SoundsPlayed);
		Assert.True(Until(() => ctl.sceneType == GameController_Quiz118.SCENE_TYPE.GameEnd, 15f));
		// Four right answers are counted: three taps and one drag.
		Assert.Equal(4, ctl.rightAnswerCount);                        // each right answer counted once
		Assert.Equal(4, ctl.successCount);
		// The main scene is back on and the drag round has switched off.
		Assert.True(ctl.mainScene.activeSelf && !s4.gameObject.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void quizs109_wrong_piece_or_slot_resets_and_timeout_ends_wrong()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		QuizMessages ctl = Replies();
		// The step is driven alone, with Replies as its controller, so every message it sends is
		// recorded.
		AnswerAction_QuizS109_01_04 s4 = DragStep(cam, ctl.gameObject);
		Engine.Step();
		s4.SendMessage("TouchAndDragStart");
		// right piece, wrong slot; then wrong piece on the right slot
		Vector2 from1 = Engine.ScreenPointOf(s4.touchItems[1]);
		// Holding the right piece turns the drag sound on.
		Engine.MouseDown(from1); Engine.Step();
		Assert.True(s4.sndDrag.activeSelf);
		Engine.MouseMove(Engine.ScreenPointOf(s4.completeItems[1])); Engine.Step(2);
		Assert.True(s4.effSelected[1].activeSelf);                  // over a slot: highlight on
		// Releasing over the wrong slot turns the highlight and drag sound off and puts piece 1
		// back home.
		Engine.MouseUp(); Engine.Step();
		Assert.False(s4.effSelected[1].activeSelf);
		Assert.False(s4.sndDrag.activeSelf);
		Assert.Equal(new Vector3(3, -3, 0), s4.dragItems[1].transform.position);
		// The wrong piece on the right slot also goes home. Together the two drops play "fail"
		// twice, send nothing to the controller and leave the answer item hidden.
		Engine.Drag(Engine.ScreenPointOf(s4.touchItems[0]), Engine.ScreenPointOf(s4.completeItems[0]), 8);
		Assert.Equal(new Vector3(-3, -3, 0), s4.dragItems[0].transform.position);
		Assert.Equal(2, Engine.SoundsPlayed.Count(s => s == "fail"));
		Assert.Empty(ctl.got);
		Assert.False(s4.answerItem.activeSelf);
		// the clock shows for the last 3 s, then the time runs out
		Engine.Run(1.5f);
		Assert.False(s4.timeOverClock.activeSelf);
		Engine.Run(0.6f);
		Assert.True(s4.timeOverClock.activeSelf);
		Engine.Run(3.5f);
		Assert.False(s4.timeOverClock.activeSelf);
		// Time over sends exactly these two messages, in this order.
		Assert.Equal(new[] { "DisableTouch_TimeOver", "EndAnswer_Wrong" }, ctl.got);
		// After time over, a tap on the right piece no longer starts a drag, so the drag sound
		// stays off.
		Scene.Tap(s4.touchItems[1]);                                // no more input
		Assert.False(s4.sndDrag.activeSelf);
		Scene.NoErrors();
	}

	// A right answer with no answer item assigned ends the step at once, without a throw.
	[Fact]
	public void quizs109_right_answer_without_an_answer_item()
	{
		Scene.Fresh();
		QuizMessages ctl = Replies();
		AnswerAction_QuizS109_01_04 s4 = DragStep(Scene.MainCamera(), ctl.gameObject);
		AnswerAction_QuizS109_01_01 s1 = ShowStep(ctl.gameObject, "round0");
		// Both steps lose their answer items, and the tap step is switched on so it can receive
		// ActionAnswerStart.
		s4.answerItem = null; s1.answerItem = null; s1.gameObject.SetActive(true);
		Engine.Step();
		s4.SendMessage("TouchAndDragStart");
		Engine.Drag(Engine.ScreenPointOf(s4.touchItems[1]), Engine.ScreenPointOf(s4.completeItems[0]), 8);
		s1.SendMessage("ActionAnswerStart");
		Engine.Run(0.5f);
		// The drag step's two replies come first and the tap step's EndAnswer follows, all within
		// the 0.5 s run.
		Assert.Equal(new[] { "DisableTouch_Successed", "EndAnswer_Right", "EndAnswer" }, ctl.got);
		Scene.NoErrors();
	}

	// ---- quizs104 ----
	static GameController_QuizS104 S104(Camera cam, int variant, GameObject[][] scenes, int[] answers, int items = 2)
	{
		// Marks the other variant's rounds as used. Variant 0 sets Used Quiz S104_1_0 to _3, and
		// the tests then expect quiz 0's scenes. Variant 1 sets the S104_0 keys, and the next test
		// reads quizIndex 1.
		for (int i = 0; i < answers.Length; i++) PlayerPrefs.SetInt("Used Quiz S104_" + (1 - variant) + "_" + i, 1);
		return Wired<GameController_QuizS104>(new GameObject("GameController"), c => WireQuiz(c, cam, scenes, answers, items));
	}

	[Fact]
	public void job_quizs104()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject[][] scenes = { Scenes("quiz0_", 4), Scenes("quiz1_", 4) };
		var ctl = S104(cam, 0, scenes, new[] { 1, 0, 1, 0 });
		// Rounds 1 to 3 of quiz 0 get their answer actions. Round 0 has none and is played with
		// its scene alone.
		var a12 = scenes[0][1].AddComponent<AnswerAction_QuizS104_01_02>();
		a12.quizItem = Animated("drum"); a12.quizItem_movePoint = Point("drumPoint", new Vector3(0, 2, 0));
		a12.answerItems = new[] { new GameObject("stick") }; a12.rotateAngle = new Vector3(0, 0, 90);
		var a13 = scenes[0][2].AddComponent<AnswerAction_QuizS104_01_03>();
		// Two effect times are given, and the test later counts exactly two ring clones.
		a13.answerItem = Animated("bell"); a13.effAnswerItem = Hidden("ring"); a13.effAnswerItemTimes = new[] { 0.1f, 0.3f };
		a13.completeItem = new GameObject("bellDone");
		var a14 = scenes[0][3].AddComponent<AnswerAction_QuizS104_01_04>();
		a14.GameContoller = ctl.gameObject; a14.quizItem = Animated("ball"); a14.quizItem_movePoint = Point("ballPoint", Vector3.zero);
		// Index 0 of the move points, effects and circles is the small answer, and index 1 is the
		// big one.
		a14.answerItem = Animated("rocket"); a14.answerItem_actionIndexes = new[] { 1, 2 }; a14.answerItem_moveTime = 0.5f;
		a14.answerItem_movePoint = new[] { Point("small", new Vector3(-1, 1, 0)), Point("big", new Vector3(1, 1, 0)) };
		a14.effAnswerItem = new[] { Hidden("effSmall"), Hidden("effBig") }; a14.effAnswerItemTimes = new[] { 0.1f, 0.2f };
		a14.completeItem = new[] { new GameObject("done") }; a14.successCircle = new[] { Hidden("circleSmall"), Hidden("circleBig") };
		// Without isAwakeActiveScene, this test starts the game with GameStart after one step.
		Engine.Step();
		ctl.SendMessage("GameStart");
		int[] answers = { 1, 0, 1, 0 };
		for (int r = 0; r < 4; r++)
		{
			if (r == 1) Assert.True(Until(() => a12.quizItem.GetComponent<Animator>().GetBool("LoopAction"))); // loops during the question
			Assert.True(Until(() => ctl.isInputUser));
			Assert.True(scenes[0][r].activeSelf && ctl.EffHandTouch.activeSelf);
			// Round 3 shows the small success circle before the tap.
			if (r == 3) Assert.True(a14.successCircle[0].activeSelf);      // SetQuizSmall
			Scene.Tap(ctl.touchItems[answers[r]]);
			// The tapped item's last recorded message is ButtonDown.
			Assert.Equal("ButtonDown", Got(ctl.touchItems[answers[r]]).Last());
			Assert.True(Until(() => ctl.successDialog[0].Obj[r].activeSelf));  // that round's line
			// The selected effect is cloned for the tapped item's index.
			Assert.NotNull(GameObject.Find("effSelected" + answers[r] + "(Clone)"));
		}
		// The stick ends rotated by rotateAngle.
		Assert.Equal(new Vector3(0, 0, 90), a12.answerItems[0].transform.eulerAngles);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == "ring(Clone)"));
		Assert.False(a13.completeItem.activeSelf);
		Assert.True(Until(() => ctl.sceneType == GameController_QuizS104.SCENE_TYPE.GameEnd, 12f));
		Assert.Equal(new Vector3(-1, 1, 0), a14.answerItem.transform.position);   // the small answer for quiz 0
		Assert.True(a14.successCircle[0].activeSelf && !a14.successCircle[1].activeSelf);
		Assert.NotNull(GameObject.Find("effSmall(Clone)"));
		Assert.Equal(4, ctl.rightAnswerCount);
		Assert.True(ctl.mainScene.activeSelf);
		Assert.False(scenes[0][3].activeSelf);
		// No round was wrong, so no shake was requested.
		Assert.Empty(ctl.shakeCamera.GetComponent<QuizMessages>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void quizs104_wrong_item_fails_and_idle_times_out()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject[][] scenes = { Scenes("quiz0_", 4), Scenes("quiz1_", 4) };
		// Variant 1 with 4 touch items. The right answers are item 1, then 2, then 1, then 0.
		var ctl = S104(cam, 1, scenes, new[] { 1, 2, 1, 0 }, 4);
		ctl.NEXT_WAITTIME = 2f; ctl.quizTypeIndex[1].no[1] = 2;          // round 1 asks with items 2 and 3
		var a21 = scenes[1][0].AddComponent<AnswerAction_QuizS104_02_01>();
		a21.GameCamera = cam; a21.answerItem = new GameObject("star"); a21.effTrail = Hidden("trail");
		a21.effMovingSound = Hidden("whoosh"); a21.pathMoveTime = 1f;
		a21.answerItemPath = new GameObject("path");
		a21.answerItemPath.AddComponent<LcPath>().forms = new[] { Point("p0", Vector3.zero), Point("p1", new Vector3(2, 1, 0)), Point("p2", new Vector3(4, 0, 0)) };
		Engine.Step();
		ctl.SendMessage("GameStart");
		Assert.True(Until(() => ctl.isInputUser));
		Assert.Equal(1, ctl.quizIndex);
		ctl.failDialog[1].Obj[0].GetComponent<TimedSceneObject>().life = 0.1f;  // a Failed line shorter than the panel's drop
		// Item 0 is wrong here, because round 0's answer is 1.
		Scene.Tap(ctl.touchItems[0]);                                   // wrong
		Assert.True(Until(() => ctl.failDialog[1].Obj[0].activeSelf));
		// The wrong item gets ActionStartSmall, and the camera is asked to shake once.
		Assert.Contains("ActionStartSmall", Got(ctl.touchItems[0]));
		Assert.Equal(new[] { "ActionStartShaker" }, Got(ctl.shakeCamera));
		Assert.True(Until(() => a21.effMovingSound.activeSelf));         // quiz 1 round 0: the answer flies its path
		Assert.True(Until(() => !a21.effMovingSound.activeSelf, 2f));
		// The star ends within 0.5 of the path's last form point (4,0,0) and has grown past 1.05
		// in scale.
		Assert.True(Vector3.Distance(new Vector3(4, 0, 0), a21.answerItem.transform.position) < 0.5f);
		Assert.True(a21.answerItem.transform.localScale.x > 1.05f);
		Assert.NotNull(GameObject.Find("trail(Clone)"));
		Assert.Equal(0, ctl.rightAnswerCount);
		// round 1: no touch; after NEXT_WAITTIME the question replays, after the second the round times out
		Assert.True(Until(() => ctl.isInputUser && ctl.successCount == 1));
		// Round 1's type index of 2 lowers items 0 and 1 and brings item 2 up.
		Assert.True(!ctl.touchItems[0].activeSelf && !ctl.touchItems[1].activeSelf && ctl.touchItems[2].activeSelf);   // round 0's pair went down
		// With NEXT_WAITTIME 2, the round's question line replays within 3 s.
		Assert.True(Until(() => ctl.quizDialog[1].Obj[1].activeSelf, 3f));
		// The second wait ends in time over, which requests a second shake and turns input off.
		Assert.True(Until(() => Got(ctl.shakeCamera).Count == 2, 6f));   // TimeOver shakes
		Assert.False(ctl.isInputUser);
		Assert.True(Until(() => !ctl.uiPanel.activeSelf, 1f));
		Assert.Equal(2, ctl.successCount);                              // the round is counted once the panel is down
		// round 2: only its own pair is up, and its right item is judged right
		Assert.True(Until(() => ctl.isInputUser && ctl.successCount == 2, 10f));
		// Round 2 uses type 0 again, so items 0 and 1 are up and items 2 and 3 are down.
		Assert.True(ctl.touchItems[0].activeSelf && ctl.touchItems[1].activeSelf && !ctl.touchItems[2].activeSelf && !ctl.touchItems[3].activeSelf);
		Scene.Tap(ctl.touchItems[1]);
		Assert.True(Until(() => ctl.successDialog[1].Obj[2].activeSelf));
		Assert.Equal(1, ctl.rightAnswerCount);
		Scene.NoErrors();
	}

	[Fact]
	public void quizs104_saved_count_picks_the_end_scene()
	{
		Scene.Fresh();
		var saver = new GameObject("saver").AddComponent<SavedGoodAnswerCount_QuizS104>();
		saver.saveKeyName = "S104Good";
		// A stale value of 9 is stored first, to show it is cleared.
		PlayerPrefs.SetInt("S104Good", 9);
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("S104Good"));                // fresh tally at scene start
		// Three right answers are added, which meets successCount 3.
		saver.AddRightAnswerCount(); saver.AddRightAnswerCount(); saver.AddRightAnswerCount();
		var go = new GameObject("goto").AddComponent<GotoScene_QuizS104>();
		go.saveKeyName = "S104Good"; go.successCount = 3; go.SuccessScene = Hidden("win"); go.FailScene = Hidden("lose");
		go.GotoScene();
		Assert.True(go.SuccessScene.activeSelf && !go.FailScene.activeSelf);
		// GotoScene deletes the saved key after choosing a scene.
		Assert.False(PlayerPrefs.HasKey("S104Good"));
		go.SuccessScene.SetActive(false);
		saver.AddRightAnswerCount();                                    // 4 of 5 needed
		go.successCount = 5;
		// The count is now below the threshold of 5, so FailScene is shown and SuccessScene is
		// left off.
		go.GotoScene();
		Assert.True(go.FailScene.activeSelf && !go.SuccessScene.activeSelf);
	}

	// ---- quiz135 ----
	static GameObject AnswerPair(string name)
	{
		// Returns only the hidden child, which ends itself after 0.3 s. Its active parent is left
		// in the scene.
		var parent = new GameObject(name);
		var a = Hidden(name + "_answer", parent.transform);
		a.AddComponent<TimedSceneObject>().life = 0.3f;                // the answer animation ends by itself
		return a;
	}

	static GameController_Quiz135 Q135(Camera cam, out AnswerAction_Quiz135_04 drag, out GameObject[] scenes)
	{
		// Rounds 0 and 1 start active, and the later rounds start hidden.
		var sc = scenes = new[] { new GameObject("round0"), new GameObject("round1"), Hidden("round2"), Hidden("round3"), Hidden("round4") };
		AnswerAction_Quiz135_04 d = null;
		var ctl = Wired<GameController_Quiz135>(new GameObject("GameController"), c => {
			WireQuiz(c, cam, new[] { sc, Scenes("unused", 5) }, new int[5]);
			// Unlike WireQuiz's layout, these rows are per round: index [round], then Obj[right]
			// with two lines each. The tests read successDialog[r].Obj[right].
			System.Func<string, float, SecondStepArray[]> perRound = (n, life) => Enumerable.Range(0, 5).Select(r => Row(Dialogs(n + r + "_", 2, life))).ToArray();
			c.successDialog = perRound("success", 1f); c.failDialog = perRound("fail", 1f); c.timeoverDialog = perRound("timeover", 0.2f);
			c.nextDialog = new[] { Row(Dialogs("next", 5)) };
			c.SUCCESS_MAX = 5; c.isAwakeActiveScene = true;
			// Per-round offsets into touchItems. Rounds 0 to 2 use items 0 and 1, round 3 uses
			// items 2 and 3, and the drag round uses items 4 and 5.
			c.touchItemIndex = new[] { Nums(0, 0, 0, 2, 4) };
			// Four pictures per tap round, two per row. Tests read index right + rightAnswerRow *
			// 2. The drag round has none.
			c.touchSubItems = Enumerable.Range(0, 5).Select(r => Row(r == 4 ? new GameObject[0] : Scenes("sub" + r + "_", 4))).ToArray();
			// The right picture alternates 0, 1, 0, 1, 0 over the five rounds.
			c.subItems_rightIndex = Enumerable.Range(0, 5).Select(r => Nums(r % 2)).ToArray();
			c.uiMonitor = new[] { Hidden("monitor0"), Hidden("monitor1") };
			c.uiMonitorEffect = Scenes("monitorEff", 4);
			c.touchItems_GuideHand = Scenes("guide", 4);
			c.effectSelected = Scenes("effSelected", 6);                 // one per touch item
			var items = new List<GameObject>();
			for (int i = 0; i < 6; i++)
			{
				// Items 0 and 1 are free-standing and active. Items 2 to 5 sit under uiPanel and
				// start off, and items 2 and 4, like 3 and 5, share a position, so only the active
				// one of each pair can be tapped.
				var b = Scene.Box("item" + i, new Vector3(i % 2 == 0 ? -3 : 3, i < 2 ? 0 : -2, 0), i < 2 ? null : c.uiPanel.transform);
				b.AddComponent<QuizMessages>(); b.SetActive(i < 2); items.Add(b);
			}
			c.touchItems = items.ToArray();
			var shaker = c.shakeCamera.AddComponent<Smooth_Shaker>();
			// rotateValue starts at 2. The failure test expects 6 after a wrong tap in round 2.
			shaker.shaker = new GameObject("shaken"); shaker.Axis = "z"; shaker.cycleTime = 0.1f; shaker.rotateValue = 2f;
			c.spaceWarp.GetComponent<ShowSpaceWarp_CameraBlur>().warpMaxCount = 4;
			GameObject me = c.gameObject;
			var a0 = sc[0].AddComponent<AnswerAction_Quiz135_01_01>(); a0.GameContoller = me; a0.answerItem = new[] { AnswerPair("a0x"), AnswerPair("a0y") };
			var a1 = sc[1].AddComponent<AnswerAction_Quiz135_01_02>(); a1.GameContoller = me; a1.answerItem = new[] { AnswerPair("a1x"), AnswerPair("a1y") };
			var a2 = sc[2].AddComponent<AnswerAction_Quiz135_02>(); a2.GameContoller = me; a2.answerItem = new[] { AnswerPair("a2x"), AnswerPair("a2y") };
			var a3 = sc[3].AddComponent<AnswerAction_Quiz135_03>(); a3.GameContoller = me;
			a3.quizItems = Scenes("q3_", 2); a3.answerItems = Scenes("a3_", 3); a3.answerItems_delayTime = 0.2f;
			d = sc[4].AddComponent<AnswerAction_Quiz135_04>();
			d.GameContoller = me; d.GameCamera = cam; d.touchItems = new[] { items[4], items[5] }; d.maxPlayTime = 6f;
			d.completeItems = new[] { Scene.Box("slot0", new Vector3(-3, 2, 0)), Scene.Box("slot1", new Vector3(3, 2, 0)) };
			foreach (var slot in d.completeItems) slot.tag = "CollisionBox";
			d.completeSubItems = new[] { Row(Scenes("slot0sub", 2)), Row(Scenes("slot1sub", 2)) };
			d.dragItems_Max = 4;
			// Eight pieces: pieces 0 to 3 start on item 4 and pieces 4 to 7 start on item 5 (i /
			// 4). dragItems_Max is 4.
			d.dragItems = Enumerable.Range(0, 8).Select(i => { var g = new GameObject("piece" + i); g.transform.position = items[4 + i / 4].transform.position; return g; }).ToArray();
			d.effSelected = new[] { Hidden("slotEff0"), Hidden("slotEff1") }; d.answerItems = new[] { Hidden("filled0"), Hidden("filled1") };
			d.sndFail = Source(d.gameObject, "fail"); d.sndDrag = Hidden("dragSound");
		});
		// An out parameter cannot be used inside a lambda, so the step is caught in local d, like
		// scenes through sc, and copied out after Wired returns.
		drag = d;
		return ctl;
	}

	[Fact]
	public void job_quiz135()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var ctl = Q135(cam, out AnswerAction_Quiz135_04 drag, out GameObject[] scenes);
		for (int r = 0; r < 4; r++)
		{
			Assert.True(Until(() => ctl.isInputUser && ctl.successCount == r, 10f));
			int right = ctl.subItems_rightIndex[r].no[0];
			// The right picture on the chosen row must be the one shown.
			Assert.True(ctl.touchSubItems[r].Obj[right + ctl.rightAnswerRow * 2].activeSelf);  // the right picture on its row
			if (r < 3) Assert.True(ctl.uiMonitor[0].activeSelf && ctl.uiMonitor[1].activeSelf);
			else Assert.True(ctl.uiPanel.activeSelf);
			// Round 3's items are offset by 2. For example, rightAnswerRow 1 in round 3 taps
			// touchItems[3].
			GameObject pick = ctl.touchItems[ctl.rightAnswerRow + (r == 3 ? 2 : 0)];
			Scene.Tap(pick);
			Assert.Equal("ActionStartBig", Got(pick).Last());
			Assert.True(Until(() => ctl.successDialog[r].Obj[right].activeSelf));
		}
		var a3 = scenes[3].GetComponent<AnswerAction_Quiz135_03>();
		Assert.True(a3.quizItems[a3.rightIndex].activeSelf);
		// After round 3, its right answer item and the third answer item appear within 1 s.
		Assert.True(Until(() => a3.answerItems[a3.rightIndex].activeSelf && a3.answerItems[2].activeSelf, 1f));
		// the last round: drag both pieces to their slots
		Assert.True(Until(() => ctl.isInputUser && ctl.successCount == 4, 10f));
		for (int t = 0; t < 2; t++)
		{
			// Each touch item's right slot is read from the step rather than fixed.
			int slot = drag.SubItems_answerDragType[t];
			Engine.Drag(Engine.ScreenPointOf(drag.touchItems[t]), Engine.ScreenPointOf(drag.completeItems[slot]), 8);
			Assert.True(drag.answerItems[slot].activeSelf);
			Assert.DoesNotContain("fail", Engine.SoundsPlayed);          // a right drop is not a fail
		}
		Assert.True(Until(() => ctl.sceneType == GameController_Quiz135.SCENE_TYPE.GameEnd, 15f));
		// All five rounds counted as right: four taps and one drag.
		Assert.Equal(5, ctl.rightAnswerCount);
		Assert.True(ctl.mainScene.activeSelf);
		Assert.False(scenes[4].activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void quiz135_wrong_taps_fail_show_the_right_item_and_idle_times_out()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var ctl = Q135(cam, out AnswerAction_Quiz135_04 drag, out GameObject[] scenes);
		// A longer wait, so the replayed question and the clock can be seen one after the other.
		ctl.NEXT_WAITTIME = 4f;
		var clock = Hidden("clock");
		clock.AddComponent<ActiveTimeOverClock>().GameController = ctl.gameObject;
		ctl.timeOverClock = clock;
		var shaker = ctl.shakeCamera.GetComponent<Smooth_Shaker>();
		// round 0: the wrong monitor
		Assert.True(Until(() => ctl.isInputUser));
		// rightAnswerRow picks the right monitor item, and the other one of items 0 and 1 is
		// wrong.
		GameObject wrong = ctl.touchItems[1 - ctl.rightAnswerRow], right = ctl.touchItems[ctl.rightAnswerRow];
		Scene.Tap(wrong);
		Assert.True(Until(() => ctl.failDialog[0].Obj[0].activeSelf, 3f));
		Assert.Contains("ActionStartSmall", Got(wrong));
		Assert.True(Until(() => Got(right).Contains("ActionStartBig"), 2f));      // the right one is shown
		Assert.NotNull(GameObject.Find("effSelected" + ctl.rightAnswerRow + "(Clone)"));
		Assert.Equal(0, ctl.rightAnswerCount);
		// round 1: no tap; the question replays, the clock comes on the 2nd wait, then time over
		Assert.True(Until(() => ctl.isInputUser && ctl.successCount == 1, 10f));
		// Round 1's question line is shown again during the idle wait.
		Assert.True(Until(() => ctl.quizDialog[0].Obj[1].activeSelf, 5f));
		Assert.True(Until(() => clock.activeSelf, 5f));
		Assert.True(Until(() => ctl.timeoverDialog[0].Obj.Any(o => o.activeSelf), 6f));
		Assert.False(ctl.isInputUser);
		// round 2: a wrong tap ends in the big shake
		Assert.True(Until(() => ctl.isInputUser && ctl.successCount == 2, 10f));
		// A wrong tap in round 2 moves to Failed_SpaceMsg, and the shaker's rotateValue ends at 6.
		Scene.Tap(ctl.touchItems[1 - ctl.rightAnswerRow]);
		Assert.True(Until(() => ctl.sceneType == GameController_Quiz135.SCENE_TYPE.Failed_SpaceMsg, 6f));
		Assert.Equal(6f, shaker.rotateValue);
		Assert.True(Until(() => ctl.successCount == 3, 3f));
		Assert.Equal(0, ctl.rightAnswerCount);
		Scene.NoErrors();
	}

	[Fact]
	public void quiz135_drag_off_the_slot_resets_and_time_runs_out()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var ctl = Q135(cam, out AnswerAction_Quiz135_04 drag, out GameObject[] scenes);
		// The controller is switched off and the drag round is driven by hand. Replies on the same
		// object records what the step sends to it.
		ctl.enabled = false;
		QuizMessages replies = ctl.gameObject.AddComponent<QuizMessages>();
		scenes[4].SetActive(true);
		ctl.uiPanel.SetActive(true); drag.touchItems[0].SetActive(true); drag.touchItems[1].SetActive(true);
		// The drag step's touch items get the TargetPoint tag here, as in the S109 drag setup.
		foreach (var t in drag.touchItems) t.tag = "TargetPoint";
		Engine.Step();
		scenes[4].SendMessage("SetQuiz");
		Assert.Equal(2, drag.dragItems.Count(p => p.activeSelf));           // one piece per touch item
		Assert.Equal(1, drag.completeSubItems[0].Obj.Count(o => !o.activeSelf)); // one gap per slot
		scenes[4].SendMessage("TouchAndDragStart");
		int slot = drag.SubItems_answerDragType[0];
		GameObject piece = drag.dragItems.First(p => p.activeSelf);
		Vector3 home = piece.transform.position;
		// Dropping on the other slot sends the piece home and plays "fail" once.
		Engine.Drag(Engine.ScreenPointOf(drag.touchItems[0]), Engine.ScreenPointOf(drag.completeItems[1 - slot]), 8); // the other slot
		Assert.Equal(home, piece.transform.position);
		Assert.Contains("fail", Engine.SoundsPlayed);
		Assert.False(drag.answerItems[slot].activeSelf);
		Engine.MouseDown(Engine.ScreenPointOf(drag.touchItems[0])); Engine.Step();
		// Moving to an empty screen point must carry the piece along. Releasing there sends it
		// home with a second "fail".
		Engine.MouseMove(new Vector2(512, 700)); Engine.Step(3);
		Assert.NotEqual(home, piece.transform.position);
		Engine.MouseUp(); Engine.Step();                                  // dropped on nothing
		Assert.Equal(home, piece.transform.position);
		Assert.Equal(2, Engine.SoundsPlayed.Count(s => s == "fail"));
		// The run goes past maxPlayTime 6. Unlike S109's drag step, the only reply is
		// EndAnswer_Wrong.
		Engine.Run(6.5f);
		Assert.Equal(new[] { "EndAnswer_Wrong" }, replies.got);
		Scene.NoErrors();
	}
}

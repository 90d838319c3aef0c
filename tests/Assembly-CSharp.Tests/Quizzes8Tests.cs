// Quiz jobs of JOBS.md "Mini-games and quizzes (8)", each played from its entry class as a scene joins it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The quiz controller's side, where a test drives an answer step alone: it notes the replies it gets.
public class Replies17 : MonoBehaviour
{
	public List<string> got = new List<string>();
	void EndAnswer() { got.Add("EndAnswer"); }
	void EndAnswer_Right() { got.Add("EndAnswer_Right"); }
	void EndAnswer_Wrong() { got.Add("EndAnswer_Wrong"); }
	void DisableTouch_TimeOver() { got.Add("DisableTouch_TimeOver"); }
	void DisableTouch_Successed() { got.Add("DisableTouch_Successed"); }
}

public class Quizzes8Tests
{
	static GameObject Hidden(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(false);
		return go;
	}
	static AudioSource Source(GameObject go, string clip)
	{
		var s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		s.clip = AudioClip.Create(clip, 4410, 1, 44100, false);
		return s;
	}
	static Replies17 Replies() { return new GameObject("GameController").AddComponent<Replies17>(); }

	// ---- quizs109 ----
	static AnswerAction_QuizS109_01_04 DragStep(Camera cam, Replies17 ctl)
	{
		var step = new GameObject("quiz_01_04").AddComponent<AnswerAction_QuizS109_01_04>();
		step.GameContoller = ctl.gameObject; step.GameCamera = cam; step.maxPlayTime = 5f;
		step.quizItem = Hidden("quizItem"); step.answerItem = Hidden("answerItem"); step.timeOverClock = Hidden("clock");
		step.touchItems = new[] { Scene.Box("touch0", new Vector3(-3, -3, 0)), Scene.Box("touch1", new Vector3(3, -3, 0)) };
		foreach (var t in step.touchItems) t.tag = "TargetPoint";
		step.dragItems = new[] { new GameObject("drag0"), new GameObject("drag1") };
		step.dragItems[0].transform.position = new Vector3(-3, -3, 0); step.dragItems[1].transform.position = new Vector3(3, -3, 0);
		step.completeItems = new[] { Scene.Box("slot0", new Vector3(-3, 3, 0)), Scene.Box("slot1", new Vector3(3, 3, 0)) };
		foreach (var c in step.completeItems) c.tag = "Player";
		step.effSelected = new[] { Hidden("eff0"), Hidden("eff1") };
		step.rightAnswer_TouchIndex = 1; step.rightAnswer_CompleteIndex = 0;
		step.sndFail = Source(step.gameObject, "fail"); step.sndDrag = Hidden("dragSound");
		return step;
	}

	[Fact]
	public void job_quizs109()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Replies17 ctl = Replies();
		// _01_01: the quiz item shows; the answer shows, and its hiding itself ends the step.
		var s1 = new GameObject("quiz_01_01").AddComponent<AnswerAction_QuizS109_01_01>();
		s1.GameContoller = ctl.gameObject; s1.quizItem = Hidden("quiz1"); s1.answerItem = Hidden("answer1");
		Engine.Step();
		s1.SendMessage("ActionQuizStart");
		Assert.True(s1.quizItem.activeSelf);
		s1.SendMessage("ActionAnswerStart");
		Engine.Run(1f);
		Assert.True(s1.answerItem.activeSelf);
		Assert.Empty(ctl.got);
		s1.answerItem.SetActive(false);
		Engine.Run(0.4f);
		Assert.Equal(new[] { "EndAnswer" }, ctl.got);
		// _01_02: the camera turns and moves to its point; the answer shows halfway and is cut after its wait.
		var s2 = new GameObject("quiz_01_02").AddComponent<AnswerAction_QuizS109_01_02>();
		s2.GameContoller = ctl.gameObject; s2.quizItem = Hidden("quiz2"); s2.answerItem = Hidden("answer2");
		s2.moveCamera = cam.gameObject; s2.moveTime = 1f; s2.answerItemWaitTime = 1f;
		s2.moveCameraPoint = new GameObject("camPoint").transform;
		s2.moveCameraPoint.position = new Vector3(4, 1, -10); s2.moveCameraPoint.eulerAngles = new Vector3(0, 30, 0);
		Engine.Step();
		s2.SendMessage("ActionAnswerStart");
		Engine.Run(0.4f);
		Assert.False(s2.answerItem.activeSelf);
		Engine.Run(0.2f);
		Assert.True(s2.answerItem.activeSelf);                      // at moveTime/2
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(4, 1, -10), cam.transform.position);
		Assert.Equal(30f, cam.transform.eulerAngles.y, 1);
		Engine.Run(0.6f);
		Assert.False(s2.answerItem.activeSelf);                     // forced off after answerItemWaitTime
		Assert.Equal(new[] { "EndAnswer", "EndAnswer" }, ctl.got);
		// _01_04: the right piece dragged onto the right slot.
		cam.transform.position = new Vector3(0, 0, -10); cam.transform.eulerAngles = Vector3.zero;
		ctl.got.Clear();
		AnswerAction_QuizS109_01_04 s4 = DragStep(cam, ctl);
		Engine.Step();
		s4.SendMessage("TouchAndDragStart");
		Engine.Drag(Engine.ScreenPointOf(s4.touchItems[1]), Engine.ScreenPointOf(s4.completeItems[0]), 8);
		Assert.Equal(new[] { "DisableTouch_Successed" }, ctl.got);
		Assert.True(s4.answerItem.activeSelf);
		Assert.Equal(new Vector3(3, -3, 0), s4.dragItems[1].transform.position); // pieces back
		Assert.DoesNotContain("fail", Engine.SoundsPlayed);
		s4.answerItem.SetActive(false);
		Engine.Run(0.4f);
		Assert.Equal(new[] { "DisableTouch_Successed", "EndAnswer_Right" }, ctl.got);
		Scene.NoErrors();
	}

	[Fact]
	public void quizs109_wrong_piece_or_slot_resets_and_timeout_ends_wrong()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Replies17 ctl = Replies();
		AnswerAction_QuizS109_01_04 s4 = DragStep(cam, ctl);
		Engine.Step();
		s4.SendMessage("TouchAndDragStart");
		// right piece, wrong slot; then wrong piece on the right slot
		Vector2 from1 = Engine.ScreenPointOf(s4.touchItems[1]);
		Engine.MouseDown(from1); Engine.Step();
		Assert.True(s4.sndDrag.activeSelf);
		Engine.MouseMove(Engine.ScreenPointOf(s4.completeItems[1])); Engine.Step(2);
		Assert.True(s4.effSelected[1].activeSelf);                  // over a slot: highlight on
		Engine.MouseUp(); Engine.Step();
		Assert.False(s4.effSelected[1].activeSelf);
		Assert.False(s4.sndDrag.activeSelf);
		Assert.Equal(new Vector3(3, -3, 0), s4.dragItems[1].transform.position);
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
		Assert.Equal(new[] { "DisableTouch_TimeOver", "EndAnswer_Wrong" }, ctl.got);
		Scene.Tap(s4.touchItems[1]);                                // no more input
		Assert.False(s4.sndDrag.activeSelf);
		Scene.NoErrors();
	}
}

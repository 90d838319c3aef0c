using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The step engine (CbGameItemBase family) with its check items and manager, and the idle prompt.
public class StepEngineTests
{
	// The parent game item a sub game item reports to, under the mini-game manager that counts
	// what the parent passes on; ActionStart on its fail reaction shows `lost`.
	static CbMiniGameMgr Parent(out GameObject parent, out GameObject lost)
	{
		CbMiniGameMgr mgr = new GameObject("MiniGameMgr") { tag = "MiniGameMgr" }.AddComponent<CbMiniGameMgr>();
		var main = new GameObject("parent").AddComponent<CbGameItem_Main>();
		main.successStepDelayTime = main.failStepDelayTime = 0f;
		main.fail_InteractionItems = new List<GameObject> { Reaction("lost", out lost) };
		parent = main.gameObject;
		return mgr;
	}

	// An answer to tap: a box with a CbCheckItem_114c2 that checks hits on itself.
	static GameObject Answer(string name, float x)
	{
		GameObject go = Scene.Box(name, new Vector3(x, 0f, 0f));
		go.AddComponent<CbCheckItem_114c2>().checkCollisionItems = new[] { go };
		return go;
	}

	// A reaction: ActionStart on it shows `shown` (TurnOnRandom, both slots the same object).
	static GameObject Reaction(string name, out GameObject shown)
	{
		shown = new GameObject(name + "Shown");
		shown.SetActive(false);
		var go = new GameObject(name);
		go.AddComponent<TurnOnRandom>().obj = new[] { shown, shown };
		return go;
	}

	static void Wire(CbGameItemBase item, GameObject right, GameObject wrong)
	{
		item.checkItems = new List<GameObject> { right };
		item.wrongCheckItems = new List<GameObject> { wrong };
	}

	[Fact]
	public void job_cb_gameitem()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var mgrObj = new GameObject("MiniGameMgr") { tag = "MiniGameMgr" };
		CbMiniGameMgr mgr = mgrObj.AddComponent<CbMiniGameMgr>();
		mgr.endActionItem = Reaction("praise", out GameObject praise);
		GameObject right = Answer("right", -2f), wrong = Answer("wrong", 2f);
		var gameObj = new GameObject("game");
		gameObj.SetActive(false);
		var game = gameObj.AddComponent<CbGameItem_Main>();
		Wire(game, right, wrong);
		game.success_InteractionItems = new List<GameObject> { Reaction("star", out GameObject star) };
		game.fail_InteractionItems = new List<GameObject> { Reaction("oops", out GameObject oops) };
		game.endActionItem = Reaction("end", out GameObject end);
		gameObj.SetActive(true);   // Awake: finds the manager, StartAction
		Engine.Step();
		Assert.Same(mgr, game.miniGameMgr);
		Assert.True(right.activeSelf && wrong.activeSelf);

		Scene.Tap(wrong);          // wrong answer: fail reaction, answers taken away
		Assert.True(oops.activeSelf);
		Assert.False(right.activeSelf || wrong.activeSelf);
		Engine.Run(1.2f);          // failStepDelayTime: the manager hears it, the step replays
		Assert.Equal(1, mgr.countFail);
		Assert.True(right.activeSelf && wrong.activeSelf);

		Scene.Tap(right);          // right answer: success reaction, then end action and manager
		Assert.True(star.activeSelf);
		Assert.False(end.activeSelf);
		Assert.Equal(0, mgr.countSuccess);
		Engine.Run(1.2f);
		Assert.True(end.activeSelf);
		Assert.Equal(1, mgr.countSuccess);
		Assert.True(praise.activeSelf);   // totalSuccessCount 1: the mini-game ends
		Scene.NoErrors();
	}

	[Fact]
	public void job_cb_toy()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameInfoManager.GetInstance().QuitGamePlay();   // the shared guide count starts at 0
		CbMiniGameMgr parent = Parent(out GameObject parentObj, out _);
		GameObject right = Answer("right", -2f), wrong = Answer("wrong", 2f);
		var toyObj = new GameObject("toy");
		toyObj.SetActive(false);
		var toy = toyObj.AddComponent<CbGameItem_ToySub02>();
		Wire(toy, right, wrong);
		toy.bSelectMode = true;
		toy.parentActionItem = parentObj;
		toy.successStepDelayTime2 = 0.5f;
		toy.success_InteractionItems = new List<GameObject> { Reaction("plain", out GameObject plain) };
		toy.success_InteractionItems1 = new List<GameObject> { Reaction("toyJoy", out GameObject joy) };
		toyObj.SetActive(true);
		Assert.False(right.activeSelf);            // waits for StartAction
		toyObj.SendMessage("StartAction");         // from the scene
		Engine.Step();
		Assert.True(right.activeSelf && wrong.activeSelf);

		Scene.Tap(wrong);                          // wrong: after the delay the toy replays without it
		Engine.Run(1.2f);
		Assert.True(right.activeSelf);
		Assert.False(wrong.activeSelf);
		Assert.Equal(0, parent.countFail);

		Scene.Tap(right);                          // right: the alternate reaction (guide count 0 >= -1)
		Assert.True(joy.activeSelf);
		Assert.False(plain.activeSelf);
		Assert.Equal(1, GameInfoManager.GetInstance().GetGuideActionCount());
		Engine.Run(0.6f);                          // successStepDelayTime2
		Assert.Equal(1, parent.countSuccess);
		Scene.NoErrors();
	}

	[Fact]
	public void cb_toy_failure_without_replay_goes_to_parent_and_guide_count_picks_reaction()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameInfoManager.GetInstance().QuitGamePlay();
		CbMiniGameMgr parent = Parent(out GameObject parentObj, out GameObject lost);
		GameObject right = Answer("right", -2f), wrong = Answer("wrong", 2f);
		var toyObj = new GameObject("toy");
		toyObj.SetActive(false);
		var toy = toyObj.AddComponent<CbGameItem_ToySub>();
		Wire(toy, right, wrong);
		toy.bReplayModeOnFailure = false;
		toy.parentActionItem = parentObj;
		toyObj.SetActive(true);
		toyObj.SendMessage("StartAction");
		Engine.Step();
		Scene.Tap(wrong);
		Engine.Run(1.2f);
		Assert.True(lost.activeSelf);              // the parent plays its fail reaction
		Assert.Equal(1, parent.countFail);
		Assert.False(right.activeSelf || wrong.activeSelf);

		// ToySub02 below its guide threshold plays the plain reaction; a short alternate list
		// does not throw.
		var toy2Obj = new GameObject("toy2");
		toy2Obj.SetActive(false);
		var toy2 = toy2Obj.AddComponent<CbGameItem_ToySub02>();
		GameObject right2 = Answer("right2", 0f);
		toy2.checkItems = new List<GameObject> { right2 };
		toy2.bSelectMode = true;
		toy2.totalCount_Guide_Action = 5;
		toy2.success_InteractionItems = new List<GameObject> { Reaction("plain", out GameObject plain) };
		toy2Obj.SetActive(true);
		toy2Obj.SendMessage("StartAction");
		Engine.Step();
		Scene.Tap(right2);
		Assert.True(plain.activeSelf);
		GameInfoManager.GetInstance().SetGuideActionCount(5);
		toy2Obj.SendMessage("StartAction");
		Engine.Step();
		Scene.Tap(right2);                         // alternate list empty: the plain one again, no throw
		Scene.NoErrors();
	}

	[Fact]
	public void waiting_message_idle_prompt_in_223c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var prompt = new GameObject("prompt");
		prompt.SetActive(false);
		var waiting = new GameObject("waiting").AddComponent<WaitingMessage>();
		waiting.waitingDialog = new[] { prompt };
		var input = new GameObject("input").AddComponent<TouchInput_223C3>();
		input.waitingMessageObject = waiting;
		input.moveTargetObject = new GameObject("rocket");
		input.targetCamera = cam;
		input.gameObject.SendMessage("EnableInput");   // GameController_223C3.StartGame

		Engine.Run(10.1f);                         // idle: the prompt shows
		Assert.True(prompt.activeSelf);
		Engine.MouseDown(new Vector2(500f, 400f));   // a touch hides it and stops the count
		Engine.Step();
		Assert.False(prompt.activeSelf);
		Engine.Run(12f);
		Assert.False(prompt.activeSelf);
		Engine.MouseUp();                          // release: the count starts again
		Engine.Step();
		Engine.Run(9f);
		Assert.False(prompt.activeSelf);
		Engine.Run(1.2f);
		Assert.True(prompt.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void cb_gameitem_multi_answer_idle_hint_and_index_mode()
	{
		Scene.Fresh();
		Scene.MainCamera();
		CbMiniGameMgr parent = Parent(out GameObject parentObj, out _);
		GameObject a = Answer("a", -2f), b = Answer("b", 2f);
		var subObj = new GameObject("sub");
		subObj.SetActive(false);
		var sub = subObj.AddComponent<CbGameItem_Sub>();
		sub.checkItems = new List<GameObject> { a, b };
		sub.bMultiAnswerMode = true;
		sub.parentActionItem = parentObj;
		sub.success_InteractionItems = new List<GameObject> { Reaction("ra", out GameObject ra), Reaction("rb", out GameObject rb) };
		sub.waitingActionItem = Reaction("hint", out GameObject hint);
		subObj.SetActive(true);
		subObj.SendMessage("StartAction");
		Engine.Run(5.2f);                          // idle past nextStepWaitingTime: the hint plays
		Assert.True(hint.activeSelf);
		Scene.Tap(a);                              // one of two answers: not finished yet
		Assert.True(ra.activeSelf && b.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(0, parent.countSuccess);
		Scene.Tap(b);                              // every answer given: the parent hears it
		Assert.True(rb.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(1, parent.countSuccess);

		// Index mode plays success_InteractionItems[index]; an index past the list plays nothing.
		GameObject x = Scene.Box("x", new Vector3(-2f, 3f, 0f)), y = Scene.Box("y", new Vector3(2f, 3f, 0f));
		foreach (GameObject go in new[] { x, y })
		{
			var check = go.AddComponent<CbCheckItem02_304>();
			check.eff_touch = new GameObject("spark");
			check.checkCollisionItems = new GameObject[0];   // as the inspector leaves it
		}
		var idxObj = new GameObject("indexed");
		idxObj.SetActive(false);
		var idx = idxObj.AddComponent<CbGameItem_Sub>();
		idx.checkItems = new List<GameObject> { x, y };
		idx.bIndexMode = true;
		idx.parentActionItem = parentObj;
		idx.success_InteractionItems = new List<GameObject> { Reaction("r0", out GameObject r0) };
		idxObj.SetActive(true);
		idxObj.SendMessage("StartAction");
		Scene.Tap(y);
		Assert.False(r0.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(2, parent.countSuccess);
		Scene.NoErrors();
	}

	[Fact]
	public void cb_gameitem_multi_answer_recheck_keeps_a_failure_and_ends_its_own_success_once()
	{
		Scene.Fresh();
		Scene.MainCamera();
		CbMiniGameMgr parent = Parent(out GameObject parentObj, out _);
		GameObject a = Answer("a", -2f), b = Answer("b", 2f), wrong = Answer("wrong", 0f);
		var subObj = new GameObject("sub");
		subObj.SetActive(false);
		var sub = subObj.AddComponent<CbGameItem_Sub>();
		Wire(sub, a, wrong);
		sub.checkItems.Add(b);
		sub.bMultiAnswerMode = true;
		sub.bReplayModeOnFailure = false;
		sub.parentActionItem = parentObj;
		subObj.SetActive(true);
		subObj.SendMessage("StartAction");
		Engine.Step();
		Scene.Tap(a);                              // a right answer, then a wrong one
		Scene.Tap(wrong);
		Engine.Run(3f);
		Assert.Equal(1, parent.countFail);
		Assert.Equal(0, parent.countSuccess);

		// b hides without its success reaching the item: the recheck ends the step, once.
		subObj.SendMessage("StartAction");
		Engine.Step();
		Scene.Tap(a);
		b.SetActive(false);
		Engine.Run(5f);
		Assert.Equal(1, parent.countSuccess);
		Scene.NoErrors();
	}
}

// Tests of issue 15 (second file): the jobs of JOBS.md "Mini-games (6)" from the end of its list, each
// run from its entry class as a scene joins it, then the rules and error paths they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGames6bTests
{
	static GameObject Obj(string name, bool active = true, Vector3 pos = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		go.SetActive(active);
		return go;
	}

	static GameObject[] Objs(string name, int n, bool active = false)
	{
		return Enumerable.Range(0, n).Select(i => Obj(name + i, active)).ToArray();
	}

	static Transform[] Spots(string name, params float[] xs)
	{
		return xs.Select((x, i) => Obj(name + i, true, new Vector3(x, 0f, 0f)).transform).ToArray();
	}

	// A component added to an inactive object gets its fields before Awake, as a scene's do.
	static T Wired<T>(GameObject go, System.Action<T> wire) where T : Component
	{
		bool was = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		wire(c);
		go.SetActive(was);
		return c;
	}

	static Vector2 ScreenOf(Camera cam, Vector3 world) { Vector3 s = cam.WorldToScreenPoint(world); return new Vector2(s.x, s.y); }

	// ---------------------------------------------------------------- with111

	// The card quiz as its scene wires it: three cards (id = question) resting below the screen, three
	// stars, the controller, the timer and the dialogs.
	static QuestionManager_with111 Quiz(int questions = 3)
	{
		Scene.MainCamera();
		GameObject qmo = Obj("QuestionManager", false);
		QuestionManager_with111 qm = qmo.AddComponent<QuestionManager_with111>();
		qm.gc = Wired<GameController_with111>(Obj("GameController"), g =>
		{
			g.isTouchEnable = Obj("isTouchEnable", false);
			g.backGround = Objs("bg", 1);
			g.questionMng_with111 = qm;
		});
		qm.tm = Wired<TimeManager_with111>(Obj("TimeManager"), t => t.questionMng = qm);
		qm.cards = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject c = Scene.Box("card" + i, new Vector3(i * 2f - 2f, -8f, 0f));
			return Wired<Card_with111>(c, k => { k.id = i; k.qm = qm; k.BasePos = Obj("cardBase" + i, true, c.transform.position).transform; k.checkUI = Obj("check" + i, false); });
		}).ToArray();
		qm.stars = Enumerable.Range(0, 3).Select(i => Wired<Star_with111>(Obj("star" + i, true, new Vector3(i, 8f, 0f)), s =>
		{
			s.id = i;
			s.BasePos = Obj("starBase" + i, true, new Vector3(i, 8f, 0f)).transform;
			s.ActivePos = Obj("starActive" + i, true, new Vector3(i, 3f, 0f)).transform;
			s.cardBasePos = s.BasePos;
		})).ToArray();
		qm.cardActivePos = Spots("cardActive", -2f, 2f);
		qm.successCardMoveLeftPos = Spots("left", -3f, -2f, -1f);
		qm.successCardMoveRightPos = Spots("right", 1f, 2f, 3f);
		qm.questionDialog = Objs("question", questions);
		qm.dialogUI = Objs("dialogUI", 2, true);
		qm.targetDialogUI = Objs("target", questions, true);
		qm.nextButton = Obj("nextButton");
		qm.nextButton.AddComponent<UnityEngine.UI.Button>();
		foreach (string n in new[] { "nextDialog", "failDialog", "endDialog", "viewResultDialog", "end4Dialog", "pauseDialog", "goodAnswerDialog", "badAnswerDialog",
			"questionStartSound", "questionEndSound", "successSound", "failSound", "endSound" })
			typeof(QuestionManager_with111).GetField(n).SetValue(qm, Obj(n, false));
		qm.successEffect = new[] { Obj("fx", false), Obj("fx", false) };
		qm.getHeart = Enumerable.Range(0, questions).Select(i => { GameObject h = Obj("heart" + i, false); h.AddComponent<Heart_with111>(); return h; }).ToArray();
		qm.getHeartPosition = Spots("heartPos", 4f, 4.5f, 5f);
		qm.GetHeartAnimaiton = Wired<GoodAnswerGetHeart_with111>(Obj("GetHeart"), g => g.eff = new GameObject[0]).gameObject;
		qm.eff = new GameObject[0];
		qmo.SetActive(true);
		Engine.Step();
		return qm;
	}

	// A question as the scene asks it: ActionQuestion, then touch on when the question has been read.
	static void Ask(QuestionManager_with111 qm)
	{
		qm.SendMessage("ActionQuestion");
		Assert.False(qm.gc.GetTouchState());
		qm.gc.SendMessage("EnalbeTouch");
		Engine.Run(0.4f);
	}

	[Fact]
	public void job_with111()
	{
		Scene.Fresh();
		QuestionManager_with111 qm = Quiz();
		Ask(qm);
		GameObject right = qm.cards[0].gameObject, decoy = qm.ActiveCard[1];
		Assert.True(qm.questionDialog[0].activeSelf && qm.questionStartSound.activeSelf);
		Assert.Equal(0f, right.transform.position.y, 2);   // the right card and a decoy move in
		Assert.Equal(0f, decoy.transform.position.y, 2);
		Assert.Equal(4f, Mathf.Abs(right.transform.position.x - decoy.transform.position.x), 2);
		Assert.Equal(3f, qm.stars[0].transform.position.y, 2);   // question 0 shows one star
		Assert.Equal(8f, qm.stars[1].transform.position.y, 2);

		Scene.Tap(right);
		Scene.Tap(decoy);   // touch is off after the first pick
		Engine.Run(0.4f);
		Assert.Equal(1.08f, right.transform.localScale.x, 2);
		Assert.Equal(1f, decoy.transform.localScale.x, 2);
		Assert.True(qm.nextButton.GetComponent<UnityEngine.UI.Button>().interactable);

		qm.SendMessage("ShakeDevice_Debug");   // the next button
		Engine.Run(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("SuccessCount_With111_0", -1));
		Assert.True(qm.successSound.activeSelf && qm.getHeart[0].activeSelf);
		Assert.NotNull(GameObject.Find("fx(Clone)"));
		float side = right.transform.position.x < 0 ? -3f : 1f;   // the stars fly to the right card's side
		Assert.Equal(side, qm.stars[0].transform.position.x, 2);
		Assert.Equal(qm.getHeartPosition[0], qm.getHeart[0].GetComponent<Heart_with111>().ActivePos);

		Engine.Run(2f);   // ReSet: the cards go back
		Assert.True(qm.questionEndSound.activeSelf);
		Assert.Equal(-8f, right.transform.position.y, 2);
		Engine.Run(1f);   // NextQuestion waits for the next shake
		Assert.True(qm.nextButton.GetComponent<UnityEngine.UI.Button>().interactable);
		qm.SendMessage("ShakeDevice_Debug");
		Assert.True(qm.questionDialog[1].activeSelf);
		qm.SendMessage("AddStar");
		Ask(qm);
		Assert.Equal(3f, qm.stars[1].transform.position.y, 2);   // question 1 shows two stars
		Assert.Same(qm.cards[1].gameObject, qm.ActiveCard[0]);
		Scene.NoErrors();
	}

	[Fact]
	public void with111_wrong_pick_timeout_and_the_end()
	{
		Scene.Fresh();
		QuestionManager_with111 qm = Quiz(2);
		Ask(qm);
		GameObject right = qm.ActiveCard[0];
		Scene.Tap(qm.ActiveCard[1]);
		qm.SendMessage("ShakeDevice_Debug");
		Assert.Equal(0, PlayerPrefs.GetInt("SuccessCount_With111_0", -1));
		Assert.True(qm.failSound.activeSelf && !qm.getHeart[0].activeSelf);
		Assert.False(qm.gc.GetTouchState());
		Engine.Run(1.6f);   // the right card is shown
		Assert.Equal(1.08f, right.transform.localScale.x, 2);
		Assert.True(qm.successSound.activeSelf);
		Engine.Run(2.6f);
		qm.SendMessage("ShakeDevice_Debug");
		Assert.True(qm.questionDialog[1].activeSelf);

		// No pick: after 15 s the question times out with 0, and the quiz ends with the result dialog.
		qm.SendMessage("AddStar");
		Ask(qm);
		Engine.Run(14f);
		Assert.False(PlayerPrefs.HasKey("SuccessCount_With111_1"));
		Engine.Run(1f);
		Assert.Equal(0, PlayerPrefs.GetInt("SuccessCount_With111_1", -1));
		Engine.Run(1.6f);
		Assert.True(qm.viewResultDialog.activeSelf);

		// AutoPlay fills the rest up to 10 with 0 or 1 and opens the result scene.
		qm.SendMessage("AutoPlay");
		Engine.Step();
		Assert.All(Enumerable.Range(2, 8), i => Assert.InRange(PlayerPrefs.GetInt("SuccessCount_With111_" + i, -1), 0, 1));
		Assert.False(PlayerPrefs.HasKey("SuccessCount_With111_10"));
		Assert.Equal("with111_end2", Application.loadedLevelName);
		Scene.NoErrors();
	}

	static void Swipe(Camera cam, GameObject from, float dx)
	{
		Vector2 a = Engine.ScreenPointOf(from, cam), b = a + new Vector2(dx * 768f / 10f, 0f);
		Engine.MouseDown(a); Engine.Step();
		for (int i = 1; i <= 5; i++) { Engine.MouseMove(Vector2.Lerp(a, b, i / 5f)); Engine.Step(); }
		Engine.MouseUp(); Engine.Run(0.4f);
	}

	[Fact]
	public void with111_map_swipe_intro_and_result()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject map = Scene.Box("Map_Object", Vector3.zero);
		map.transform.localScale = new Vector3(30f, 6f, 1f);
		GameObject other = Scene.Box("Background", new Vector3(3f, 1f, -1f));
		Wired<DragHandeler_with111_JS>(Obj("drag"), d => { d.targetCamera = cam; d.map_object = map; });
		Engine.Step();
		Swipe(cam, map, -1f);   // one page left
		Assert.Equal(-2.78f, map.transform.position.x, 2);
		Swipe(cam, map, -0.01f);   // too short: snaps back
		Assert.Equal(-2.78f, map.transform.position.x, 2);
		Swipe(cam, map, 1f);   // back a page
		Assert.Equal(0f, map.transform.position.x, 2);
		Swipe(cam, map, -1f);
		// Taps off the map do not turn pages, so a swipe still reaches the third page, and no further.
		Scene.Tap(other); Scene.Tap(other); Engine.Run(0.4f);
		Assert.Equal(-2.78f, map.transform.position.x, 2);
		Swipe(cam, map, -1f);
		Assert.Equal(-5.56f, map.transform.position.x, 2);
		Swipe(cam, map, -0.5f);
		Assert.Equal(-5.56f, map.transform.position.x, 2);

		// The intro: a tap plays the click and opens the next scene after the delay.
		var intro = Wired<Script_with111_intro>(Scene.Box("intro", new Vector3(0f, 0f, -5f)), s => { s.nextScene = "with111_game"; s.clickSound = Obj("click", false); s.delayTime = 0.5f; });
		Scene.Tap(intro.gameObject);
		Assert.True(intro.clickSound.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal("with111_game", Application.loadedLevelName);

		// The result scene reads "SuccessCount" alone: above 2 shows the first result, else the second.
		foreach (int n in new[] { -1, 2, 3 })
		{
			if (n >= 0) PlayerPrefs.SetInt("SuccessCount", n);
			var r = Wired<SelectResult_with111_end>(Obj("end", false), s => s.resultScene = Objs("result", 2));
			r.gameObject.SetActive(true);
			Assert.Equal(n > 2, r.resultScene[0].activeSelf);
			Assert.Equal(n <= 2, r.resultScene[1].activeSelf);
		}

		// The shaking stars hop between their points until stopped; the manager then hides.
		var star = Wired<ShakeStar_with111>(Obj("shakeStar"), s => s.pos = Spots("hop", 5f, 6f));
		var shake = Wired<ShakeStarManager_with111>(Obj("shake"), m => m.star = new[] { star.gameObject });
		shake.SendMessage("ActionAnimation");
		Engine.Run(0.3f);
		Assert.InRange(star.transform.position.x, 4.5f, 6f);
		shake.SendMessage("StopAnimation");
		float x = star.transform.position.x;
		Engine.Run(0.5f);
		Assert.False(shake.gameObject.activeSelf);
		Assert.Equal(x, star.transform.position.x);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- s210c1

	static readonly string[] PairNames = { "pumpkin_daisy_01", "pumpkin_daisy_03", "pumpkin_farmer_01", "pumpkin_farmer_03", "pumpkin_tico_01", "pumpkin_tico_03" };

	static Pumpkin_s210C1 Pumpkin(string name, Vector3 pos)
	{
		return Wired<Pumpkin_s210C1>(Scene.Box(name, pos), p => p.effect = Obj(name + "_eff", false));
	}

	// The pumpkin quiz as its scene wires it: three question pairs of pumpkins in a row, pumpkin_02 and
	// the three ghost pumpkins, a ghost that carries the characters.
	static CameController_s210C1 PumpkinQuiz(Camera cam)
	{
		return Wired<CameController_s210C1>(Obj("GameController"), g =>
		{
			g.targetCamera = cam;
			g.pumpkin = PairNames.Select((n, i) => Pumpkin(n, new Vector3(i * 1.5f - 4f, 0f, 0f)).gameObject).Append(Pumpkin("pumpkin_02", new Vector3(0f, -3f, 0f)).gameObject).ToArray();
			foreach (var (n, i) in new[] { "boots", "dora", "ghost" }.Select((n, i) => (n, i))) Scene.Box("pumpkin_ghost_" + n, new Vector3(i * 2f - 2f, 3f, 0f));
			g.questionDialog = Objs("question", 6);
			g.successDialog = Objs("success", 6);
			g.failDialog = Objs("fail", 2);
			g.finalSuccessDialog = Objs("final", 3);
			g.pickupPosition = Enumerable.Range(0, 6).Select(i => Obj("pickup" + i, true, new Vector3(i, 9f, 5f + i)).transform).ToArray();
			g.ghost = Obj("ghost", true, new Vector3(0f, 2f, -20f));
			g.ghostDirect = Obj("ghostDirect", true, new Vector3(1f, 2f, 3f));
			g.ghostPickupHierarchy = Obj("ghostPickup").transform;
			g.ghostPickupHierarchy.parent = g.ghost.transform;
		});
	}

	[Fact]
	public void job_s210c1()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		CameController_s210C1 gc = PumpkinQuiz(cam);
		Pumpkin_s210C1[] pumpkins = gc.pumpkin.Select(p => p.GetComponent<Pumpkin_s210C1>()).ToArray();
		Engine.Step();
		Scene.Tap(gc.pumpkin[0]);   // input is off until InputEnable
		Assert.DoesNotContain(gc.failDialog.Concat(gc.successDialog), d => d.activeSelf);

		gc.SendMessage("CreateQuestion");
		gc.SendMessage("InputEnable");
		Pumpkin_s210C1 right = pumpkins.Single(p => p.GetRightAnswer());
		int good = System.Array.IndexOf(pumpkins, right);
		Assert.InRange(good, 0, 1);   // the first pair
		Assert.True(gc.questionDialog[good].activeSelf && !gc.questionDialog[1 - good].activeSelf);
		Assert.All(pumpkins, p => Assert.True(p.effect.activeSelf));   // the pumpkins glow

		Scene.Tap(right.gameObject);
		Assert.True(gc.successDialog[0].activeSelf || gc.successDialog[1].activeSelf);
		Assert.All(pumpkins, p => Assert.False(p.effect.activeSelf));
		Assert.DoesNotContain(gc.failDialog, d => d.activeSelf);
		Scene.Tap(gc.pumpkin[6]);   // input is off now
		Assert.DoesNotContain(gc.failDialog, d => d.activeSelf);

		// The ghost flies to the pair's pickup point, keeping its height, and picks the pumpkin up.
		gc.SendMessage("MovePickupPosition");
		Engine.Run(2f);
		Assert.Equal(new Vector3(good, 2f, 5f + good), gc.ghost.transform.position);
		gc.SendMessage("PickupGhost");
		Assert.Same(gc.ghostPickupHierarchy, right.transform.parent);

		// The next question takes the next pair.
		gc.SendMessage("CreateQuestion");
		gc.SendMessage("InputEnable");
		Assert.InRange(System.Array.FindIndex(pumpkins, p => p.GetRightAnswer() && p != right), 2, 3);
		Assert.Contains(gc.questionDialog.Skip(2).Take(2), d => d.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void s210c1_wrong_pumpkins_ghost_pumpkins_and_the_camera()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		CameController_s210C1 gc = PumpkinQuiz(cam);
		Pumpkin_s210C1[] pumpkins = gc.pumpkin.Select(p => p.GetComponent<Pumpkin_s210C1>()).ToArray();
		Engine.Step();
		gc.SendMessage("CreateQuestion");
		gc.SendMessage("InputEnable");
		// A wrong pumpkin of the pair, and pumpkin_02: a fail dialog, that pumpkin stops glowing for
		// good, input stays on.
		Pumpkin_s210C1 wrong = pumpkins.Take(2).Single(p => !p.GetRightAnswer());
		foreach (Pumpkin_s210C1 p in new[] { wrong, pumpkins[6] })
		{
			foreach (GameObject d in gc.failDialog) d.SetActive(false);
			Scene.Tap(p.gameObject);
			Assert.Contains(gc.failDialog, d => d.activeSelf);
			Assert.False(p.effect.activeSelf);
		}
		Assert.DoesNotContain(gc.successDialog, d => d.activeSelf);
		Assert.True(pumpkins.Single(p => p.GetRightAnswer()).effect.activeSelf);
		gc.SendMessage("InputEnable");
		Assert.False(wrong.effect.activeSelf);

		// The ghost pumpkins each open their own final dialog.
		for (int i = 0; i < 3; i++)
		{
			Scene.Tap(GameObject.Find("pumpkin_ghost_" + new[] { "boots", "dora", "ghost" }[i]));
			Assert.Equal(i + 1, gc.finalSuccessDialog.Count(d => d.activeSelf));
		}

		// The ghost takes the place of the one in the scene; the camera follows it and comes back.
		gc.SendMessage("SwapGhost");
		Assert.Equal(new Vector3(1f, 2f, 3f), gc.ghost.transform.position);
		Assert.False(gc.ghostDirect.activeSelf);
		var rig = Obj("CameraHierarchy").transform;
		var follow = Wired<Camera_s210C1>(cam.gameObject, c => { c.ghostHierarchy = gc.ghost.transform; c.CameraHierarchy = rig; });
		follow.SendMessage("SetFollowGhost");
		gc.ghost.transform.position += Vector3.right;
		Assert.Equal(1f, cam.transform.position.x, 3);
		follow.SendMessage("UnSetFollowGhost");
		Assert.Same(rig, cam.transform.parent);
		Scene.NoErrors();
	}
}

// Mini-games with111, s210c1 and s208c3, each run from its entry class as a scene joins it, then the rules
// and error paths they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class MiniGames6bTests
{
	static GameObject Obj(string name, bool active = true, Vector3 pos = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		go.SetActive(active);
		return go;
	}

	static Transform[] Spots(string name, params float[] xs)
	{
		return xs.Select((x, i) => Obj(name + i, true, new Vector3(x, 0f, 0f)).transform).ToArray();
	}

	// A component added to an inactive object gets its fields before Awake, as a scene's do.

	// ---------------------------------------------------------------- with111

	// A dialog as the quiz's scene holds it: on, but clear until the quiz fades it in.
	static GameObject Dialog(string name)
	{
		GameObject d = Obj(name);
		d.AddComponent<MeshRenderer>().material.color = Color.clear;
		d.AddComponent<DialogFader_with111>();
		return d;
	}
	static float Alpha(GameObject dialog) { return dialog.GetComponent<Renderer>().material.color.a; }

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
		qm.targetDialogUI = Enumerable.Range(0, questions).Select(i => Dialog("target" + i)).ToArray();
		qm.nextButton = Obj("nextButton");
		qm.nextButton.AddComponent<UnityEngine.UI.Button>();
		foreach (string n in new[] { "endDialog", "viewResultDialog", "questionStartSound", "questionEndSound", "successSound", "failSound", "endSound" })
			typeof(QuestionManager_with111).GetField(n).SetValue(qm, Obj(n, false));
		foreach (string n in new[] { "nextDialog", "failDialog", "end4Dialog", "pauseDialog", "goodAnswerDialog", "badAnswerDialog" })
			typeof(QuestionManager_with111).GetField(n).SetValue(qm, Dialog(n));
		qm.dialogUI = new[] { qm.goodAnswerDialog, qm.badAnswerDialog };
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
		Assert.True(Alpha(qm.pauseDialog) > 0.9f);

		qm.SendMessage("ShakeDevice_Debug");   // the next button
		Engine.Run(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("SuccessCount_With111_0", -1));
		Assert.True(qm.successSound.activeSelf && qm.getHeart[0].activeSelf);
		Assert.True(Alpha(qm.goodAnswerDialog) > 0.9f && Alpha(qm.pauseDialog) < 0.1f);
		Assert.NotNull(GameObject.Find("fx(Clone)"));
		float side = right.transform.position.x < 0 ? -3f : 1f;   // the stars fly to the right card's side
		Assert.Equal(side, qm.stars[0].transform.position.x, 2);
		Assert.Equal(qm.getHeartPosition[0], qm.getHeart[0].GetComponent<Heart_with111>().ActivePos);

		Engine.Run(2f);   // ReSet: the cards go back
		Assert.True(qm.questionEndSound.activeSelf);
		Assert.Equal(-8f, right.transform.position.y, 2);
		Assert.Equal(0f, Alpha(qm.goodAnswerDialog));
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

	// A pick while the hint blinks (after 10 s) stops the blink, which would read past the last question.
	[Fact]
	public void with111_pick_during_the_hint_blink()
	{
		Scene.Fresh();
		QuestionManager_with111 qm = Quiz(1);
		Ask(qm);
		Engine.Run(10.5f);
		Scene.Tap(qm.ActiveCard[0]);
		qm.SendMessage("ShakeDevice_Debug");
		Engine.Run(3f);
		Assert.Equal(1, PlayerPrefs.GetInt("SuccessCount_With111_0", -1));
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
		Assert.True(Alpha(qm.badAnswerDialog) > 0.9f);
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

		// The result scene counts the right answers the quiz saved: 3 of 5 show the first result, 2 the second.
		foreach (int n in new[] { 2, 3 })
		{
			for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("SuccessCount_With111_" + i, i < n ? 1 : 0);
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
			g.ghost = Obj("ghost", true, new Vector3(0f, 2f, -20f)); g.ghost.AddComponent<Ghost_s210C1>();
			g.arrivalPosition = Enumerable.Range(0, 4).Select(i => Obj("arrival" + i, true, new Vector3(5f, 2f, 5f + 4f * i)).transform).ToArray();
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

		// Where no tween carries it, the ghost turns and flies there itself: to the farmer, then to Tico.
		gc.SendMessage("MoveToFarmer");
		Engine.Run(2.1f);
		Assert.Equal(gc.arrivalPosition[0].position, gc.ghost.transform.position);
		gc.SendMessage("MoveToTico");
		Assert.True(gc.ghost.transform.forward == Vector3.forward);
		Engine.Run(2.1f);
		Assert.Equal(gc.arrivalPosition[1].position, gc.ghost.transform.position);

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

	// ---------------------------------------------------------------- s208c3

	// A scene manager on its own root, with its AudioSource, dialogs and the common fields.
	static T PartyScene<T>(string name, Camera cam, GameObject next, GameObject ui, bool active = false) where T : Component
	{
		GameObject root = Obj(name, false);
		AudioSource a = root.AddComponent<AudioSource>();
		a.playOnAwake = false;
		T m = root.AddComponent<T>();
		foreach (var (f, v) in new (string, object)[] { ("targetCamera", cam), ("start_Dialog", Obj(name + "_start", false)), ("Wait_Dialog", Obj(name + "_wait", false)),
			("next_GameScene", next), ("ui_Object", ui), ("success_SE", Clip("success")), ("bad_SE", Clip("bad")), ("moveCameraScene", Obj(name + "_camMove", false)),
			("pressMe", Obj(name + "_pressMe", false)), ("check_button", Scene.Box("check_Button", new Vector3(5f, -3f, 0f), root.transform)) })
		{
			var field = typeof(T).GetField(f);
			if (field != null) field.SetValue(m, v);
		}
		Transform check = root.transform.Find("check_Button");
		if (typeof(T).GetField("check_button") == null) Object.DestroyImmediate(check.gameObject); else check.gameObject.SetActive(false);
		root.SetActive(active);
		return m;
	}

	static s208C3_Object Item(string name, int id, Vector3 pos, Component scene)
	{
		return Wired<s208C3_Object>(Scene.Box(name, pos, scene.transform), o => { o.myID = id; o.myEffect = Obj(name + "_fx", false); o.drag_SE = Obj(name + "_se", false); });
	}

	static void DragTo(Camera cam, GameObject go, Vector3 to)
	{
		Vector2 a = Engine.ScreenPointOf(go, cam), b = ScreenOf(cam, to);
		Engine.MouseDown(a); Engine.Step();
		for (int i = 1; i <= 5; i++) { Engine.MouseMove(Vector2.Lerp(a, b, i / 5f)); Engine.Step(); }
		Engine.MouseUp(); Engine.Step();
	}

	static s208C3_PosPoint Point(string name, int id, string place, float x, float y, Component scene)
	{
		GameObject go = Obj(name, true, new Vector3(x, y, 0f));
		go.transform.parent = scene.transform;
		return Wired<s208C3_PosPoint>(go, p => { p.myID = id; p.myPlace = place; });
	}

	class Party
	{
		public s208C3_01_table_Scene_Manager table;
		public s208C3_02_food_Scene_Manager food;
		public s208C3_03_flower_Scene_Manager flower;
		public s208C3_04_balloon_Scene_Manager balloon;
		public s208C3_05_cake_Scene_Manager cake;
		public GameObject ui, end;
	}

	// The five party scenes as the scene chains them; only the table scene is on at first.
	static Party PartyPrep(Camera cam)
	{
		var p = new Party { ui = Obj("UI"), end = Obj("end", false) };
		p.cake = PartyScene<s208C3_05_cake_Scene_Manager>("cake", cam, p.end, p.ui);
		p.cake.cake = Obj("cake_final", false, new Vector3(0f, 3f, 0f));
		p.cake.dont_Destroy_Object = Obj("keep");
		Item("Cake_UI", 0, new Vector3(0f, -3f, 0f), p.cake);
		p.balloon = PartyScene<s208C3_04_balloon_Scene_Manager>("balloon", cam, p.cake.gameObject, p.ui);
		p.balloon.balloon_room = Objs("room", 8);
		for (int i = 0; i < 8; i++) Item("balloon", i, new Vector3(i * 1.2f - 4.5f, -3f, 0f), p.balloon);
		p.flower = PartyScene<s208C3_03_flower_Scene_Manager>("flower", cam, p.balloon.gameObject, p.ui);
		p.flower.flower_Left = Objs("left", 3);
		p.flower.flower_Right = Objs("right", 3);
		p.flower.vase_Pos = new[] { Obj("vase_Left", true, new Vector3(-2f, 1f, 0f)), Obj("vase_Right", true, new Vector3(2f, 1f, 0f)) };
		for (int i = 0; i < 3; i++) Item("flower_0" + (i + 1), i, new Vector3(i * 1.5f - 1.5f, -3f, 0f), p.flower);
		p.food = PartyScene<s208C3_02_food_Scene_Manager>("food", cam, p.flower.gameObject, p.ui);
		// Points 0 and 1 hold the food in the tray; points 2 and 3 are the dishes.
		p.food.object_Position = new[] { Point("tray0", 0, "ui", -3f, -3f, p.food), Point("tray1", 1, "ui", -1.5f, -3f, p.food),
			Point("dish0", 2, "dish", 0f, 1f, p.food), Point("dish1", 3, "dish", 2f, 1f, p.food) }.Select(q => q.gameObject).ToArray();
		p.food.dish = p.food.object_Position.Skip(2).ToArray();
		p.food.food = new[] { Item("cookie", 0, new Vector3(-3f, -3f, 0f), p.food).gameObject, Item("fruit", 1, new Vector3(-1.5f, -3f, 0f), p.food).gameObject };
		p.table = PartyScene<s208C3_01_table_Scene_Manager>("table", cam, p.food.gameObject, p.ui, true);
		p.table.tableCloth = Objs("cloth", 2);
		Item("icon_tablecloth", 1, new Vector3(3f, 2f, 0f), p.table);
		return p;
	}

	static GameObject Child(Component scene, string name) { return scene.transform.Find(name).gameObject; }

	[Fact]
	public void job_s208c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Party p = PartyPrep(cam);
		Engine.Step(2);
		p.table.SendMessage("Enable_Touch");
		Assert.True(p.table.start_Dialog.activeSelf);
		DragTo(cam, Child(p.table, "icon_tablecloth"), new Vector3(0f, -1f, 0f));
		Assert.True(p.table.tableCloth[1].activeSelf && !p.table.tableCloth[0].activeSelf);
		Assert.Equal(new Vector3(3f, 2f, 0f), Child(p.table, "icon_tablecloth").transform.position);
		Scene.Tap(p.table.check_button);
		Assert.Contains("success", Engine.SoundsPlayed);
		Engine.Run(0.8f);
		Assert.True(p.food.gameObject.activeSelf && !p.table.gameObject.activeSelf && !p.ui.activeSelf);

		// Food: the camera moves for 2 s; each food snaps onto a dish; both full shows the check button.
		Assert.True(p.food.moveCameraScene.activeSelf);
		Engine.Run(2.1f);
		p.food.SendMessage("Enable_Touch");
		DragTo(cam, p.food.food[0], new Vector3(0f, 0.95f, 0f));
		DragTo(cam, p.food.food[1], new Vector3(2f, 0.95f, 0f));
		Engine.Run(0.3f);
		Assert.Equal(new Vector3(2f, 1f, 0f), p.food.food[1].transform.position);
		Assert.True(p.food.check_button.activeSelf && p.food.pressMe.activeSelf);
		Scene.Tap(p.food.check_button);
		Engine.Run(0.8f);
		Assert.True(p.flower.gameObject.activeSelf && !p.food.gameObject.activeSelf);

		// Flowers: one in each vase.
		Engine.Run(2.1f);
		p.flower.SendMessage("Enable_Touch");
		DragTo(cam, Child(p.flower, "flower_02"), new Vector3(-2f, 1f, 0f));
		Assert.True(p.flower.flower_Left[1].activeSelf && !p.flower.check_button.activeSelf);
		DragTo(cam, Child(p.flower, "flower_03"), new Vector3(2f, 1f, 0f));
		Assert.True(p.flower.flower_Right[2].activeSelf && p.flower.check_button.activeSelf);
		Scene.Tap(p.flower.check_button);
		Engine.Run(0.8f);
		Assert.True(p.balloon.gameObject.activeSelf && !p.flower.gameObject.activeSelf);

		// Balloons: eight drops above y 0 fill the room, and the scene moves on by itself.
		Engine.Run(2.1f);
		p.balloon.SendMessage("Enable_Touch");
		foreach (Transform b in p.balloon.transform.Cast<Transform>().Where(t => t.name == "balloon").ToArray()) { DragTo(cam, b.gameObject, new Vector3(2.45f, 0.8f, 0f)); Engine.Run(0.5f); }
		Assert.All(p.balloon.balloon_room, r => Assert.True(r.activeSelf));
		Engine.Run(0.8f);
		Assert.Equal(new Vector3(3.8f, 1.55f, 1.95f), p.balloon.balloon_room[0].transform.position);
		Assert.True(p.cake.gameObject.activeSelf && !p.balloon.gameObject.activeSelf);

		// Cake: a drop at y 0.6 or above shows the cake and ends the party prep.
		Engine.Run(2.1f);
		p.cake.SendMessage("Enable_Touch");
		DragTo(cam, Child(p.cake, "Cake_UI"), new Vector3(0f, 1f, 0f));
		Assert.True(p.cake.cake.activeSelf && !Child(p.cake, "Cake_UI").activeSelf);
		Engine.Run(0.8f);
		Assert.Equal(0.57f, p.cake.cake.transform.position.y, 2);
		Assert.True(p.end.activeSelf && !p.cake.gameObject.activeSelf);
		Application.LoadLevel("next"); Engine.Step(2);
		Assert.True(p.cake.dont_Destroy_Object != null && p.end == null);   // kept across the load
		Assert.Equal(4, Engine.SoundsPlayed.Count(c => c == "success"));   // table, food, flowers, balloons
		Scene.NoErrors();
	}

	static void Only(Party p, Component scene)
	{
		foreach (Component c in new Component[] { p.table, p.food, p.flower, p.balloon, p.cake }) c.gameObject.SetActive(c == scene);
		Engine.Run(2.3f);   // the camera move
		scene.SendMessage("Enable_Touch");
	}

	[Fact]
	public void s208c3_drops_outside_go_back_food_swaps_and_the_check_waits()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Party p = PartyPrep(cam);
		Engine.Step(2);
		// Each scene: a drop outside its target goes back with the bad sound and shows nothing.
		var misses = new (Component scene, string item, Vector3 to, GameObject[] shown)[] {
			(p.table, "icon_tablecloth", new Vector3(0f, 1f, 0f), p.table.tableCloth),
			(p.flower, "flower_01", new Vector3(-1.5f, 1f, 0f), p.flower.flower_Left),   // 0.5 from the left vase
			(p.balloon, "balloon", new Vector3(0f, -0.5f, 0f), p.balloon.balloon_room),
			(p.cake, "Cake_UI", new Vector3(0f, 0.5f, 0f), new[] { p.cake.cake }) };
		int bad = 0;
		foreach (var (scene, item, to, shown) in misses)
		{
			Only(p, scene);
			GameObject it = Child(scene, item);
			Vector3 home = it.transform.position;
			DragTo(cam, it, to);
			Assert.Equal(++bad, Engine.SoundsPlayed.Count(c => c == "bad"));
			Engine.Run(0.6f);
			Assert.Equal(home, it.transform.position);
			Assert.DoesNotContain(shown, g => g.activeSelf);
		}

		// Food: the check button does nothing before every dish is full; a food dropped on a full
		// dish swaps with the one there, which goes to the dropped food's place.
		Only(p, p.food);
		p.food.check_button.SetActive(true);
		Scene.Tap(p.food.check_button);
		Engine.Run(0.8f);
		Assert.True(p.food.gameObject.activeSelf && !p.food.pressMe.activeSelf);
		Assert.DoesNotContain("success", Engine.SoundsPlayed);
		GameObject cookie = p.food.food[0], fruit = p.food.food[1];
		DragTo(cam, cookie, new Vector3(0f, 0.95f, 0f));
		DragTo(cam, fruit, new Vector3(0.05f, 0.95f, 0f));
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(0f, 1f, 0f), fruit.transform.position);
		Assert.Equal(new Vector3(-1.5f, -3f, 0f), cookie.transform.position);
		Assert.Same(fruit, p.food.dish[0].GetComponent<s208C3_PosPoint>().Get_myObject());
		Assert.False(p.food.pressMe.activeSelf);
		DragTo(cam, cookie, new Vector3(2f, 0.95f, 0f));
		Assert.True(p.food.pressMe.activeSelf);
		Assert.Equal(bad, Engine.SoundsPlayed.Count(c => c == "bad"));   // no food drop went back
		Scene.NoErrors();
	}

	[Fact]
	public void s208c3_wait_dialog_camera_views_and_table_removal()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Party p = PartyPrep(cam);
		Engine.Run(14.9f);
		Assert.False(p.table.Wait_Dialog.activeSelf);
		Engine.Run(0.2f);
		Assert.True(p.table.Wait_Dialog.activeSelf);   // every 15 s of idling

		var views = Wired<s208C3_Camera_Controller>(Obj("rig"), c =>
		{
			c.topDownT = Obj("top", true, new Vector3(0f, 10f, 0f)).transform;
			c.middleT = Obj("middle", true, new Vector3(0f, 5f, -5f)).transform;
			c.farT = Obj("far", true, new Vector3(0f, 1f, -12f)).transform;
		});
		Engine.Step();
		foreach (var (view, at, angle) in new[] { ("Goto_TopDown_View", 10f, 85f), ("Goto_Middle_View", 5f, 34f), ("Goto_Far_View", 1f, 355f) })
		{
			views.SendMessage(view);
			Engine.Run(2.1f);
			Assert.Equal(at, views.transform.position.y, 2);
			Assert.Equal(angle, views.transform.eulerAngles.x, 1);
		}

		Obj("keep").AddComponent<s208C3_Destroy_Table>();
		Engine.Step(2);
		Assert.Null(GameObject.Find("UI"));   // the scene's UI goes
		Scene.NoErrors();
	}
}

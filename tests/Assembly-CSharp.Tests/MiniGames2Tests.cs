// Mini-games 101c1, 104c1, 104c3, 106c2, 106c3, 107, 110c2, 110c3, 114c2, 114c3, 140, 206c1 to 206c3,
// 207, 208c0 to 208c2 and 304, each played from its entry class.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// Plays each mini-game component end to end in a simulated scene. Each test starts with
/// Scene.Fresh, builds the objects and serialized fields the component reads, and steps the engine
/// once. It then drives taps, drags, mouse moves and elapsed time through Engine, and checks active
/// flags, positions, scales, played sound names and counters. Static helpers build the rigs that
/// recur (the shaker, hat conveyor, item game, train game, drop targets, touchables, reaction
/// objects and the manager); they add objects to whatever scene is current, so they run after
/// Scene.Fresh. Engine.Run advances seconds and Engine.Step advances frames, so every time in a
/// test is tied to the delays and speeds set on the fields. Most tests finish with Scene.NoErrors.
/// </summary>
public class MiniGames2Tests
{
	/// <summary>
	/// Mathf.DeltaAngle from 0 folds the stored 0..360 Euler y into -180..180. A yaw stored as 350
	/// therefore reads as -10, so the shaker's negative swing compares directly against -10.
	/// </summary>
	static float Yaw(GameObject g) { return Mathf.DeltaAngle(0f, g.transform.eulerAngles.y); }

	/// <summary>
	/// Creates a named object at pos (the origin when omitted) and returns the added component.
	/// Tests set its public fields before the first Engine.Step.
	/// </summary>
	static T Add<T>(string name, Vector3 pos = default(Vector3)) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// playOnAwake is cleared so the source only sounds when the code under test plays it. Callers
	/// then set a clip and look for the clip's name in Engine.SoundsPlayed.
	/// </summary>
	static AudioSource Audio(string name = "audio")
	{
		var a = new GameObject(name).AddComponent<AudioSource>();
		a.playOnAwake = false;
		return a;
	}

	// ---- 104c1: fx-shake ----
	static Effect_Shake_104c1 Shaker(out GameObject target)
	{
		// The target is handed back through out so the test can read the rotation the shaker
		// applies to it.
		target = new GameObject("target");
		var s = Add<Effect_Shake_104c1>("shake");
		// Rotation 10 gives swings to -10 and +10. The test timings below follow from these
		// values: startDelayTime 0.2, delayTime 0.5 between bursts and two swings per burst give
		// 0.85 s to the first -10 pose, about 0.17 s more to the +10 side and a repeat after a 0.6
		// s wait.
		s.obj_Target = target; s.speed = 0.1f; s.rotation = 10f; s.delayTime = 0.5f; s.totalCount = 2; s.startDelayTime = 0.2f;
		// A single frame after wiring. SetEnable has not been sent yet, so the first test can
		// check that a full second passes with yaw still at 0.
		Engine.Step();
		return s;
	}

	[Fact]
	public void job_104c1_shake_bursts()
	{
		Scene.Fresh();
		var s = Shaker(out GameObject target);
		Engine.Run(1f);
		Assert.Equal(0f, Yaw(target), 3);          // nothing until SetEnable
		s.SendMessage("SetEnable");
		Engine.Run(0.85f);                          // start delay + pause + first step
		Assert.Equal(-10f, Yaw(target), 2);
		// Rounded yaw is sampled every frame for 30 frames. This shows the +10 side was reached
		// without depending on the exact frame. The 30 frames must also be long enough for the
		// burst to end, since the next assertion expects the target at rest.
		var seen = new HashSet<int>();
		for (int i = 0; i < 30; i++) { Engine.Step(); seen.Add(Mathf.RoundToInt(Yaw(target))); }
		Assert.Contains(10, seen);                  // swings to the other side
		Assert.Equal(0f, Yaw(target), 2);           // the burst ends at rest
		// 0.6 s is longer than delayTime 0.5, so a new burst is expected to have moved the target
		// off 0 by then.
		Engine.Run(0.6f);
		Assert.NotEqual(0f, Yaw(target), 2);        // and repeats after the pause
		Scene.NoErrors();
	}

	[Fact]
	public void job_104c1_rules_no_stacking_disable_z_axis()
	{
		Scene.Fresh();
		var s = Shaker(out GameObject target);
		s.SetEnable(); s.SetEnable();               // a second call restarts, not doubles
		Engine.Run(0.85f);
		Assert.Equal(-10f, Yaw(target), 2);
		// 0.17 s after the first -10 pose the target is expected at +10, the full swing across.
		Engine.Run(0.17f);
		Assert.Equal(10f, Yaw(target), 2);
		Engine.Run(0.5f);
		// SetDisable is sent during a burst. y records the pose at that moment, and after 2 s the
		// target must still hold it.
		s.SetDisable();
		float y = Yaw(target);
		Engine.Run(2f);
		Assert.Equal(y, Yaw(target), 3);            // stopped
		// The scene is reset and the shaker rebuilt on a new target. RotateZChange is sent before
		// SetEnable, so the same -10 swing is expected on z while y stays at 0.
		Scene.Fresh();
		s = Shaker(out target);
		s.RotateZChange(); s.SetEnable();
		Engine.Run(0.85f);
		Assert.Equal(-10f, Mathf.DeltaAngle(0f, target.transform.eulerAngles.z), 2);
		Assert.Equal(0f, Yaw(target), 3);
	}

	// ---- 104c3: fx-lob ----
	[Fact]
	public void job_104c3_lob_to_slot_then_hide()
	{
		Scene.Fresh();
		// berry is the object that travels and core is its child. The test reads core's local y as
		// the arc height and berry's world x as the travel toward the slot.
		var berry = new GameObject("berry");
		var core = new GameObject("core");
		core.transform.parent = berry.transform;
		var lob = berry.AddComponent<parabolaMove_104c3>();
		lob.parentObject = berry; lob.core = core; lob.lobHeight = 2f; lob.lobTime = 1f; lob.delayTime = 0.2f;
		// Two slots per set. ActionStart with argument 1 sends the berry to index 1, so the heart
		// slot at x=4 and the smile slot at x=-4 show which set was used.
		lob.berrysPosHeart = new[] { new GameObject("h0"), new GameObject("h1") };
		lob.berrysPosSmile = new[] { new GameObject("s0"), new GameObject("s1") };
		lob.berrysPosHeart[1].transform.position = new Vector3(4f, 0f, 0f);
		lob.berrysPosSmile[1].transform.position = new Vector3(-4f, 0f, 0f);
		Engine.Step();
		berry.SendMessage("ActionStart", 1);
		// 0.7 s equals delayTime 0.2 plus half of lobTime 1, so core should be near the top of an
		// arc with lobHeight 2. The check only requires it to be above 1.
		Engine.Run(0.7f);
		Assert.True(core.transform.localPosition.y > 1f);    // the arc's top
		Assert.True(berry.activeSelf);
		// 1.4 s in total is past 0.2 + 1, so the lob is over: berry is hidden and sits on heart
		// slot 1.
		Engine.Run(0.7f);
		Assert.False(berry.activeSelf);                      // "disappear" at the slot
		Assert.Equal(4f, berry.transform.position.x, 2);
		Scene.NoErrors();
		// after berryTypeChange the smile slots are used
		berry.SetActive(true);
		berry.transform.position = Vector3.zero;
		lob.berryTypeChange();
		berry.SendMessage("ActionStart", 1);
		Engine.Run(1.5f);
		Assert.Equal(-4f, berry.transform.position.x, 2);
	}
	// ---- 106c2: cookie baking ----
	[Fact]
	public void job_106c2_ingredients()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// Both ingredient boxes are parented under Ingredient, which is handed to Touch_106C2
		// below. Butter sits at x=-2 and milk at x=2.
		var ingredient = new GameObject("Ingredient");
		var butter = Scene.Box("Item01_Butter", new Vector3(-2f, 0f, 0f), ingredient.transform);
		var milk = Scene.Box("Item04_Milk", new Vector3(2f, 0f, 0f), ingredient.transform);
		var t = Add<Touch_106C2>("touch");
		// The touch object carries its own AudioSource; the drop and waiting clips are assigned as
		// plain clips.
		t.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		t.UICamera = cam; t.Ingredient = ingredient; t.ActiveEndScene = Hidden("end");
		t.setActiveButter = Hidden("bowlButter"); t.setActiveMilk = Hidden("bowlMilk");
		t.setActiveSugar = Hidden("s"); t.setActiveEgg = Hidden("e"); t.setActiveFlour = Hidden("f"); t.setActiveBakingSoda = Hidden("b");
		t.dropButterSE = Clip("butter"); t.dropMilkSE = Clip("milk"); t.waitingEffect = Clip("waiting");
		Engine.Step();
		// This tap comes before EnableTouch and must not show the butter bowl.
		Scene.Tap(butter);
		Assert.False(t.setActiveButter.activeSelf);          // touch starts off
		t.SendMessage("EnableTouch");
		Scene.Tap(butter);
		Assert.True(t.setActiveButter.activeSelf);
		Assert.Contains("butter", Engine.SoundsPlayed);
		// The milk bowl shows at once, but the milk clip is expected only after about a second.
		// The butter clip, by contrast, is heard on the tap itself.
		Scene.Tap(milk);
		Assert.True(t.setActiveMilk.activeSelf);
		Assert.DoesNotContain("milk", Engine.SoundsPlayed);
		Engine.Run(1.1f);
		Assert.Contains("milk", Engine.SoundsPlayed);          // a second later
		Scene.Tap(butter);                                    // the same ingredient counts once
		// Butter and milk make two distinct ingredients. The repeated butter tap must leave
		// endSelectCounter at 2, not raise it to 3.
		Assert.Equal(2u, t.endSelectCounter);
		// idle hint: active ingredients pulse x1.3 and the waiting sound plays
		t.StartWaitingTimer();
		Engine.Run(5.9f);
		Assert.True(butter.transform.localScale.x > 1.2f);
		Engine.Run(0.3f);
		Assert.Contains("waiting", Engine.SoundsPlayed);
		Engine.Run(1f);
		Assert.Equal(1f, butter.transform.localScale.x, 2);
		Scene.NoErrors();
	}

	[Fact]
	public void job_106c2_cutters_stamp_eight_cookies()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// Four shape cutters sit on the row y=0 and four animal cutters on y=-3, two units apart
		// from x=-3. Each row has its own parent, so hiding a whole set can be checked.
		string[] shapes = { "Circle", "Heart", "Square", "Star" }, animals = { "Bear", "Duck", "Rabbit", "Fish" };
		var shapeSet = new GameObject("CutterShapes"); var animalSet = new GameObject("CutterAnimals");
		var cutters = new Dictionary<string, GameObject>();
		for (int i = 0; i < 4; i++)
		{
			cutters[shapes[i]] = Scene.Box(shapes[i], new Vector3(-3f + 2f * i, 0f, 0f), shapeSet.transform);
			cutters[animals[i]] = Scene.Box(animals[i], new Vector3(-3f + 2f * i, -3f, 0f), animalSet.transform);
		}
		var before = new GameObject("before"); var cookies = new GameObject("cookies");
		// For each cutter name a same-named object goes under before. The test later finds the
		// stamped cookie there by name and counts the active children.
		foreach (string n in shapes.Concat(animals)) { Hidden(n).transform.parent = before.transform; }
		var t = Add<Touch2_106C2>("touch2");
		t.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		t.viewTableCamera = cam; t.CutterShapes = shapeSet; t.CutterAnimals = animalSet;
		t.parentCookiesBeforeObject = before.transform; t.parentCookiesObject = cookies.transform;
		t.ActiveNextScene = Hidden("next"); t.ActiveEndScene = Hidden("end"); t.TouchReaction = new[] { Hidden("wow") };
		t.setActiveCircle = Hidden("c"); t.setActiveHeart = Hidden("h"); t.setActiveSquare = Hidden("sq"); t.setActiveStar = Hidden("st");
		t.setActiveTriangle = Hidden("tr"); t.setActiveBear = Hidden("be"); t.setActiveDuck = Hidden("du"); t.setActiveElephant = Hidden("el");
		t.setActiveFish = Hidden("fi"); t.setActiveRabbit = Hidden("ra");
		t.soundEffect01 = Clip("stamp");
		Engine.Step();
		// Tapping the Circle cutter shows its setActive object and the TouchReaction at once, and
		// a stamp starts.
		Scene.Tap(cutters["Circle"]);
		Assert.True(t.setActiveCircle.activeSelf);
		Assert.True(t.TouchReaction[0].activeSelf);
		Scene.Tap(cutters["Heart"]);                          // ignored while a stamp runs
		Assert.False(t.setActiveHeart.activeSelf);
		// 1.3 s after the tap the Circle cookie under before is active at the exact world position
		// the test expects, and the stamp clip has played.
		Engine.Run(1.3f);
		GameObject circleCookie = before.transform.Find("Circle").gameObject;
		Assert.True(circleCookie.activeSelf);
		Assert.Equal(new Vector3(-0.7f, 5.25f, -17.25f), circleCookie.transform.position);
		Assert.Contains("stamp", Engine.SoundsPlayed);
		// Together with the 1.3 s before, this waits 3.1 s after the first tap. Every later tap
		// also gets 3.1 s, so none lands while a stamp is still running.
		Engine.Run(1.8f);
		foreach (string n in shapes.Skip(1)) { Scene.Tap(cutters[n]); Engine.Run(3.1f); }
		Assert.False(shapeSet.activeSelf);                    // after 4 stamps
		Assert.True(t.ActiveNextScene.activeSelf);
		// The four animal stamps follow the same rhythm. After the eighth, the end scene is
		// expected.
		foreach (string n in animals) { Scene.Tap(cutters[n]); Engine.Run(3.1f); }
		Assert.True(t.ActiveEndScene.activeSelf);
		// The Elephant box is added to the animal set only after eight stamps. Its tap must leave
		// 8 active cookies and 8 entries in arrSelectedItems.
		Scene.Tap(Scene.Box("Elephant", new Vector3(5f, -3f, 0f), animalSet.transform)); // a ninth tap does nothing
		Assert.Equal(8, before.transform.Cast<Transform>().Count(c => c.gameObject.activeSelf));
		Assert.Equal(8, t.arrSelectedItems.length);
		Scene.NoErrors();
	}
	// ---- 106c3: stamp book ----
	[Fact]
	public void job_106c3_pick_stamp_opens_scene()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var t = Add<Touch_106C3>("touch");
		t.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		var circle = Scene.Box("stamp_circle", new Vector3(-2f, 0f, 0f));
		var square = Scene.Box("stamp_square", new Vector3(2f, 0f, 0f));
		// Taps are resolved through viewTouchPointCamera; uiCamera is a bare extra camera.
		t.viewTouchPointCamera = cam; t.uiCamera = new GameObject("ui").AddComponent<Camera>();
		t.LadybugAndLarva_Scene = Hidden("ladybug"); t.TruckAndCar_Scene = Hidden("truck"); t.ButterflyAndFlower_Scene = Hidden("butterfly");
		t.selectCircleDialogue = Hidden("dc"); t.selectSquareDialogue = Hidden("ds"); t.selectTriangleDialogue = Hidden("dt");
		// The first effect set starts active and the second set (the ones ending in 2) starts
		// hidden. The test expects the matching second-set effect to appear on a pick.
		t.TouchEffCircle = new GameObject("e1"); t.TouchEffSquare = new GameObject("e2"); t.TouchEffTriangle = new GameObject("e3");
		t.TouchEffCircle2 = Hidden("e4"); t.TouchEffSquare2 = Hidden("e5"); t.TouchEffTriangle2 = Hidden("e6");
		t.SelectTouchObj = new GameObject("select"); t.ActiveEndScene = Hidden("end"); t.selectDialogue2 = Hidden("again");
		t.TouchEffSE = Clip("touchEff");
		Engine.Step();
		Scene.Tap(circle);
		Assert.True(t.selectCircleDialogue.activeSelf);
		Assert.True(t.TouchEffCircle2.activeSelf);
		Assert.Contains("touchEff", Engine.SoundsPlayed);
		// 0.3 s after the pick the circle box is scaled to 1.35.
		Engine.Run(0.3f);
		Assert.Equal(1.35f, circle.transform.localScale.x, 2);
		Scene.Tap(square);                                    // touch is off until EnableTouch
		Assert.False(t.selectSquareDialogue.activeSelf);
		// 2.1 s after the pick the ladybug scene is open and the circle box is hidden.
		Engine.Run(1.8f);
		Assert.True(t.LadybugAndLarva_Scene.activeSelf);
		Assert.False(circle.activeSelf);
		// Below the pick limit, isEndSelect brings back the picker with the second dialogue line
		// and no end scene.
		t.isEndSelect();                                       // back to the picker, with the second line
		Assert.True(t.selectDialogue2.activeSelf);
		Assert.False(t.ActiveEndScene.activeSelf);
		t.EnableTouch();
		Scene.Tap(square);
		Engine.Run(2.1f);
		Assert.True(t.TruckAndCar_Scene.activeSelf);
		// The counter is set by hand rather than played out. isEndSelect is then expected to open
		// the end scene and hide SelectTouchObj.
		t.endSelectCounter = 3;                                // as after the third pick
		t.isEndSelect();
		Assert.True(t.ActiveEndScene.activeSelf);
		Assert.False(t.SelectTouchObj.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_106c3_butterfly_scene_stamps_until_limit()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// The camera sits at y=-50. The butterfly template is at y=-45, near the upper band, and
		// the flower template is out of view at x=100.
		cam.transform.position = new Vector3(0f, -50f, -10f);
		var sc = Add<ButterflyAndFlower_Scene_106C3>("scene");
		sc.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		var bf = new GameObject("butterfly"); bf.transform.position = new Vector3(0f, -45f, 0f); bf.AddComponent<ButterflyMoving_106C3>();
		var fl = new GameObject("flower"); fl.transform.position = new Vector3(100f, 0f, 0f);
		sc.arrButterflyObject = new[] { bf }; sc.arrFlowerObject = new[] { fl };
		sc.effect2DCamera = cam; sc.TouchEffectCamera = cam;
		sc.ButterflyDialogue = new[] { Hidden("bd") }; sc.FlowerDialogue = new[] { Hidden("fd") };
		sc.stampObject = Hidden("stamp"); sc.ActiveEndScene = Hidden("end"); sc.stampSound = Clip("stampSE");
		// A limit of 2 lets one butterfly pick and one flower pick reach it.
		sc.TOTALSELECTSCOUNT = 2;
		Engine.Step();
		Engine.Click(new Vector2(512f, 600f));                 // upper half: y above -50
		// The spawn is found by the clone name Unity gives an instantiated copy of the template
		// called butterfly.
		var clone = GameObject.Find("butterfly(Clone)");
		Assert.NotNull(clone);
		Assert.Equal(15f, clone.transform.localScale.x);
		Assert.True(sc.ButterflyDialogue[0].activeSelf);
		Assert.True(sc.stampObject.activeSelf);
		// The stamp clip is expected within 0.4 s of the pick, not on the click itself.
		Engine.Run(0.4f);
		Assert.Contains("stampSE", Engine.SoundsPlayed);
		Engine.Click(new Vector2(512f, 100f));                 // ignored: touch is off
		Assert.Null(GameObject.Find("flower(Clone)"));
		sc.SendMessage("EnableTouch");
		Engine.Click(new Vector2(512f, 100f));                 // lower half: a flower
		Assert.NotNull(GameObject.Find("flower(Clone)"));
		Assert.True(sc.FlowerDialogue[0].activeSelf);
		// EnableTouch is called directly here; earlier it was sent as a message.
		sc.EnableTouch();
		Engine.Click(new Vector2(512f, 600f));                 // past the limit: nothing spawns
		// The third click finds the limit reached, so nowSelectCounter stays at 2.
		Assert.Equal(2u, sc.nowSelectCounter);
		// The end scene must appear between 2.5 s and 3.2 s after the last pick.
		Engine.Run(2.5f);
		Assert.False(sc.ActiveEndScene.activeSelf);
		Engine.Run(0.7f);
		Assert.True(sc.ActiveEndScene.activeSelf);
		// the spawned butterfly stays in its band
		Engine.Run(3f);
		float y = clone.transform.position.y;
		Assert.InRange(y, -58f, -41.5f);
		Scene.NoErrors();
	}

	[Fact]
	public void job_106c3_movers_turn_at_their_bounds()
	{
		Scene.Fresh();
		// Each mover starts near one of its bounds: the car at x=11, the larva at x=-11, the snail
		// at x=12.9, the ladybug at y=-100 and the butterfly at y=-30. 300 frames give each time
		// to reach a bound and turn.
		var car = Add<CarAndTruckMoving_106C3>("car", new Vector3(11f, 0f, 0f));
		var larva = Add<LarvaMoving_106C3>("larva", new Vector3(-11f, 0f, 0f));
		var snail = Add<SnailMoving_106C3>("snail", new Vector3(12.9f, 0f, 0f));
		var bug = Add<LadybugMoving_106C3>("bug", new Vector3(0f, -100f, 0f));
		var fly = Add<ButterflyMoving_106C3>("fly", new Vector3(0f, -30f, 0f));
		// Each running extreme starts beyond any value a mover reaches, so the first frame
		// replaces it.
		float carMax = -99f, larvaMin = 99f, snailMax = -99f, bugMin = 0f, bugMax = -200f;
		for (int i = 0; i < 300; i++)
		{
			// Directions are set after one frame has run, each pointing toward the nearby bound so
			// that a turn must happen.
			if (i == 1) { car.Direction = enumCarDirection.right; larva.Direction = enumLarvaDirection.left; snail.Direction = enumLarvaDirection.right; }
			Engine.Step();
			carMax = Mathf.Max(carMax, car.transform.position.x);
			larvaMin = Mathf.Min(larvaMin, larva.transform.position.x);
			snailMax = Mathf.Max(snailMax, snail.transform.position.x);
			bugMin = Mathf.Min(bugMin, bug.transform.position.y); bugMax = Mathf.Max(bugMax, bug.transform.position.y);
		}
		Assert.Equal(enumCarDirection.left, car.Direction);
		// The car went right a little past its start, to between 11.3 and 11.6, and then turned
		// left.
		Assert.InRange(carMax, 11.3f, 11.6f);
		Assert.Equal(enumLarvaDirection.right, larva.Direction);
		Assert.InRange(larvaMin, -11.6f, -11.3f);
		Assert.Equal(enumLarvaDirection.left, snail.Direction);
		Assert.InRange(snailMax, 13f, 13.1f);
		// The ladybug's lowest and highest y both stay within about 10 of its start at -100.
		Assert.InRange(bugMin, -110.1f, -90f); Assert.InRange(bugMax, -110f, -89.9f);
		Assert.InRange(fly.transform.position.y, -58f, -41.5f);
		Scene.NoErrors();
	}
	// ---- 107: numbered cards ----
	[Fact]
	public void job_107_turn_cards()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var mgr = Add<cardTouchManager_S107>("touchMgr");
		// Each card gets a move controller that points back at the manager object. It is expected
		// to end at yUpPos 3 after the last turn.
		var cards = new[] { Scene.Box("card0", new Vector3(-2f, 0f, 0f)), Scene.Box("card1", new Vector3(2f, 0f, 0f)) };
		foreach (var c in cards)
		{
			var mc = c.AddComponent<cardMoveController_S107>();
			mc.moveSE = Clip("moveSE"); mc.touchMgr = mgr.gameObject; mc.yUpPos = 3f;
		}
		var other = Scene.Box("table", new Vector3(0f, -3f, 0f));
		mgr.targetCamera = cam; mgr.cards = cards;
		mgr.clickSE = Audio(); mgr.clickSE.clip = Clip("click");
		mgr.apperNumSE = Audio(); mgr.apperNumSE.clip = Clip("number");
		mgr.number = new[] { Hidden("n1"), Hidden("n2") }; mgr.dialog = new[] { Hidden("d1"), Hidden("d2") };
		// waitTime 3 is why the idle hint is checked after 3.2 s without a card tap.
		mgr.guideHand = Hidden("hand"); mgr.waitTime = 3f;
		Engine.Step();
		mgr.SendMessage("TouchEnable"); mgr.SendMessage("TimeEnable");
		Scene.Tap(other);                                      // not a card: ignored
		Assert.Empty(Engine.SoundsPlayed);
		// 3.2 s with no card tap passes waitTime 3, so the guide hand shows.
		Engine.Run(3.2f);
		Assert.True(mgr.guideHand.activeSelf);                 // idle hint
		Scene.Tap(cards[0]);
		Assert.False(mgr.guideHand.activeSelf);
		Assert.False(cards[0].GetComponent<Collider>().enabled);
		Assert.Contains("click", Engine.SoundsPlayed);
		// After a card tap, its number shows by 0.35 s with the number clip, and its dialog shows
		// by 0.6 s, when turnCnt becomes 1.
		Engine.Run(0.35f);
		Assert.True(mgr.number[0].activeSelf);
		Assert.Contains("number", Engine.SoundsPlayed);
		Engine.Run(0.25f);
		Assert.True(mgr.dialog[0].activeSelf);
		Assert.Equal(1, mgr.turnCnt);
		Scene.Tap(cards[0]);                                   // its collider is off: cannot count twice
		Engine.Run(0.6f);
		Assert.Equal(1, mgr.turnCnt);
		// Turning the second card hides the first number and shows the second number and dialog.
		Scene.Tap(cards[1]);
		Engine.Run(0.6f);
		Assert.True(mgr.number[1].activeSelf);
		Assert.False(mgr.number[0].activeSelf);
		Assert.True(mgr.dialog[1].activeSelf);
		// One second after the last turn a card move clip has played and the manager object is
		// inactive. 2.6 s later both cards are at y=3.
		Engine.Run(1f);
		Assert.Contains("moveSE", Engine.SoundsPlayed);
		Assert.False(mgr.gameObject.activeSelf);
		Engine.Run(2.6f);
		Assert.Equal(3f, cards[0].transform.position.y, 2);
		Assert.Equal(3f, cards[1].transform.position.y, 2);
		Scene.NoErrors();
	}
	// ---- 110c2: hat conveyor ----
	static gameManager_110c2 HatGame(Camera cam)
	{
		// The rig holds two hats under hats at x=-2 and x=1. The press starts at y=3, the same as
		// originPos, and presses down to targetPos at y=0.5. endPos is far right at x=20, and
		// g_collider is parked out of the way at x=50.
		var gm = Add<gameManager_110c2>("gm");
		gm.cam = cam;
		gm.hats = new GameObject("hats");
		gm.moveHat = new[] { Scene.Box("hat0", new Vector3(-2f, 0f, 0f), gm.hats.transform), Scene.Box("hat1", new Vector3(1f, 0f, 0f), gm.hats.transform) };
		gm.star = new[] { Hidden("star0"), Hidden("star1") };
		gm.conveyor = new GameObject("conveyor"); gm.conveyor.AddComponent<Animation>();
		gm.press = new GameObject("press"); gm.press.transform.position = new Vector3(0f, 3f, 0f);
		gm.targetPos = new GameObject("target"); gm.targetPos.transform.position = new Vector3(0f, 0.5f, 0f);
		gm.originPos = new GameObject("origin"); gm.originPos.transform.position = new Vector3(0f, 3f, 0f);
		gm.endPos = new GameObject("end"); gm.endPos.transform.position = new Vector3(20f, 0f, 0f);
		gm.gcollider = Scene.Box("g_collider", new Vector3(50f, 0f, 0f));
		gm.clickSE = Audio(); gm.clickSE.clip = Clip("click");
		gm.failSE = Audio(); gm.failSE.clip = Clip("fail");
		gm.pressSE = Audio(); gm.pressSE.clip = Clip("press");
		gm.conveyorSE = Audio(); gm.conveyorSE.clip = Clip("belt");
		gm.startAction = new GameObject("startAction"); gm.SuccessAction = new GameObject("ok"); gm.failAction = new GameObject("failAction");
		gm.guideHand = Hidden("hand"); gm.waitDialog = Hidden("wait"); gm.completeDialog = Hidden("complete");
		gm.nowStep = new GameObject("nowStep"); gm.nextStep = Hidden("nextStep");
		// waitTime 3 sets the idle hint delay checked in the rules test.
		gm.waitTime = 3f; gm.endSpeed = 1f;
		return gm;
	}

	[Fact]
	public void job_110c2_press_stars_on_hats()
	{
		Scene.Fresh();
		var gm = HatGame(Scene.MainCamera());
		Engine.Step();
		// Move starts the belt; ClickEnable lets hat taps count. After one second hat0 has moved
		// right of -2 and the belt clip has played.
		gm.SendMessage("Move"); gm.SendMessage("ClickEnable");
		Engine.Run(1f);
		Assert.True(gm.moveHat[0].transform.position.x > -2f);   // the belt runs
		Assert.Contains("belt", Engine.SoundsPlayed);
		Scene.Tap(gm.moveHat[0]);
		Assert.Contains("click", Engine.SoundsPlayed);
		Assert.False(gm.conveyor.GetComponent<Animation>().enabled);
		// On the tap the belt animation is disabled and the press stands over the tapped hat's x.
		Assert.Equal(gm.moveHat[0].transform.position.x, gm.press.transform.position.x, 3);
		float x = gm.moveHat[1].transform.position.x;
		Scene.Tap(gm.moveHat[1]);                                 // ignored while pressing
		float low = 9f;
		// The lowest press y is tracked over 33 frames; it must reach targetPos.y 0.5.
		for (int f = 0; f < 33; f++) { Engine.Step(); low = Mathf.Min(low, gm.press.transform.position.y); }
		Assert.Equal(0.5f, low, 2);                               // pressed down
		Assert.True(gm.star[0].activeSelf);
		Assert.False(gm.star[1].activeSelf);
		Assert.Equal(x, gm.moveHat[1].transform.position.x, 3);    // the belt stopped
		Engine.Run(1.1f);                                         // press back up: MoveEnable
		Assert.Equal(3f, gm.press.transform.position.y, 2);
		Assert.True(gm.bMove);
		// The second hat can now be pressed. With both stars on, completeDialog shows.
		Scene.Tap(gm.moveHat[1]);
		Engine.Run(1.1f);
		Assert.True(gm.star[1].activeSelf);
		Assert.True(gm.completeDialog.activeSelf);
		Engine.Run(2f);                                           // hats slide off, then MoveEnd
		Assert.False(gm.hats.activeSelf);
		Assert.True(gm.nextStep.activeSelf);
		Assert.False(gm.nowStep.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_110c2_rules_miss_hint_wrap_and_start_trigger()
	{
		Scene.Fresh();
		var gm = HatGame(Scene.MainCamera());
		// The miss is a tap on a box tagged CollisionBox. The test expects the fail clip, and
		// expects bStart to be true after it.
		var box = Scene.Box("box", new Vector3(0f, -3f, 0f)); box.tag = "CollisionBox";
		Engine.Step();
		gm.SendMessage("ClickEnable");
		Scene.Tap(box);                                           // a miss
		Assert.Contains("fail", Engine.SoundsPlayed);
		Assert.True(gm.bStart);
		// 3.1 s without a hat press passes waitTime 3, so the hand and the wait dialog both show.
		Engine.Run(3.1f);                                         // idle hint
		Assert.True(gm.guideHand.activeSelf);
		Assert.True(gm.waitDialog.activeSelf);
		// a hat reaching g_collider wraps back to originPos.x
		var hat = gm.moveHat[1];
		// Unity reports a trigger only when one side has a Rigidbody, so hat1 gets a kinematic
		// body and g_collider becomes a trigger at x=1.5. Once hat1 is sent back to originPos.x 0,
		// its x after 0.5 s must lie between 0 and 1.4 rather than past 1.5.
		var wrap = hat.AddComponent<onTriggerEnter_110c2>(); wrap.hat = hat; wrap.originPos = gm.originPos;
		hat.AddComponent<Rigidbody>().isKinematic = true;
		gm.gcollider.GetComponent<Collider>().isTrigger = true;
		gm.gcollider.transform.position = new Vector3(1.5f, 0f, 0f);
		gm.hatSpeed = 0.1f; gm.SendMessage("Move");
		Engine.Run(0.5f);
		Assert.InRange(hat.transform.position.x, 0f, 1.4f);
		// the start trigger on "chicken": the guide shows and the manager stops
		var chicken = Scene.Box("chicken", new Vector3(0f, 10f, 0f));
		chicken.GetComponent<Collider>().isTrigger = true;
		var st = chicken.AddComponent<onTriggerEnter_110c2_start>(); st.guide = Hidden("guide"); st.mgr = gm.gameObject;
		var player = Scene.Box("player", new Vector3(5f, 10f, 0f)); player.tag = "Player";
		player.AddComponent<Rigidbody>().isKinematic = true;
		Engine.Step();
		player.transform.position = new Vector3(0f, 10f, 0f);
		Engine.Run(0.1f);
		Assert.True(st.guide.activeSelf);
		Assert.False(gm.bMove);
		Assert.False(gm.bStart);
		Scene.NoErrors();
	}
	// ---- 110c3: stamp printing ----
	static List<GameObject> Named(string name)
	{
		// Gathers every object with exactly this name from all Transforms Unity returns.
		// FindObjectsOfType leaves out inactive objects, so only active clones are counted.
		return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToList();
	}

	[Fact]
	public void job_110c3_stamp_prints_pairs()
	{
		Scene.Fresh();
		var gm = Add<gameManager_110c3>("gm");
		gm.cam = Scene.MainCamera();
		gm.stamp = new[] { Scene.Box("_stamp_star", new Vector3(-2f, -3f, 0f)), Scene.Box("_stamp_heart", new Vector3(2f, -3f, 0f)) };
		// Every marker gets z 5, which is why the print positions are compared with z 5.
		GameObject Pos(string n, float x, float y) { var g = new GameObject(n); g.transform.position = new Vector3(x, y, 5f); return g; }
		// The left and right pieces of each stamp wait at x=-8 and x=8 on y=4. setPos and setPos2
		// hold, per stamp index, the left and right print slots they move down to.
		gm.moveStampLeft = new[] { Pos("l0", -8f, 4f), Pos("l1", -8f, 4f) };
		gm.moveStampRight = new[] { Pos("r0", 8f, 4f), Pos("r1", 8f, 4f) };
		gm.stampOriginPos = Pos("origin", 0f, 4f);
		gm.setPos = new[] { Pos("p0", -3f, 1f), Pos("p1", -1f, 1f) };
		gm.setPos2 = new[] { Pos("q0", 1f, 1f), Pos("q1", 3f, 1f) };
		gm.SetNum = new int[2];
		gm.setObj = new[] { Hidden("starPrint"), Hidden("heartPrint") };
		gm.TwinkleAction = new GameObject("twinkle");
		gm.StartDialog = Hidden("startDialog");
		var table = Scene.Box("table", new Vector3(0f, 3f, 0f));
		Engine.Step();
		Assert.True(gm.StartDialog.activeSelf);
		Scene.Tap(gm.stamp[0]);                                    // before ClickEnable: nothing
		Engine.Run(0.6f);
		// The tap before ClickEnable left the star's left piece at its rest x of -8.
		Assert.Equal(-8f, gm.moveStampLeft[0].transform.position.x);
		gm.SendMessage("ClickEnable");
		Scene.Tap(table);                                          // not a stamp
		Scene.Tap(gm.stamp[0]);
		Scene.Tap(gm.stamp[1]);                                    // during the print: ignored
		// 0.6 s after the star tap, its pieces sit on setPos[0] at (-3,1,5) and setPos2[0] at
		// (1,1,5).
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(-3f, 1f, 5f), gm.moveStampLeft[0].transform.position);
		Assert.Equal(new Vector3(1f, 1f, 5f), gm.moveStampRight[0].transform.position);
		// 0.5 s later exactly two active star prints exist, one on the right slot. The first has x
		// rotation 270, while hearts add y 180.
		Engine.Run(0.5f);
		var stars = Named("starPrint(Clone)");
		Assert.Equal(2, stars.Count);
		Assert.Contains(stars, c => c.transform.position == new Vector3(1f, 1f, 5f));
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(270f, 0f, 0f), stars[0].transform.rotation), 1);
		Engine.Run(1.6f);
		// 1.6 s later the left piece is back at y=4, and the test taps the next stamp.
		Assert.Equal(4f, gm.moveStampLeft[0].transform.position.y, 2);    // risen again
		Scene.Tap(gm.stamp[1]);
		// The heart prints land on the index-1 slots, one of them at (3,1,5).
		Engine.Run(1.1f);
		var hearts = Named("heartPrint(Clone)");
		Assert.Equal(2, hearts.Count);
		Assert.Contains(hearts, c => c.transform.position == new Vector3(3f, 1f, 5f));
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(270f, 180f, 0f), hearts[0].transform.rotation), 1);
		Assert.False(gm.bStart);                                   // every slot printed
		Scene.NoErrors();
	}
	// ---- 206c1: constellation drawing ----
	[Fact]
	public void job_206c1_stages_in_turn()
	{
		Scene.Fresh();
		var gc = Add<GameController_206C1>("gc");
		gc.gameOrderDrawStage = new[] { Hidden("orderA"), Hidden("orderB") };
		gc.gameFreeDrawStage = Hidden("free"); gc.dialog_Start = Hidden("start"); gc.dialog_End = Hidden("end");
		// After three frames the start dialog shows and neither order stage is active.
		Engine.Step(3);
		Assert.True(gc.dialog_Start.activeSelf);
		Assert.Equal(0, gc.gameOrderDrawStage.Count(g => g.activeSelf));
		// Each Setup_Stage is followed by a frame. The first activates one of the two order stages
		// and Get_Stage reports 1.
		gc.SendMessage("Setup_Stage"); Engine.Step();
		Assert.Equal(1, gc.gameOrderDrawStage.Count(g => g.activeSelf));
		Assert.Equal(1, gc.Get_Stage());
		gc.SendMessage("Setup_Stage"); Engine.Step();
		Assert.Equal(2, gc.gameOrderDrawStage.Count(g => g.activeSelf));   // the other one: no repeat
		gc.SendMessage("Setup_Stage"); Engine.Step();
		// The third call switches to the free-draw stage, without the end dialog yet.
		Assert.True(gc.gameFreeDrawStage.activeSelf);
		Assert.False(gc.dialog_End.activeSelf);
		gc.SendMessage("Setup_Stage"); Engine.Step();
		Assert.True(gc.dialog_End.activeSelf);                             // the fourth call ends
		// Set_eEnd after the end keeps the end dialog showing.
		gc.Set_eEnd(); Engine.Step();
		Assert.True(gc.dialog_End.activeSelf);
		// LevelLoaded counts scene loads. Reload_Scene must cause exactly one, of level 0.
		int loads = 0; Engine.LevelLoaded += (i, n) => loads++;
		gc.Reload_Scene(); Engine.Step();
		Assert.Equal(1, loads);
		Assert.Equal(0, Application.loadedLevel);
		Scene.NoErrors();
	}

	[Fact]
	public void job_206c1_rules_saved_constellation_and_star_zoom()
	{
		// Each pair is a saved value and the one constellation index expected to show. Banana
		// gives 0, dog 1, flower 2, and both cat and an absent key give 1.
		foreach (var (saved, shown) in new[] { ("banana", 0), ("dog", 1), ("flower", 2), ("cat", 1), (null, 1) })
		{
			Scene.Fresh();
			// The key is written before the component is added, so it is already saved when the
			// component starts.
			if (saved != null) PlayerPrefs.SetString("play_star_206C1", saved);
			var gc = Add<get_constellation_206C1>("bg");
			gc.constellation = new[] { Hidden("c0"), Hidden("c1"), Hidden("c2") };
			Engine.Step();
			for (int k = 0; k < 3; k++) Assert.Equal(k == shown, gc.constellation[k].activeSelf);
		}
		Scene.Fresh();
		Scene.MainCamera();
		var star = Scene.Box("star", Vector3.zero).AddComponent<star_zoom_206C1>();
		star.dragMode = true;
		Engine.Step();
		Assert.False(star.Get_Seleted());
		// Holding the mouse on the star grows it to 1.3 within 0.3 s and marks it selected.
		// Release shrinks it back to 1 within 0.4 s.
		Engine.MouseDown(Engine.ScreenPointOf(star.gameObject));
		Engine.Run(0.3f);
		Assert.Equal(1.3f, star.transform.localScale.x, 2);
		Assert.True(star.Get_Seleted());
		Engine.MouseUp();
		Engine.Run(0.4f);
		Assert.Equal(1f, star.transform.localScale.x, 2);
		// StartZoomAction runs the same grow-and-return pulse with no mouse: above 1.2 at 0.25 s
		// and back at 1 by 0.65 s.
		star.StartZoomAction();
		Engine.Run(0.25f);
		Assert.True(star.transform.localScale.x > 1.2f);
		Engine.Run(0.4f);
		Assert.Equal(1f, star.transform.localScale.x, 2);
		Scene.NoErrors();
	}
	// ---- 206c2: boat puzzle ----

	[Fact]
	public void job_206c2_boat_puzzle()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var gc = Add<GameController_206C2>("gc");
		gc.targetCamera = cam;
		var parent = new GameObject("pieces");
		gc.PuzzleFigure_Object = new GameObject[5]; gc.pos_Figure = new GameObject[5];
		for (int k = 0; k < 5; k++)
		{
			// Each piece gets a MeshCollider for picking and a MeshRenderer whose color is read.
			// Its goal is a target 1.5 apart on y=2, and its slot is on y=-2.5. It starts
			// inactive.
			var piece = new GameObject("piece" + k);
			piece.transform.parent = parent.transform;
			piece.AddComponent<MeshCollider>(); piece.AddComponent<MeshRenderer>();
			var target = new GameObject("target" + k); target.transform.position = new Vector3(-3f + 1.5f * k, 2f, 0f);
			piece.AddComponent<Figure_206C2>().success_FigurePosition = target;
			piece.SetActive(false);
			gc.PuzzleFigure_Object[k] = piece;
			gc.pos_Figure[k] = new GameObject("slot" + k); gc.pos_Figure[k].transform.position = new Vector3(-3f + 1.5f * k, -2.5f, 0f);
		}
		gc.PuzzleFigure_Object_Parent = parent;
		gc.Boat_Object = Hidden("boat"); gc.Boat_Outline = new GameObject("outline"); gc.GuideFigure_Object = new GameObject("guide");
		gc.tutorialFigure_Object = new GameObject("tutorialFigure"); gc.tutorialGuide_Object = new GameObject("tutorialGuide");
		gc.tutorialGuide_Object.transform.position = new Vector3(1f, 1f, 0f);
		gc.tutorialHand_Object = new GameObject("hand");
		gc.dialog_Start = Hidden("dStart"); gc.dialog_End = Hidden("dEnd");
		gc.sound_Good = Hidden("good"); gc.sound_Bad = Hidden("bad"); gc.sound_Complete = Hidden("complete"); gc.sound_Drag = Hidden("drag");
		gc.figureEffect = Hidden("figureFx"); gc.completeEffect = Hidden("completeFx");
		// After two frames the start dialog shows and every piece is active on the slot row
		// y=-2.5.
		Engine.Step(2);
		Assert.True(gc.dialog_Start.activeSelf);
		Assert.True(gc.PuzzleFigure_Object.All(p => p.activeSelf && p.transform.position.y == -2.5f));
		// After 2.2 s the tutorial figure has reached tutorialGuide's (1,1,0) and the tutorial
		// hand is hidden.
		Engine.Run(2.2f);
		Assert.Equal(new Vector3(1f, 1f, 0f), gc.tutorialFigure_Object.transform.position);
		Assert.False(gc.tutorialHand_Object.activeSelf);
		gc.SendMessage("Set_eTouchListner");
		// a drop far from the outline: back home, collider off until the tween ends
		var p0 = gc.PuzzleFigure_Object[0];
		Vector3 home = p0.transform.position;
		// The drop at the world origin is far from piece 0's goal at (-3,2,0). The drag and bad
		// sounds show, and the collider stays off until the return tween is done.
		Engine.Drag(Engine.ScreenPointOf(p0), ScreenOf(cam, new Vector3(0f, 0f, 0f)));
		Assert.True(gc.sound_Drag.activeSelf);
		Assert.True(gc.sound_Bad.activeSelf);
		Assert.False(p0.GetComponent<Collider>().enabled);
		Engine.Run(0.3f);
		Assert.Equal(home.x, p0.transform.position.x, 2);
		Assert.True(p0.GetComponent<Collider>().enabled);
		// After the failed drop the piece is back at its slot x with material red at 0.5.
		Assert.Equal(0.5f, p0.GetComponent<Renderer>().material.color.r, 2);
		// dragging onto the outline tints the piece, dropping it places it
		Vector3 goal = p0.GetComponent<Figure_206C2>().Get_Success_FigurePosition();
		// The drag is split into frames so the tint can be read while the piece is over its goal;
		// red is 0.75 there.
		Engine.MouseDown(Engine.ScreenPointOf(p0)); Engine.Step();
		Engine.MouseMove(ScreenOf(cam, goal)); Engine.Step();
		Assert.Equal(0.75f, p0.GetComponent<Renderer>().material.color.r, 2);
		Engine.MouseUp(); Engine.Step();
		Assert.True(gc.sound_Good.activeSelf);
		Assert.NotNull(GameObject.Find("figureFx(Clone)"));
		Engine.Run(0.2f);
		// A placed piece takes its goal's x and y, with z set to 2.
		Assert.Equal(new Vector3(goal.x, goal.y, 2f), p0.transform.position);
		// The other four pieces are dragged straight to their goals with 0.2 s each. After the
		// fifth, the boat shows and the outline, pieces and guide are hidden.
		for (int k = 1; k < 5; k++)
		{
			var p = gc.PuzzleFigure_Object[k];
			Engine.Drag(Engine.ScreenPointOf(p), ScreenOf(cam, p.GetComponent<Figure_206C2>().Get_Success_FigurePosition()));
			Engine.Run(0.2f);
		}
		Assert.True(gc.sound_Complete.activeSelf);
		Assert.True(gc.dialog_End.activeSelf);
		Assert.True(gc.Boat_Object.activeSelf);
		Assert.False(gc.Boat_Outline.activeSelf);
		Assert.False(parent.activeSelf);
		Assert.False(gc.GuideFigure_Object.activeSelf);
		Scene.NoErrors();
	}
	// ---- 206c2g2: pick the asked star ----
	[Fact]
	public void job_206c2g2_pick_asked_star()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var gc = Add<Game_Controller_206C2G2>("gc");
		gc.targetCamera = Camera.main;
		// Star index 0 is the glowy star, which matters for the fourth round.
		var stars = new[] { Scene.Box("star_glowy", new Vector3(-3f, 0f, 0f)), Scene.Box("star_pinwheel", Vector3.zero), Scene.Box("star_shout", new Vector3(3f, 0f, 0f)) };
		GameObject[] Three(string n) { return new[] { Hidden(n + 0), Hidden(n + 1), Hidden(n + 2) }; }
		gc.dialog_Intro = Hidden("intro"); gc.dialog_Waiting = Three("wait"); gc.game_Start = Three("start");
		gc.star_Zoom = Three("zoom"); gc.game_Success = Three("ok"); gc.glowy_game_Success = Hidden("glowyOk");
		gc.end_Scene = Hidden("endScene"); gc.sound_Bad = Hidden("bad");
		// CompleteCount 4 gives four rounds over three stars; the fifth Set_ePickGame ends the
		// game.
		gc.CompleteCount = 4;
		Engine.Step(2);
		Assert.True(gc.dialog_Intro.activeSelf);
		var answers = new List<int>();
		for (int round = 0; round < 4; round++)
		{
			// Set_ePickGame activates one game_Start entry, and its index is the asked star. The
			// test then hides it and all zoom markers itself, so later checks see only new
			// activations.
			gc.SendMessage("Set_ePickGame"); Engine.Step();
			int a = System.Array.FindIndex(gc.game_Start, g => g.activeSelf);
			answers.Add(a);
			gc.game_Start[a].SetActive(false);
			foreach (var z in gc.star_Zoom) z.SetActive(false);
			gc.SendMessage("Set_eTouchListner"); gc.SendMessage("Waiting_Start");
			if (round == 0)
			{
				Scene.Tap(stars[(a + 1) % 3]);                     // a wrong star
				Assert.True(gc.sound_Bad.activeSelf);
				Assert.True(gc.star_Zoom[(a + 1) % 3].activeSelf);
				// The second wrong tap, 9.5 s after the first, restarts the 10 s hint. One second
				// later the hint is hidden; 10.2 s after the restart it shows.
				Engine.Run(9.5f);
				Scene.Tap(stars[(a + 2) % 3]);                     // restarts the 10 s hint
				Engine.Run(1f);
				Assert.False(gc.dialog_Waiting[a].activeSelf);
				Engine.Run(9.2f);
				Assert.True(gc.dialog_Waiting[a].activeSelf);
			}
			Scene.Tap(stars[a]);
			Assert.True(gc.star_Zoom[a].activeSelf);
			// In rounds 0 to 2 the success object of the asked star shows. The fourth round's
			// success goes to glowy_game_Success, checked after the loop.
			if (round < 3) Assert.True(gc.game_Success[a].activeSelf);
			if (round == 0)
			{
				gc.star_Zoom[(a + 1) % 3].SetActive(false);
				Scene.Tap(stars[(a + 1) % 3]);                     // input is off after a success
				Assert.False(gc.star_Zoom[(a + 1) % 3].activeSelf);
				gc.dialog_Waiting[a].SetActive(false);
				Engine.Run(10.5f);                                 // the hint timer stopped
				Assert.False(gc.dialog_Waiting[a].activeSelf);
			}
			gc.game_Success[a].SetActive(false);
		}
		// The first three picks are 0, 1 and 2 in some order, and the fourth pick is 0.
		Assert.Equal(new[] { 0, 1, 2 }, answers.Take(3).OrderBy(x => x));   // each once per block of 3
		Assert.Equal(0, answers[3]);
		Assert.True(gc.glowy_game_Success.activeSelf);             // glowy after round 3
		Assert.False(gc.end_Scene.activeSelf);
		// A fifth Set_ePickGame after four completed rounds opens the end scene.
		gc.SendMessage("Set_ePickGame"); Engine.Step();
		Assert.True(gc.end_Scene.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_206c2g2_loop_map_scrolls_and_wraps()
	{
		Scene.Fresh();
		var map = Add<LoopMap_206C2G2>("map");
		// a starts far left at x=-40 and b at x=10. speed 30 and smoothValue 1 set how the map
		// moves.
		var a = new GameObject("a"); a.transform.position = new Vector3(-40f, 0f, 0f);
		var b = new GameObject("b"); b.transform.position = new Vector3(10f, 0f, 0f);
		map.mapObject = new[] { a, b }; map.speed = 30f; map.smoothValue = 1f;
		Engine.Step(10);
		// early is b's leftward travel over the first 10 frames. Over 20 frames it must be more
		// than twice that, so the speed rises rather than starting at full.
		float early = 10f - b.transform.position.x;
		Engine.Step(10);
		Assert.True(10f - b.transform.position.x > 2f * early);    // easing up
		Engine.Run(1f);
		// After another second a is past x=30, well to the right of where it began.
		Assert.True(a.transform.position.x > 30f);                 // wrapped to reSetXpos and moving on
		// After Set_Stop and 1.5 s, b's x must not change over the following second, compared to
		// the nearest whole unit.
		map.Set_Stop();
		Engine.Run(1.5f);
		float x = b.transform.position.x;
		Engine.Run(1f);
		Assert.Equal(x, b.transform.position.x, 0);
		Scene.NoErrors();
	}
	// ---- 206c3: drag the two right items ----
	static game_controller_206C3 ItemGame(out List<item_config_206C3> items)
	{
		Camera cam = Scene.MainCamera();
		var gc = Add<game_controller_206C3>("gc");
		gc.targetCamera = cam;
		gc.game_Start = new[] { Hidden("start0"), Hidden("start1"), Hidden("start2") };
		gc.game_Success = new[] { Hidden("ok0"), Hidden("ok1"), Hidden("ok2") };
		gc.dialog_Waiting = new[] { Hidden("wait0"), Hidden("wait1"), Hidden("wait2") };
		gc.success_position = new GameObject("goal"); gc.success_position.transform.position = new Vector3(0f, 2.5f, 0f);
		gc.dialog_End = Hidden("dEnd"); gc.sound_Good = Hidden("good"); gc.sound_Bad = Hidden("bad"); gc.sound_Complete = Hidden("complete"); gc.sound_Drag = Hidden("drag");
		gc.good_effect = Hidden("goodFx"); gc.completeEffect = Hidden("completeFx"); gc.completeEffect_Boom = Hidden("boom");
		// Two guide-line objects, each carrying a TwinkleAction.
		gc.select_GuideLine = new[] { "lineL", "lineR" }.Select(n => new GameObject(n).AddComponent<TwinkleAction>().gameObject).ToArray();
		items = new List<item_config_206C3>();
		// Seven items lie along y=-2.5, 1.5 apart from x=-4.5. For k below 6, k/2 gives owners
		// start0, start0, start1, start1, start2, start2, matching the names of the game_Start
		// objects. Item 6 is owned by nobody.
		for (int k = 0; k < 7; k++)
		{
			var go = Scene.Box("item" + k, new Vector3(-4.5f + 1.5f * k, -2.5f, 0f));
			go.AddComponent<MeshRenderer>();
			var ic = go.AddComponent<item_config_206C3>();
			ic.owner = k < 6 ? "start" + (k / 2) : "nobody"; ic.active_item = Hidden("active" + k);
			items.Add(ic);
		}
		return gc;
	}

	[Fact]
	public void job_206c3_three_stages_of_two_items()
	{
		Scene.Fresh();
		var gc = ItemGame(out var items);
		Camera cam = Camera.main;
		Vector2 goal = ScreenOf(cam, gc.success_position.transform.position);
		Engine.Step(2);
		for (int round = 0; round < 3; round++)
		{
			// The active game_Start object's index is the current stage. The test hides it before
			// enabling touch.
			int cur = System.Array.FindIndex(gc.game_Start, g => g.activeSelf);
			Assert.True(cur >= 0);
			gc.game_Start[cur].SetActive(false);
			gc.SendMessage("Set_eTouchListner");
			var first = items[2 * cur];
			Engine.MouseDown(Engine.ScreenPointOf(first.gameObject)); Engine.Step();
			Assert.True(gc.sound_Drag.activeSelf);
			// 0.3 s after pressing, the held item has grown to 1.3.
			Engine.Run(0.3f);
			Assert.Equal(1.3f, first.transform.localScale.x, 2);      // SizeUp
			Engine.MouseMove(goal); Engine.Step();
			// Dropped on success_position, the first item hides and its active_item shows. The
			// stage's success object waits for the second item.
			Engine.MouseUp(); Engine.Step();
			Assert.True(first.active_item.activeSelf);
			Assert.False(first.gameObject.activeSelf);
			Assert.True(gc.sound_Good.activeSelf);
			Assert.False(gc.game_Success[cur].activeSelf);
			Engine.Drag(Engine.ScreenPointOf(items[2 * cur + 1].gameObject), goal);
			Assert.True(gc.game_Success[cur].activeSelf);
			Assert.Equal(round == 2, gc.completeEffect_Boom.activeSelf);
			gc.SendMessage("Set_ePickGame"); Engine.Step();
		}
		// Two goodFx clones per stage over three stages make six active clones.
		Assert.Equal(6, Named("goodFx(Clone)").Count);
		Assert.True(gc.dialog_End.activeSelf);
		Assert.True(gc.completeEffect.activeSelf);
	}

	[Fact]
	public void job_206c3_rules_wrong_item_hint()
	{
		Scene.Fresh();
		var gc = ItemGame(out var items);
		// The box named collider sits at x=4.5. A drag from it must leave it where it is.
		var blocker = Scene.Box("collider", new Vector3(4.5f, 0f, 0f));
		Engine.Step(2);
		int cur = System.Array.FindIndex(gc.game_Start, g => g.activeSelf);
		gc.SendMessage("Set_eTouchListner");
		Vector2 goal = ScreenOf(Camera.main, gc.success_position.transform.position);
		var wrong = items[6];
		Vector3 home = wrong.transform.position;
		Engine.Drag(Engine.ScreenPointOf(wrong.gameObject), goal);     // right place, wrong owner
		Assert.True(gc.sound_Bad.activeSelf);
		Assert.False(wrong.active_item.activeSelf);
		Assert.False(wrong.GetComponent<Collider>().enabled);
		Engine.Run(0.6f);
		Assert.Equal(home, wrong.transform.position);
		Assert.True(wrong.GetComponent<Collider>().enabled);
		// 9.6 s here plus the 0.6 s before makes 10.2 s since the miss, past the 10 s hint delay.
		Engine.Run(9.6f);
		Assert.True(gc.dialog_Waiting[cur].activeSelf);                  // hint 10 s after the miss
		var right = items[2 * cur];
		home = right.transform.position;
		// A drop 150 pixels below the goal counts as too far. The right item springs home and
		// stays active.
		Engine.Drag(Engine.ScreenPointOf(right.gameObject), goal + new Vector2(0f, -150f));  // too far
		Engine.Run(0.6f);
		Assert.Equal(home, right.transform.position);
		Assert.True(right.gameObject.activeSelf);
		Engine.Drag(Engine.ScreenPointOf(blocker), goal);                // "collider" is never picked
		Assert.Equal(new Vector3(4.5f, 0f, 0f), blocker.transform.position);
	}
	// ---- 207: stretch and shrink the toy ----
	[Fact]
	public void job_207_tap_stretches_then_shrinks()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var body = Add<ep207_test>("body");
		body.head = new GameObject("head"); body.cam = cam;
		body.checkBox = Scene.Box("checkBox", Vector3.zero);
		// Each tap changes the y scale by 0.5 between minScale 1 and maxScale 2, and the test
		// gives every step 0.6 s to finish.
		body.scale = 0.5f; body.minScale = 1f; body.maxScale = 2f; body.speed = 0.5f;
		Engine.Step();
		var box = body.checkBox.GetComponent<Collider>();
		Scene.Tap(body.checkBox);                               // lifting the finger counts
		Assert.False(box.enabled);
		Scene.Tap(body.checkBox);                               // during the tween: the box is off
		Engine.Run(0.6f);
		// One tap takes the body from 1 to 1.5, and the head gets the inverse, 1/1.5.
		Assert.Equal(1.5f, body.transform.localScale.y, 2);
		Assert.Equal(1f / 1.5f, body.head.transform.localScale.y, 2);
		Assert.True(box.enabled);
		Scene.Tap(body.checkBox); Engine.Run(0.6f);
		Assert.Equal(2f, body.transform.localScale.y, 2);
		Scene.Tap(body.checkBox); Engine.Run(0.6f);             // 2.5 would pass maxScale: turns down
		Assert.Equal(1.5f, body.transform.localScale.y, 2);
		Assert.Equal(1f / 1.5f, body.head.transform.localScale.y, 2);
		// With timeScale 0 the tap is expected to leave the box enabled, meaning no step starts.
		Time.timeScale = 0f;
		Scene.Tap(body.checkBox);                               // paused: ignored
		Assert.True(box.enabled);
		Time.timeScale = 1f;
		// With the platform set to WindowsPlayer, a mouse press on the box starts a step just as a
		// tap does.
		Application.platform = RuntimePlatform.WindowsPlayer;   // a mouse press elsewhere
		Engine.MouseDown(Engine.ScreenPointOf(body.checkBox)); Engine.Step();
		Assert.False(box.enabled);
		Engine.MouseUp(); Engine.Run(0.6f);
		// This step continues down from 1.5 to 1, so the direction chosen at the top is kept.
		Assert.Equal(1f, body.transform.localScale.y, 2);
		// The platform is set back to Android after the mouse check.
		Application.platform = RuntimePlatform.Android;
		Scene.NoErrors();
	}

	// ---- 208c0: trees and fruits ----
	[Fact]
	public void job_208c0_tap_trees_and_fruits()
	{
		Scene.Fresh();
		var c = Add<controller_208C0>("c");
		c.targetCamera = Scene.MainCamera();
		string[] names = { "Touch_acorn", "Touch_apple", "Touch_banana", "Touch_basic" };
		// The boxes are built in the same order as actionObject, so tapping targets[k] must show
		// actionObject[k].
		var targets = names.Select((n, k) => Scene.Box(n, new Vector3(-3f + 2f * k, 0f, 0f))).ToArray();
		var other = Scene.Box("Touch_other", new Vector3(0f, 3f, 0f));
		c.actionObject = names.Select(n => Hidden("act_" + n)).ToArray();
		c.bananaTree = new GameObject("banana"); c.bananaTree.AddComponent<Animator>();
		c.acornTree = new GameObject("acorn"); c.acornTree.AddComponent<Animator>();
		c.touchEffectTree = Hidden("fx");
		Engine.Step();
		Scene.Tap(other);
		Assert.Equal(0, c.actionObject.Count(a => a.activeSelf));
		for (int k = 0; k < 4; k++)
		{
			Scene.Tap(targets[k]);
			Assert.True(c.actionObject[k].activeSelf);
			Assert.Equal(k + 1, c.actionObject.Count(a => a.activeSelf));
		}
		// Both tree calls are expected to set the playDrop bool on their Animator.
		c.AniBananaTree(); c.AniAcornTree();
		Assert.True(c.bananaTree.GetComponent<Animator>().GetBool("playDrop"));
		Assert.True(c.acornTree.GetComponent<Animator>().GetBool("playDrop"));
		c.EnableTouchEffect(); Assert.True(c.touchEffectTree.activeSelf);
		c.DisableTouchEffect(); Assert.False(c.touchEffectTree.activeSelf);
		Scene.NoErrors();
	}
	// ---- 208c1: train ----
	static GameObject[] Many(string n, int count) { return Enumerable.Range(0, count).Select(k => Hidden(n + k)).ToArray(); }

	static game_controller_208C1 TrainGame(out GameObject[] stops)
	{
		// The camera is moved to x=-15, y=6. Every screen point in the train tests is computed
		// through it.
		var cam = Scene.MainCamera(true, 12f);
		cam.transform.position = new Vector3(-15f, 6f, -10f);
		var gc = Add<game_controller_208C1>("gc");
		gc.targetCamera = cam;
		// The engine box sits at (-27,5,0).
		gc.azzle = Scene.Box("azzle", new Vector3(-27f, 5f, 0f));
		gc.azzleTrain = Enumerable.Range(0, 5).Select(k =>
		{
			// Slot k is a child of azzle at local x -1.5*(5-k): -7.5, -6, -4.5, -3 and -1.5 for
			// k=0..4, so slot 4 is nearest the engine.
			var slot = new GameObject("slot" + k); slot.transform.parent = gc.azzle.transform; slot.AddComponent<TwinkleAction>();
			slot.transform.localPosition = new Vector3(-1.5f * (5 - k), 0f, 0f); return slot;
		}).ToArray();
		gc.dragTrain = new GameObject[5];
		var stageRoot = new GameObject("stageRoot").AddComponent<Create_Stage_208C1>();
		// Five random positions at y=1 from x=-26 to x=-10, four apart; the stage root lays the
		// cars out on them.
		stageRoot.random_pos = Enumerable.Range(0, 5).Select(k => { var g = new GameObject("pos" + k); g.transform.position = new Vector3(-26f + 4f * k, 1f, 0f); return g; }).ToArray();
		for (int k = 0; k < 5; k++)
		{
			// Every car is named azzle_train and carries its index 0..4. A linked car is expected
			// to be renamed npc_azzle.
			var car = Scene.Box("azzle_train", Vector3.zero); car.AddComponent<MeshRenderer>();
			car.AddComponent<item_config_208C1>().index = k;
			gc.dragTrain[k] = car;
		}
		stageRoot.train = gc.dragTrain;
		// The camera mover rides at the engine's origin as a small kinematic trigger, so it can
		// meet the Stop boxes. Its follow component points back at the controller.
		var mover = new GameObject("cameraMover"); mover.transform.parent = gc.azzle.transform; mover.transform.localPosition = Vector3.zero;
		mover.AddComponent<BoxCollider>().isTrigger = true; mover.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		mover.AddComponent<Rigidbody>().isKinematic = true;
		gc.cameraObject = mover.AddComponent<Follow_MoveCamera_208C1>(); gc.cameraObject.gameController = gc;
		gc.stage = Many("stage", 4);
		// Each stage gets one Stop box at (0,5,0), scaled to 0.2. The tests move these Stops onto
		// the engine's path when needed.
		stops = gc.stage.Select(st => { var stop = Scene.Box("Stop", new Vector3(0f, 5f, 0f), st.transform); stop.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f); return stop; }).ToArray();
		// The guide objects start active, so the test can see them turn off.
		gc.azzleGuide_t = Many("guideT", 4); foreach (var g in gc.azzleGuide_t) g.SetActive(true);
		gc.direction_guide_hand = Many("dirHand", 4);
		gc.azzle_animation = Many("ani", 2); gc.azzle_move_sound = Hidden("moveSound");
		gc.question_Dialog = Many("question", 5); gc.successEffect = Many("successFx", 5);
		gc.zoomPosition = new GameObject("zoom"); gc.zoomPosition.transform.position = new Vector3(-15f, 10f, 0f);
		gc.dialog_End = Hidden("dEnd"); gc.completeEffect = Hidden("completeFx"); gc.tutorial_Hand_Action = Hidden("tutorialHand");
		gc.sound_Good = Hidden("good"); gc.sound_Bad = Hidden("bad"); gc.sound_Link = Hidden("link");
		gc.sound_Train_Touch = Hidden("trainTouch"); gc.sound_Game_Clear = Hidden("clear");
		return gc;
	}

	// Drives the engine right until the camera meets a Stop (the question shows) or the frames run out.
	static void DriveEngine(game_controller_208C1 gc)
	{
		Vector2 p = Engine.ScreenPointOf(gc.azzle, gc.targetCamera);
		Engine.MouseDown(p); Engine.Step();
		// Get_CompleteCount indexes question_Dialog, so the loop watches the question for the car
		// asked next. It drags 25 pixels right per frame.
		for (int f = 0; f < 40 && !gc.question_Dialog[gc.Get_CompleteCount()].activeSelf; f++) { p.x += 25f; Engine.MouseMove(p); Engine.Step(); }
		Engine.MouseUp(); Engine.Step();
	}

	[Fact]
	public void job_208c1_hook_on_every_carriage()
	{
		Scene.Fresh();
		var gc = TrainGame(out var stops);
		// The first Stop is moved to x=-26, one unit right of the engine.
		stops[0].transform.position = new Vector3(-26f, 5f, 0f);
		Engine.Step(2);
		// After two frames the cars are on the random positions at y=1.
		Assert.Equal(1f, gc.dragTrain[0].transform.position.y);       // laid out on the random slots
		gc.SendMessage("Success_TutorialAction");                      // the tutorial links car 4
		Assert.True(gc.tutorial_Hand_Action.activeSelf);
		// 4.5 s after the tutorial, car 4 is linked under azzle, the complete count is 3 and stage
		// 0 is active.
		Engine.Run(4.5f);
		Assert.Equal("npc_azzle", gc.dragTrain[4].name);
		Assert.Same(gc.azzle.transform, gc.dragTrain[4].transform.parent);
		Assert.Equal(3, gc.Get_CompleteCount());
		Assert.True(gc.stage[0].activeSelf);
		Engine.Run(6f);
		Assert.True(gc.direction_guide_hand[0].activeSelf);
		// Cars are linked from 3 down to 0. Each round drives to a Stop, drags the asked car onto
		// its slot, and moves the next Stop one unit ahead of the camera mover. It then waits 0.6,
		// 1.1 and 1.7 s for the zoom effect, the link and the count to drop.
		for (int car = 3; car >= 0; car--)
		{
			float x0 = gc.azzle.transform.position.x;
			DriveEngine(gc);
			Assert.True(gc.azzle.transform.position.x > x0);
			Assert.True(gc.question_Dialog[car].activeSelf);           // Stop_and_question
			// Guide index 3-car hides: 0 for car 3, up to 3 for car 0.
			Assert.False(gc.azzleGuide_t[3 - car].activeSelf);
			Engine.Drag(Engine.ScreenPointOf(gc.dragTrain[car]), ScreenOf(gc.targetCamera, gc.azzleTrain[car].transform.position));
			Assert.True(gc.sound_Good.activeSelf);
			// stops[4-car] is the next stage's Stop: stops[1] after car 3, up to stops[3] after
			// car 1.
			if (car > 0) stops[4 - car].transform.position = gc.cameraObject.transform.position + new Vector3(1f, 0f, 0f);
			Engine.Run(0.6f);
			Assert.True(gc.successEffect[car].activeSelf);             // at the zoom spot
			Engine.Run(1.1f);
			Assert.Equal("npc_azzle", gc.dragTrain[car].name);
			Assert.True(gc.sound_Link.activeSelf);
			Engine.Run(1.7f);
			Assert.Equal(car - 1, gc.Get_CompleteCount());
			if (car > 0) Assert.True(gc.direction_guide_hand[4 - car].activeSelf);
		}
		Assert.False(gc.dialog_End.activeSelf);
		// The end dialog, clear sound and complete effect appear within 1.2 s after the last link.
		Engine.Run(1.2f);
		Assert.True(gc.dialog_End.activeSelf);
		Assert.True(gc.sound_Game_Clear.activeSelf);
		Assert.True(gc.completeEffect.activeSelf);
		// All five cars, the tutorial one included, end up under azzle.
		Assert.Equal(5, gc.azzle.GetComponentsInChildren<item_config_208C1>().Length);
		Scene.NoErrors();
	}
	[Fact]
	public void job_208c1_rules_wrong_carriage_clamp_bounce_shuffle()
	{
		Scene.Fresh();
		var gc = TrainGame(out var stops);
		// bob starts at y=3 and is watched only at the end.
		var bob = Add<Bounce_Bounce_208C1>("bob", new Vector3(0f, 3f, 0f));
		Engine.Step(2);
		gc.SendMessage("Set_eQuestion_TouchListner");                // as after a Stop: car 4 is asked
		var wrong = gc.dragTrain[2];
		Vector3 home = wrong.transform.position;
		// Car 2 is dropped onto slot 4, the slot of the car being asked for.
		Engine.Drag(Engine.ScreenPointOf(wrong), ScreenOf(gc.targetCamera, gc.azzleTrain[4].transform.position));
		Assert.True(gc.sound_Bad.activeSelf);
		Assert.False(wrong.GetComponent<Collider>().enabled);
		Engine.Run(0.6f);
		Assert.Equal(home, wrong.transform.position);                 // sprang back
		Assert.True(wrong.GetComponent<Collider>().enabled);
		var right = gc.dragTrain[4];
		home = right.transform.position;
		Engine.Drag(Engine.ScreenPointOf(right), ScreenOf(gc.targetCamera, gc.azzleTrain[4].transform.position + new Vector3(0f, 2f, 0f)));
		Engine.Run(0.6f);
		Assert.Equal(home, right.transform.position);                 // too far: back too
		// The wait here adds to the 0.6 s just run, making 10.1 s since the last miss, so the
		// question for car 4 shows again as a hint.
		Engine.Run(9.5f);
		Assert.True(gc.question_Dialog[4].activeSelf);                // hint 10 s after the miss
		gc.question_Dialog[4].SetActive(false);
		// After the test hides it, the hint returns 13.1 s later.
		Engine.Run(13.1f);
		Assert.True(gc.question_Dialog[4].activeSelf);                // and again 13 s later
		// the engine: only x moves, clamped at -9, with its move animation
		gc.SendMessage("Set_eTouchListner");
		Vector2 p = Engine.ScreenPointOf(gc.azzle, gc.targetCamera);
		Engine.MouseDown(p); Engine.Step();
		// 80 frames each move the pointer 25 right and 10 up. The engine's x must stop at -9 and
		// its y stay at 5.
		for (int f = 0; f < 80; f++) { p += new Vector2(25f, 10f); Engine.MouseMove(p); Engine.Step(); }
		Assert.True(gc.azzle_animation[1].activeSelf);                 // the move animation ran
		Assert.Equal(-9f, gc.azzle.transform.position.x);
		Assert.Equal(5f, gc.azzle.transform.position.y);
		Engine.MouseUp(); Engine.Step();
		Assert.False(gc.azzle_move_sound.activeSelf);
		// the bob goes 0.2 down and back
		float low = 9f;
		for (int f = 0; f < 20; f++) { Engine.Step(); low = Mathf.Min(low, bob.transform.position.y); }
		Assert.Equal(2.8f, low, 2);
		Scene.NoErrors();
	}
	// ---- 208c2: whack Swiper ----
	[Fact]
	public void job_208c2_tap_swiper_with_items()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera(true, 2f);
		var gc = Add<Game_Contreller_208C2>("gc");
		gc.targetCamera = cam;
		// Three slots at x=-1.5, 0 and 1.5, on y=-0.75, the same height the swiper and rabbit
		// start at.
		gc.slot_position = new[] { -1.5f, 0f, 1.5f }.Select(x => { var g = new GameObject("slot"); g.transform.position = new Vector3(x, -0.75f, 0f); return g; }).ToArray();
		gc.slot_effect = Many("slotFx", 3);
		gc.swiper = Scene.Box("npc_swiper", new Vector3(0f, -0.75f, 0f)); gc.swiper.AddComponent<Animator>();
		gc.rabbit = Scene.Box("npc_rabbit", new Vector3(5f, -0.75f, 0f));
		gc.item = new[] { Hidden("apple"), Hidden("ball") };
		// Items start as hidden children of the swiper. The loop treats an item as held when it is
		// active and still under the swiper.
		foreach (var it in gc.item) it.transform.parent = gc.swiper.transform;
		// The UI items share their names with the items, and the loop pairs them by name.
		gc.item_UI = new[] { new GameObject("apple"), new GameObject("ball") };
		gc.zoom_position = new[] { new GameObject("zoom0"), new GameObject("zoom1") };
		gc.zoom_position[1].transform.position = new Vector3(2f, 2f, 0f);
		gc.get_item_folder = new GameObject("got");
		gc.number_counter_dialog = Many("counter", 2); gc.swiper_fail_dialog = Many("tease", 2); gc.swiper_fail2_dialog = Many("gone", 2);
		gc.rabbit_fail_action = Hidden("rabbitFail"); gc.success_sound = Hidden("success"); gc.dust_sound = Hidden("dust");
		gc.start_guide_dialog = Hidden("guide"); gc.end_dialog = Hidden("end");
		Engine.Step(3);
		Assert.True(gc.start_guide_dialog.activeSelf);
		gc.SendMessage("Start_Random");
		bool up = false, letGo = false, rabbitTapped = false, emptyTapped = false;
		int caught = 0;
		// Frames are stepped one by one until the end dialog shows or the frame cap is reached.
		// The loop reacts when the swiper or the rabbit rises above y=0.
		for (int f = 0; f < 30 * 90 && !gc.end_dialog.activeSelf; f++)
		{
			Engine.Step();
			GameObject held = gc.item.FirstOrDefault(it => it.activeSelf && it.transform.parent == gc.swiper.transform);
			// up marks an appearance as handled, so each appearance gets at most one action. It
			// clears once both the swiper and the rabbit are back below -0.5.
			if (gc.rabbit.transform.position.y > 0f && !up && !rabbitTapped)
			{
				// The first rabbit appearance is tapped once and must show the rabbit fail action.
				up = rabbitTapped = true; Scene.Tap(gc.rabbit);
				Assert.True(gc.rabbit_fail_action.activeSelf);
			}
			else if (gc.swiper.transform.position.y > 0f && !up)
			{
				// The first appearance without an item is tapped. The first appearance holding one
				// is left alone, and any later appearance with an item is tapped for a catch.
				up = true;
				if (held == null && !emptyTapped)
				{
					// The empty-handed tap must show exactly one tease dialog and set the Animator
					// float ActionType to 23.
					emptyTapped = true; Scene.Tap(gc.swiper);
					Assert.Equal(1, gc.swiper_fail_dialog.Count(d => d.activeSelf));
					Assert.Equal(23f, gc.swiper.GetComponent<Animator>().GetFloat("ActionType"));
				}
				else if (held != null && !letGo) letGo = true;          // let this one sink with its item
				else if (held != null)
				{
					Scene.Tap(gc.swiper);
					Assert.True(gc.success_sound.activeSelf);
					// A catch shows the success sound and the next counter dialog.
					Assert.True(gc.number_counter_dialog[caught++].activeSelf);
					GameObject ui = gc.item_UI.First(u => u.name == held.name);
					// 1.4 s after a catch, the matching UI item is at z 4 and the held item is
					// hidden under get_item_folder.
					Engine.Run(1.4f);
					Assert.Equal(4f, ui.transform.position.z);
					Assert.False(held.activeSelf);
					Assert.Same(gc.get_item_folder.transform, held.transform.parent);
				}
			}
			if (gc.swiper.transform.position.y < -0.5f && gc.rabbit.transform.position.y < -0.5f) up = false;
		}
		// All three special cases must have happened before the end. The skipped item must leave
		// one gone dialog active, and two items must have been caught.
		Assert.True(rabbitTapped && emptyTapped && letGo);
		Assert.Equal(1, gc.swiper_fail2_dialog.Count(d => d.activeSelf));
		Assert.Equal(2, caught);
		Assert.True(gc.end_dialog.activeSelf);
		Scene.NoErrors();
	}
	// ---- 101c1: drop the right item ----
	// A reaction object: ActionStart on it shows `shown` (TurnOnRandom with both slots the same).
	static GameObject Reaction(string name, out GameObject shown)
	{
		shown = Hidden(name + "Shown");
		var go = new GameObject(name);
		go.AddComponent<TurnOnRandom>().obj = new[] { shown, shown };
		return go;
	}

	static CbMiniGameMgr Manager()
	{
		// The tag is set in the object initializer. Tests later check that game.miniGameMgr is
		// this same instance.
		var mgr = new GameObject("MiniGameMgr") { tag = "MiniGameMgr" }.AddComponent<CbMiniGameMgr>();
		return mgr;
	}

	// A drop target (trigger) with its wired drag item (kinematic body), side by side.
	static CbCheckItem_101c1 Target(string name, float x, out GameObject drag)
	{
		// The target is a trigger box at (x,0,0). Its own drag item is a kinematic box 4 units
		// below it, so the two start apart.
		var t = Scene.Box(name, new Vector3(x, 0f, 0f));
		t.GetComponent<Collider>().isTrigger = true;
		drag = Scene.Box(name + "Drag", new Vector3(x, -4f, 0f));
		drag.AddComponent<Rigidbody>().isKinematic = true;
		var c = t.AddComponent<CbCheckItem_101c1>();
		c.dragItem = drag;
		return c;
	}

	/// <summary>
	/// The drag item is placed on the target, then two frames run so the overlap can be reported.
	/// </summary>
	static void DropOn(GameObject drag, GameObject target) { drag.transform.position = target.transform.position; Engine.Step(2); }

	[Fact]
	public void job_101c1_drop_items_multi_answer()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var mgr = Manager();
		mgr.endActionItem = Reaction("praise", out var praise);
		var a = Target("A", -2f, out var dragA); var b = Target("B", 2f, out var dragB);
		// The stray box has a kinematic body but is wired to no target.
		var stray = Scene.Box("stray", new Vector3(0f, 4f, 0f)); stray.AddComponent<Rigidbody>().isKinematic = true;
		// The object is built inactive and filled in before SetActive(true), so its lists are set
		// when it wakes.
		var gameObj = new GameObject("game"); gameObj.SetActive(false);
		var game = gameObj.AddComponent<GameItem_Main_101c1>();
		game.bMultiAnswerMode = true;
		game.checkItems = new List<GameObject> { a.gameObject, b.gameObject };
		game.success_InteractionItems = new List<GameObject> { Reaction("sA", out var shownA), Reaction("sB", out var shownB) };
		game.conditionActionItem = Reaction("more", out var more);
		game.endActionItem = Reaction("end", out var end);
		gameObj.SetActive(true);                                   // Awake: StartAction
		Engine.Step();
		Assert.Same(mgr, game.miniGameMgr);
		DropOn(stray, a.gameObject);                               // not the wired drag item: ignored
		Assert.True(a.gameObject.activeSelf);
		Assert.False(shownA.activeSelf);
		DropOn(stray, b.gameObject);                               // it passes on: A keeps its own piece
		DropOn(dragA, a.gameObject);
		Assert.True(shownA.activeSelf);
		Assert.True(more.activeSelf);                              // one more to go
		Assert.False(a.gameObject.activeSelf);
		DropOn(dragB, b.gameObject);
		Assert.True(shownB.activeSelf);
		Assert.False(b.gameObject.activeSelf);
		Assert.False(end.activeSelf);
		Engine.Run(2.2f);                                          // next-count then success delays
		Assert.True(end.activeSelf);
		// After the end reaction the manager counts one success and shows its own praise reaction.
		Assert.Equal(1, mgr.countSuccess);
		Assert.True(praise.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_101c1_rules_order_mode()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var mgr = Manager();
		var a = Target("A", -2f, out var dragA); var b = Target("B", 2f, out var dragB);
		var gameObj = new GameObject("game"); gameObj.SetActive(false);
		// This order test uses CbGameItem_Main_101c1, a different class from the multi-answer
		// test.
		var game = gameObj.AddComponent<CbGameItem_Main_101c1>();
		game.bOrderMode = true;
		game.checkItems = new List<GameObject> { a.gameObject, b.gameObject };
		game.success_InteractionItems = new List<GameObject> { Reaction("ok", out var ok) };
		game.fail_InteractionItems = new List<GameObject> { Reaction("oops", out var oops) };
		// One wrong-check hint object. It is expected to be hidden after the out-of-order drop.
		game.wrongCheckItems = new List<GameObject> { new GameObject("hint") };
		gameObj.SetActive(true);
		game.SendMessage("StartAction");                            // from the scene
		Engine.Step();
		Assert.True(a.gameObject.activeSelf && b.gameObject.activeSelf);
		DropOn(dragB, b.gameObject);                                // B before A: out of order
		Assert.True(oops.activeSelf);
		Assert.False(game.wrongCheckItems[0].activeSelf);
		Assert.True(b.gameObject.activeSelf);
		// 1.2 s after the wrong drop the manager has counted one fail, and B is still active.
		Engine.Run(1.2f);
		Assert.Equal(1, mgr.countFail);
		// dragB is moved back home and two frames run before A's drop.
		dragB.transform.position = new Vector3(2f, -4f, 0f); Engine.Step(2);
		DropOn(dragA, a.gameObject);                                // A first: in order
		Assert.True(ok.activeSelf);
		Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(1, mgr.countSuccess);
		Scene.NoErrors();
	}
	// ---- 114c2: touch the listed objects (sub game item) ----
	static GameObject Touchable(string name, float x)
	{
		var go = Scene.Box(name, new Vector3(x, 0f, 0f));
		// The box's checker lists only the box itself, so a tap on it is the hit.
		go.AddComponent<CbCheckItem_114c2>().checkCollisionItems = new[] { go };
		return go;
	}

	[Fact]
	public void job_114c2_touch_in_order()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var mgr = Manager();
		var main = new GameObject("parent").AddComponent<CbGameItem_Main>();   // the parent game item
		// Both step delays on the parent item are set to zero.
		main.successStepDelayTime = main.failStepDelayTime = 0f;
		GameObject a = Touchable("A", -2f), b = Touchable("B", 2f);
		var subObj = new GameObject("sub"); subObj.SetActive(false);
		var sub = subObj.AddComponent<CbGameItem_Sub_114c2>();
		sub.checkItems = new List<GameObject> { a, b };
		sub.parentActionItem = main.gameObject;
		sub.success_InteractionItems = new List<GameObject> { Reaction("ok", out var ok) };
		sub.fail_InteractionItems = new List<GameObject> { Reaction("oops", out var oops) };
		subObj.SetActive(true);
		Assert.False(a.activeSelf);                                 // waits for StartAction
		subObj.SendMessage("StartAction");
		Engine.Step();
		Scene.Tap(b);                                               // B before A: wrong order
		Assert.True(oops.activeSelf);
		Assert.False(a.activeSelf || b.activeSelf);
		Engine.Run(1.2f);                                           // replay mode: reset, parent not told
		Assert.True(a.activeSelf && b.activeSelf);
		// The failure replayed the sub item, and the manager's fail count stayed at 0.
		Assert.Equal(0, mgr.countFail);
		Scene.Tap(a);
		Assert.True(ok.activeSelf);
		Assert.False(a.activeSelf || b.activeSelf);
		Engine.Run(1.2f);
		// The success in order reaches the manager: one success after 1.2 s.
		Assert.Equal(1, mgr.countSuccess);
		// without replay the parent hears the failure
		sub.bReplayModeOnFailure = false;
		// The sub item is restarted directly, then one frame runs before the wrong tap.
		sub.StartAction(); Engine.Step();
		Scene.Tap(b);
		Engine.Run(2.2f);                                           // the pending next-count wait, then the fail delay
		Assert.Equal(1, mgr.countFail);
		Assert.False(a.activeSelf);
		Scene.NoErrors();
	}

	// ---- 114c3: main item counting multi-answer hits ----
	[Fact]
	public void job_114c3_counts_hits_and_lobs_berries()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var mgr = Manager();
		// Five heart slots at y=4 with x = 0..4, so slot k is at x=k.
		var hearts = Enumerable.Range(0, 5).Select(k => { var g = new GameObject("heart" + k); g.transform.position = new Vector3(k, 4f, 0f); return g; }).ToArray();
		// Each berry uses hearts for both slot lists, so berryTypeChange would not matter here.
		// lobTime is 0.5.
		parabolaMove_104c3 Berry(string n)
		{
			var go = new GameObject(n); var core = new GameObject(n + "Core"); core.transform.parent = go.transform;
			var lob = go.AddComponent<parabolaMove_104c3>();
			lob.parentObject = go; lob.core = core; lob.lobTime = 0.5f; lob.berrysPosHeart = hearts; lob.berrysPosSmile = hearts;
			return lob;
		}
		var items = new[] { Touchable("A", -3f), Touchable("B", -1f), Touchable("C", 1f), Touchable("D", 3f) };
		var gameObj = new GameObject("game"); gameObj.SetActive(false);
		var game = gameObj.AddComponent<CbGameItem_Main_114c3>();
		game.bMultiAnswerMode = true;
		game.checkItems = items.ToList();
		var berries = new[] { Berry("b0"), Berry("b1"), Berry("b2") };        // one short: D plays nothing
		game.success_InteractionItems = berries.Select(x => x.gameObject).ToList();
		game.endActionItem = Reaction("end", out var end);
		gameObj.SetActive(true);
		Assert.Same(mgr, game.miniGameMgr);
		gameObj.SendMessage("StartAction");
		Engine.Step();
		// Three hits in order, then 0.6 s, more than lobTime 0.5, so each berry finishes its lob.
		foreach (var it in items.Take(3)) Scene.Tap(it);
		Engine.Run(0.6f);
		for (int k = 0; k < 3; k++)                                             // ActionStart(count): slot k+1
		{
			Assert.False(berries[k].gameObject.activeSelf);
			// Berry k was sent with count k+1, so it ends on hearts[k+1] at x=k+1.
			Assert.Equal(k + 1f, berries[k].transform.position.x, 2);
		}
		Scene.Tap(items[3]);                                                    // past the list: still counts
		Assert.False(items[3].activeSelf);
		Engine.Run(1.4f);
		Assert.Equal(0, mgr.countSuccess);                                      // 2 s pause after the 3rd hit
		// 1.4 + 1.8 = 3.2 s after the fourth hit, the end reaction shows and the manager counts
		// one success.
		Engine.Run(1.8f);
		Assert.True(end.activeSelf);
		Assert.Equal(1, mgr.countSuccess);
		// a wrong order: the manager hears the failure and the item replays
		game.StartAction(); Engine.Step();
		// Restarted with every item shown, C is tapped first, out of order.
		Scene.Tap(items[2]);
		Engine.Run(1.2f);
		Assert.Equal(1, mgr.countFail);
		Assert.True(items.All(x => x.activeSelf));
		Scene.NoErrors();
	}
	// ---- 140: saved "letter received" flag ----
	[Fact]
	public void job_140_letter_flag_per_episode()
	{
		Scene.Fresh();
		// episodeName ep140 makes the saved key ep140letter, the episode name followed by letter.
		new GameObject("_letterConfig").AddComponent<letterConfig>().episodeName = "ep140";
		var data = Add<letterDataManager_new140207>("letterData");
		Engine.Step();
		data.GetData();                                            // first read creates the key as 0
		Assert.True(PlayerPrefs.HasKey("ep140letter"));
		Assert.Equal(0, PlayerPrefs.GetInt("ep140letter"));
		Assert.False(data.DidYouGetTheLetter());
		// Writing 1 and reading back turns the flag on.
		data.SetData(1);
		data.GetData();
		Assert.True(data.DidYouGetTheLetter());
		PlayerPrefs.SetInt("ep140letter", 7);                      // other values leave the flag
		data.GetData();
		Assert.True(data.DidYouGetTheLetter());
		Scene.NoErrors();
	}

	[Fact]
	public void job_140_rules_missing_config_or_episode()
	{
		Scene.Fresh();
		Add<letterDataManager_new140207>("letterData");
		Engine.Step();                                             // no "_letterConfig": logged, no throw
		Assert.True(Scene.Logged("Not Find letterCfg"));
		Scene.NoErrors();
		// The config now exists but has no episode name.
		new GameObject("_letterConfig").AddComponent<letterConfig>();
		var data = Add<letterDataManager_new140207>("letterData2");
		Engine.Step();
		data.GetData();                                            // no episode name
		// The logged message is matched exactly as written.
		Assert.True(Scene.Logged("데이터를 못가져옴..."));
		// No key is written under the bare suffix letter.
		Assert.False(PlayerPrefs.HasKey("letter"));
		Scene.NoErrors();
	}

	// ---- 304: touch check item ----
	static CbCheckItem02_304 Checker(GameObject go)
	{
		var c = go.AddComponent<CbCheckItem02_304>();
		// Each checker gets a hidden spark effect and an empty collision list, so a tap on the box
		// itself is the hit.
		c.eff_touch = Hidden("spark"); c.checkCollisionItems = new GameObject[0];
		return c;
	}

	[Fact]
	public void job_304_touch_check_items()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var mgr = Manager();
		// totalSuccessCount is 2: two successes are played in this test, one per game.
		mgr.totalSuccessCount = 2;
		GameObject x = Scene.Box("x", new Vector3(-2f, 0f, 0f)), y = Scene.Box("y", new Vector3(2f, 0f, 0f));
		Checker(x); Checker(y);
		var gameObj = new GameObject("game"); gameObj.SetActive(false);
		var game = gameObj.AddComponent<CbGameItem_Main>();
		game.bOrderMode = true;
		game.checkItems = new List<GameObject> { x, y };
		game.success_InteractionItems = new List<GameObject> { Reaction("ok", out var ok) };
		// One fail reaction per check item. Tapping y, at index 1, must show f1.
		game.fail_InteractionItems = new List<GameObject> { Reaction("f0", out var f0), Reaction("f1", out var f1) };
		gameObj.SetActive(true);
		Engine.Step();
		Scene.Tap(y);                                               // order mode: y before x fails
		Assert.True(f1.activeSelf);                                 // the fail reaction of y's index
		Assert.Null(GameObject.Find("spark(Clone)"));
		Engine.Run(1.2f);
		Assert.Equal(1, mgr.countFail);
		Assert.True(x.activeSelf);
		// The tap's screen point is captured first so the spark's place can be computed from the
		// same point.
		Vector2 at = Engine.ScreenPointOf(x);
		Scene.Tap(x);
		Assert.True(ok.activeSelf);
		var spark = GameObject.Find("spark(Clone)");
		Assert.NotNull(spark);
		Ray r = Camera.main.ScreenPointToRay(at);
		// The spark clone sits at the ray origin for that point, moved 5 along z.
		Assert.Equal(r.origin + new Vector3(0f, 0f, 5f), spark.transform.position);
		Engine.Run(1.2f);
		Assert.Equal(1, mgr.countSuccess);
		// multi mode: every listed object is hit once, then the checker succeeds
		GameObject p = Scene.Box("p", new Vector3(-2f, 3f, 0f)), q = Scene.Box("q", new Vector3(2f, 3f, 0f));
		var multi = Checker(new GameObject("multi"));
		multi.bMultiMode = true; multi.checkCollisionItems = new[] { p, q };
		var game2Obj = new GameObject("game2"); game2Obj.SetActive(false);
		var game2 = game2Obj.AddComponent<CbGameItem_Main>();
		// The second game uses select mode, with the one multi checker as its only check item.
		game2.bSelectMode = true;
		game2.checkItems = new List<GameObject> { multi.gameObject };
		game2.success_InteractionItems = new List<GameObject> { Reaction("ok2", out var ok2) };
		game2Obj.SetActive(true);
		Engine.Step();
		Scene.Tap(p);
		Assert.False(p.activeSelf);
		Scene.Tap(Scene.Box("other", new Vector3(0f, -3f, 0f)));   // not listed: ignored
		Assert.False(ok2.activeSelf);
		Scene.Tap(q);
		Assert.True(ok2.activeSelf);
		Engine.Run(1.2f);
		// The second game's success makes the manager's count 2.
		Assert.Equal(2, mgr.countSuccess);
		Scene.NoErrors();
	}
}

// Mini-games 210c0 to 210c3, 216c3, 222c2, 222c3, 223c1, 223c3, 227c1 to 227c3, 242c1 to 242c3, 304c2,
// e102w2, e106w2, e109w1g3 and e109w2g1: one test per job, then the rules and mistakes they rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// Drives each mini-game through the Scene and Engine helpers; `using static Scene` is what lets
/// `Hidden`, `Hiddens` and `DragTo` be called without a prefix. Every test starts with
/// Scene.Fresh() and builds its controller and all the serialized fields that controller reads in a
/// static builder. It then steps or runs simulated time and feeds taps, drags or raw mouse events.
/// Finally it asserts which objects are active, where they sit, and what was saved, logged or
/// played. The happy-path tests usually end with Scene.NoErrors, and their companions push wrong,
/// early or off-target input. Tests that change Time.timeScale or Physics.gravity set them back
/// before returning, because that state outlives a single test.
/// </summary>
public class MiniGames3Tests
{
	/// <summary>
	/// Creates a Touch_Controller on its own object. It is given the object that holds the game
	/// controller, not the component itself, plus the camera it should ray-cast from.
	/// </summary>
	static Touch_Controller Touch(GameObject controller, Camera cam)
	{
		var t = new GameObject("Touch").AddComponent<Touch_Controller>();
		t.game_Controller = controller; t.targetCamera = cam;
		return t;
	}

	/// <summary>
	/// Each setter is read back with -1 as the default, so a key that was never written cannot pass
	/// for a saved 0 or 1.
	/// </summary>
	[Fact]
	public void job_210c0_save_dress()
	{
		Scene.Fresh();
		var save = new GameObject("Save").AddComponent<SaveDress_210C0>();
		save.DoraDress1(); save.BootsDress0();
		Assert.Equal(1, PlayerPrefs.GetInt("DoraDress_ep210", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("BootsDress_ep210", -1));
		// Calling the 0 variant after the 1 variant shows that a later choice overwrites the same
		// key instead of being ignored.
		save.DoraDress0();
		Assert.Equal(0, PlayerPrefs.GetInt("DoraDress_ep210", -1));
	}

	/// <summary>
	/// Builds the 24-shoe shelf game. Shoe i gets point x = -4 + (i / 2) * 0.7 with integer
	/// division, so shoes 0 and 1 share x -4 and shoes 10 and 11 share x -0.5. That gives 12 pairs
	/// across 12 points, and each shelf spot sits 0.5 above its point.
	/// </summary>
	static Game_Controller_210C1 Shelf210C1()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<Game_Controller_210C1>();
		gc.touch_Controller = Touch(go, cam);
		// Two waiting dialogs; the miss test only asks that at least one of them turns on.
		gc.waiting_Dialog = Hiddens("wait", 2); gc.waiting_sound = Hidden("waitSound");
		gc.success_sound = Hidden("ok"); gc.complete_dialog = Hidden("complete"); gc.find_daisy_shoes_scene = Hidden("daisy");
		gc.shoes = new GameObject[24];
		for (int i = 0; i < 24; i++)
		{
			var shoe = Scene.Box("shoe" + i, new Vector3(100 + i * 2, 0, 0));
			// Every shoe starts with its collider off. The tests later count the enabled ones, so
			// it is the controller that switches the playable shoes on.
			shoe.AddComponent<MeshRenderer>(); shoe.collider.enabled = false;
			var item = shoe.AddComponent<Item_Controller_210C1>();
			item.game_controller = go; item.success_sound = gc.success_sound; item.fail_sound = Hidden("fail" + i);
			// Worked example: shoe 5 gives 5 / 2 = 2, so its point is at x -4 + 1.4 = -2.6, y 3,
			// the same point as shoe 4.
			item.my_point = new GameObject("point" + i).transform; item.my_point.position = new Vector3(-4 + (i / 2) * 0.7f, 3, 0);
			item.shelf_position = new GameObject("shelf" + i).transform; item.shelf_position.position = item.my_point.position + Vector3.up * 0.5f;
			item.pairOfShoes = new GameObject("pair" + i);
			gc.shoes[i] = shoe;
		}
		// Twelve floor slots at y -3, with x running from -4 to 3.7 in steps of 0.7: one slot for
		// each shoe that is expected to be playable.
		gc.shoes_position = Enumerable.Range(0, 12).Select(i => { var t = new GameObject("pos" + i).transform; t.position = new Vector3(-4 + i * 0.7f, -3, 0); return t; }).ToArray();
		// The distance point receives the same array as the controller, so both work on the same
		// shoe objects.
		var dp = new GameObject("dp").AddComponent<Shoes_Distance_Point_210C1>(); dp.shoes = gc.shoes;
		gc.distance_point = new[] { dp.transform };
		// Two frames pass before play is enabled, and only after that do the tests read which
		// colliders are on.
		Engine.Step(2);
		gc.SetIsPlayGameEnable();
		return gc;
	}

	/// <summary>
	/// Exactly half of the 24 shoes must be enabled after set-up. Dragging each of them onto its
	/// own point completes the shelf.
	/// </summary>
	[Fact]
	public void job_210c1_shoes_on_shelf()
	{
		Scene.Fresh();
		var gc = Shelf210C1();
		var picked = gc.shoes.Where(s => s.collider.enabled).ToList();
		Assert.Equal(12, picked.Count);
		foreach (var shoe in picked)
			DragTo(shoe, shoe.GetComponent<Item_Controller_210C1>().my_point.position);
		// The success sound is on straight after the last drop. The complete dialog and the
		// follow-on scene are only expected after a further 1.5 s.
		Assert.True(gc.success_sound.activeSelf);
		Engine.Run(1.5f);
		Assert.True(gc.complete_dialog.activeSelf);
		Assert.True(gc.find_daisy_shoes_scene.activeSelf);
		// A placed shoe ends disabled and within 0.01 of its shelf spot, which is 0.5 above the
		// point it was dropped on, so placement finishes at the shelf transform.
		foreach (var shoe in picked)
		{
			Assert.False(shoe.collider.enabled);
			Assert.True(Vector3.Distance(shoe.transform.position, shoe.GetComponent<Item_Controller_210C1>().shelf_position.position) < 0.01f);
		}
		Scene.NoErrors();
	}

	/// <summary>
	/// A drop that matches no point sends the shoe back. Idle time afterwards brings up the waiting
	/// hint without finishing the game.
	/// </summary>
	[Fact]
	public void job_210c1_miss_returns_and_hint_repeats()
	{
		Scene.Fresh();
		var gc = Shelf210C1();
		var shoe = gc.shoes.First(s => s.collider.enabled);
		var item = shoe.GetComponent<Item_Controller_210C1>();
		// The start position is captured before the drag, because the return is measured against
		// it.
		Vector3 home = shoe.transform.position;
		// The origin lies between the points at y 3 and the floor slots at y -3, so it matches no
		// target.
		DragTo(shoe, new Vector3(0, 0, 0));
		Assert.True(item.fail_sound.activeSelf);
		// The collider stays off while the shoe travels home. It is expected back on within 1.2 s,
		// together with the shoe within 0.01 of its start.
		Assert.False(shoe.collider.enabled);
		Engine.Run(1.2f);
		Assert.True(Vector3.Distance(home, shoe.transform.position) < 0.01f);
		Assert.True(shoe.collider.enabled);
		// Right after the return neither hint dialog is on. After 9 more seconds without input at
		// least one is, while complete_dialog stays off.
		Assert.DoesNotContain(gc.waiting_Dialog, d => d.activeSelf);
		Engine.Run(9f);
		Assert.Contains(gc.waiting_Dialog, d => d.activeSelf);
		Assert.False(gc.complete_dialog.activeSelf);
	}

	/// <summary>
	/// Builds the elevator game: five columns s of ten floors f, each a NumberItem_210C2 box under
	/// Objects/Number. A question is created before the builder returns.
	/// </summary>
	static Game_Controller_210C2 Elevator210C2()
	{
		var cam = Scene.MainCamera(true, 40);
		var go = new GameObject("Game");
		var gc = go.AddComponent<Game_Controller_210C2>();
		gc.touchController = Touch(go, cam);
		gc.touchController.raycastDistance = 100;
		gc.waitingDialog = Hiddens("wait", 1); gc.failDialog = Hiddens("fail", 2); gc.failTenDialog = Hidden("fail10");
		// Ten question dialogs; the floors test reads the one at index floor - 1.
		gc.questionDialog = Hiddens("question", 10); gc.successDialog = Hiddens("success", 1);
		gc.completeDialog = Hidden("complete"); gc.endSound = Hidden("endSound"); gc.successSound = Hidden("ok"); gc.failSound = Hidden("no"); gc.endEffect = Hidden("effect");
		var objects = new GameObject("Objects");
		// Number is parented under Objects so that the path "Objects/Number/209" used by the
		// wrong-floor test resolves.
		gc.number = new GameObject("Number"); gc.number.transform.parent = objects.transform;
		var position = new GameObject("Position");
		var slots = new GameObject[5][];
		for (int s = 1; s <= 5; s++)
		{
			slots[s - 1] = new GameObject[10];
			for (int f = 1; f <= 10; f++)
			{
				// Each box is named s * 100 + f and placed at (s * 3, f * 1.5). For example column
				// 2, floor 9 is "209" at (6, 13.5), and every floor 3 box sits at y 4.5 whatever
				// its column.
				var b = Scene.Box((s * 100 + f).ToString(), new Vector3(s * 3, f * 1.5f, 0), gc.number.transform);
				b.AddComponent<NumberItem_210C2>();
				slots[s - 1][f - 1] = b;
				// A matching empty with the same name is made under Position and found by name on
				// the next line. Names must therefore stay unique under Position, or Find would
				// return the wrong one.
				new GameObject((s * 100 + f).ToString()).transform.parent = position.transform;
				position.transform.Find((s * 100 + f).ToString()).position = new Vector3(s * 0.1f, f * 0.1f, -10);
			}
		}
		// slot100 to slot500 receive the columns in order, so slot300[4] is box "305".
		gc.slot100 = slots[0]; gc.slot200 = slots[1]; gc.slot300 = slots[2]; gc.slot400 = slots[3]; gc.slot500 = slots[4];
		var mc = new GameObject("Movements").AddComponent<Movements_Controller_210C2>();
		mc.elevator = new GameObject("Elevator").AddComponent<ElevatorItem_210C2>();
		mc.elevator.rightPanel = Hidden("right"); mc.elevator.leftPanel = Hidden("left");
		gc.movementsController = mc;
		Engine.Step();
		// One frame before and one after CreateQuestion, so the items' touchable and good-answer
		// flags are set by the time the tests read them.
		gc.CreateQuestion();
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Returns the first item reporting itself as the good answer. First throws when no such item
	/// exists, so this is only called while a question is open.
	/// </summary>
	static GameObject Answer210C2() { return Object.FindObjectsOfType(typeof(NumberItem_210C2)).Cast<NumberItem_210C2>().First(n => n.GetIsGoodAnswer()).gameObject; }

	/// <summary>
	/// Answers every question in turn until the complete dialog and end effect appear.
	/// </summary>
	[Fact]
	public void job_210c2_elevator_floors()
	{
		Scene.Fresh();
		var gc = Elevator210C2();
		var answer = Answer210C2();
		int floor = answer.GetComponent<NumberItem_210C2>().GetMyNumber();
		// The first question is expected to ask for floor 3 or 4 only.
		Assert.True(floor == 3 || floor == 4);
		Assert.True(gc.questionDialog[floor - 1].activeSelf);
		Scene.Tap(answer);
		Assert.True(gc.successSound.activeSelf);
		// A right answer switches touch off at once. The loop below switches it back on by hand
		// with Enable_Touch before each new tap.
		Assert.False(gc.touchController.isTouchEnable);
		// After 2.5 s one of the elevator's panels is showing. After 2 s more the elevator's y
		// matches the answer box's y to two decimals.
		Engine.Run(2.5f);
		var elevator = gc.movementsController.elevator;
		Assert.True(elevator.rightPanel.activeSelf || elevator.leftPanel.activeSelf);
		Engine.Run(2f);
		Assert.Equal(answer.transform.position.y, elevator.transform.position.y, 2);
		// Up to 20 rounds. The first waits 5.1 s and later ones 7.6 s, then touch is re-enabled
		// and the current answer tapped. The loop stops as soon as the complete dialog shows, and
		// the assert after it requires that to happen within those rounds.
		for (int round = 0; round < 20 && !gc.completeDialog.activeSelf; round++)
		{
			Engine.Run(round == 0 ? 5.1f : 7.6f);
			if (gc.completeDialog.activeSelf) break;
			// Between rounds the main camera is expected to have moved away from the origin.
			Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
			gc.touchController.Enable_Touch();
			Scene.Tap(Answer210C2());
			Engine.Run(2f);
		}
		Assert.True(gc.completeDialog.activeSelf);
		Assert.True(gc.endEffect.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// Tapping an untouchable floor gives no feedback, while a touchable wrong floor shows a fail
	/// dialog.
	/// </summary>
	[Fact]
	public void job_210c2_wrong_or_untouchable_floor()
	{
		Scene.Fresh();
		var gc = Elevator210C2();
		// Picks an item that can be touched but is not the answer; First throws if the question
		// leaves none.
		var wrong = Object.FindObjectsOfType(typeof(NumberItem_210C2)).Cast<NumberItem_210C2>().First(n => n.GetOnTouchable() && !n.GetIsGoodAnswer());
		var untouchable = GameObject.Find("Objects/Number/209");
		// Box "209" is column 2, floor 9. Tapping it must raise no fail dialog, so it counts as
		// untouchable rather than as a wrong answer.
		Scene.Tap(untouchable);
		Assert.DoesNotContain(gc.failDialog, d => d.activeSelf);
		Scene.Tap(wrong.gameObject);
		Assert.Contains(gc.failDialog, d => d.activeSelf);
		Assert.False(gc.successSound.activeSelf);
		// The same wrong item renamed "210" (column 2, floor 10 under the naming scheme) and hit
		// directly through HitObject brings up failTenDialog, so the controller reads the hit
		// object's name.
		wrong.gameObject.name = "210";
		gc.HitObject(wrong.transform);
		Assert.True(gc.failTenDialog.activeSelf);
	}

	/// <summary>
	/// Builds a WaitingMessage with a single waiting dialog; several games share this helper.
	/// </summary>
	static WaitingMessage Waiting() { var w = new GameObject("Waiting").AddComponent<WaitingMessage>(); w.waitingDialog = Hiddens("waitDialog", 1); return w; }

	/// <summary>
	/// Builds the spider-web pairing game with four coloured colliders. Each colour has a dot line,
	/// an ok icon and a guide hand at the same index.
	/// </summary>
	static GameController_222C2 Web222C2()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_222C2>();
		gc.touchController = Touch(go, cam);
		gc.waitingMessageObject = Waiting();
		gc.dotLine = Hiddens("dot", 4); gc.okIcon = Hiddens("ok", 4); gc.dialogFail = Hiddens("fail", 2); gc.dialogSuccess = Hiddens("good", 2);
		gc.dialogEnd = Hidden("end"); gc.successSound = Hidden("s"); gc.failSound = Hidden("f"); gc.completeSound = Hidden("c");
		string[] colours = { "Blue", "Pink", "Red", "Yellow" };
		// Guide hands are named "GuideHand_Ver3_" plus the colour. The pairs test expects each of
		// them renamed "Completed" once its colour is done.
		gc.guideHand = colours.Select(c => Hidden("GuideHand_Ver3_" + c)).ToArray();
		// Colliders are named colour + "Collider" at x -3, -1, 1 and 3; the tests look them up
		// with GameObject.Find.
		for (int i = 0; i < 4; i++) Scene.Box(colours[i] + "Collider", new Vector3(-3 + i * 2, 0, 0));
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// One tap per colour lights every dot line and ok icon and ends the game. The second half
	/// checks the separate zoom component.
	/// </summary>
	[Fact]
	public void job_222c2_spider_web_pairs()
	{
		Scene.Fresh();
		var gc = Web222C2();
		foreach (var c in new[] { "Blue", "Pink", "Red", "Yellow" }) Scene.Tap(GameObject.Find(c + "Collider"));
		Assert.All(gc.dotLine.Concat(gc.okIcon), d => Assert.True(d.activeSelf));
		Assert.All(gc.guideHand, h => Assert.Equal("Completed", h.name));
		Assert.True(gc.dialogEnd.activeSelf && gc.completeSound.activeSelf);
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Scene.NoErrors();
		// the zoomable object goes to its zoom-in place, and back after 2 s
		var zoom = Scene.Box("web", new Vector3(4, -3, 0)).AddComponent<ZoomInOut_222C2>();
		// startPosition copies the box's own place, (4, -3, 0), which is where the box must return
		// to.
		zoom.startPosition = new GameObject("start").transform; zoom.startPosition.position = zoom.transform.position;
		// zoomInPosition is left at the origin, so the zoomed box is expected at Vector3.zero with
		// scale x 1.8.
		zoom.zoomInPosition = new GameObject("in").transform;
		Scene.Tap(zoom.gameObject);
		Engine.Run(0.8f);
		Assert.Equal(Vector3.zero, zoom.transform.position);
		Assert.Equal(1.8f, zoom.transform.localScale.x, 2);
		Engine.Run(2f);
		Assert.Equal(new Vector3(4, -3, 0), zoom.transform.position);
	}

	/// <summary>
	/// A second tap on a finished colour fails, and so does a click on empty screen.
	/// </summary>
	[Fact]
	public void job_222c2_done_colour_or_empty_tap_fails()
	{
		Scene.Fresh();
		var gc = Web222C2();
		var blue = GameObject.Find("BlueCollider");
		// The first tap on blue succeeds without a fail dialog; the identical second tap must
		// fail.
		Scene.Tap(blue);
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Scene.Tap(blue);
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		// Fail dialogs are cleared here so that the next check can only pass if the empty click
		// raises one again.
		foreach (var d in gc.dialogFail) d.SetActive(false);
		// Screen point (10, 10) lies in a corner away from the four colliders, so the click hits
		// nothing.
		Engine.Click(new Vector2(10, 10));
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		Assert.False(gc.dialogEnd.activeSelf);
	}

	/// <summary>
	/// Covers the rhythm stars: one tapped star with its text, the combo burst after the first
	/// stretch, and StopSong cutting off a later burst.
	/// </summary>
	[Fact]
	public void job_222c3_rhythm_stars()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var gc = new GameObject("Game").AddComponent<GameController_222C3>();
		gc.waitMessage = Waiting();
		// Right points at x 3 and left points at x -3. `i - 2` gives y -2, -1, 0 and 1, the order
		// the combo check below expects.
		gc.rightPoint = Enumerable.Range(0, 4).Select(i => { var t = new GameObject("r" + i).transform; t.position = new Vector3(3, i - 2, 0); return t; }).ToArray();
		gc.leftPoint = Enumerable.Range(0, 4).Select(i => { var t = new GameObject("l" + i).transform; t.position = new Vector3(-3, i - 2, 0); return t; }).ToArray();
		var star = Scene.Box("star", Vector3.zero);
		var button = star.AddComponent<StarButton_222C3>();
		button.outline = Hidden("outline"); button.outline.transform.parent = star.transform;
		button.waitMessage = gc.waitMessage; button.drumSoundEffect = Hiddens("drum", 2);
		button.successText = new GameObject[3];
		for (int i = 0; i < 3; i++) { button.successText[i] = Hidden("text" + i); button.successText[i].AddComponent<SuccessText_222C3>(); }
		// The template star is deactivated before it is handed over. Spawned stars are clones
		// named "star(Clone)", which the test finds by name.
		star.SetActive(false);
		gc.touchStarButton = star;
		Engine.Step();
		gc.PlaySong();
		// 1.3 s after PlaySong a clone exists at x 3 or -3, so stars are spawned at the side
		// points.
		Engine.Run(1.3f);
		var clone = GameObject.Find("star(Clone)");
		Assert.NotNull(clone);
		Assert.Equal(3f, Mathf.Abs(clone.transform.position.x));
		// A tap plays a drum sound, turns the star's collider off and shows its outline. The
		// success text clone "text0(Clone)" also appears.
		Scene.Tap(clone);
		Assert.Contains(button.drumSoundEffect, d => d.activeSelf);
		Assert.False(clone.GetComponent<BoxCollider>().enabled);
		Assert.True(clone.GetComponent<StarButton_222C3>().outline.activeSelf);
		var text = GameObject.Find("text0(Clone)");
		Assert.NotNull(text);
		float y = text.transform.position.y;
		// The tapped star is destroyed within 0.5 s; `== null` relies on Unity's equality for
		// destroyed objects. The text rises more than 0.3 in the next 0.4 s and is gone 0.3 s
		// later.
		Engine.Run(0.5f);
		Assert.True(clone == null);
		Engine.Run(0.4f);
		Assert.True(text.transform.position.y > y + 0.3f);
		Engine.Run(0.3f);
		Assert.True(text == null);
		// after the first 29 s stretch, four combo stars come 0.5 s apart on one side, in point order
		Engine.Run(28.5f - Time.time);
		var seen = new System.Collections.Generic.List<Vector3>();
		// Stars that already exist are recorded first. Over the next 100 frames a star's position
		// is added to `seen` only the first time it is found, giving positions in order of
		// appearance.
		var ids = new System.Collections.Generic.HashSet<int>(Object.FindObjectsOfType(typeof(StarButton_222C3)).Select(o => o.GetInstanceID()));
		for (int f = 0; f < 100; f++)
		{
			Engine.Step();
			foreach (var b in Object.FindObjectsOfType(typeof(StarButton_222C3)).Cast<StarButton_222C3>())
				if (ids.Add(b.GetInstanceID()) && b.gameObject.activeSelf) seen.Add(b.transform.position);
		}
		// Slides a window of four over `seen`: i runs from 0 to Count - 4. Max(0, ...) keeps the
		// range valid when fewer than four stars were seen, in which case it is empty and the
		// assert fails. A window passes only with y exactly -2, -1, 0, 1 and one shared x.
		Assert.Contains(Enumerable.Range(0, Mathf.Max(0, seen.Count - 3)), i =>
			seen.Skip(i).Take(4).Select(p => p.y).SequenceEqual(new[] { -2f, -1f, 0f, 1f }) && seen.Skip(i).Take(4).All(p => p.x == seen[i].x));
		// StopSong in the middle of the next combo burst (18 s stretch) stops the stars for good
		gc.StopSong(); gc.PlaySong();
		// Stopping and replaying first means the 19.2 s wait starts from a fresh song. Three
		// seconds after the second stop no star clone may remain.
		Engine.Run(19.2f);
		gc.StopSong();
		Engine.Run(3f);
		Assert.Null(GameObject.Find("star(Clone)"));
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds the magic stairs game. Two buttons turn left or right, and a grid of numbered step
	/// points is wired up before the tutorial jump runs.
	/// </summary>
	static GameController_227C1 Stairs227C1()
	{
		var cam = Scene.MainCamera();
		var gc = new GameObject("Game").AddComponent<GameController_227C1>();
		gc.targetCamera = cam;
		gc.dora = new GameObject("dora"); gc.core = new GameObject("core"); gc.lamp = new GameObject("lamp"); gc.lampCore = new GameObject("lampCore");
		gc.step = new GameObject("step");
		var st = gc.step.AddComponent<Step_227C1>();
		st.jumpPos = new[] { new GameObject("d").transform, new GameObject("l").transform };
		// Both jump positions are children of the step, one unit above it in local space.
		foreach (var t in st.jumpPos) { t.parent = gc.step.transform; t.localPosition = Vector3.up; }
		var points = new System.Collections.Generic.List<GameObject>();
		// Step points are named ten + one, for tens 30 to 180 and ones 1 to 8, which makes 16 × 8
		// = 128 points. A point sits at (50 + one, ten / 10) with integer division, so "57" is at
		// (57, 5).
		for (int ten = 30; ten <= 180; ten += 10)
			for (int one = 1; one <= 8; one++) { var p = new GameObject((ten + one).ToString()); p.transform.position = new Vector3(50 + one, ten / 10, 0); points.Add(p); }
		gc.stepPoints = points.ToArray();
		gc.jump_Start_Ani = Hidden("jumpStart"); gc.jump_End_Ani = Hidden("jumpEnd");
		gc.cameraParent = new GameObject("cameraParent");
		gc.cameraCore = new GameObject("cameraCore").AddComponent<Camera>();
		gc.carpet = new GameObject("carpet");
		gc.carpetFrontPosition = new[] { new GameObject("cf0").transform, new GameObject("cf1").transform };
		gc.dialogSuccess = Hiddens("good", 2); gc.dialogFail = Hiddens("fail", 2); gc.dialogComplete = Hidden("complete");
		gc.tutSoundJump = Hidden("tutJump");
		gc.tutDoraJumpPos = new[] { new GameObject("td0").transform, new GameObject("td1").transform };
		gc.tutLampJumpPos = new[] { new GameObject("tl0").transform, new GameObject("tl1").transform };
		gc.waitMessage = Waiting(); gc.touchSound = Hidden("touch");
		foreach (var (name, x) in new[] { ("LeftButton", -3f), ("RightButton", 3f) })
		{
			var b = Scene.Box(name, new Vector3(x, -3, 0));
			// The MeshRenderer is there so the tests can read each button's alpha through
			// renderer.material.color.
			b.AddComponent<MeshRenderer>();
			b.AddComponent<UiButton_227C1>().gameController = gc;
		}
		Engine.Step();
		// tutJumpStep2 runs, then 1.3 s pass before the builder returns, so the tests start after
		// that jump.
		gc.tutJumpStep2();
		Engine.Run(1.3f);
		return gc;
	}

	/// <summary>
	/// Presses the correct button for every target in stepNumberCollection and expects success each
	/// time, then the final move to the carpet.
	/// </summary>
	[Fact]
	public void job_227c1_magic_stairs()
	{
		Scene.Fresh();
		var gc = Stairs227C1();
		// The walk starts on step 2. Each target keeps only its ones digit, so target 143 means
		// step 3.
		int now = 2;
		var left = GameObject.Find("LeftButton");
		foreach (object o in gc.stepNumberCollection)
		{
			int next = (int)o % 10;
			// Left means one step down, or wrapping from 1 to 8; anything else counts as right.
			// Worked cases: now 1, next 8 is left; now 8, next 1 is right; now 2, next 3 is right.
			bool goLeft = next == now - 1 || (now == 1 && next == 8);
			Scene.Tap(goLeft ? left : GameObject.Find("RightButton"));
			Assert.True(gc.dialogSuccess[goLeft ? 0 : 1].activeSelf);
			// The pressed button shows full alpha. After the game ends the left button is expected
			// at 0.4.
			Assert.Equal(1f, GameObject.Find(goLeft ? "LeftButton" : "RightButton").renderer.material.color.a);
			now = next;
			// Each jump gets 1.2 s before the next press.
			Engine.Run(1.2f);
		}
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Engine.Run(1f);
		// At the end the player object stands exactly on carpetFrontPosition[0] and the complete
		// dialog is on.
		Assert.Equal(gc.carpetFrontPosition[0].position, gc.dora.transform.position);
		Assert.True(gc.dialogComplete.activeSelf);
		Assert.Equal(0.4f, left.renderer.material.color.a, 2);
		Scene.NoErrors();
	}

	/// <summary>
	/// A wrong turn fails, and input is held briefly after it.
	/// </summary>
	[Fact]
	public void job_227c1_wrong_way_shakes()
	{
		Scene.Fresh();
		var gc = Stairs227C1();
		// Chooses the wrong button for the first target, starting from step 2. If next is 1 the
		// right move is left (2 to 1), so right is wrong; for any other target left is wrong.
		int next = (int)gc.stepNumberCollection[0] % 10;
		Scene.Tap(GameObject.Find(next == 1 ? "RightButton" : "LeftButton"));
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		Assert.DoesNotContain(gc.dialogSuccess, d => d.activeSelf);
		// The correct button tapped immediately after the mistake is ignored. The same tap 0.4 s
		// later succeeds.
		Scene.Tap(GameObject.Find(next == 1 ? "LeftButton" : "RightButton"));
		Assert.DoesNotContain(gc.dialogSuccess, d => d.activeSelf);
		Engine.Run(0.4f);
		Scene.Tap(GameObject.Find(next == 1 ? "LeftButton" : "RightButton"));
		Assert.Contains(gc.dialogSuccess, d => d.activeSelf);
	}

	/// <summary>
	/// Covers taps before input is enabled, a tap on the fail zone, and breaking all four rocks
	/// until the complete scene shows with touch input off.
	/// </summary>
	[Fact]
	public void job_227c3g2_break_banana_rocks()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera();
		var gc = new GameObject("Game").AddComponent<GameController_227C3G2>();
		gc.completeScene = Hidden("complete"); gc.waitMessage = Waiting(); gc.soundFail = Hidden("fail");
		gc.targetCamera = cam; gc.UICamera = cam; gc.doraHand = Hidden("hand");
		var rocks = Enumerable.Range(1, 4).Select(i =>
		{
			// Rocks are named "magic_banana_rock01" to "04" at x -2.5, -0.5, 1.5 and 3.5.
			var r = Scene.Box("magic_banana_rock0" + i, new Vector3(-4.5f + i * 2, 1, 0)).AddComponent<BananaRock_227C3G2>();
			r.GameController = gc; r.waitMessage = gc.waitMessage; r.stonbombEffect = Hidden("bomb" + i); r.dustEffect = Hidden("dust" + i);
			r.dialogSuccess = Hiddens("good", 2); r.breakRockSound = Hidden("break" + i);
			return r;
		}).ToArray();
		var failZone = Scene.Box("failZoon", new Vector3(0, -3, 0));
		Engine.Step();
		// The tap arrives before EnableTouchInput, so no success dialog may appear.
		Scene.Tap(rocks[0].gameObject);
		Assert.DoesNotContain(rocks[0].dialogSuccess, d => d.activeSelf);
		gc.EnableTouchInput();
		Scene.Tap(failZone);
		Assert.True(gc.soundFail.activeSelf);
		Scene.Tap(rocks[0].gameObject);
		Assert.Contains(rocks[0].dialogSuccess, d => d.activeSelf);
		// A successful hit creates clones "hand(Clone)" and "dust1(Clone)"; the dust clone is
		// named after the first rock's dust effect.
		Assert.NotNull(GameObject.Find("hand(Clone)"));
		Assert.NotNull(GameObject.Find("dust1(Clone)"));
		// The hand clone is gone after 0.5 s while the first rock still exists, so one hit does
		// not break a rock.
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("hand(Clone)"));
		Assert.True(rocks[0] != null);
		// Up to three more taps per rock, stopping as soon as the rock is destroyed; `r != null`
		// uses Unity's equality for destroyed objects.
		foreach (var r in rocks)
			for (int hit = 0; hit < 3 && r != null; hit++) Scene.Tap(r.gameObject);
		Assert.All(rocks, r => Assert.True(r == null));
		Assert.True(gc.completeScene.activeSelf);
		Assert.False(gc.GetTouchInput());
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds the shape puzzle: four shapes under Objects at y -3, each with its own target at y 2
	/// in the same column.
	/// </summary>
	static GameController_242C2 Shapes242C2()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_242C2>();
		gc.touchController = Touch(go, cam); gc.touchController.dragFeedback = true;
		gc.waitingMessageObject = Waiting();
		gc.sceneEnd = Hidden("end"); gc.dialogSuccess = Hiddens("good", 2); gc.dialogFail = Hiddens("fail", 2);
		gc.ObjectParent = new GameObject("Objects").transform;
		// The child order under ObjectParent follows this array, so GetChild(i) is the shape whose
		// target is successPoint[i].
		string[] names = { "BigQuadrilateral", "Hexagon", "SmallQuadrilateral", "Triangle" };
		gc.successPoint = new Transform[4]; gc.borderEffectObject = Hiddens("border", 4);
		for (int i = 0; i < 4; i++)
		{
			// Shape i sits at x -3 + 2i, so the Hexagon (i = 1) starts at (-1, -3), the position
			// the wrong-outline test expects it back at.
			var shape = Scene.Box(names[i], new Vector3(-3 + i * 2, -3, 0), gc.ObjectParent);
			var o = shape.AddComponent<Object_242C2>();
			o.basePosition = new GameObject("base" + i).transform; o.basePosition.position = shape.transform.position;
			o.targetPoint = gc.successPoint[i] = new GameObject("target" + i).transform;
			o.targetPoint.position = new Vector3(-3 + i * 2, 2, 0);
			o.guideHand = Hidden("hand" + i);
		}
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Drags every shape onto its own outline. The first drag is done by hand to check the hover
	/// highlight.
	/// </summary>
	[Fact]
	public void job_242c2_shape_puzzle()
	{
		Scene.Fresh();
		var gc = Shapes242C2();
		var shapes = gc.successPoint.Select((p, i) => gc.ObjectParent.GetChild(i).gameObject).ToArray();
		// While held over target 0, its border effect shows. Releasing hides it, shows a success
		// dialog and turns the shape's collider off.
		Engine.MouseDown(Engine.ScreenPointOf(shapes[0])); Engine.Step();
		Engine.MouseMove(Camera.main.WorldToScreenPoint(gc.successPoint[0].position)); Engine.Step(2);
		Assert.True(gc.borderEffectObject[0].activeSelf);
		Engine.MouseUp(); Engine.Step();
		Assert.False(gc.borderEffectObject[0].activeSelf);
		Assert.Contains(gc.dialogSuccess, d => d.activeSelf);
		Assert.False(shapes[0].collider.enabled);
		// The remaining three shapes are dragged straight onto their own targets.
		for (int i = 1; i < 4; i++) DragTo(shapes[i], gc.successPoint[i].position);
		Engine.Run(1f);
		Assert.Equal(10.65f, shapes[3].transform.position.z, 2);
		// The end scene is not yet on 1 s after the last drop, but is on after 1.1 s more.
		Assert.False(gc.sceneEnd.activeSelf);
		Engine.Run(1.1f);
		Assert.True(gc.sceneEnd.activeSelf);
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// A shape dropped on another shape's outline is refused and sent home, and the waiting
	/// broadcast shows its guide hand.
	/// </summary>
	[Fact]
	public void job_242c2_wrong_outline_goes_home()
	{
		Scene.Fresh();
		var gc = Shapes242C2();
		var hex = gc.ObjectParent.GetChild(1).gameObject;
		DragTo(hex, gc.successPoint[0].position);
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		// The collider stays off during the return and is back on within 0.5 s, with the hexagon
		// at its start (-1, -3).
		Assert.False(hex.collider.enabled);
		Engine.Run(0.5f);
		Assert.True(hex.collider.enabled);
		Assert.Equal(new Vector3(-1, -3, 0), hex.transform.position);
		gc.WaitingBrodcast();
		Assert.True(hex.GetComponent<Object_242C2>().guideHand.activeSelf);
	}

	/// <summary>
	/// Hammers every nail in two stages: four nails, then three. The ladder rotation between the
	/// stages is finished by hand.
	/// </summary>
	[Fact]
	public void job_242c2_2_hammer_nails()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_242C2_2>();
		gc.touchController = Touch(go, cam); gc.waitingMessageObject = Waiting();
		var hammer = new GameObject("Hammer").AddComponent<Hammer_242C2_2>();
		hammer.gameController = gc; hammer.moveSpeed = 0.1f; hammer.soundHammer = Hidden("bang"); hammer.soundMove = Hidden("whoosh");
		gc.hammer = hammer.gameObject; gc.Ladder = new GameObject("Ladder");
		gc.sceneEnd = Hidden("end"); gc.sceneHalf = Hidden("half"); gc.tutorialNail = new GameObject("tut");
		gc.NailParent = new GameObject[2];
		for (int stage = 0; stage < 2; stage++)
		{
			gc.NailParent[stage] = new GameObject("Nails" + stage);
			// Stage 0 has nails at y -1 and stage 1 at y 1. Each nail's myPoint is one unit above
			// it, where the hammer is expected to land.
			for (int i = 0; i < 4 - stage; i++)
			{
				var nail = Scene.Box("Nail", new Vector3(-3 + i * 2, stage * 2 - 1, 0), gc.NailParent[stage].transform).AddComponent<Nail_242C2_2>();
				nail.touchEffect = Hidden("effect"); nail.myPoint = new GameObject("point").transform; nail.myPoint.position = nail.transform.position + Vector3.up;
			}
		}
		var other = Scene.Box("Board", new Vector3(0, -3, 0));
		Engine.Step();
		var first = gc.NailParent[0].transform.GetChild(0).gameObject;
		// Before EnableTouchInput even the first nail's collider is off.
		Assert.False(first.collider.enabled);
		gc.EnableTouchInput();
		// A tap on the board must not move the hammer, so its move sound stays off.
		Scene.Tap(other);
		Assert.False(hammer.soundMove.activeSelf);
		Scene.Tap(first);
		// The tapped nail is moved under Ladder at once. GetChild(0) of NailParent therefore
		// refers to the next nail from here on, whose collider is still off.
		Assert.Equal(gc.Ladder.transform, first.transform.parent);
		Assert.False(gc.NailParent[0].transform.GetChild(0).collider.enabled);
		// After 0.7 s the hammer is on myPoint and the nail has gone down by 0.1 to y -1.1. The
		// next nail is enabled and the struck one is disabled.
		Engine.Run(0.7f);
		Assert.Equal(first.GetComponent<Nail_242C2_2>().myPoint.position, hammer.transform.position);
		Assert.Equal(-1.1f, first.transform.position.y, 3);
		Assert.True(hammer.soundHammer.activeSelf);
		Assert.True(gc.NailParent[0].transform.GetChild(0).collider.enabled);
		Assert.False(first.collider.enabled);
		for (int stage = 0; stage < 2; stage++)
		{
			// Each tap moves a nail out of NailParent, so childCount falls to zero after one tap
			// and 0.7 s per nail.
			while (gc.NailParent[stage].transform.childCount > 0)
			{
				Scene.Tap(gc.NailParent[stage].transform.GetChild(0).gameObject);
				Engine.Run(0.7f);
			}
			// After stage 0 the half scene is on and the end scene is not. FinishRotateLadder is
			// called directly to release stage 1.
			if (stage == 0) { Assert.True(gc.sceneHalf.activeSelf); Assert.False(gc.sceneEnd.activeSelf); gc.FinishRotateLadder(); }
		}
		Assert.True(gc.sceneEnd.activeSelf);
		// Every nail collected under Ladder reports success once the end scene is on.
		Assert.All(gc.Ladder.GetComponentsInChildren<Nail_242C2_2>(), n => Assert.True(n.GetSuccessBoolean()));
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds the wall game: eight floors of slots, of which only floor 0 is active, and one brick
	/// in the pile.
	/// </summary>
	static GameController_242C3 Wall242C3()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_242C3>();
		gc.touchController = Touch(go, cam); gc.touchController.dragFeedback = true;
		gc.waitingMessageObject = Waiting();
		gc.sceneEnd = Hidden("end"); gc.pile = new[] { new GameObject("pile") }; gc.makeParent = new[] { new GameObject("wall") };
		gc.dialogSuccess = Hiddens("good", 2); gc.dialogFail = Hiddens("fail", 2);
		var sm = gc.slotManager = new GameObject("Slots").AddComponent<SlotManager_242C3>();
		sm.gameController = gc;
		// Floor 0 has two slots and floors 1 to 7 one slot each. Slot i of floor f sits at (i *
		// 1.5, f * 0.5 - 1), so floor 3's slot is at (0, 0.5).
		sm.stageSlot = Enumerable.Range(0, 8).Select(f => new BrickSlotArrayClass { Floor = Enumerable.Range(0, f == 0 ? 2 : 1).Select(i =>
		{
			var slot = new GameObject("slot" + f + i);
			slot.transform.position = new Vector3(i * 1.5f, f * 0.5f - 1, 0);
			slot.AddComponent<DotLineObject_242C3>().dotMesh = new GameObject("dots");
			slot.SetActive(f == 0);
			return slot.transform;
		}).ToArray() }).ToArray();
		var brick = Scene.Box("brick", new Vector3(-4, -3, 0), gc.pile[0].transform).AddComponent<Object_242C3>();
		brick.baseTransform = new GameObject("brickBase").transform; brick.baseTransform.position = brick.transform.position;
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Returns the first brick under the pile whose collider is on. First throws if no brick is
	/// available.
	/// </summary>
	static GameObject PileBrick(GameController_242C3 gc) { return gc.pile[0].GetComponentsInChildren<Object_242C3>().First(o => o.collider.enabled).gameObject; }

	/// <summary>
	/// Places the extra floor-0 slot by hand, then fills slot 0 of every floor in turn until the
	/// end scene shows after floor 7.
	/// </summary>
	[Fact]
	public void job_242c3_build_the_wall()
	{
		Scene.Fresh();
		var gc = Wall242C3();
		// Floor 0's second slot is at (1.5, -1).
		var slot = gc.slotManager.stageSlot[0].Floor[1];
		var brick = PileBrick(gc);
		Engine.MouseDown(Engine.ScreenPointOf(brick)); Engine.Step();
		Engine.MouseMove(Camera.main.WorldToScreenPoint(slot.position)); Engine.Step(2);
		// Hovering over the slot plays its dot-line effect before the drop.
		Assert.True(slot.GetComponent<DotLineObject_242C3>().GetIsPlayBoolean());
		Engine.MouseUp(); Engine.Step();
		// The drop hides the slot, moves the brick under makeParent and shows a success dialog.
		Assert.False(slot.gameObject.activeSelf);
		Assert.Equal(gc.makeParent[0].transform, brick.transform.parent);
		Assert.Contains(gc.dialogSuccess, d => d.activeSelf);
		Engine.Run(0.5f);
		// Half a second later the brick's x is 1.875, not the slot's 1.5, and its scale x is 0.9.
		Assert.Equal(1.875f, brick.transform.position.x, 3);
		Assert.Equal(0.9f, brick.transform.localScale.x, 3);
		// An enabled brick is again at the pile's base (-4, -3), so the pile refills after each
		// placement.
		Assert.Equal(new Vector3(-4, -3, 0), PileBrick(gc).transform.position);
		for (int f = 0; f < 8; f++)
		{
			var s = gc.slotManager.stageSlot[f].Floor[0];
			Assert.True(s.gameObject.activeSelf);
			// Each floor's slot 0 must be active before its drop and hidden after it. The end
			// scene is on only after the floor-7 drop.
			DragTo(PileBrick(gc), s.position);
			Assert.False(s.gameObject.activeSelf);
			Engine.Run(1.1f);
			Assert.Equal(f == 7, gc.sceneEnd.activeSelf);
		}
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// A brick dropped away from every slot fails, stays under the pile and returns to its base.
	/// </summary>
	[Fact]
	public void job_242c3_drop_off_slot_goes_back()
	{
		Scene.Fresh();
		var gc = Wall242C3();
		var brick = PileBrick(gc);
		DragTo(brick, new Vector3(3, 3, 0));
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		Assert.Equal(gc.pile[0].transform, brick.transform.parent);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(-4, -3, 0), brick.transform.position);
		Assert.True(brick.collider.enabled);
		// The missed drop leaves floor 0's first slot active.
		Assert.True(gc.slotManager.stageSlot[0].Floor[0].gameObject.activeSelf);
	}

	/// <summary>
	/// Counts ActionStart messages, so the tests can see which item was started and how often.
	/// </summary>
	class ActionProbe : MonoBehaviour { public int started; public void ActionStart() { started++; } }

	/// <summary>
	/// Walks the fish event through its timer: starting the next unchecked item, skipping checked
	/// ones, holding while stopped, and logging when all thirteen are done.
	/// </summary>
	[Fact]
	public void job__304_c2_fish_pop_out()
	{
		Scene.Fresh();
		var fish = new GameObject("Fish").AddComponent<Fish_appear_event_304_C2>();
		var probes = Enumerable.Range(0, 13).Select(i => new GameObject("fish" + i).AddComponent<ActionProbe>()).ToArray();
		fish.appearActionItem = probes.Select(p => p.gameObject).ToArray();
		fish.waitingTime = 1;
		Engine.Step();
		// The event is started by message, as with the action items it starts itself.
		fish.SendMessage("ActionStart");
		Engine.Step(2);
		Assert.Equal(1, probes[0].started);
		// Marking index 0 as checked hides that item.
		fish.SetCheckedIndex(0);
		Assert.False(probes[0].gameObject.activeSelf);
		fish.TimerStart(); Engine.Step(2);
		Assert.Equal(1, probes[1].started);
		// Indices 1 and 2 are both checked before the next start, so item 2 is skipped and item 3
		// starts.
		fish.SetCheckedIndex(1); fish.SetCheckedIndex(2);
		fish.TimerStart(); Engine.Step(2);
		Assert.Equal(0, probes[2].started);
		Assert.Equal(1, probes[3].started);
		// stopped: a start request waits for TimerRestart
		fish.TimerStop(); fish.TimerStart(); Engine.Step(2);
		Assert.Equal(0, probes[4].started);
		fish.TimerRestart(); Engine.Step(2);
		Assert.Equal(1, probes[4].started);
		// Marks the remaining indices. The next start logs "====== end", and the total stays at
		// four starts: items 0, 1, 3 and 4.
		for (int i = 3; i < 13; i++) fish.SetCheckedIndex(i);
		fish.TimerStart(); Engine.Step(2);
		Assert.True(Scene.Logged("====== end"));
		Assert.Equal(4, probes.Sum(p => p.started));
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds the bingo game: a user card and a rooster card of nine cells each, five question
	/// cards, two stamps and six line objects. The first question is dealt before the builder
	/// returns.
	/// </summary>
	static GameController_e109W2G1 Bingo109()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_e109W2G1>();
		gc.touchController = new GameObject("Touch").AddComponent<Touch_Controller_Multi>();
		gc.touchController.game_Controller = go; gc.touchController.targetCamera = cam;
		// Nine cells per owner, all created at (x0, 4) and tagged "UFO". Cells 0 to 4 get ids 0 to
		// 4 and cells 5 to 8 get -1, so four cells on each card carry no id.
		GameObject[] Cells(string owner, float x0) => Enumerable.Range(0, 9).Select(i =>
		{
			var c = Scene.Box(owner + i, new Vector3(x0, 4, 0)); c.tag = "UFO";
			var cell = c.AddComponent<CellItem_e109W2G1>();
			cell.owner = owner; cell.id = i < 5 ? i : -1; cell.moveSpeed = 0.1f; cell.star = Hidden("star");
			return c;
		}).ToArray();
		// A 3 × 3 grid starting at x0 with 1.2 spacing: slot i is at column i % 3, row i / 3. For
		// example slot 5 is at (x0 + 2.4, -0.2).
		Transform[] Slots(float x0) => Enumerable.Range(0, 9).Select(i =>
		{
			var t = new GameObject("slot").AddComponent<SlotPoint_e109W2G1>().transform;
			t.position = new Vector3(x0 + i % 3 * 1.2f, 1 - i / 3 * 1.2f, 0);
			return t;
		}).ToArray();
		gc.userItem = Cells("user", -3); gc.roosterItem = Cells("rooster", 3);
		gc.userPosition = Slots(-4.5f); gc.roosterPosition = Slots(2);
		var qm = gc.questionManager = new GameObject("Questions").AddComponent<QuestionManager_e109W2G1>();
		// The question manager gets its own silent AudioSource and short clips. The test later
		// finds "endSpin" in Engine.SoundsPlayed.
		qm.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		qm.soundSpin = AudioClip.Create("spin", 100, 1, 44100, false); qm.soundEndSpin = AudioClip.Create("endSpin", 100, 1, 44100, false);
		// Five question cards with ids 0 to 4, each with its own dialog, which is expected on when
		// that id is the current answer.
		qm.item = Enumerable.Range(0, 5).Select(i => { var q = Hidden("card" + i).AddComponent<QuestionItem_e109W2G1>(); q.id = i; q.dialog = Hidden("say" + i); return q.gameObject; }).ToArray();
		qm.playTime = 0.5f; qm.startSpinScene = Hidden("startSpin"); qm.endSpinScene = Hidden("endSpin");
		gc.stamp = Enumerable.Range(0, 2).Select(i => { var st = new GameObject("stamp" + i).AddComponent<Stamp_e109W2G1>(); st.moveSpeed = 0.1f; st.baseTransform = new GameObject("stampBase").transform; return st.gameObject; }).ToArray();
		gc.dialogSuccess = Hidden("good"); gc.dialogFail = Hiddens("fail", 2); gc.dialogEnd = Hidden("end");
		// Six line objects, the same count as the rows and columns FullLines checks.
		gc.line = Hiddens("line", 6); gc.guideHand = Enumerable.Range(0, 9).Select(i => new GameObject("hand" + i).transform).ToArray();
		gc.guideHandParent = Hidden("hands"); gc.backPlane = new GameObject("backPlane"); gc.soundStartCard = Hidden("startCard");
		Engine.Step();
		// CreateQuestion deals the cards, and 1.3 s passes so the start-card sound and the cell
		// moves have happened.
		gc.CreateQuestion();
		Engine.Run(1.3f);
		return gc;
	}

	/// <summary>
	/// Resets the spin timer, spins and waits 0.8 s for the result to settle.
	/// </summary>
	static void Spin109(GameController_e109W2G1 gc) { gc.questionManager.ReSetSpinTimer(); gc.questionManager.Spin(); Engine.Run(0.8f); }

	/// <summary>
	/// Counts the rows and columns of a 3 × 3 card (no diagonals) whose three slots all map to 0 or
	/// more. For example, ids in slots 0, 1, 2 and 4 with -1 elsewhere give one line.
	/// </summary>
	static int FullLines(System.Func<int, int> idAt)
	{
		int[][] lines = { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 0, 3, 6 }, new[] { 1, 4, 7 }, new[] { 2, 5, 8 } };
		return lines.Count(l => l.All(i => idAt(i) >= 0));
	}

	/// <summary>
	/// Answers each spin on the user card until the end dialog, then checks that exactly one line
	/// is shown.
	/// </summary>
	[Fact]
	public void job_e109w2g1_bingo()
	{
		Scene.Fresh();
		var gc = Bingo109();
		Assert.True(gc.soundStartCard.activeSelf);
		// After the deal the user card already has one complete line and the rooster card none.
		Assert.Equal(1, FullLines(i => gc.userPosition[i].GetComponent<SlotPoint_e109W2G1>().GetID()));
		Assert.Equal(0, FullLines(i => gc.roosterPosition[i].GetComponent<SlotPoint_e109W2G1>().GetID()));
		var cells = gc.userItem.Select(c => c.GetComponent<CellItem_e109W2G1>()).ToArray();
		// Every user cell sits on its base position before the first spin.
		Assert.All(cells, c => Assert.Equal(c.GetBasePosition().position, c.transform.position));
		int rounds = 0;
		while (!gc.dialogEnd.activeSelf && rounds < 5)
		{
			Spin109(gc);
			int answer = gc.questionManager.nowCorrectAnswer();
			Assert.True(gc.questionManager.item[answer].GetComponent<QuestionItem_e109W2G1>().dialog.activeSelf);
			Assert.True(gc.questionManager.endSpinScene.activeSelf);
			// Finds the user cell carrying the answer's id; cells with id -1 are never chosen.
			var cell = cells.First(c => c.GetID() == answer);
			Scene.Tap(cell.gameObject); Engine.Step();
			// A right tap shows the success dialog and hides backPlane. After 0.6 s the tapped
			// cell and the rooster's cell with the same id both show their star.
			Assert.True(gc.dialogSuccess.activeSelf);
			Assert.False(gc.backPlane.activeSelf);
			Engine.Run(0.6f);
			Assert.True(cell.star.activeSelf);
			Assert.True(gc.roosterItem.First(r => r.GetComponent<CellItem_e109W2G1>().GetID() == answer).GetComponent<CellItem_e109W2G1>().star.activeSelf);
			rounds++;
			// When the game goes on, the start-spin scene is back after 1.5 s and touch is
			// switched on again by hand.
			if (!gc.dialogEnd.activeSelf) { Engine.Run(1.5f); Assert.True(gc.questionManager.startSpinScene.activeSelf); gc.touchController.Enable_Touch(); }
		}
		// The game is expected to end after four or five answers.
		Assert.True(rounds >= 4 && rounds <= 5);
		Engine.Run(0.5f);
		Assert.Single(gc.line, l => l.activeSelf);
		Assert.Contains("endSpin", Engine.SoundsPlayed);
		Scene.NoErrors();
	}

	/// <summary>
	/// Checks over 20 deals that the first three questions cannot fill a line on their own, then
	/// that wrong cells fail.
	/// </summary>
	[Fact]
	public void job_e109w2g1_rules_and_wrong_cells()
	{
		Scene.Fresh();
		var gc = Bingo109();
		for (int k = 0; k < 20; k++)
		{
			gc.CreateQuestion();
			// the first three questions never complete the user's line on their own
			var first = Enumerable.Range(0, 3).Select(i => gc.questionManager.ReturnQuestion(i)).ToList();
			// A slot maps to 0 if its id is among the first three questions and to -1 otherwise,
			// so FullLines counts only the lines those three ids fill alone.
			Assert.Equal(0, FullLines(i => first.Contains(gc.userPosition[i].GetComponent<SlotPoint_e109W2G1>().GetID()) ? 0 : -1));
		}
		Engine.Run(1.2f);
		Spin109(gc);
		int answer = gc.questionManager.nowCorrectAnswer();
		// (answer + 1) % 5 is a different valid id, e.g. answer 4 gives 0, so this taps a real but
		// wrong user cell.
		Scene.Tap(gc.userItem.First(c => c.GetComponent<CellItem_e109W2G1>().GetID() == (answer + 1) % 5)); Engine.Step();
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		foreach (var d in gc.dialogFail) d.SetActive(false);
		// The rooster's cell with the right id also fails, so only the user's card accepts
		// answers.
		Scene.Tap(gc.roosterItem.First(c => c.GetComponent<CellItem_e109W2G1>().GetID() == answer)); Engine.Step();
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		Assert.False(gc.dialogSuccess.activeSelf);
	}

	/// <summary>
	/// Builds the acorn-dodge game around a falling acorn, the player object tico in three lanes
	/// and a start step. It returns the manager, the input manager and the step once the start has
	/// been tapped.
	/// </summary>
	static (e102w2_GameManager, e102w2_InputManager, Stepcontroller_e102w2) Acorn102()
	{
		var cam = Scene.MainCamera();
		// The manager's object starts inactive. The dodge test expects it active after the start
		// tap.
		var mgrGo = new GameObject("Manager"); mgrGo.SetActive(false);
		var gm = mgrGo.AddComponent<e102w2_GameManager>();
		var acorn = new GameObject("acorn"); acorn.transform.localScale = Vector3.one * 0.2f; acorn.transform.position = new Vector3(0, -0.81f, 0);
		// A trigger sphere on a kinematic body without gravity, so the acorn moves only by script
		// and meets colliders through trigger events.
		acorn.AddComponent<SphereCollider>().isTrigger = true;
		var body = acorn.AddComponent<Rigidbody>(); body.useGravity = false; body.isKinematic = true;
		var im = new GameObject("InputManager").AddComponent<e102w2_InputManager>();
		var translate = new GameObject("translate").AddComponent<e102w2_actionTranslate>();
		translate.acorn = acorn; translate.yTrans = 0.01f;
		gm.acorn = acorn; gm.acornSpeed = 0.02f; gm.FailActionItem = new GameObject("fail"); gm.TimeWaitActionItem = new GameObject("timeWait");
		gm.f_sound = Hidden("fSound"); gm.endScene = Hidden("end"); gm.mgrOff = new GameObject("mgrOff"); gm.InputSoundscene = Hidden("soundScene");
		im.targetCamera = cam; im.tico = new GameObject("tico"); im.tico.transform.position = new Vector3(0, -1.8f, 0);
		// Three lane positions at x -3, 0 and 3 on tico's line y -1.8.
		im.ticoPosition = new[] { -3f, 0f, 3f }.Select(x => { var p = new GameObject("pos"); p.transform.position = new Vector3(x, -1.8f, 0); return p; }).ToArray();
		im.ticocollider = Scene.Box("collider_tico", Vector3.zero, im.tico.transform); im.ticocollider.transform.localScale = Vector3.one * 0.4f; im.ticocollider.transform.localPosition = Vector3.zero;
		im.SuccessActionItem = translate.gameObject; im.TimeWaitActionItem = gm.TimeWaitActionItem; im.InputSoundscene = gm.InputSoundscene;
		im.mgr = mgrGo; im.acorn = acorn; im.cutscene = Hiddens("cut", 3); im.m_sound = Hidden("mSound");
		im.TouchScreenActionItem = new GameObject("touchScreen");
		// A 20-wide floor box at y -2.6, below tico.
		Scene.Box("Cube", new Vector3(0, -2.6f, 0)).transform.localScale = new Vector3(20, 0.4f, 1);
		var listen = acorn.AddComponent<e102w2_ColliderListener>();
		listen.Mgr = mgrGo; listen.TimeWaitActionItem = gm.TimeWaitActionItem; listen.InputSoundCutscene = gm.InputSoundscene; listen.originSpeedActionItem = translate.gameObject; listen.InputMgr = im.gameObject;
		var step = new GameObject("Step").AddComponent<Stepcontroller_e102w2>();
		step.cam = cam; step.myCollider = Scene.Box("start", new Vector3(0, 3, 0)); step.controller = mgrGo;
		step.successActionItem = new GameObject("story"); step.dialog = Hidden("hint"); step.time = 1;
		// Waits 3.2 s before tapping the start collider, then runs three frames so the manager has
		// started.
		Engine.Run(3.2f);
		Scene.Tap(step.myCollider);
		Engine.Step(3);
		return (gm, im, step);
	}

	/// <summary>
	/// Five rounds of sound input, each of which should make tico dodge. After the last round the
	/// end scene shows and mgrOff is hidden.
	/// </summary>
	[Fact]
	public void job_e102w2_acorn_dodge()
	{
		Scene.Fresh();
		var (gm, im, step) = Acorn102();
		Assert.True(gm.gameObject.activeSelf);
		// At the start the acorn drops straight above tico, with the same x.
		Assert.Equal(im.tico.transform.position.x, gm.acorn.transform.position.x);
		Assert.True(gm.InputSoundscene.activeSelf);
		for (int round = 1; round <= 5; round++)
		{
			im.soundInputOn();
			Engine.Run(0.2f);
			// 0.2 s after input a cutscene is on, tico's collider is off and movement is enabled.
			Assert.Contains(im.cutscene, c => c.activeSelf);
			Assert.False(im.ticocollider.collider.enabled);
			Assert.True(im.GetComponent<e102w2_InputManager>().moveEnable);
			Engine.Run(1.5f);
			// 1.5 s later the acorn is gone and no fail sound played, so the round counts as
			// dodged.
			Assert.False(gm.acorn.activeSelf);
			Assert.False(gm.f_sound.activeSelf);
			// Rounds 1 to 4 wait 1.5 s plus up to 30 frames for the next acorn, expect m_sound,
			// then clear the cutscenes so the next round's check cannot pass on leftovers.
			if (round < 5) { Engine.Run(1.5f); for (int k = 0; k < 30 && !gm.acorn.activeSelf; k++) Engine.Step(); Assert.True(gm.acorn.activeSelf); Assert.True(im.m_sound.activeSelf); foreach (var c in im.cutscene) c.SetActive(false); }
		}
		Engine.Run(0.6f);
		Assert.True(gm.endScene.activeSelf);
		Assert.False(gm.mgrOff.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// With no input the acorn hits tico. Input is then ignored until the acorn comes back.
	/// </summary>
	[Fact]
	public void job_e102w2_acorn_hits_tico()
	{
		Scene.Fresh();
		var (gm, im, step) = Acorn102();
		// One second without input is enough for the hit: fail sound on, acorn and input sound
		// scene off, movement disabled.
		Engine.Run(1f);
		Assert.True(gm.f_sound.activeSelf);
		Assert.False(gm.acorn.activeSelf);
		Assert.False(gm.InputSoundscene.activeSelf);
		Assert.False(im.moveEnable);
		// Input given while in that state brings up no cutscene.
		im.soundInputOn();
		Engine.Run(0.2f);
		Assert.DoesNotContain(im.cutscene, c => c.activeSelf);
		Engine.Run(2f);
		Assert.True(gm.acorn.activeSelf);
		Assert.False(gm.f_sound.activeSelf);
		// a tap on the screen collider starts its action item
		var probe = im.TouchScreenActionItem.AddComponent<ActionProbe>();
		Scene.Tap(Scene.Box("TouchScreenCollider", new Vector3(0, 2, 0)));
		Assert.Equal(1, probe.started);
	}

	/// <summary>
	/// With autoPlay on, the step needs no tap: within 1 s it activates its controller and starts
	/// the story action exactly once.
	/// </summary>
	[Fact]
	public void job_e102w2_story_step_auto_plays_once()
	{
		Scene.Fresh();
		var step = new GameObject("Step").AddComponent<Stepcontroller_e102w2>();
		step.cam = Scene.MainCamera(); step.myCollider = Scene.Box("start", Vector3.zero); step.controller = Hidden("ctrl");
		step.successActionItem = new GameObject("story"); step.dialog = Hidden("hint");
		step.autoPlay = true; step.delayTime = 0.1f; step.replayMode = true;
		var probe = step.successActionItem.AddComponent<ActionProbe>();
		Engine.Run(1f);
		Assert.True(step.controller.activeSelf);
		Assert.Equal(1, probe.started);
	}

	/// <summary>
	/// Builds the finger painter on the camera, a 64 × 64 white base texture, and paper scaled 8 ×
	/// 8 at the origin, so a world point x maps to u = (x + 4) / 8.
	/// </summary>
	static e106_w2_game1_painter Painter106(out GameObject plane)
	{
		var cam = Scene.MainCamera();
		var painter = cam.gameObject.AddComponent<e106_w2_game1_painter>();
		var baseTex = new Texture2D(64, 64, TextureFormat.RGBA32, false);
		baseTex.SetPixels(Enumerable.Repeat(Color.white, 64 * 64).ToArray()); baseTex.Apply();
		plane = new GameObject("paper"); plane.transform.localScale = new Vector3(8, 8, 0.1f);
		plane.AddComponent<MeshCollider>(); plane.AddComponent<MeshRenderer>();
		// Empty link and clear arrays, so only the single paint plane and clear plane take part.
		painter.baseTex = baseTex; painter.obj_PaintPlane = plane; painter.obj_LinkPaintPlanes = new GameObject[0]; painter.obj_ClearPlanes = new GameObject[0];
		painter.clearTex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		painter.obj_ClearPlane = new GameObject("clear"); painter.obj_ClearPlane.AddComponent<MeshRenderer>();
		// Two drawing colours, red then blue; the tests read which one a stroke used from the
		// pixel colour.
		painter.drawColors = new[] { Color.red, Color.blue }; painter.textures = new Texture2D[1];
		painter.brush = new BrushTool_e106 { width = 3 }; painter.eraser = new EraserTool_e106();
		painter.sound_Touch = cam.gameObject.AddComponent<AudioSource>(); painter.sound_Touch.playOnAwake = false;
		// The touch sound's clip is named "scribble", the name checked in Engine.SoundsPlayed.
		painter.sound_Touch.clip = AudioClip.Create("scribble", 44100, 1, 44100, false);
		painter.effect_Touch = new GameObject("sparkle").transform;
		Engine.Step();
		return painter;
	}

	/// <summary>
	/// Nothing is painted before PaintStart. After it, strokes colour the right pixels, play the
	/// sound, spawn the sparkle and replace the clear plane's texture.
	/// </summary>
	[Fact]
	public void job_e106_w2_finger_painting()
	{
		Scene.Fresh();
		var painter = Painter106(out var plane);
		// The paper's texture is a different instance from baseTex, so painting does not change
		// the base.
		var tex = (Texture2D)plane.renderer.material.mainTexture;
		Assert.NotSame(painter.baseTex, tex);
		// The clear plane's first texture is kept to show that painting swaps it for another.
		var firstClear = painter.obj_ClearPlane.renderer.material.mainTexture;
		// before PaintStart nothing is painted
		Engine.Drag(Camera.main.WorldToScreenPoint(new Vector3(-2, 0, 0)), Camera.main.WorldToScreenPoint(new Vector3(2, 0, 0)));
		Assert.Equal(Color.white, tex.GetPixel(32, 32));
		painter.SendMessage("PaintStart");
		// World x -2 to 2 at y 0 maps to u 0.25 to 0.75, which is pixels 16 to 48 on row 32.
		// Pixels 24 and 40 fall inside the stroke and pixel 5 outside it.
		Engine.Drag(Camera.main.WorldToScreenPoint(new Vector3(-2, 0, 0)), Camera.main.WorldToScreenPoint(new Vector3(2, 0, 0)));
		// the press moved to the second colour; the stroke runs from u 0.25 to 0.75 across the middle
		Assert.True(tex.GetPixel(24, 32).b > 0.9f && tex.GetPixel(24, 32).r < 0.2f);
		Assert.True(tex.GetPixel(40, 32).b > 0.9f && tex.GetPixel(40, 32).r < 0.2f);
		// Row 45 is 13 pixels from row 32, well beyond a brush of width 3, so it stays white.
		Assert.Equal(Color.white, tex.GetPixel(32, 45));
		Assert.Equal(Color.white, tex.GetPixel(5, 32));
		Assert.Contains("scribble", Engine.SoundsPlayed);
		Assert.NotNull(GameObject.Find("sparkle(Clone)"));
		Assert.NotSame(firstClear, painter.obj_ClearPlane.renderer.material.mainTexture);
		// y 2 to 2.5 maps to v 0.75 to 0.8125, which is rows 48 to 52. This stroke is red, the
		// first colour again.
		Engine.Drag(Camera.main.WorldToScreenPoint(new Vector3(0, 2, 0)), Camera.main.WorldToScreenPoint(new Vector3(0, 2.5f, 0)));
		Assert.True(tex.GetPixel(32, 48).r > 0.9f && tex.GetPixel(32, 48).b < 0.2f);
		Scene.NoErrors();
	}

	/// <summary>
	/// A stroke that leaves the paper is broken where it left. A paused game paints nothing, and a
	/// texture without alpha is skipped.
	/// </summary>
	[Fact]
	public void job_e106_w2_off_paper_and_paused()
	{
		Scene.Fresh();
		var painter = Painter106(out var plane);
		var tex = (Texture2D)plane.renderer.material.mainTexture;
		painter.SendMessage("PaintStart");
		// a stroke that leaves the paper does not join the old point when it comes back
		Engine.MouseDown(Camera.main.WorldToScreenPoint(new Vector3(-3, -3, 0))); Engine.Step();
		Engine.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(-6, 0, 0))); Engine.Step();
		Engine.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(3, 3, 0))); Engine.Step();
		Engine.MouseUp(); Engine.Step();
		Assert.Equal(Color.white, tex.GetPixel(32, 32));
		Assert.NotEqual(Color.white, tex.GetPixel(56, 56));
		// With timeScale 0 a stroke on row 24 (y -1) leaves white. timeScale is set back to 1
		// before the assert so later steps and tests run normally.
		Time.timeScale = 0;
		Engine.Drag(Camera.main.WorldToScreenPoint(new Vector3(-2, -1, 0)), Camera.main.WorldToScreenPoint(new Vector3(2, -1, 0)));
		Time.timeScale = 1;
		Assert.Equal(Color.white, tex.GetPixel(32, 24));
		// a texture that is not RGBA32/ARGB32 is skipped
		var rgb = new Texture2D(64, 64, TextureFormat.RGB24, false);
		plane.renderer.material.mainTexture = rgb;
		Engine.Drag(Camera.main.WorldToScreenPoint(new Vector3(-2, -1, 0)), Camera.main.WorldToScreenPoint(new Vector3(2, -1, 0)));
		// The RGB24 texture is never drawn on, so the pixel under the stroke still equals the
		// untouched corner pixel.
		Assert.Equal(rgb.GetPixel(32, 24), rgb.GetPixel(0, 0));
		Scene.NoErrors();
	}

	/// <summary>
	/// Creates a meteorite at x -30 and height y with a sphere collider and a non-kinematic body,
	/// aimed at the controller's rocket.
	/// </summary>
	static Meteorite_223C3 Meteor223(GameController_223C3 gc, float y)
	{
		var m = new GameObject("meteor"); m.transform.position = new Vector3(-30, y, 0);
		m.AddComponent<SphereCollider>(); m.AddComponent<Rigidbody>();
		var met = m.AddComponent<Meteorite_223C3>();
		met.rocket = gc.rocket; met.GameController = gc; met.dodgeSound = Hidden("dodge");
		return met;
	}

	/// <summary>
	/// Covers rocket dragging, one meteorite that hits, one that is dodged, and the ending with the
	/// moon, the complete dialog and the gravity change.
	/// </summary>
	[Fact]
	public void job_223c3_rocket_dodges_meteorites()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera(true, 20); cam.transform.position = new Vector3(-40, -9, -10);
		var gc = new GameObject("Game").AddComponent<GameController_223C3>();
		var input = gc.touchInputManager = new GameObject("Input").AddComponent<TouchInput_223C3>();
		input.waitingMessageObject = Waiting(); input.targetCamera = cam;
		// The rocket at x -46 is also the input's move target, so pointer drags move it.
		gc.rocket = input.moveTargetObject = Scene.Box("Big_rocket_001", new Vector3(-46, 0, 0));
		gc.startScrollMap = Hidden("startScroll"); gc.stopScrollMap = Hidden("stopScroll"); gc.createMeteorite = Hidden("spawner");
		gc.successDialog = Hiddens("good", 2); gc.failDialog = Hiddens("fail", 2); gc.completeDialog = Hidden("complete");
		gc.moon = new GameObject("moon"); gc.moonPosition = new GameObject("moonPos").transform; gc.playTime = 8;
		// GoodZone is a trigger at x -56, 100 units tall, so anything passing that x reaches it
		// whatever its height.
		var good = Scene.Box("GoodZone", new Vector3(-56, 0, 0)); good.transform.localScale = new Vector3(1, 100, 10); good.collider.isTrigger = true;
		Engine.Step();
		// StartGame shows the scroll start at once. The meteorite spawner follows within 1.1 s.
		gc.StartGame();
		Assert.True(gc.startScrollMap.activeSelf);
		Engine.Run(1.1f);
		Assert.True(gc.createMeteorite.activeSelf);
		// drag: the rocket follows the pointer's y, x stays at -46, y is clamped to 8
		Engine.MouseDown(Engine.ScreenPointOf(gc.rocket)); Engine.Step();
		Engine.MouseMove(cam.WorldToScreenPoint(new Vector3(-30, 5, 0))); Engine.Step();
		Assert.Equal(new Vector3(-46, 5, 0), gc.rocket.transform.position);
		Engine.MouseMove(cam.WorldToScreenPoint(new Vector3(-30, 10.5f, 0))); Engine.Step();
		Assert.Equal(8f, gc.rocket.transform.position.y);
		// The rocket is brought back to y 0 before release, putting it on the line of the first
		// meteorite.
		Engine.MouseMove(cam.WorldToScreenPoint(new Vector3(-30, 0, 0))); Engine.Step();
		Engine.MouseUp(); Engine.Step();
		// a meteorite on the rocket's line: fail dialog and a shake
		var hit = Meteor223(gc, 0);
		Engine.Run(1.3f);
		Assert.Contains(gc.failDialog, d => d.activeSelf);
		Engine.Run(1f);
		Assert.DoesNotContain(gc.successDialog, d => d.activeSelf);
		// After the shake the rocket is back at x -46 within two decimals.
		Assert.Equal(-46f, gc.rocket.transform.position.x, 2);
		// one that passes 6 units away is dodged: sound, then praise at the good zone
		var miss = Meteor223(gc, -6);
		Engine.Run(1.6f);
		Assert.True(miss.dodgeSound.activeSelf);
		Assert.Contains(gc.successDialog, d => d.activeSelf);
		Engine.Run(3f);
		// The moon ends at (12, -8, -7) and the complete dialog is on.
		Assert.Equal(new Vector3(12, -8, -7), gc.moon.transform.position);
		Assert.True(gc.completeDialog.activeSelf);
		// The game leaves Physics.gravity at (0, -1, 0). It is set back to the usual -9.81 so
		// later tests do not inherit it.
		Assert.Equal(new Vector3(0, -1, 0), Physics.gravity);
		Physics.gravity = new Vector3(0, -9.81f, 0);
		Scene.NoErrors();
	}

	/// <summary>
	/// The two map halves leapfrog: the swap point moves map2 to map1's end, and stopping freezes
	/// the scroll.
	/// </summary>
	[Fact]
	public void job_223c3_scroll_map_leapfrogs()
	{
		Scene.Fresh();
		// A kinematic trigger body, so the scroll object can meet the swap point box.
		var scroll = Scene.Box("scroll", Vector3.zero); scroll.collider.isTrigger = true;
		var body = scroll.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		var map = scroll.AddComponent<ScrollMap_223C3>(); map.speed = 10;
		map.map1 = new GameObject("map1"); map.map2 = new GameObject("map2"); map.map2.transform.position = new Vector3(100, 0, 0);
		// Each map's end point is 20 units along its own map.
		map.map1EndPoint = new GameObject("end1").transform; map.map1EndPoint.parent = map.map1.transform; map.map1EndPoint.localPosition = new Vector3(20, 0, 0);
		map.map2EndPoint = new GameObject("end2").transform; map.map2EndPoint.parent = map.map2.transform; map.map2EndPoint.localPosition = new Vector3(20, 0, 0);
		map.map1Data = Hidden("data");
		// The swap point is a child of map1 at x 3. Its name "c_SwapPoint01" is what makes it a
		// swap point.
		Scene.Box("c_SwapPoint01", new Vector3(3, 0, 0), map.map1.transform);
		Engine.Step();
		map.StartScrollMap();
		Engine.Run(0.5f);
		// Within 0.5 s map2 has been moved to map1's end x, compared to zero decimals.
		Assert.Equal(map.map1EndPoint.position.x, map.map2.transform.position.x, 0);
		map.StopScrollMap();
		float x = map.map1.transform.position.x;
		Engine.Run(0.2f);
		Assert.Equal(x, map.map1.transform.position.x);
		// Gravity is reset here as well, for tests that run after this one.
		Physics.gravity = new Vector3(0, -9.81f, 0);
	}

	/// <summary>
	/// Builds the dragon-foot game: a carpet on three lanes, a dragon foot per lane and left and
	/// right buttons. The first wave is created before the builder returns.
	/// </summary>
	static GameController_227C3 Dragon227C3()
	{
		var cam = Scene.MainCamera();
		var gc = new GameObject("Game").AddComponent<GameController_227C3>();
		gc.targetCamera = cam; gc.CameraWrap = new GameObject("wrap");
		gc.doraCarpet = Scene.Box("carpet", Vector3.zero); gc.doraCarpet.collider.isTrigger = true;
		// The carpet is a kinematic trigger, so it meets the feet through trigger events.
		var body = gc.doraCarpet.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		var carpet = gc.doraCarpet.AddComponent<Carpet_227C3>(); carpet.gameController = gc; carpet.wrongAni = Hidden("wrongAni");
		// Lanes at x -2, 0 and 2, so lane index = x / 2 + 1.
		gc.doraPosition = Enumerable.Range(0, 3).Select(i => { var t = new GameObject("lane" + i).transform; t.position = new Vector3(i * 2 - 2, 0, 0); return t; }).ToArray();
		var core = new GameObject("cameraCore").AddComponent<Camera>();
		gc.dragonFoot = Enumerable.Range(0, 3).Select(i =>
		{
			// Each foot template sits over its lane at z 6 and is deactivated. Active feet are
			// clones named "dragonFoot" + lane + "(Clone)".
			var f = new GameObject("dragonFoot" + i); f.transform.position = new Vector3(i * 2 - 2, 0, 6);
			var df = f.AddComponent<DragonFoot_227C3>();
			df.gameController = gc; df.timeSpeed = 1; df.cameraCore = core; df.footSound = Hidden("stomp"); df.footEffect = Hidden("dust");
			df.shadow = Hidden("shadow"); df.shadow.transform.parent = f.transform; df.shadow.AddComponent<MeshRenderer>();
			df.foot = Scene.Box("foot", Vector3.zero, f.transform); df.foot.transform.localPosition = new Vector3(0, 0, 2.27f);
			f.SetActive(false);
			return f;
		}).ToArray();
		// completeCount 3: the end scene is expected after three dodged waves.
		gc.dialogFail = Hiddens("fail", 2); gc.dialogSuccess = Hiddens("good", 2); gc.effectFail = Hidden("effectFail"); gc.completeCount = 3; gc.endScene = Hidden("end");
		foreach (var (name, x) in new[] { ("LeftButton", -3f), ("RightButton", 3f) })
		{
			var b = Scene.Box(name, new Vector3(x, -3, -5)); b.AddComponent<MeshRenderer>();
			var ui = b.AddComponent<UiButton_227C3>(); ui.gameController = gc;
		}
		Engine.Step();
		gc.EnableTouchInput();
		gc.CreateDragonFoot();
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Returns the first lane without a foot clone. First throws if all three lanes are stomped.
	/// </summary>
	static int BlankLane227C3() { return Enumerable.Range(0, 3).First(i => GameObject.Find("dragonFoot" + i + "(Clone)") == null); }

	/// <summary>
	/// For three waves the carpet moves into the empty lane. After the end it returns to the middle
	/// lane and the feet are cleared.
	/// </summary>
	[Fact]
	public void job_227c3_dodge_dragon_feet()
	{
		Scene.Fresh();
		var gc = Dragon227C3();
		for (int wave = 0; wave < 3; wave++)
		{
			// Turns the carpet's x back into a lane: x -2 gives 0, x 0 gives 1, x 2 gives 2.
			int blank = BlankLane227C3(), now = Mathf.RoundToInt(gc.doraCarpet.transform.position.x / 2 + 1);
			// The empty lane is never more than one lane away, so one button tap always reaches
			// it.
			Assert.True(Mathf.Abs(blank - now) <= 1);
			if (blank != now)
			{
				Scene.Tap(GameObject.Find(blank < now ? "LeftButton" : "RightButton"));
				Assert.Equal(1f, GameObject.Find(blank < now ? "LeftButton" : "RightButton").renderer.material.color.a);
			}
			// 1.2 s later the carpet is exactly on the empty lane and a success dialog shows.
			// Dialogs are cleared so each wave's check stands alone.
			Engine.Run(1.2f);
			Assert.Equal(gc.doraPosition[blank].position, gc.doraCarpet.transform.position);
			Assert.Contains(gc.dialogSuccess, d => d.activeSelf);
			foreach (var d in gc.dialogSuccess) d.SetActive(false);
			Engine.Run(0.85f);
		}
		Assert.True(gc.endScene.activeSelf);
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Engine.Run(1f);
		// One second after the end the carpet is back on lane 1 and the lane-0 foot clone is gone.
		Assert.Equal(gc.doraPosition[1].position, gc.doraCarpet.transform.position);
		Assert.Null(GameObject.Find("dragonFoot0(Clone)"));
		Scene.NoErrors();
	}

	/// <summary>
	/// A carpet left under a foot fails, shows the fail effect and wrong animation, then is moved
	/// to the safe lane.
	/// </summary>
	[Fact]
	public void job_227c3_stomped_carpet_moves_to_safe_lane()
	{
		Scene.Fresh();
		var gc = Dragon227C3();
		int blank = BlankLane227C3();
		// The carpet starts on lane 1. If lane 1 is the safe one, it is moved left first so that
		// it sits under a foot.
		if (blank == 1) { Scene.Tap(GameObject.Find("LeftButton")); Engine.Run(0.6f); }
		Engine.Run(1.1f);
		Assert.Contains(gc.dialogFail, d => d.activeSelf);
		Assert.True(gc.effectFail.activeSelf);
		Assert.True(gc.doraCarpet.GetComponent<Carpet_227C3>().wrongAni.activeSelf);
		Assert.DoesNotContain(gc.dialogSuccess, d => d.activeSelf);
		Engine.Run(1f);
		// One second after the fail the effect is off and the carpet stands on the lane that was
		// empty.
		Assert.False(gc.effectFail.activeSelf);
		Assert.Equal(gc.doraPosition[blank].position, gc.doraCarpet.transform.position);
	}

	/// <summary>
	/// Builds the river ride: a hero at height heroY carrying the carpet trigger, a face with four
	/// materials, the scrolling river and an obstacle creator.
	/// </summary>
	static GameController_227C2 River227C2(float heroY, out Create_227C2 create)
	{
		Scene.MainCamera();
		var gc = new GameObject("Game").AddComponent<GameController_227C2>();
		gc.hero = new GameObject("hero"); gc.hero.transform.position = new Vector3(0, heroY, 0);
		var carpet = Scene.Box("npc_carpet", Vector3.zero, gc.hero.transform); carpet.transform.localPosition = Vector3.zero; carpet.collider.isTrigger = true;
		var face = new GameObject("face"); face.AddComponent<MeshRenderer>();
		gc.faceAnimaiton = face.AddComponent<FaceAnimation_227C2>();
		// Four face materials named "face0" to "face3"; the tests read the current one by
		// sharedMaterial.name.
		gc.faceAnimaiton.face = Enumerable.Range(0, 4).Select(i => new Material(Shader.Find("Diffuse")) { name = "face" + i }).ToArray();
		gc.sMap = new GameObject("river").AddComponent<ScrollMap_222C1>();
		gc.sMap.map1 = new GameObject("map1"); gc.sMap.map2 = new GameObject("map2");
		gc.waitMessage = Waiting();
		gc.dialogSuccess = Hiddens("good", 2); gc.dialogFailUpstream = Hiddens("upstream", 3); gc.dialogFailWaterbomb = Hiddens("bomb", 2); gc.dialogFailRock = Hiddens("rock", 3); gc.dialogHot = Hidden("hot");
		// The upstream obstacle starts far away at (50, 50), so nothing touches it until the
		// creator places it.
		var upstream = new GameObject("upstream"); upstream.transform.position = new Vector3(50, 50, 0);
		upstream.AddComponent<SphereCollider>(); var body = upstream.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		var move = upstream.AddComponent<Move_227C2>(); move.GameController = gc; move.speed = 7;
		create = new GameObject("Create").AddComponent<Create_227C2>();
		// Start height is 1 for a hero below 1.5 and 0.3 otherwise. Both tests pass 2 or 2.4, so
		// obstacles start at y 0.3.
		create.startPoint = new GameObject("start").transform; create.startPoint.position = new Vector3(5, heroY < 1.5f ? 1 : 0.3f, 0);
		// One obstacle object fills all three entries. After completeCount 2 obstacles the ending
		// scene is expected.
		create.obstacle = new[] { upstream, upstream, upstream }; create.soundCreate = Hiddens("splash", 3); create.endingScene = Hidden("ending"); create.completeCount = 2;
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Covers drifting down, the lift from clicks, the hot dialog when low, and two upstream hits
	/// ending the ride.
	/// </summary>
	[Fact]
	public void job_227c2_carpet_river_ride()
	{
		Scene.Fresh();
		var gc = River227C2(2, out var create);
		// After 1 s the hero has sunk to about 1.75, the river runs at speed 5 and map1 has
		// scrolled past x -4.
		gc.EnablePlayMode(); gc.EnableTouchListener();
		Engine.Run(1f);
		Assert.Equal(1.75f, gc.hero.transform.position.y, 1);
		Assert.Equal(5f, gc.sMap.speed);
		Assert.True(gc.sMap.map1.transform.position.x < -4f);
		// Two clicks lift the hero to about 2.2 within 0.4 s.
		Engine.Click(new Vector2(500, 300));
		Engine.Click(new Vector2(500, 300));
		Engine.Run(0.4f);
		Assert.Equal(2.2f, gc.hero.transform.position.y, 1);
		// Five seconds without input bring the hero down to 1, show the hot dialog and slow the
		// river to 2.
		Engine.Run(5f);
		Assert.Equal(1f, gc.hero.transform.position.y);
		Assert.True(gc.dialogHot.activeSelf);
		Assert.Equal(2f, gc.sMap.speed);
		create.StartCreateObstacle();
		Engine.Run(3.5f);
		// The first upstream hit shows dialog 0 only. A later hit shows dialog 1 or 2, and with
		// that the ending scene is on.
		Assert.True(gc.dialogFailUpstream[0].activeSelf);
		Assert.False(gc.dialogFailUpstream[1].activeSelf || gc.dialogFailUpstream[2].activeSelf);
		Engine.Run(3.5f);
		Assert.True(gc.dialogFailUpstream[1].activeSelf || gc.dialogFailUpstream[2].activeSelf);
		Assert.True(create.endingScene.activeSelf);
		Assert.Contains(create.soundCreate, o => o.activeSelf);
		Engine.Run(1f);
		// Once the ride ends no object tagged "UFO" is left.
		Assert.Empty(GameObject.FindGameObjectsWithTag("UFO"));
		Scene.NoErrors();
	}

	/// <summary>
	/// A hero high enough to pass over the obstacle gets praise, shown once with a happy face, then
	/// the neutral face. Rocks are checked after.
	/// </summary>
	[Fact]
	public void job_227c2_hop_over_is_praised_once()
	{
		Scene.Fresh();
		var gc = River227C2(2.4f, out var create);
		// The success collider sits at y 0.3, the obstacles' start height, 1 unit left of the
		// hero.
		Scene.Box("isSuccessCollider", new Vector3(-1, 0.3f, 0)).collider.isTrigger = true;
		create.StartCreateObstacle();
		// Dialog 1 and face "face1" after 3.4 s, with no upstream fail; 0.6 s later the face is
		// back to "face0".
		Engine.Run(3.4f);
		Assert.True(gc.dialogSuccess[1].activeSelf);
		Assert.Equal("face1", gc.faceAnimaiton.renderer.sharedMaterial.name);
		Assert.DoesNotContain(gc.dialogFailUpstream, d => d.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal("face0", gc.faceAnimaiton.renderer.sharedMaterial.name);
		// rocks: the first hit shows rock dialog 0, later ones a random other one and a sad face; the rock bursts
		for (int n = 0; n < 2; n++)
		{
			var rock = new GameObject("rock" + n); var move = rock.AddComponent<MoveRock_227C2>();
			move.core = new GameObject("core"); move.rockCube = new GameObject("cube"); move.rockBoom = Hidden("boom");
			// The rock core starts 3 to the right and is moved onto the hero after one frame, so
			// the hit comes from a change of position.
			var core = new GameObject("rockCore"); core.transform.position = gc.hero.transform.position + Vector3.right * 3;
			core.AddComponent<SphereCollider>(); var body = core.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
			var rc = core.AddComponent<RockCore_227C3>(); rc.GameController = gc; rc.parentObject = rock; rc.rockCube = new GameObject("rc"); rc.rockBoom = Hidden("rb"); rc.soundCreate = new GameObject("rs");
			Engine.Step();
			core.transform.position = gc.hero.transform.position;
			Engine.Step(2);
			// The hit shows the burst, hides the cube, leaves the sound object off and disables
			// the core's collider.
			Assert.True(move.rockBoom.activeSelf && !move.rockCube.activeSelf && !rc.soundCreate.activeSelf);
			Assert.False(core.GetComponent<SphereCollider>().enabled);
		}
		Assert.True(gc.dialogFailRock[0].activeSelf);
		Assert.True(gc.dialogFailRock[1].activeSelf || gc.dialogFailRock[2].activeSelf);
		Assert.Equal("face2", gc.faceAnimaiton.renderer.sharedMaterial.name);
	}

	/// <summary>
	/// Builds the food game: three scoops and three fillings in two rows, the ice cream and
	/// sandwich stacks, and six rounds of make objects. The first question is created before the
	/// builder returns.
	/// </summary>
	static GameController_223C1 Food223C1()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_223C1>();
		gc.touchController = Touch(go, cam); gc.touchController.dragFeedback = true;
		gc.waitingMessageObject = Waiting();
		gc.successPoint = new GameObject("successPoint").transform; gc.successPoint.position = new Vector3(0, 2, 0);
		// Points stacked 0.3 apart in y, starting at (x, y).
		Transform[] Points(string n, int count, float x, float y) => Enumerable.Range(0, count).Select(i => { var t = new GameObject(n + i).transform; t.position = new Vector3(x, y + i * 0.3f, 0); return t; }).ToArray();
		GameObject[] Items(string[] names, float y) => names.Select((n, i) =>
		{
			// An item's number is its index, and it sits at x -3, -1 or 1 in its row.
			var item = Scene.Box(n, new Vector3(-3 + i * 2, y, 0)).AddComponent<Item_223C1>();
			item.number = i; item.gameController = go; item.moveTime = 0.2f;
			return item.gameObject;
		}).ToArray();
		// Scoops are at y -3 and fillings at y -1.5; AtBase223C1 tells the rows apart by y < -2.
		var scoops = Items(new[] { "vanilla", "choco", "berry" }, -3);
		var fillings = Items(new[] { "ham", "cheese", "lettuce" }, -1.5f);
		gc.iceCreamObject = new GameObject("IceCream").AddComponent<IceCream_223C1>();
		gc.iceCreamObject.demoItem = scoops.Select(o => Hidden("demo" + o.name)).ToArray();
		gc.iceCreamObject.demoPoint = Points("iceDemo", 3, 4, 0); gc.iceCreamObject.stackPoint = Points("iceStack", 4, 0, 3);
		gc.sandwithObject = new GameObject("Sandwich").AddComponent<Sandwich_223C1>();
		gc.sandwithObject.demoItem = fillings.Select(o => Hidden("demo" + o.name)).ToArray();
		gc.sandwithObject.demoPoint = Points("sandDemo", 3, 4, 0); gc.sandwithObject.stackPoint = Points("sandStack", 4, 0, 3);
		gc.successDialog = Hiddens("good", 2); gc.sandwithSuccessDialog = Hidden("sandGood"); gc.iceCreamSuccessDialog = Hidden("iceGood");
		gc.levelSuccessDialog = Hidden("level"); gc.failDialog = Hiddens("fail", 2); gc.completeDialog = Hidden("complete");
		// Six make objects, one per round. Odd rounds (1, 3, 5) get a "BreadUP" child; these are
		// the sandwich rounds.
		gc.makeObject = Enumerable.Range(0, 6).Select(i => { var m = Hidden("make" + i); m.transform.position = new Vector3(0, 0.58f, 0); return m; }).ToArray();
		foreach (var m in gc.makeObject.Where((m, i) => i % 2 == 1)) new GameObject("BreadUP").transform.parent = m.transform;
		gc.iceCreamShadow = Hidden("iceShadow"); gc.hamShadow = Hidden("hamShadow"); gc.cheeseShadow = Hidden("cheeseShadow"); gc.lettuceShadow = Hidden("lettuceShadow");
		Engine.Step();
		gc.CreateQuestion();
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Finds an item with the given number that is unparented, enabled and in the right row. `(y
	/// &lt; -2) != sandwich` picks the scoop row when sandwich is false and the filling row when it
	/// is true.
	/// </summary>
	static GameObject AtBase223C1(int number, bool sandwich)
	{
		return Object.FindObjectsOfType(typeof(Item_223C1)).Cast<Item_223C1>()
			.First(i => i.GetNumber() == number && i.transform.parent == null && i.collider.enabled && (i.transform.position.y < -2) != sandwich).gameObject;
	}

	/// <summary>
	/// Six rounds alternate ice cream (even) and sandwich (odd) with 2, 2, 2, 3, 3, 3 items. Each
	/// item is dragged to the success point in the asked order.
	/// </summary>
	[Fact]
	public void job_223c1_ice_creams_and_sandwiches()
	{
		Scene.Fresh();
		var gc = Food223C1();
		int[] counts = { 2, 2, 2, 3, 3, 3 };
		for (int round = 0; round < 6; round++)
		{
			bool sandwich = round % 2 == 1;
			Assert.Equal(sandwich, gc.sandwithObject.gameObject.activeSelf);
			Assert.True(gc.makeObject[round].activeSelf);
			for (int step = 0; step < counts[round]; step++)
			{
				int want = sandwich ? gc.sandwithObject.GetGoodQuestion(step) : gc.iceCreamObject.GetGoodQuestion(step);
				var item = AtBase223C1(want, sandwich);
				Vector3 home = item.transform.position;
				// The drop moves the item under the round's make object. Another item with the
				// same number is then at the old place, so the row refills.
				DragTo(item, gc.successPoint.position);
				Assert.True((sandwich ? gc.sandwithSuccessDialog : gc.iceCreamSuccessDialog).activeSelf);
				Assert.Equal(gc.makeObject[round].transform, item.transform.parent);
				Assert.Equal(home, AtBase223C1(want, sandwich).transform.position);
				Engine.Run(0.5f);
				// Half a second later the item is on stackPoint[step] within 0.001.
				Assert.True(Vector3.Distance((sandwich ? gc.sandwithObject.stackPoint : gc.iceCreamObject.stackPoint)[step].position, item.transform.position) < 0.001f);
			}
			Assert.True(gc.levelSuccessDialog.activeSelf);
			gc.levelSuccessDialog.SetActive(false);
			Engine.Run(1.2f);
			// Sandwich rounds before the last hide their make object after 1.2 s. The final one
			// stays, with BreadUP on stack point 3.
			if (sandwich && round < 5) Assert.False(gc.makeObject[round].activeSelf);
		}
		Assert.True(gc.completeDialog.activeSelf);
		Assert.True(gc.makeObject[5].activeSelf);
		Assert.True(Vector3.Distance(gc.sandwithObject.stackPoint[3].position, gc.makeObject[5].transform.Find("BreadUP").position) < 0.001f);
		Assert.DoesNotContain(gc.failDialog, d => d.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// A wrong item fails even on the success point, and the right item fails away from it. Both go
	/// back.
	/// </summary>
	[Fact]
	public void job_223c1_wrong_item_or_place_goes_back()
	{
		Scene.Fresh();
		var gc = Food223C1();
		int want = gc.iceCreamObject.GetGoodQuestion(0);
		// (want + 1) % 3 is another scoop, e.g. want 2 gives 0.
		var wrong = AtBase223C1((want + 1) % 3, false);
		Vector3 home = wrong.transform.position;
		Engine.MouseDown(Engine.ScreenPointOf(wrong)); Engine.Step();
		Engine.MouseMove(Camera.main.WorldToScreenPoint(gc.successPoint.position)); Engine.Step(2);
		// While held over the success point the ice cream shadow shows at stackPoint[0]. Releasing
		// hides it and raises the fail dialog.
		Assert.True(gc.iceCreamShadow.activeSelf);
		Assert.Equal(gc.iceCreamObject.stackPoint[0].position, gc.iceCreamShadow.transform.position);
		Engine.MouseUp(); Engine.Step();
		Assert.False(gc.iceCreamShadow.activeSelf);
		Assert.Contains(gc.failDialog, d => d.activeSelf);
		Engine.Run(0.5f);
		Assert.Equal(home, wrong.transform.position);
		foreach (var d in gc.failDialog) d.SetActive(false);
		var right = AtBase223C1(want, false);
		// (2, 0) is away from the success point at (0, 2), so even the right scoop fails there.
		// Its collider is on again after 0.5 s.
		DragTo(right, new Vector3(2, 0, 0));
		Assert.Contains(gc.failDialog, d => d.activeSelf);
		Assert.False(gc.iceCreamSuccessDialog.activeSelf);
		Engine.Run(0.5f);
		Assert.True(right.collider.enabled);
	}

	/// <summary>
	/// Stars must be torn in index order. An idle hint appears after 10 s, and a drag across the
	/// last two finishes the sub stage.
	/// </summary>
	[Fact]
	public void job_242c1_tear_along_the_stars()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera();
		var st = new GameObject("Stage2").AddComponent<Stage2Controller_242C1>();
		st.targetCamera = cam; st.subStage = Hiddens("sub", 2); st.subStageFinish = Hiddens("finish", 2); st.guideStarCount = new int[2];
		st.pieceOfPaper = new[] { new GameObject("paper0"), new GameObject("paper1") };
		st.soundRip = Hidden("rip"); st.soundRipMove = Hidden("ripMove"); st.nextStage = Hidden("next");
		st.guideStarParent = new Transform[2]; st.waitingManager = new GameObject[2];
		for (int k = 0; k < 2; k++)
		{
			st.guideStarParent[k] = new GameObject("stars" + k).transform; st.guideStarParent[k].parent = st.subStage[k].transform;
			// Three stars per sub stage with index 1 to 3 at x -1.5, 0 and 1.5; child order
			// matches index order.
			for (int i = 1; i <= 3; i++) Scene.Box("guide_star", new Vector3(i * 1.5f - 3, 0, 0), st.guideStarParent[k]).AddComponent<GuideStarItem_242C1>().index = i;
			var wm = new GameObject("wait" + k).AddComponent<WaitingManager_242C1>();
			wm.waitingMessageDialog = Hiddens("waitDialog", 1); wm.guideHand = Hidden("hand" + k); wm.guideStarParent = st.guideStarParent[k];
			st.waitingManager[k] = wm.gameObject;
		}
		Engine.Step();
		// One frame is enough for sub stage 0 and the rip sound to show and for the star count of
		// 3 to be set.
		Assert.True(st.subStage[0].activeSelf && st.soundRip.activeSelf);
		Assert.Equal(3, st.guideStarCount[0]);
		st.EnableTouch();
		var stars = Enumerable.Range(0, 3).Select(i => st.guideStarParent[0].GetChild(i).gameObject).ToArray();
		// stars[1] has index 2. Tapped before index 1 it stays, so out-of-order taps are ignored.
		Scene.Tap(stars[1]);
		Assert.True(stars[1].activeSelf);
		// Index 1 then disappears, plays the rip-move sound and moves paper0 left of x 0 within
		// 0.2 s.
		Scene.Tap(stars[0]);
		Assert.False(stars[0].activeSelf);
		Assert.True(st.soundRipMove.activeSelf);
		Engine.Run(0.2f);
		Assert.True(st.pieceOfPaper[0].transform.position.x < 0);
		// idle 10 s: a dialog, and the hand walks the stars left from the next one
		var wm0 = st.waitingManager[0].GetComponent<WaitingManager_242C1>();
		Engine.Run(10f);
		Assert.True(wm0.waitingMessageDialog[0].activeSelf);
		Assert.True(wm0.guideHand.activeSelf);
		Engine.Run(0.7f);
		Assert.False(wm0.guideHand.activeSelf);
		Assert.Equal(stars[2].transform.position, wm0.guideHand.transform.position);
		// A drag from the second star across the third clears both and shows the finish for sub
		// stage 0.
		Engine.MouseDown(Engine.ScreenPointOf(stars[1])); Engine.Step();
		Engine.MouseMove(Engine.ScreenPointOf(stars[2])); Engine.Step();
		Engine.MouseUp(); Engine.Step();
		Assert.False(stars[1].activeSelf || stars[2].activeSelf);
		Assert.True(st.subStageFinish[0].activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds the house decoration stage: a wall rectangle, two roof triangles, one paper slot and
	/// a check button.
	/// </summary>
	static Stage3Controller_242C1 House242C1()
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Stage3");
		var st = go.AddComponent<Stage3Controller_242C1>();
		st.touchController = Touch(go, cam); st.touchController.dragFeedback = true;
		st.waitingMessageObject = Waiting();
		st.paperHouseWall = new GameObject("wall"); st.paperHouseRoof = new GameObject("roof");
		Transform At(string n, float x, float y) { var t = new GameObject(n).transform; t.position = new Vector3(x, y, 0); return t; }
		// The wall spans (-2, -2) to (2, 0).
		st.wallLeftDown = At("wallLD", -2, -2); st.wallRightTop = At("wallRT", 2, 0);
		st.roofLeftCenter = At("roofLC", -1, 0.5f); st.roofRightCenter = At("roofRC", 1, 0.5f);
		// Left roof triangle (-2, 0), (0, 0), (0, 2); the right one mirrors it at x 2.
		st.roofLeftPoint = new[] { At("rl0", -2, 0), At("rl1", 0, 0), At("rl2", 0, 2) };
		st.roofRightPoint = new[] { At("rr0", 2, 0), At("rr1", 0, 0), At("rr2", 0, 2) };
		st.makeWallObject = new GameObject("makeWall").transform; st.makeRoofObject = new GameObject("makeRoof").transform;
		st.endStage = Hidden("endStage"); st.soundPaste = Hidden("paste"); st.soundFail = Hidden("fail"); st.soundSelect = Hidden("select"); st.soundButton = Hidden("button");
		var sm = st.slotManager = new GameObject("Slots").AddComponent<SlotManager_242C1>();
		var prefab = Scene.Box("colorPaper", Vector3.zero); prefab.transform.localScale = Vector3.one * 0.5f;
		var paper = prefab.AddComponent<Stage3Paper_242C1>(); paper.decoScale = Vector3.one * 0.4f; paper.moveSpeed = 0.1f; paper.scaleSpeed = 0.1f;
		// The paper template is half size and inactive. Pieces in the slot are clones named
		// "colorPaper(Clone)".
		prefab.SetActive(false);
		sm.paperPrefab = new[] { prefab }; sm.slot = new[] { At("slot0", 3.5f, -3.5f) };
		Scene.Box("check_Button", new Vector3(-4, 3.5f, 0));
		Engine.Step();
		return st;
	}

	/// <summary>
	/// Finds the enabled, unparented paper right of x 3, the one waiting in the slot at (3.5,
	/// -3.5).
	/// </summary>
	static GameObject SlotPaper242C1() { return Object.FindObjectsOfType(typeof(Stage3Paper_242C1)).Cast<Stage3Paper_242C1>().First(p => p.transform.parent == null && p.collider.enabled && p.transform.position.x > 3).gameObject; }

	/// <summary>
	/// Wall and roof pieces attach to their parents. The check button only ends the stage once
	/// there are enough pieces, which here is 11.
	/// </summary>
	[Fact]
	public void job_242c1_decorate_the_house()
	{
		Scene.Fresh();
		var st = House242C1();
		var paper = SlotPaper242C1();
		Assert.Equal("colorPaper(Clone)", paper.name);
		Engine.MouseDown(Engine.ScreenPointOf(paper)); Engine.Step();
		Assert.True(st.soundSelect.activeSelf);
		// Hovering over the wall at (-1, -1) grows it to 1.02; releasing sets it back to 1 and
		// pastes the piece under makeWallObject.
		Engine.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(-1, -1, 0))); Engine.Step(2);
		Assert.Equal(1.02f, st.paperHouseWall.transform.localScale.x, 3);
		Engine.MouseUp(); Engine.Step();
		Assert.Equal(1f, st.paperHouseWall.transform.localScale.x, 3);
		Assert.Equal(st.makeWallObject, paper.transform.parent);
		Assert.True(st.soundPaste.activeSelf);
		Engine.Run(0.3f);
		Assert.Equal(6.53f, paper.transform.position.z, 2);
		// a roof piece tilts toward its side
		var roofPaper = SlotPaper242C1();
		// (-0.5, 0.5) lies inside the left triangle, so the piece joins the roof with look target
		// 0.
		DragTo(roofPaper, new Vector3(-0.5f, 0.5f, 0));
		Assert.Equal(st.makeRoofObject, roofPaper.transform.parent);
		Assert.Equal(0, roofPaper.GetComponent<Stage3Paper_242C1>().lookTargetNumber);
		// With two pieces the check button does not end the stage.
		Scene.Tap(GameObject.Find("check_Button"));
		Assert.False(st.endStage.activeSelf);
		// Nine more wall pieces along y -1.5, x -1.5 to 0.9. The check then succeeds and the
		// button is destroyed.
		for (int i = 0; i < 9; i++) { DragTo(SlotPaper242C1(), new Vector3(-1.5f + i * 0.3f, -1.5f, 0)); Engine.Run(0.3f); }
		Scene.Tap(GameObject.Find("check_Button"));
		Assert.True(st.endStage.activeSelf);
		Assert.Null(GameObject.Find("check_Button"));
		Assert.Equal(11, st.makeWallObject.childCount + st.makeRoofObject.childCount);
		Scene.NoErrors();
	}

	/// <summary>
	/// Pieces dropped off the house go home to the slot, and the extra piece grown in the slot is
	/// removed.
	/// </summary>
	[Fact]
	public void job_242c1_paper_off_the_house_goes_home()
	{
		Scene.Fresh();
		var st = House242C1();
		var paper = SlotPaper242C1();
		DragTo(paper, new Vector3(-3, -3, 0));
		Assert.True(st.soundFail.activeSelf);
		Engine.Run(0.3f);
		// After the fail the piece is back at the slot position within 0.3 s, touchable again.
		Assert.Equal(new Vector3(3.5f, -3.5f, 0), paper.transform.position);
		Assert.True(paper.collider.enabled);
		// the spare grown in its slot is gone again
		Engine.Step();
		Assert.Single(Object.FindObjectsOfType(typeof(Stage3Paper_242C1)).Cast<Stage3Paper_242C1>(), p => p.gameObject.activeSelf);
		// above the wall but outside the roof triangles
		DragTo(paper, new Vector3(-1.9f, 1.8f, 0));
		Assert.Null(paper.transform.parent);
		Assert.Equal(-1, paper.GetComponent<Stage3Paper_242C1>().lookTargetNumber);
	}

	/// <summary>
	/// Opening the left door, then the right door, ends the stage. The trigger part needs four
	/// strokes.
	/// </summary>
	[Fact]
	public void job_242c1_open_the_doors_and_draw()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera();
		var go = new GameObject("Stage4");
		var st = go.AddComponent<Stage4Controller_242C1>();
		st.touchController = Touch(go, cam); st.waitingMessageObject = Waiting();
		st.leftDoor = Scene.Box("paper_door_center_L", new Vector3(-1, 0, 0)); st.rightDoor = Scene.Box("paper_door_center_R", new Vector3(1, 0, 0));
		st.endScene = Hidden("end"); st.soundDoor = Hidden("door"); st.guideHand = Hiddens("hand", 2);
		Engine.Step();
		// Touch is off while the door swings. After 1.2 s the door is at z 185 and touch is back
		// on.
		Scene.Tap(st.leftDoor);
		Assert.False(st.touchController.isTouchEnable);
		Engine.Run(1.2f);
		Assert.Equal(185f, st.leftDoor.transform.eulerAngles.z, 1);
		Assert.True(st.touchController.isTouchEnable);
		Assert.False(st.endScene.activeSelf);
		// With the left door open the waiting guide shows only the right door's hand.
		st.ShowWaitiongGuide();
		Assert.True(st.guideHand[1].activeSelf && !st.guideHand[0].activeSelf);
		// touch went off while the first door was still held, so that hold ends with the next tap
		Scene.Tap(st.rightDoor);
		Assert.False(st.soundDoor.activeSelf && st.rightDoor.collider.enabled == false);
		// The tap after that finishes the right door, and the end scene shows 1.2 s later.
		Scene.Tap(st.rightDoor);
		Engine.Run(1.2f);
		Assert.True(st.endScene.activeSelf);
		// the drawing: four strokes reach the trigger
		var trig = Scene.Box("drawTrigger", new Vector3(10, 0, 0)); trig.collider.isTrigger = true;
		var t = trig.AddComponent<Trigger_242C1>(); t.completeScene = Hidden("complete"); t.alphaTextureObject = new GameObject("alpha");
		var body = trig.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		// Four stroke colliders start at x 20 to 23, away from the trigger at x 10. Three are
		// moved onto it first.
		var strokes = Enumerable.Range(0, 4).Select(i => { var d = new GameObject("drawColl"); d.transform.position = new Vector3(20 + i, 0, 0); d.AddComponent<SphereCollider>(); return d; }).ToArray();
		for (int i = 0; i < 3; i++) strokes[i].transform.position = new Vector3(10, 0, 0);
		Engine.Step(2);
		// Three strokes are not enough for the complete scene, but the first one has already been
		// hidden.
		Assert.False(t.completeScene.activeSelf);
		Assert.False(strokes[0].activeSelf);
		strokes[3].transform.position = new Vector3(10, 0, 0);
		Engine.Step(2);
		// The fourth stroke shows the complete scene and hides the alpha texture object.
		Assert.True(t.completeScene.activeSelf);
		Assert.False(t.alphaTextureObject.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// Builds the dress game in six stages: dress, lace, jewel, plume, sticker and perfume. It
	/// includes the guide lines, check button and perfume positions it reads.
	/// </summary>
	static GameController_210C3 Dress210C3()
	{
		var cam = Scene.MainCamera(true, 2.1f);
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_210C3>();
		gc.touchController = Touch(go, cam);
		// Dress and lace offer two choices each, and the other stages one item. An item's id is
		// its index.
		string[][] items = { new[] { "dress", "dress" }, new[] { "lace", "lace" }, new[] { "jewel" }, new[] { "plume" }, new[] { "sticker" }, new[] { "perfume" } };
		gc.stage = items.Select((names, k) =>
		{
			var st = new GameObject("stage" + k);
			for (int i = 0; i < names.Length; i++)
			{
				// Items sit at x 1.3, stepping down 0.5 from y -0.3, at 0.4 scale.
				var item = Scene.Box(names[i], new Vector3(1.3f, -0.3f - i * 0.5f, 0), st.transform);
				item.transform.localScale = Vector3.one * 0.4f;
				item.AddComponent<ItemController_210C3>().id = i;
			}
			st.SetActive(false);
			return st;
		}).ToArray();
		// Stages are built inactive and all switched on afterwards.
		foreach (var st in gc.stage) st.SetActive(true);
		gc.feedback = Hiddens("feedback", 2); gc.dressObject = Hiddens("dressOn", 2); gc.laceObject = Hiddens("laceOn", 2);
		gc.weMakeDaisyDress = new GameObject("daisyMade"); gc.daisyDress = Hidden("daisyDress"); gc.daisyBefore = new GameObject("daisyBefore"); gc.effectDress = Hidden("effectDress");
		gc.pointDress = new GameObject("pointDress").transform;
		gc.question = Hiddens("question", 6); gc.guideHand = Hiddens("guide", 6); gc.backPlane = new GameObject("back");
		Transform At(string n, float x, float y) { var t = new GameObject(n).transform; t.position = new Vector3(x, y, 0); return t; }
		// line01 runs from (-0.5, 0.5) to (0.8, -0.5) across the dress; line02 is placed far from
		// the play area.
		gc.line01 = new[] { At("l0", -0.5f, 0.5f), At("l1", 0.8f, -0.5f) }; gc.line02 = new[] { At("m0", 10, 10), At("m1", 11, 11) };
		gc.centerPoint = At("center", 0.15f, 0);
		gc.checkButton = Hidden("check_Button"); gc.checkButton.transform.position = new Vector3(-0.5f, -0.9f, 0); gc.checkButton.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
		gc.wearPerfumePosition = new[] { At("w0", 0, 0), At("w1", 0.2f, 0), At("w2", 0.4f, 0) };
		gc.perfumeFeedback = Hiddens("perfumeFb", 1); gc.perfumeEffect = Hiddens("perfumeFx", 3); gc.completePerfume = Hidden("completePerfume");
		gc.cameraCenterPosition = At("camCenter", 0.5f, 0);
		gc.guideLine = new GameObject("guideLine").transform;
		// Two guide-line children with LineRenderers; the tests read child 0's start colour.
		for (int i = 0; i < 2; i++) { var l = new GameObject("line" + i); l.transform.parent = gc.guideLine; l.AddComponent<LineRenderer>(); l.AddComponent<GuideLine_210C3>(); }
		gc.soundQuestionStart = Hidden("q"); gc.soundPerfume = Hidden("sp"); gc.soundFail = Hidden("sf"); gc.soundSuccessDeco = Hiddens("sd", 4); gc.end = Hidden("end");
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// The touch controller's object is expected inactive before a question, so the tests switch it
	/// on by hand before each answer.
	/// </summary>
	static void Play210C3(GameController_210C3 gc) { gc.touchController.gameObject.SetActive(true); }

	/// <summary>
	/// Plays all six stages, checking saved choices, camera zoom, decoration placement and the
	/// perfume finish.
	/// </summary>
	[Fact]
	public void job_210c3_decorate_daisys_dress()
	{
		Scene.Fresh();
		var gc = Dress210C3();
		Assert.False(gc.touchController.gameObject.activeSelf);
		Engine.Run(1.1f);
		Assert.True(gc.question[0].activeSelf && gc.guideHand[0].activeSelf);
		Play210C3(gc);
		// Choosing dress 1 shows that dress, swaps the before and after looks and saves 1 under
		// "dress_210C3".
		Scene.Tap(gc.stage[0].transform.GetChild(1).gameObject);
		Assert.True(gc.dressObject[1].activeSelf && gc.daisyDress.activeSelf && !gc.daisyBefore.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("dress_210C3", -1));
		// After 2.2 s the camera's orthographic size is 1 and question 1 shows.
		Engine.Run(2.2f);
		Assert.Equal(1f, Camera.main.orthographicSize, 2);
		Assert.True(gc.question[1].activeSelf);
		Play210C3(gc);
		Scene.Tap(gc.stage[1].transform.GetChild(0).gameObject);
		Assert.True(gc.laceObject[0].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("lace_210C3", -1));
		Engine.Run(1.1f);
		Assert.True(gc.question[2].activeSelf);
		// Stages 2 to 4 are decorations dragged onto the dress at (0.2, 0.1).
		for (int k = 2; k <= 4; k++)
		{
			Engine.Run(0.4f);
			Play210C3(gc);
			var deco = gc.stage[k].transform.GetChild(0).gameObject;
			Engine.MouseDown(Engine.ScreenPointOf(deco)); Engine.Step();
			Engine.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(0.2f, 0.1f, 0))); Engine.Step(2);
			if (k > 2) Assert.Equal(Color.red, gc.guideLine.GetChild(0).GetComponent<LineRenderer>().startColor);
			Engine.MouseUp(); Engine.Step();
			// A placed decoration is moved under pointDress, plays its own success sound and opens
			// the next question. It reports complete 0.4 s later.
			Assert.Same(gc.pointDress, deco.transform.parent);
			Assert.True(gc.soundSuccessDeco[k - 2].activeSelf);
			Assert.True(gc.question[k + 1].activeSelf);
			Engine.Run(0.4f);
			Assert.True(deco.GetComponent<ItemController_210C3>().Get_isComplete());
		}
		Engine.Run(0.4f);
		Play210C3(gc);
		var perfume = gc.stage[5].transform.GetChild(0).gameObject;
		Scene.Tap(perfume);
		Assert.True(gc.perfumeFeedback[0].activeSelf);
		// After 2.2 s the perfume is at the camera centre at scale 0.5, and the camera is back to
		// size 2.1.
		Engine.Run(2.2f);
		Assert.Equal(gc.cameraCenterPosition.position, perfume.transform.position);
		Assert.Equal(0.5f, perfume.transform.localScale.x, 2);
		Assert.Equal(2.1f, Camera.main.orthographicSize, 2);
		// WearPerfume is started directly. After 4.2 s all effects, the complete scene and the end
		// are on.
		gc.StartCoroutine(gc.WearPerfume());
		Engine.Run(4.2f);
		Assert.True(gc.completePerfume.activeSelf && gc.perfumeEffect.All(e => e.activeSelf));
		Assert.True(gc.end.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// A decoration dropped off the dress fails, stays in its stage and returns. The next question
	/// does not open.
	/// </summary>
	[Fact]
	public void job_210c3_decoration_off_the_dress_goes_back()
	{
		Scene.Fresh();
		var gc = Dress210C3();
		Engine.Run(1.1f); Play210C3(gc);
		Scene.Tap(gc.stage[0].transform.GetChild(0).gameObject);
		Engine.Run(2.2f); Play210C3(gc);
		Scene.Tap(gc.stage[1].transform.GetChild(0).gameObject);
		Engine.Run(1.5f); Play210C3(gc);
		var deco = gc.stage[2].transform.GetChild(0).gameObject;
		Vector3 home = deco.transform.position;
		// (1.6, 0.7) is beside the dress, right of line01's end at x 0.8.
		DragTo(deco, new Vector3(1.6f, 0.7f, 0));
		Assert.True(gc.soundFail.activeSelf);
		Assert.Same(gc.stage[2].transform, deco.transform.parent);
		Engine.Run(0.4f);
		Assert.Equal(home, deco.transform.position);
		Assert.False(gc.question[3].activeSelf);
		Assert.Equal(Color.yellow, gc.guideLine.GetChild(0).GetComponent<LineRenderer>().startColor);
	}

	/// <summary>
	/// Builds the undersea game with `litter` cans, three recycle bins, the hero's movement, and a
	/// starfish template that spawns after a can is binned.
	/// </summary>
	static GameController_216C3 Sea216C3(int litter)
	{
		var cam = Scene.MainCamera();
		var go = new GameObject("Game");
		var gc = go.AddComponent<GameController_216C3>();
		gc.touchController = Touch(go, cam); gc.touchController.dragFeedback = true; gc.waitingMessageObject = Waiting(); gc.uiCamera = cam;
		// Each looping object has an Animation holding a looping clip named "dora_loop".
		GameObject Looping(string n, Vector3 at) { var o = new GameObject(n); o.transform.position = at; o.AddComponent<Animation>().AddClip(new AnimationClip("dora_loop", 1, WrapMode.Loop), "dora_loop"); return o; }
		var mm = gc.movementManager = new GameObject("Movement").AddComponent<Movement_216C3>();
		mm.gameController = gc; mm.leadingRunners = Looping("LeadingRunners", new Vector3(10, 0, 5)); mm.doraWarp = gc.doraWarp = Looping("doraWarp", Vector3.zero);
		mm.doraCore = gc.doraCore = Scene.Box("doraCore", new Vector3(-3, 0, 0)); mm.soundWater = gc.soundWater = Hidden("water"); mm.animationSwimming = Hidden("swim"); mm._SPEED = 1;
		// The hero's collider is off, so the return point only reacts once the wrong-bin test
		// turns it on.
		gc.doraCore.collider.enabled = false;
		// The starfish template sits far away at (50, 50). A spawned copy is found as
		// "starfishRoot(Clone)".
		var star = new GameObject("starfishRoot"); var starChild = new GameObject("starfish"); starChild.transform.parent = star.transform; star.transform.position = new Vector3(50, 50, 0);
		gc.myPrefabs = new[] { star };
		gc.pauseDora = Hidden("pause"); gc.resumeDora = Hidden("resume"); gc.aniDora_grip = Hidden("grip");
		string[] kinds = { "can", "box", "glass" };
		// Bins for can, box and glass at x -3, 0 and 3. recycleBin and recycleBinPosition share
		// this array.
		gc.recycleBin = gc.recycleBinPosition = kinds.Select((k, i) =>
		{
			var bin = new GameObject("216_recycle_bin_" + k); bin.transform.position = new Vector3(-3 + i * 3, -3, 0);
			var io = bin.AddComponent<ItemObject_216C3>(); io.gimmick = ItemObject_216C3_Java.recycle; io.gameController = gc; io.actionGimmick = Hidden("binShake" + k);
			return bin;
		}).ToArray();
		gc.recycleOpenAnimation = Hiddens("open", 3); gc.recycleCloseAnimation = Hiddens("close", 3);
		gc.zoominPosition = new GameObject("zoomin").transform; gc.zoominPosition.position = new Vector3(0, 1.5f, 0);
		gc.itemSoundEffect = Hiddens("itemSound", 3); gc.goodDialog = Hiddens("good", 2); gc.completeDialog = Hidden("complete");
		gc.recycleOpenSound = Hidden("openSound"); gc.questionDialog = Hidden("question"); gc.failSound = Hidden("fail");
		gc.soundTouch = Hidden("touch"); gc.soundRubbish = Hidden("rubbish"); gc.soundRubbishFail = Hidden("rubbishFail");
		// The total needed to finish equals the number of cans, so a game built with 2 completes
		// after two cans.
		gc._TOTALCOMPLETECOUNT = litter;
		for (int i = 0; i < litter; i++)
		{
			var root = new GameObject("litter" + i);
			// Can i is at x 2 + 1.5i, under its own root "litter" + i, so
			// GameObject.Find("litter0/can") reaches it.
			var can = Scene.Box("can", new Vector3(2 + i * 1.5f, 0, 0), root.transform);
			can.AddComponent<Animator>();
			var io = can.AddComponent<ItemObject_216C3>(); io.gimmick = ItemObject_216C3_Java.can; io.gameController = gc; io.touchController = gc.touchController;
			io.backPosition = gc.zoominPosition; io.bubble = new GameObject("bubble"); io.bubble.transform.parent = can.transform;
		}
		Engine.Step();
		// ResumeMove sets the hero moving before the tests tap anything.
		mm.ResumeMove();
		Engine.Step();
		return gc;
	}

	/// <summary>
	/// Taps the can and waits 7.5 s for the pick-up to finish; the controller argument is not read.
	/// </summary>
	static GameObject PickUp216C3(GameController_216C3 gc, GameObject can)
	{
		Scene.Tap(can);
		Engine.Run(7.5f);
		return can;
	}

	/// <summary>
	/// Two cans are picked up and dropped in the can bin; the complete dialog appears after the
	/// second.
	/// </summary>
	[Fact]
	public void job_216c3_litter_into_the_bins()
	{
		Scene.Fresh();
		var gc = Sea216C3(2);
		var first = GameObject.Find("litter0/can");
		PickUp216C3(gc, first);
		// After pick-up the hero is paused at x 1.1 with the grip pose, the can is at the zoom-in
		// point without its bubble, and the question shows.
		Assert.True(gc.soundTouch.activeSelf && gc.pauseDora.activeSelf && gc.soundWater.activeSelf && gc.aniDora_grip.activeSelf);
		Assert.False(first.transform.Find("bubble").gameObject.activeSelf);
		Assert.Equal(new Vector3(1.1f, 0, 0), gc.doraCore.transform.position);
		Assert.Equal(gc.zoominPosition.position, first.transform.position);
		Assert.True(gc.questionDialog.activeSelf && gc.soundRubbish.activeSelf);
		Engine.MouseDown(Engine.ScreenPointOf(first)); Engine.Step();
		// Holding the can over the can bin at (-3, -3) plays that bin's open animation.
		Engine.MouseMove(Camera.main.WorldToScreenPoint(new Vector3(-3, -3, 0))); Engine.Step(2);
		Assert.True(gc.recycleOpenAnimation[0].activeSelf);
		Engine.MouseUp(); Engine.Step();
		Assert.Contains(gc.goodDialog, d => d.activeSelf);
		// 2.1 s after the drop the item sound plays and the can is hidden. 3 s more and the hero
		// is back at (-3, 0), resumed, and a starfish has spawned.
		Engine.Run(2.1f);
		Assert.True(gc.itemSoundEffect[0].activeSelf);
		Assert.False(first.activeSelf);
		Engine.Run(3f);
		Assert.Equal(new Vector3(-3, 0, 0), gc.doraCore.transform.position);
		Assert.True(gc.resumeDora.activeSelf);
		Assert.False(gc.completeDialog.activeSelf);
		Assert.NotNull(GameObject.Find("starfishRoot(Clone)"));
		var second = GameObject.Find("litter1/can");
		PickUp216C3(gc, second);
		DragTo(second, new Vector3(-3, -3, 0));
		Engine.Run(2.1f);
		Assert.True(gc.completeDialog.activeSelf);
		Assert.False(gc.soundRubbishFail.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// The box bin refuses a can. A return point turns the hero round.
	/// </summary>
	[Fact]
	public void job_216c3_wrong_bin_and_turning_back()
	{
		Scene.Fresh();
		var gc = Sea216C3(1);
		var can = PickUp216C3(gc, GameObject.Find("litter0/can"));
		// (0, -3) is the box bin, not the can bin, so the drop fails.
		DragTo(can, new Vector3(0, -3, 0));
		Assert.True(gc.soundRubbishFail.activeSelf);
		// The fail shakes recycleBin[0]'s gimmick and plays every close animation. The can is back
		// at the zoom-in point within 0.3 s.
		Assert.True(gc.recycleBin[0].GetComponent<ItemObject_216C3>().actionGimmick.activeSelf);
		Assert.True(gc.recycleCloseAnimation.All(c => c.activeSelf));
		Engine.Run(0.3f);
		Assert.Equal(gc.zoominPosition.position, can.transform.position);
		Assert.DoesNotContain(gc.goodDialog, d => d.activeSelf);
		// the hero reaching a return point turns round and the spawned creatures are cleared
		var turn = Scene.Box("returnPoint", gc.doraCore.transform.position); turn.collider.isTrigger = true;
		var body = turn.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		turn.AddComponent<ReturnPoint_216C3>().movementManager = gc.movementManager.gameObject;
		// The hero's collider is switched on so it can meet the return point placed on it.
		gc.doraCore.collider.enabled = true;
		Engine.Step(2);
		Assert.Equal("left", gc.movementManager.GetDirection());
		Assert.True(gc.soundWater.activeSelf);
	}

	/// <summary>
	/// Tapping a creature moves the camera to it. Its gimmick only plays once the hero is swimming
	/// and touch is on.
	/// </summary>
	[Fact]
	public void job_216c3_creature_tap_zooms_and_plays()
	{
		Scene.Fresh();
		var gc = Sea216C3(1);
		var fugu = Scene.Box("npc_fugu", new Vector3(-1, 2, 0));
		fugu.AddComponent<Animator>();
		var io = fugu.AddComponent<ItemObject_216C3>(); io.gimmick = ItemObject_216C3_Java.fugu; io.gameController = gc; io.touchController = gc.touchController; io.actionGimmick = Hidden("fuguPuff");
		Engine.Step();
		// gimmicks are off until the hero swims
		Scene.Tap(fugu);
		Engine.Run(0.6f);
		// The paused tap moves the camera to (-1, 3.5, -7), but the gimmick stays off.
		Assert.Equal(new Vector3(-1, 3.5f, -7), Camera.main.transform.position);
		Assert.False(io.actionGimmick.activeSelf);
		// After ResumeDora and EnableTouch the tap plays the puff, sets the animator's "Action"
		// bool and blocks further gimmicks. "Action" is cleared 2.1 s later.
		gc.ResumeDora();
		gc.EnableTouch();
		Scene.Tap(fugu);
		Assert.True(io.actionGimmick.activeSelf);
		Assert.True(fugu.GetComponent<Animator>().GetBool("Action"));
		Assert.True(gc.GetDisableGimmick());
		Engine.Run(2.1f);
		Assert.False(fugu.GetComponent<Animator>().GetBool("Action"));
	}

	/// <summary>
	/// Covers the saved pie, pouring the sauce, dropping the vegetable off the pan and then in, and
	/// the end dialog.
	/// </summary>
	[Fact]
	public void job_e109w1g3_sauce_and_vegetables_into_the_pan()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera();
		// A saved pie choice of 1 shows pie[1] on the first frame and deletes the key.
		PlayerPrefs.SetInt("MakePie_e109W1G2", 1);
		var pies = new GameObject("pies").AddComponent<SetPie_e109W1G3>(); pies.pie = Hiddens("pie", 2);
		// the pan carries the trigger; the controller's stages are the sauce, then the vegetable
		var pan = Scene.Box("fryingpan", Vector3.zero); pan.collider.isTrigger = true; pan.AddComponent<Rigidbody>().isKinematic = true;
		// Three in-pan foods; each stage item shows the one at its own id.
		var inPan = pan.AddComponent<FryingPan_e109W1G3>().food = Hiddens("inPan", 3);
		var controller = new GameObject("controller").AddComponent<GameController_e109W1G3>(); controller.endDialog = Hidden("end");
		var trigger = pan.AddComponent<TriggerObject_e109W1G3>(); trigger.gameController = controller.gameObject; trigger.fryingpanObject = pan;
		Transform At(string n, float x) { var t = new GameObject(n).transform; t.position = new Vector3(x, 0, 0); return t; }
		var source = Scene.Box("source", new Vector3(-3, -2, 0));
		source.AddComponent<Animation>().clip = new AnimationClip("pour", 1);
		var src = source.AddComponent<Source_e109W1G3>();
		// The sauce travels from base x -3 to the pan centre at 0, then to x 6. Its id 2 selects
		// inPan[2].
		src.gameController = controller.gameObject; src.fryingpan = pan; src.basePosition = At("base", -3); src.moveSpeed = 0.4f;
		src.centerPosition = At("center", 0); src.endPosition = At("end", 6); src.makeEffect = new GameObject("make"); src.touchEffect = new GameObject("touchFx");
		src.clickSound = Hidden("click"); src.waitMessage = new GameObject("wait"); src.id = 2; src.dropSound = Hidden("drop");
		var veg = Scene.Box("vegetable", new Vector3(3, 0, 0)).AddComponent<Vegetable_e109W1G3>();
		// The vegetable shares the centre and end points, starts at x 3, and has id 1 for
		// inPan[1].
		veg.fryingpan = pan; veg.basePosition = At("vbase", 3); veg.moveSpeed = 0.4f; veg.food = new GameObject("food"); veg.centerPosition = src.centerPosition; veg.endPosition = src.endPosition;
		veg.id = 1; veg.successEnableFood = Hiddens("cooked", 2);
		// The stages run in this order, so the vegetable is off until the sauce is done.
		controller.stage = new[] { source, veg.gameObject }; veg.gameObject.SetActive(false);
		Engine.Step();
		Assert.True(pies.pie[1].activeSelf);
		Assert.False(PlayerPrefs.HasKey("MakePie_e109W1G2"));
		// One tap plays both sounds, hides the touch effect and waiting message, starts the pour
		// animation and shows inPan[2].
		Scene.Tap(source);
		Assert.True(src.clickSound.activeSelf && src.dropSound.activeSelf);
		Assert.False(src.touchEffect.activeSelf || src.waitMessage.activeSelf);
		Assert.True(source.animation.isPlaying && inPan[2].activeSelf);
		// The sauce reaches the centre within 0.3 s and the end at x 6 within 7 s more, with the
		// make effect off.
		Engine.Run(0.3f);
		Assert.Equal(Vector3.zero, source.transform.position);
		Engine.Run(7f);
		Assert.Equal(new Vector3(6, 0, 0), source.transform.position);
		Assert.False(src.makeEffect.activeSelf);
		// the next stage: the vegetable, dropped off the pan, goes home
		Assert.True(veg.gameObject.activeSelf && !controller.endDialog.activeSelf);
		// Dropped at (3, 3), away from the pan, the vegetable is back at (3, 0) after 0.5 s.
		Scene.DragTo(veg.gameObject, new Vector3(3, 3, 0));
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(3, 0, 0), veg.transform.position);
		// held over the pan, the pan grows; let go there, the vegetable goes in and the game ends
		Engine.MouseDown(Engine.ScreenPointOf(veg.gameObject)); Engine.Step();
		// Held over the pan at the origin, the pan scales to 1.2.
		Engine.MouseMove(ScreenOf(cam, Vector3.zero)); Engine.Step(2);
		Assert.Equal(1.2f, pan.transform.localScale.x, 3);
		// Releasing there hides the food, shows both cooked items and inPan[1], opens the end
		// dialog and resets the pan to scale 1. The vegetable reaches x 6 after 1.1 s.
		Engine.MouseUp(); Engine.Run(0.4f);
		Assert.False(veg.food.activeSelf);
		Assert.True(veg.successEnableFood.All(f => f.activeSelf) && inPan[1].activeSelf && controller.endDialog.activeSelf);
		Assert.Equal(1f, pan.transform.localScale.x);
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(6, 0, 0), veg.transform.position);
		// No SendMessage in this flow may have been logged without a receiver.
		Assert.False(Scene.Logged("has no receiver"));
		Scene.NoErrors();
		// without a saved pie the first one shows
		new GameObject("pies2").AddComponent<SetPie_e109W1G3>().pie = Hiddens("plain", 2);
		Engine.Step();
		Assert.True(GameObject.Find("plain0").activeSelf);
	}
}

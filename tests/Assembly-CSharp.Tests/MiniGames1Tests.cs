// Mini-games ep107 (cake), 235c3, 236c1, 239c1 and s201c1, and the troll painting, bee, dot-line, sticker,
// I-spy and scrolling-background games, each played from its entry class as a scene joins it.
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// Each fact builds a scene from new GameObjects and wires the fields a mini-game's entry component
/// reads. It then advances time with Engine.Step or Engine.Run and checks active flags, colours,
/// positions, PlayerPrefs and played sounds. Every fact ends with Scene.NoErrors, so an error
/// logged anywhere in the run fails it even when every assertion holds.
/// </summary>
public class MiniGames1Tests
{
	/// <summary>
	/// Builds the robot arm the cake selection scripts expect: an Animation holding one clip per
	/// given name, each registered under that same name, plus an AnimationMgr. The clip names must
	/// match what the scene script asks for, so each fact passes the names of its own step.
	/// </summary>
	static GameObject Arm(params string[] clips)
	{
		var arm = new GameObject("robotArm");
		var anim = arm.AddComponent<Animation>();
		foreach (string c in clips) anim.AddClip(new AnimationClip(c, 1f), c);
		arm.AddComponent<AnimationMgr>();
		return arm;
	}

	// ---- ep107-cake ----
	[Fact]
	public void job_ep107_cake()
	{
		// Starting from Scene.Fresh matters here because the first tap checks that the
		// ep107DATA_CakeName key does not exist yet.
		Scene.Fresh();
		Camera target = Scene.MainCamera();
		// The main camera object starts inactive. The finished pick is expected to switch it on
		// and switch the target camera off.
		var main = Hidden("MainCam");
		var mgr = new GameObject("gameMgr").AddComponent<miniGameMgr>();
		var square = new GameObject("squareCake");
		Scene.Box("squareBread", Vector3.zero, square.transform);
		var s1 = new GameObject("Select01");
		Source(s1);
		var sel = s1.AddComponent<Select01_Scene_Script>();
		sel.gameMgr = mgr.gameObject; sel.targetCamera = target; sel.mainCamera = main;
		// The arm carries the single clip cake_001, which is all the first selection step plays in
		// this scene.
		sel.robotArm = Arm("cake_001"); sel.robotHand = new GameObject("hand");
		sel.squareCake = square; sel.selectSquare = Hidden("selSquare"); sel.nextScene = Hidden("next");
		sel.DoraHand01 = Hiddens("a", 3); sel.DoraHand02 = Hiddens("b", 3); sel.DoraHand03 = Hiddens("c", 3);
		sel.soundEffect01 = Clip("pick");
		// One step lets the selection script run its start-up code before any tap arrives.
		Engine.Step();
		Scene.Tap(square.transform.GetChild(0).gameObject);           // before EnableTouch: ignored
		Assert.False(PlayerPrefs.HasKey("ep107DATA_CakeName"));
		// Touch stays off until the EnableTouch message reaches the object, which is why the
		// earlier tap left no PlayerPrefs key behind.
		s1.SendMessage("EnableTouch");
		Scene.Tap(square.transform.GetChild(0).gameObject);
		// The tap lands on the squareBread child box, yet the stored name is "square" and the step
		// counter becomes 1. The manager also records the parent squareCake object, not the tapped
		// child.
		Assert.Equal("square", PlayerPrefs.GetString("ep107DATA_CakeName"));
		Assert.Equal(1, PlayerPrefs.GetInt("ep107DATA_MadeCakeStep"));
		Assert.Same(square, mgr.GetSelectedCakeObject());
		Assert.True(sel.DoraHand02[0].activeSelf && sel.selectSquare.activeSelf);
		Assert.False(sel.getIsTouch());                                // touch off during the pick
		// Six seconds covers the whole pick sequence. By the end the cameras have swapped, the
		// pick sound has played, the cake sits under MainCam, the next scene is on and Select01
		// has switched itself off.
		Engine.Run(6f);
		Assert.True(main.activeSelf);
		Assert.False(target.gameObject.activeSelf);
		Assert.Contains("pick", Engine.SoundsPlayed);
		// Reparenting under MainCam means the chosen cake moves with that object from here on.
		Assert.Same(main.transform, square.transform.parent);
		Assert.True(sel.nextScene.activeSelf);
		Assert.False(s1.activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// Covers the fourth selection scene. A fruit whose selected flag is already set ignores taps
	/// and leaves touch enabled, while a free fruit runs the full topping sequence through to the
	/// end of cake making.
	/// </summary>
	[Fact]
	public void ep107_last_fruit_ends_and_a_chosen_fruit_is_not_picked_again()
	{
		Scene.Fresh();
		Camera target = Scene.MainCamera();
		var mgr = new GameObject("gameMgr").AddComponent<miniGameMgr>();
		// The manager needs a cake object from the first step before this scene can place its
		// toppings.
		mgr.SetSelectedCakeObject(new GameObject("cake"));
		var s4 = new GameObject("Select04").AddComponent<Select04_Scene_Script>();
		s4.gameMgr = mgr.gameObject; s4.targetCamera = target; s4.mainCamera = Hidden("MainCam");
		// One clip is supplied for each topping animation name the scene may play.
		s4.robotArm = Arm("topping_001", "topping_002", "topping_003"); s4.robotHand = new GameObject("hand");
		s4.baseParents = new GameObject("base");
		s4.fruit01 = Scene.Box("kiwi", new Vector3(-2, 0, 0)); s4.fruit03 = Scene.Box("strawberry", new Vector3(2, 0, 0));
		s4.FruitInADish03 = new GameObject("dish3");
		s4.setActiveFruit03 = Hiddens("deco", 2);
		s4.effect_Cake = Hidden("sparkle");
		s4.selectKiwi = Hidden("selKiwi"); s4.selectStrawberry = Hidden("selStraw");
		s4.endSelectCake = Hidden("end"); s4.dish = Hidden("dish"); s4.nextScene = Hidden("next"); s4.nowCutScene = Hidden("cut");
		Engine.Step();
		// These flags mark kiwi and orange as chosen earlier, so only strawberry (fruit03) is
		// still free.
		s4.selectedKiwi = true; s4.selectedOrange = true;
		s4.EnableTouch();
		Scene.Tap(s4.fruit01);                                          // kiwi already chosen
		Assert.False(s4.selectKiwi.activeSelf);
		Assert.True(s4.getIsTouch());
		Scene.Tap(s4.fruit03);
		Assert.True(s4.selectStrawberry.activeSelf);
		// After six seconds the plain strawberry in the dish is hidden, both decoration objects
		// are shown, and an instance of effect_Cake exists under Unity's "(Clone)" instance name.
		Engine.Run(6f);
		Assert.False(s4.FruitInADish03.activeSelf);
		Assert.True(s4.setActiveFruit03.All(d => d.activeSelf));
		Assert.NotNull(GameObject.Find("sparkle(Clone)"));
		// A further 2.5 s removes the sparkle instance and reaches the end of cake making. The
		// step counter then reads 4, against 1 after the first scene.
		Engine.Run(2.5f);
		Assert.Null(GameObject.Find("sparkle(Clone)"));
		Assert.True(s4.endSelectCake.activeSelf && s4.dish.activeSelf && s4.nextScene.activeSelf);
		Assert.False(s4.nowCutScene.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("ep107DATA_MadeCakeStep"));
		Scene.NoErrors();
	}

	// ---- paint-troll ----
	static GameObject Dressed(string name, int materials)
	{
		var go = new GameObject(name);
		// Gives the object one fresh Diffuse material per slot. The slot count decides which part
		// indices can be painted: with 2 slots only indices 0 and 1 exist.
		go.AddComponent<MeshRenderer>().sharedMaterials = Enumerable.Range(0, materials).Select(i => new Material(Shader.Find("Diffuse"))).ToArray();
		return go;
	}
	/// <summary>
	/// Both entries of the TurnOnRandom list are the same object, so whichever entry gets turned
	/// on, the shown object is the one the assertions read through Shown.
	/// </summary>
	static GameObject Receiver(string name, GameObject shown)
	{
		var go = new GameObject(name);
		go.AddComponent<TurnOnRandom>().obj = new[] { shown, shown };
		return go;
	}

	/// <summary>
	/// Builds the troll painting game with two paintable part colliders (arm on the left, leg on
	/// the right) and four pens along y = -3. The 0.3 s run passes the 0.1 s start delay, so the
	/// game is ready to take taps when the helper returns.
	/// </summary>
	static Controller_TrollDrawGame Troll(int materials)
	{
		Scene.MainCamera();
		var troll = new GameObject("TrollGame").AddComponent<Controller_TrollDrawGame>();
		troll.cam = Camera.main;
		troll.cols = new Collider[] { Scene.Box("arm", new Vector3(-1, 1, 0)).collider, Scene.Box("leg", new Vector3(1, 1, 0)).collider };
		// x = -3 + 2i puts the pens at -3, -1, 1 and 3.
		troll.penColors = Enumerable.Range(0, 4).Select(i => Scene.Box("pen" + i, new Vector3(-3 + 2 * i, -3, 0))).ToArray();
		troll.obj_Troll = Dressed("troll", materials);
		troll.startDelayTime = 0.1f; troll.endDelayTime = 0.5f;
		Engine.Run(0.3f);
		return troll;
	}

	[Fact]
	public void job_paint_troll()
	{
		Scene.Fresh();
		var troll = Troll(3);
		// The material array is read once after setup, and later colour checks go through this
		// same array.
		Material[] m = troll.obj_Troll.renderer.materials;
		// Pen 0 starts out selected, which shows as its enlarged scale of (1.2, 1, 2.4).
		Assert.Equal(new Vector3(1.2f, 1, 2.4f), troll.penColors[0].transform.localScale);
		Scene.Tap(troll.penColors[2]);                                  // red pen: paints nothing
		// Selecting pen 2 shrinks pen 0 back to (1, 1, 2) and enlarges pen 2 instead. Only one pen
		// shows as selected at a time.
		Assert.Equal(new Vector3(1, 1, 2), troll.penColors[0].transform.localScale);
		Assert.Equal(new Vector3(1.2f, 1, 2.4f), troll.penColors[2].transform.localScale);
		Assert.All(m, x => Assert.Equal(Color.white, x.color));
		// Painting the arm with pen 2 sets material slot 1 to red and hides the arm collider, so
		// that part cannot be painted twice.
		Scene.Tap(troll.cols[0].gameObject);
		Assert.Equal(Color.red, m[1].color);
		Assert.False(troll.cols[0].gameObject.activeSelf);
		Scene.Tap(troll.penColors[3]);
		Scene.Tap(troll.cols[1].gameObject);
		// Pen 3 paints yellow, and the leg maps to slot 2. Slot 0 is never painted by either part.
		Assert.Equal(Color.yellow, m[2].color);
		Assert.Equal(Color.white, m[0].color);
		// With both parts done, 0.6 s exceeds the 0.5 s endDelayTime, so the game object is
		// deactivated.
		Engine.Run(0.6f);
		Assert.False(troll.gameObject.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void paint_troll_part_without_material_never_counts_and_timescale_zero_is_ignored()
	{
		Scene.Fresh();
		// With only two material slots the leg has no slot 2 to paint. It is hidden when tapped
		// but is not counted as finished.
		var troll = Troll(2);                                           // leg would paint material 2
		// While timeScale is 0 the tap is dropped entirely, and the arm collider stays active.
		Time.timeScale = 0f;
		Scene.Tap(troll.cols[0].gameObject);
		Time.timeScale = 1f;
		Assert.True(troll.cols[0].gameObject.activeSelf);
		Scene.Tap(troll.cols[0].gameObject);
		Scene.Tap(troll.cols[1].gameObject);
		// The arm is painted with the starting pen 0, which gives blue.
		Assert.Equal(Color.blue, troll.obj_Troll.renderer.materials[1].color);
		Assert.False(troll.cols[1].gameObject.activeSelf);
		// One second is well past endDelayTime, yet the game stays active because the leg never
		// counted as painted.
		Engine.Run(1f);
		Assert.True(troll.gameObject.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void paint_troll_dress_takes_the_pen_colour_and_every_third_success_changes_it()
	{
		Scene.Fresh();
		// Nothing assigns this dress object to the manager, so its name is the only link between
		// them in this fact. Slot 1 is the one index_ChangeMaterial points at.
		var dress = Dressed("trolls_dress_002", 2);
		var effect = Hidden("effect"); var penFx = Hidden("penFx");
		var mgr = new GameObject("dressMgr").AddComponent<ChangeMaterialColorMgr>();
		mgr.successActionItem = Receiver("success", effect); mgr.penChangeItem = Receiver("penChange", penFx);
		mgr.index_ChangeMaterial = 1; mgr.delayTime = 0.2f;
		// The shared pen colour is read before the first ActionStart so the later change can be
		// detected.
		Color pen = PenColorSingleton.GetInstance().GetColor();
		// The integer argument is the success count. With 2, only the success receiver fires and
		// the dress takes the current pen colour.
		mgr.SendMessage("ActionStart", 2);
		Assert.True(effect.activeSelf);
		Assert.False(penFx.activeSelf);
		Assert.Equal(pen, dress.renderer.materials[1].color);
		// A count of 3 fires the pen-change receiver. After the 0.2 s delayTime (the run below
		// lasts 0.3 s), the singleton holds a different colour.
		mgr.SendMessage("ActionStart", 3);
		Assert.True(penFx.activeSelf);
		Engine.Run(0.3f);
		Color next = PenColorSingleton.GetInstance().GetColor();
		Assert.NotEqual(pen, next);
		mgr.SendMessage("ActionStart", 4);
		// The next success paints slot 1 with the new pen colour, while slot 0 keeps its default
		// white.
		Assert.Equal(next, dress.renderer.materials[1].color);
		Assert.Equal(Color.white, dress.renderer.materials[0].color);
		mgr.index_ChangeMaterial = 5;                                   // out of range: colour stays
		mgr.SendMessage("ActionStart", 5);
		Assert.Equal(next, dress.renderer.materials[1].color);
		Scene.NoErrors();
	}

	[Fact]
	public void paint_troll_painter_manager_sets_colours_then_clears()
	{
		Scene.Fresh();
		var painter = new GameObject("painter").AddComponent<Ep103C3_Painter>();
		// The painter has three colour slots and the manager supplies two, so the third slot keeps
		// the default all-zero Color.
		painter.drawColors = new Color[3];
		painter.clearTex = new Texture2D(4, 4);
		painter.obj_ClearPlane = Dressed("clear", 1);
		painter.obj_ClearPlanes = new GameObject[0];
		var pm = new GameObject("pm").AddComponent<PainterManager>();
		pm.obj_Painter = painter; pm.value_Colors = new[] { Color.red, Color.green };
		pm.delayTime = 0.2f; pm.refreshDelayTime = 0.3f;
		Engine.Step();
		// ActionStart begins two timers: the colours are copied after delayTime (0.2 s), and the
		// clear plane is refreshed after refreshDelayTime (0.3 s).
		pm.SendMessage("ActionStart");
		Engine.Run(0.3f);
		// At 0.3 s the colours are in place, but the clear plane has no texture yet.
		Assert.Equal(new[] { Color.red, Color.green, new Color() }, painter.drawColors);
		Assert.Null(painter.obj_ClearPlane.renderer.material.mainTexture);
		// By 0.6 s the clear plane has a main texture, and it is a different object from clearTex
		// itself.
		Engine.Run(0.3f);
		Assert.NotNull(painter.obj_ClearPlane.renderer.material.mainTexture);
		Assert.NotSame(painter.clearTex, painter.obj_ClearPlane.renderer.material.mainTexture);
		Scene.NoErrors();
	}

	// ---- bee-flower ----
	static GameObject Trigger(string name, Vector3 pos, Vector3 scale)
	{
		// Makes a trigger box with a kinematic, gravity-free Rigidbody. Unity sends trigger
		// messages only when one of the two colliders has a Rigidbody, and kinematic keeps physics
		// from moving this one.
		var go = Scene.Box(name, pos);
		go.transform.localScale = scale;
		go.collider.isTrigger = true;
		var rb = go.AddComponent<Rigidbody>(); rb.isKinematic = true; rb.useGravity = false;
		return go;
	}
	/// <summary>
	/// An empty object carrying MoveFlower at the given speed, used both as a flower and as scenery
	/// for the creator.
	/// </summary>
	static GameObject Mover(string name, float speed, Vector3 pos)
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<MoveFlower>().speed = speed;
		return go;
	}

	/// <summary>
	/// Builds the bee game with a tall trigger bee (0.5 by 4) at beeY. Its TriggerListener reports
	/// back to the controller. The cell count sets how many hive cells, hive effects and success
	/// dialogs exist.
	/// </summary>
	static GameController BeeGame(float beeY, int cells)
	{
		var gc = new GameObject("GameController").AddComponent<GameController>();
		gc.bee = Trigger("bee", new Vector3(0, beeY, 0), new Vector3(0.5f, 4, 1));
		gc.bee.AddComponent<TriggerListener>().GameController = gc;
		gc.getEffect = new[] { new GameObject("getEffect"), Hidden("star") };
		gc.getEffect[0].transform.position = new Vector3(100, 0, 0);
		gc.hiveCell = Hiddens("cell", cells); gc.hiveEffect = Hiddens("hiveFx", cells); gc.successDialog = Hiddens("good", cells);
		gc.failDialog = Hiddens("fail", 2);
		gc.waitMessage = new GameObject("wait").AddComponent<WaitingMessage>();
		gc.waitMessage.waitingDialog = new GameObject[0];
		gc.stopMap = Hidden("stopMap"); gc.endScene = Hidden("endScene"); gc.gotoEndPosition = Hidden("gotoEnd");
		gc.plySound = Hidden("ply"); gc.effect01Sound = Hidden("fx1"); gc.effect02Sound = Hidden("fx2");
		gc.jumpSound = Hidden("jump"); gc.successSound = Hidden("success");
		// The warm-up run lets start-up code finish, and it can move the bee, so the bee is put
		// back at beeY before play starts.
		Engine.Run(0.3f);
		gc.bee.transform.position = new Vector3(0, beeY, 0);
		// Play mode and touch listening are switched on by message, in that order, before the
		// first click is sent.
		gc.SendMessage("EnablePlyMode");
		gc.SendMessage("EnableTouchListener");
		return gc;
	}

	[Fact]
	public void job_bee_flower()
	{
		Scene.Fresh();
		var gc = BeeGame(0.5f, 2);
		var flower = Mover("flower", 3f, new Vector3(100, 5, 0));
		flower.AddComponent<SphereCollider>();
		flower.AddComponent<ZoomInOut>();
		var creator = new GameObject("creator").AddComponent<CreateFlowerBehaviour>();
		// Flowers are created at the start point (1.5, 0.5), beside the bee at x = 0.
		creator.startPoint = new GameObject("start").transform; creator.startPoint.position = new Vector3(1.5f, 0.5f, 0);
		creator.flower = new[] { flower };
		creator.bigGrass = Mover("bigGrass", 3f, new Vector3(100, 9, 0));
		creator.normalGrass = new[] { Mover("grass", 3f, new Vector3(100, 9, 0)) };
		creator.smallGrass = Mover("smallGrass", 3f, new Vector3(100, 9, 0));
		creator.SendMessage("StartCreateFlower");
		// A click makes the bee jump. Starting from y = 0.5, the bee is expected near 0.845 after
		// 0.3 s and back down near 0.74 after 0.7 s, as it rises and then falls.
		Engine.Click(new Vector2(500, 300));
		Engine.Run(0.3f);
		Assert.InRange(gc.bee.transform.position.y, 0.83f, 0.86f);
		Assert.True(gc.jumpSound.activeSelf);
		Engine.Run(0.4f);
		Assert.InRange(gc.bee.transform.position.y, 0.72f, 0.76f);
		// Steps until the end scene appears, capped at 300 steps so the fact cannot hang.
		for (int i = 0; i < 300 && !gc.endScene.activeSelf; i++) Engine.Step();
		// The check only needs at least one object with the UFO tag to exist by the end.
		Assert.True(GameObject.FindGameObjectsWithTag("UFO").Length > 0);
		// With two cells, every cell, hive effect and success dialog being on means two flowers
		// were collected before the end scene started.
		Assert.True(gc.successDialog.All(d => d.activeSelf) && gc.hiveCell.All(c => c.activeSelf) && gc.hiveEffect.All(c => c.activeSelf));
		Assert.True(gc.successSound.activeSelf && gc.stopMap.activeSelf && gc.gotoEndPosition.activeSelf && gc.endScene.activeSelf);
		// The end of the game turns touch listening off.
		Assert.False(gc.isTouchListener);
		Scene.NoErrors();
	}

	[Fact]
	public void bee_flower_taps_rest_and_triggers()
	{
		Scene.Fresh();
		var gc = BeeGame(0.3f, 1);
		Engine.Click(new Vector2(500, 300));
		Engine.Click(new Vector2(500, 300));                           // 0.07 s later: ignored
		Engine.Run(0.4f);
		// One tap lifts the bee from 0.3 into the 0.6 to 0.66 band within 0.4 s. The second click
		// changed nothing.
		Assert.InRange(gc.bee.transform.position.y, 0.6f, 0.66f);
		Engine.Run(2f);                                                 // falls to minY and rests
		// The bee rests at the minimum height of 0.2.
		Assert.Equal(0.2f, gc.bee.transform.position.y, 3);
		Assert.Equal(1, gc.failDialog.Count(d => d.activeSelf));        // one dialog per flight
		foreach (var d in gc.failDialog) d.SetActive(false);
		// Resting at the bottom does not raise a second fail dialog.
		Engine.Run(0.5f);
		Assert.Equal(0, gc.failDialog.Count(d => d.activeSelf));
		gc.bee.transform.position = new Vector3(0, 1.3f, 0);            // at maxY: a tap is ignored
		Engine.Click(new Vector2(500, 300));
		Assert.True(gc.bee.transform.position.y < 1.3f);
		// A fail zone at x = -3 with a plain flower and a grass object placed on it. The first is
		// named "flower(Clone)" and the second "grass(Clone)", and only the flower is expected to
		// be removed.
		var fail = Trigger("failZone", new Vector3(-3, 0, 0), Vector3.one).AddComponent<SuccessAndFailTrigger>();
		var missed = Mover("flower(Clone)", 0f, new Vector3(-3, 0, 0)); missed.AddComponent<SphereCollider>();
		var grass = Mover("grass(Clone)", 0f, new Vector3(-3, 0.2f, 0)); grass.AddComponent<BoxCollider>();
		Engine.Step(2);
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(missed == null);
		Assert.False(grass == null);
		gc.TriggerListener(grass.transform);                            // not a flower
		Assert.False(gc.successDialog[0].activeSelf);
		Scene.NoErrors();
	}

	/// <summary>
	/// Two maps scroll left at speed 3. When the swap point under map1 meets the scroller's
	/// trigger, map2 is moved to map1's end point, which sits 10 units to map1's right.
	/// </summary>
	[Fact]
	public void bee_flower_maps_leapfrog_at_swap_points()
	{
		Scene.Fresh();
		var scroll = Trigger("scroller", Vector3.zero, Vector3.one).AddComponent<ScrollMapBehaviour>();
		scroll.speed = 3f;
		scroll.map1 = new GameObject("map1"); scroll.map1.transform.position = new Vector3(2, 0, 0);
		scroll.map2 = new GameObject("map2"); scroll.map2.transform.position = new Vector3(-8, 0, 0);
		// The swap point is a child box of map1, so it moves with that map into the scroller at
		// the origin.
		Scene.Box("c_SwapPoint01", new Vector3(2, 0, 0), scroll.map1.transform);
		scroll.map1EndPoint = new GameObject("end1").transform; scroll.map1EndPoint.parent = scroll.map1.transform;
		scroll.map1EndPoint.localPosition = new Vector3(10, 0, 0);
		scroll.SendMessage("StartScrollMap");
		Engine.Run(0.2f);
		// Map2 starts at x = -8, and 0.2 s at speed 3 moves it 0.6 to -8.6.
		Assert.Equal(-8.6f, scroll.map2.transform.position.x, 1);
		Engine.Run(0.3f);
		// By 0.5 s the swap has fired, and map2 sits at map1's x plus the end point's local offset
		// of 10.
		Assert.Equal(scroll.map1.transform.position.x + 10f, scroll.map2.transform.position.x, 1);
		// Once StopScrollMap runs, neither map moves during the next 0.3 s.
		scroll.StopScrollMap();
		float x = scroll.map1.transform.position.x;
		Engine.Run(0.3f);
		Assert.Equal(x, scroll.map1.transform.position.x);
		Scene.NoErrors();
	}

	// ---- dot-line-link ----
	static GameController2 DotGame(out DrawLineProcess line)
	{
		Camera cam = Scene.MainCamera();
		// The camera at z = -100 looks down +z at the points on the z = -58.98 plane, so screen
		// positions map onto them.
		cam.transform.position = new Vector3(0, 0, -100);
		var gc = new GameObject("GameController2").AddComponent<GameController2>();
		// The small trigger follower is moved under the drag, and its DrawLineProcess detects the
		// points it passes over.
		var follow = Trigger("follower", Vector3.zero, Vector3.one * 0.3f);
		line = follow.AddComponent<DrawLineProcess>();
		// Each colour gets two boxes 2 units apart on one row: blue at (-3, 2) and (-1, 2), pink
		// at (1, 2) and (3, 2), red at (-3, -2) and (-1, -2), yellow at (1, -2) and (3, -2).
		GameObject[] Pair(string name, float x, float y) =>
			new[] { x, x + 2 }.Select(px => { var p = Scene.Box(name, new Vector3(px, y, -58.98f)); p.transform.localScale = Vector3.one * 0.5f; return p; }).ToArray();
		line.bluePoint = Pair("BluePoint", -3, 2); line.pinkPoint = Pair("PinkPoint", 1, 2);
		line.redPoint = Pair("RedPoint", -3, -2); line.yellowPoint = Pair("YellowPoint", 1, -2);
		line.gameController = gc; line.dragSound = Hidden("dragSound");
		gc.waitingMessageObject = new GameObject("wait").AddComponent<WaitingMessage>();
		gc.waitingMessageObject.waitingDialog = new GameObject[0];
		gc.targetCamera = cam; gc.followObject = follow.transform;
		gc.dialogSuccess = Hiddens("good", 2); gc.dialogFail = Hiddens("fail", 2); gc.dialogEnd = Hidden("end");
		gc.successItem = Hiddens("done", 4); gc.dotLineItem = Enumerable.Range(0, 4).Select(i => new GameObject("dots" + i)).ToArray();
		gc.successSound = Hidden("ok"); gc.failSound = Hidden("no"); gc.completeSound = Hidden("complete");
		// There is one guide hand per colour, in the same order as the success and dot-line items.
		gc.guideHand = new[] { "Blue", "Pink", "Red", "Yellow" }.Select(c => Hidden("GuideHand_Ver3_" + c)).ToArray();
		Engine.Step();
		// OnTouchEnable must arrive before any drag is accepted.
		gc.SendMessage("OnTouchEnable");
		return gc;
	}
	/// <summary>
	/// Presses on the first point and waits two steps. It then moves the mouse to each following
	/// point in 20 evenly spaced moves, one step per move, and releases. Passing a colour's point
	/// pair drags from one point of the pair to the other.
	/// </summary>
	static void DragThrough(params GameObject[] points)
	{
		Engine.MouseDown(Engine.ScreenPointOf(points[0])); Engine.Step(2);
		for (int k = 1; k < points.Length; k++)
		{
			Vector2 a = Engine.ScreenPointOf(points[k - 1]), b = Engine.ScreenPointOf(points[k]);
			for (int i = 1; i <= 20; i++) { Engine.MouseMove(Vector2.Lerp(a, b, i / 20f)); Engine.Step(); }
		}
		Engine.MouseUp(); Engine.Step();
	}

	[Fact]
	public void job_dot_line_link()
	{
		Scene.Fresh();
		var gc = DotGame(out DrawLineProcess line);
		DragThrough(line.bluePoint);
		// Joining both points of a colour hides both of them.
		Assert.False(line.bluePoint[0].activeSelf || line.bluePoint[1].activeSelf);
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		// Within 0.6 s the blue success item is shown, the blue dot-line item is hidden, and the
		// blue guide hand is renamed "Completed".
		Engine.Run(0.6f);
		Assert.True(gc.successItem[0].activeSelf);
		Assert.False(gc.dotLineItem[0].activeSelf);
		Assert.Equal("Completed", gc.guideHand[0].name);
		Assert.True(gc.successSound.activeSelf && gc.dialogSuccess.Any(d => d.activeSelf));
		// The other three colours are joined the same way, with time to settle after each one.
		foreach (var pts in new[] { line.pinkPoint, line.redPoint, line.yellowPoint }) { DragThrough(pts); Engine.Run(0.6f); }
		Assert.True(gc.successItem.All(i => i.activeSelf));
		// Completing all four colours plays the completion sound and shows the end dialog.
		Assert.True(gc.completeSound.activeSelf && gc.dialogEnd.activeSelf);
		Assert.True(line == null);                                      // DeleteLine
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void dot_line_link_needs_the_other_point_of_the_same_colour()
	{
		Scene.Fresh();
		var gc = DotGame(out DrawLineProcess line);
		// A point between the blue pair and the red column, used to leave the start point and come
		// back to it.
		var away = new GameObject("away"); away.transform.position = new Vector3(-2, 0, -58.98f);
		DragThrough(line.bluePoint[0], line.redPoint[0]);               // other colour: ignored
		// Reaching a point of another colour hides neither point. The fail sound plays, and
		// exactly one fail dialog is shown.
		Assert.True(line.redPoint[0].activeSelf && line.bluePoint[0].activeSelf);
		Assert.True(gc.failSound.activeSelf);
		Assert.Equal(1, gc.dialogFail.Count(d => d.activeSelf));
		// The fail sound object is switched off so the next attempt can be seen to turn it on
		// again.
		gc.failSound.SetActive(false);
		DragThrough(line.bluePoint[0], away, line.bluePoint[0]);        // back to the start point
		Engine.Run(0.6f);
		Assert.True(line.bluePoint[0].activeSelf && line.bluePoint[1].activeSelf);
		// Returning to the start point also counts as a failure, and both blue points stay
		// visible.
		Assert.False(gc.successItem[0].activeSelf);
		Assert.True(gc.failSound.activeSelf);
		Scene.NoErrors();
	}

	// ---- sticker-place ----
	static Controller_StickerGame Stickers(int n, out Camera ui)
	{
		// The UI camera is orthographic and centred at x = 100, so the buttons (x = 96, 98, …) and
		// the exit are clicked through it, while the play area is clicked through the main camera.
		Camera cam = Scene.MainCamera();
		ui = new GameObject("UICam").AddComponent<Camera>();
		ui.orthographic = true; ui.transform.position = new Vector3(100, 0, -10);
		var game = new GameObject("StickerGame");
		// The game object stays inactive while its fields are set. Unity does not run Awake or
		// OnEnable on an inactive object, so the controller first sees a fully wired instance when
		// it is activated.
		game.SetActive(false);
		var sg = game.AddComponent<Controller_StickerGame>();
		sg.obj_StickerButton = Enumerable.Range(0, n).Select(i => { var b = Scene.Box("icon" + i, new Vector3(96 + 2 * i, -3, 0)); b.AddComponent<MeshRenderer>(); return b; }).ToArray();
		sg.obj_StickerItem = Enumerable.Range(0, n).Select(i => new GameObject("sticker" + i)).ToArray();
		// Sticker templates are parked far to the left, and the stickers placed on the board are
		// instances of these templates.
		foreach (var it in sg.obj_StickerItem) it.transform.position = new Vector3(-50, 0, 0);
		sg.obj_StickerPlane = Hiddens("plane", n);
		// Each sticker can be placed once. After one placement its button is used up and hidden.
		sg.totalcount_SpawnItem = Enumerable.Repeat(1, n).ToArray();
		sg.obj_Exit = Scene.Box("exit", new Vector3(103, 3, 0));
		sg.obj_UI_Background = new GameObject("uiPanel");
		sg.obj_UI_Background.AddComponent<CbActionItem_MoveObject>();
		sg.move_down_Position = new GameObject("down").transform; sg.move_down_Position.position = new Vector3(100, -4, 0);
		sg.move_up_Position = new GameObject("up").transform; sg.move_up_Position.position = new Vector3(100, 4, 0);
		sg.cam = cam; sg.ui_cam = ui;
		sg.effect_Spawn = new GameObject("sparkle").transform;
		sg.sound_EffectPosition = Source(game, "hold"); sg.sound_Select = Source(game, "select");
		sg.sound_Position = Source(game, "stick"); sg.sound_Complete = Source(game, "complete");
		sg.endActionItem = Receiver("endAction", Hidden("ended"));
		sg.selectActionItem = Receiver("selectAction", Hidden("selected"));
		sg.selectOverActionItem = Receiver("overAction", Hidden("over"));
		sg.waitingActionItem = Receiver("waitAction", Hidden("prompt"));
		// A 100 s waiting time keeps the idle prompt from firing unless a fact shortens it.
		sg.waitingTime = 100f; sg.delayTime_StartEndAction = 0.2f;
		game.SetActive(true);
		Engine.Step();
		return sg;
	}
	/// <summary>
	/// Only objects tagged CollisionBox accept a sticker.
	/// </summary>
	static GameObject Spot(string name, Vector3 pos) { var s = Scene.Box(name, pos); s.tag = "CollisionBox"; return s; }
	/// <summary>
	/// Returns the object a Receiver turns on. Both of its slots hold that object.
	/// </summary>
	static GameObject Shown(GameObject receiver) { return receiver.GetComponent<TurnOnRandom>().obj[0]; }

	[Fact]
	public void job_sticker_place()
	{
		Scene.Fresh();
		var sg = Stickers(5, out Camera ui);
		// After two placed stickers the exit button should appear.
		sg.exit_enable_Count = 2;
		GameObject spot1 = Spot("spot1", new Vector3(-2, 0, 0)), spot2 = Spot("spot2", new Vector3(2, 0, 0));
		Assert.False(sg.obj_UI_Background.activeSelf || sg.obj_Exit.activeSelf);
		Engine.Click(Engine.ScreenPointOf(sg.obj_StickerButton[0], ui));
		// The chosen button grows to 1.5 while the others shrink to 0.8 at half alpha. The
		// sticker's plane and the UI panel are shown.
		Assert.Equal(Vector3.one * 1.5f, sg.obj_StickerButton[0].transform.localScale);
		Assert.Equal(Vector3.one * 0.8f, sg.obj_StickerButton[1].transform.localScale);
		Assert.Equal(0.5f, sg.obj_StickerButton[1].renderer.material.color.a);
		Assert.True(sg.obj_StickerPlane[0].activeSelf && sg.obj_UI_Background.activeSelf);
		Engine.Run(0.6f);
		// After 0.6 s the panel has moved to the down position at y = -4.
		Assert.Equal(-4f, sg.obj_UI_Background.transform.position.y, 2);   // panel slid down
		Engine.Click(Engine.ScreenPointOf(spot1));
		var placed = GameObject.Find("sticker0(Clone)");
		Assert.Equal(-2f, placed.transform.position.x, 2);
		Assert.NotNull(GameObject.Find("sparkle(Clone)"));
		Assert.False(sg.obj_StickerPlane[0].activeSelf);
		// Placing the sticker at spot1 creates an instance at the spot's x, spawns the sparkle,
		// and hides the plane and the used button. It restores the other buttons to scale 1 and
		// full alpha, fires the select receiver and plays the "stick" sound.
		Assert.False(sg.obj_StickerButton[0].activeSelf);                 // used up
		Assert.Equal(Vector3.one, sg.obj_StickerButton[1].transform.localScale);
		Assert.Equal(1f, sg.obj_StickerButton[1].renderer.material.color.a);
		Assert.True(Shown(sg.selectActionItem).activeSelf);
		Assert.Contains("stick", Engine.SoundsPlayed);
		Engine.Run(0.6f);
		Engine.Click(Engine.ScreenPointOf(sg.obj_StickerButton[4], ui));
		Engine.Click(Engine.ScreenPointOf(spot2));
		Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("sticker4(Clone)").transform.position);
		Assert.False(spot2.activeSelf);                                   // the special sticker takes the spot
		Assert.True(sg.obj_Exit.activeSelf && Shown(sg.selectOverActionItem).activeSelf);
		// Clicking the exit starts the end action after delay_StartEndAction (0.2 s). At 0.1 s it
		// is not shown yet; at 0.4 s it is shown and the game is off.
		Engine.Click(Engine.ScreenPointOf(sg.obj_Exit, ui));
		Engine.Run(0.1f);
		Assert.False(Shown(sg.endActionItem).activeSelf);
		Engine.Run(0.3f);
		Assert.True(Shown(sg.endActionItem).activeSelf);
		Assert.False(sg.gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.Equal(-4f, sg.obj_UI_Background.transform.position.y, 2);
		Scene.NoErrors();
	}

	[Fact]
	public void sticker_place_needs_a_collision_box_a_sticker_left_and_time_running()
	{
		Scene.Fresh();
		var sg = Stickers(2, out Camera ui);
		sg.waitingTime = 1f;
		var wall = Scene.Box("wall", new Vector3(0, 0, 0));
		var spot = Spot("spot", new Vector3(3, 0, 0));
		// A button click while timeScale is 0 is ignored, so no plane appears.
		Time.timeScale = 0f;
		Engine.Click(Engine.ScreenPointOf(sg.obj_StickerButton[0], ui));
		Time.timeScale = 1f;
		Assert.False(sg.obj_StickerPlane[0].activeSelf);
		Engine.Click(Engine.ScreenPointOf(sg.obj_StickerButton[0], ui));
		Engine.Click(Engine.ScreenPointOf(wall));                          // not a CollisionBox
		Assert.Null(GameObject.Find("sticker0(Clone)"));
		// A click on an untagged box places nothing, and the sticker stays selected with its plane
		// still showing.
		Assert.True(sg.obj_StickerPlane[0].activeSelf);
		Engine.Click(Engine.ScreenPointOf(spot));
		Assert.NotNull(GameObject.Find("sticker0(Clone)"));
		Assert.False(sg.obj_StickerButton[0].activeSelf);
		Engine.Click(Engine.ScreenPointOf(sg.obj_StickerButton[0], ui));   // used up: nothing there
		Assert.False(sg.obj_StickerPlane[0].activeSelf);
		// With the button's collider disabled the ray finds nothing, so the plane stays hidden.
		sg.obj_StickerButton[1].collider.enabled = false;
		Engine.Click(Engine.ScreenPointOf(sg.obj_StickerButton[1], ui));
		Assert.False(sg.obj_StickerPlane[1].activeSelf);
		Assert.False(Shown(sg.waitingActionItem).activeSelf);
		// With waitingTime set to 1, 1.2 s of idleness fires the waiting receiver.
		Engine.Run(1.2f);
		Assert.True(Shown(sg.waitingActionItem).activeSelf);              // idle prompt
		Scene.NoErrors();
	}

	// ---- ispy-clickmove ----
	static Controller_ClickMove ISpy()
	{
		Camera cam = Scene.MainCamera();
		var cm = new GameObject("ClickMove").AddComponent<Controller_ClickMove>();
		GameObject Item(string name, float x) { var b = Scene.Box(name, new Vector3(x, 0, 0)); b.tag = "CollisionBox"; return b; }
		// Three interaction items sit at x = -4, -2 and 0, and two answer items at x = 2 and 4.
		// All are tagged CollisionBox, and so is the NPC at (0, 3).
		cm.interactionItems = new[] { Item("door", -4), Item("box", -2), Item("lamp", 0) };
		cm.answerItems = new[] { Item("ball", 2), Item("cup", 4) };
		cm.obj_NPC = Item("npc", 0); cm.obj_NPC.transform.position = new Vector3(0, 3, 0);
		// The floor is untagged, and hitting it clears the chosen target.
		Scene.Box("floor", new Vector3(0, -3, 0));
		cm.actionItem_FindInteractionItem = Enumerable.Range(0, 3).Select(i => Receiver("interact" + i, Hidden("interactFx" + i))).ToArray();
		cm.actionItem_MoveCam = cam.gameObject;                          // the camera flies to the find
		cam.gameObject.AddComponent<CbActionItem_MoveObject>();
		cm.actionItem_FindItem = Receiver("findItem", Hidden("found"));
		// The ending receivers start inactive, and the controller is expected to activate them
		// when their condition is met.
		cm.actionItem_FindItemEnding = Receiver("findEnding", Hidden("allFound")); cm.actionItem_FindItemEnding.SetActive(false);
		cm.actionItem_Ending = Receiver("ending", Hidden("endFx")); cm.actionItem_Ending.SetActive(false);
		cm.actionItem_NPC = Receiver("npcAction", Hidden("npcFx")); cm.actionItem_NPC.SetActive(false);
		cm.temp_CamPos = new GameObject("camPos");
		Engine.Step();
		return cm;
	}
	/// <summary>
	/// A tap only records the target. The camera moves after the SetTargetCamera message, and 0.6 s
	/// lets it arrive.
	/// </summary>
	static void TapAndMove(Controller_ClickMove cm, string name)
	{
		Scene.Tap(GameObject.Find(name));
		cm.SendMessage("SetTargetCamera");
		Engine.Run(0.6f);
	}

	[Fact]
	public void job_ispy_clickmove()
	{
		Scene.Fresh();
		var cm = ISpy();
		TapAndMove(cm, "door");
		Assert.True(Shown(cm.actionItem_FindInteractionItem[0]).activeSelf);
		// The camera ends at the found item's position with z = -1.
		Assert.Equal(new Vector3(-4, 0, -1), Camera.main.transform.position);
		TapAndMove(cm, "npc");
		// Talking to the NPC before both answers are found runs the NPC action, not the ending.
		Assert.True(cm.actionItem_NPC.activeSelf && Shown(cm.actionItem_NPC).activeSelf);
		Assert.False(cm.actionItem_Ending.activeSelf);
		TapAndMove(cm, "ball");
		Assert.Equal(new Vector3(2, 0, -1), Camera.main.transform.position);
		Assert.True(Shown(cm.actionItem_FindItem).activeSelf);
		Assert.False(cm.actionItem_FindItemEnding.activeSelf);
		TapAndMove(cm, "cup");
		// Finding the second answer item activates the find-everything ending receiver.
		Assert.True(cm.actionItem_FindItemEnding.activeSelf && Shown(cm.actionItem_FindItemEnding).activeSelf);
		Assert.Equal(new Vector3(4, 0, -1), Camera.main.transform.position);
		TapAndMove(cm, "npc");
		// The NPC after both finds switches to the ending action.
		Assert.True(cm.actionItem_Ending.activeSelf && Shown(cm.actionItem_Ending).activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ispy_other_hits_clear_the_target_and_pause_keeps_it()
	{
		Scene.Fresh();
		var cm = ISpy();
		Scene.Tap(GameObject.Find("lamp"));
		Scene.Tap(GameObject.Find("floor"));                            // not a CollisionBox
		cm.SendMessage("SetTargetCamera");
		// The floor hit after the lamp clears the target, so the camera mover gets no posTarget
		// and the lamp's action is not shown.
		Assert.Null(cm.actionItem_MoveCam.GetComponent<CbActionItem_MoveObject>().posTarget);
		Assert.False(Shown(cm.actionItem_FindInteractionItem[2]).activeSelf);
		Scene.Tap(GameObject.Find("lamp"));
		Time.timeScale = 0f;
		Scene.Tap(GameObject.Find("floor"));                            // paused: ignored
		Time.timeScale = 1f;
		cm.SendMessage("SetTargetCamera");
		// With the floor tap dropped during the pause, the lamp remains the target and its action
		// (index 2) fires.
		Assert.True(Shown(cm.actionItem_FindInteractionItem[2]).activeSelf);
		Assert.Equal(Vector3.zero, cm.temp_CamPos.transform.position);  // items past 1 keep the sent target
		Scene.NoErrors();
	}

	// ---- 235c3 ----
	static WaitingMessage Waiting()
	{
		var w = new GameObject("waiting").AddComponent<WaitingMessage>();
		w.waitingDialog = new GameObject[0];
		return w;
	}
	static Transform Point(string name, Vector3 pos) { var t = new GameObject(name).transform; t.position = pos; return t; }
	/// <summary>
	/// A stacking piece whose root sits at pos, with a core box child that is what the player
	/// grabs. Its base transform marks the spot the piece returns to.
	/// </summary>
	static Object_235C3_01 Piece(string name, Vector3 pos, ObjectType_235C301 type)
	{
		var root = new GameObject(name);
		root.transform.position = pos;
		var piece = root.AddComponent<Object_235C3_01>();
		piece.core = Scene.Box("core", pos, root.transform).transform;
		piece.baseTransform = Point(name + "Base", pos);
		piece.type = type;
		return piece;
	}
	/// <summary>
	/// A guide plane whose MeshRenderer enabled flag is what Lit reads as lit.
	/// </summary>
	static GuidePlan_235C3_01 Guide(int id)
	{
		var g = new GameObject("guide" + id);
		g.AddComponent<MeshRenderer>();
		var plan = g.AddComponent<GuidePlan_235C3_01>();
		plan.id = id;
		return plan;
	}

	/// <summary>
	/// Builds the stacking game. The three stage slots rise from (3, -2) one unit at a time. A drop
	/// counts when it lands within 1 unit of the success point at (3, -2); the dropped piece then
	/// goes to the next free slot.
	/// </summary>
	static GameController_235C3_01 Stacking()
	{
		Camera cam = Scene.MainCamera();
		var gc = new GameObject("GameController").AddComponent<GameController_235C3_01>();
		var touch = new GameObject("touch").AddComponent<Touch_Controller_235C3_01>();
		touch.game_Controller = gc.gameObject; touch.targetCamera = cam; touch.dragFeedback = true;
		// The touch controller is given bounds at y = -3 and y = 3.
		touch.minZaxis = Point("minZ", new Vector3(0, -3, 0)); touch.maxZaxis = Point("maxZ", new Vector3(0, 3, 0));
		gc.touchController = touch;
		gc.waitingMessageObject = Waiting();
		gc.stagePoint = Enumerable.Range(0, 3).Select(i => Point("stage" + i, new Vector3(3, -2 + i, 0))).ToArray();
		gc.isSuccessDistancePoint = Point("target", new Vector3(3, -2, 0));
		gc._successDistance = 1f;
		gc.dialogSuccess = Hidden("good"); gc.soundSuccess = Hidden("goodSound"); gc.dialogFail = Hiddens("fail", 2);
		gc.dropCircle = Hiddens("dropCircle", 3); gc.dropFallenCylinder = Hiddens("dropFallen", 3);
		gc.dropCube = Hidden("dropCube"); gc.dropCylinder = Hidden("dropCylinder");
		gc.babyPenguin = Hidden("babyPenguin");
		gc.guidePlan = Enumerable.Range(0, 3).Select(i => Guide(i).gameObject).ToArray();
		Engine.Step();
		return gc;
	}
	/// <summary>
	/// Drags from the core's screen point to a world position in 12 moves, then lets the piece
	/// settle.
	/// </summary>
	static void DragTo(Object_235C3_01 piece, Vector3 world, float settle = 0.6f)
	{
		Engine.Drag(Engine.ScreenPointOf(piece.core.gameObject), Camera.main.WorldToScreenPoint(world), 12);
		Engine.Run(settle);
	}
	static bool Lit(GameObject guide) { return guide.renderer.enabled; }

	[Fact]
	public void job_235c3()
	{
		Scene.Fresh();
		var gc = Stacking();
		var cube = Piece("cube", new Vector3(-4, -2, 0), ObjectType_235C301.cube);
		var cylinder = Piece("cylinder", new Vector3(-2, -2, 0), ObjectType_235C301.cylinder);
		var cube2 = Piece("cube", new Vector3(0, -2, 0), ObjectType_235C301.cube);
		Engine.MouseDown(Engine.ScreenPointOf(cube.core.gameObject)); Engine.Run(0.35f);
		// Pressing lifts the core at a rate that puts it 0.35 above its rest height of -2 after
		// 0.35 s.
		Assert.Equal(-2f + 0.35f, cube.core.position.y, 2);              // CoreUp
		// The drag is done by hand here so the guide can be checked before the mouse is released.
		for (int i = 1; i <= 12; i++) { Engine.MouseMove(Vector2.Lerp(Engine.ScreenPointOf(cube.core.gameObject), Camera.main.WorldToScreenPoint(new Vector3(3, -2, 0)), i / 12f)); Engine.Step(); }
		Assert.True(Lit(gc.guidePlan[0]));                              // near the target: guide on
		Engine.MouseUp(); Engine.Run(0.6f);
		// The piece snaps to the first stage point, not to where it was released.
		Assert.Equal(gc.stagePoint[0].position, cube.transform.position);
		Assert.True(gc.dialogSuccess.activeSelf && gc.soundSuccess.activeSelf);
		Assert.False(Lit(gc.guidePlan[0]));
		// After a success the current guide turns off and the next slot's guide lights.
		Assert.True(Lit(gc.guidePlan[1]));                              // next slot flickers
		DragTo(cylinder, new Vector3(3, -2, 0));
		Assert.Equal(gc.stagePoint[1].position, cylinder.transform.position);
		Assert.False(gc.babyPenguin.activeSelf);
		DragTo(cube2, new Vector3(3, -2, 0));
		Assert.Equal(gc.stagePoint[2].position, cube2.transform.position);
		// The third stacked piece completes the tower. The baby penguin appears and every guide is
		// off.
		Assert.True(gc.babyPenguin.activeSelf);
		Assert.True(gc.guidePlan.All(g => !Lit(g)));
		Assert.DoesNotContain(gc.dialogFail, d => d.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void stack_235c3_far_drop_round_piece_below_and_ignored_taps()
	{
		Scene.Fresh();
		var gc = Stacking();
		var circle = Piece("circle", new Vector3(-4, -2, 0), ObjectType_235C301.circle);
		var cube = Piece("cube", new Vector3(-2, -2, 0), ObjectType_235C301.cube);
		var pole = Piece("cube", new Vector3(0, 3, 0), ObjectType_235C301.cube);
		// A core with this name is ignored when tapped, so it is not lifted.
		pole.core.name = "southpole_collider";
		// The target is 3 units from (0, -2), beyond the 1-unit success distance. The piece fails
		// with fail dialog 1 and returns to its base with its collider enabled again.
		DragTo(circle, new Vector3(0, -2, 0));                          // too far
		Assert.True(gc.dialogFail[1].activeSelf);
		Assert.Equal(new Vector3(-4, -2, 0), circle.transform.position);
		Assert.True(circle.core.collider.enabled);
		DragTo(circle, new Vector3(3, -2, 0));
		Assert.True(gc.dialogSuccess.activeSelf);
		// A cube placed on a circle fails with fail dialog 0. Instances of the first dropCircle
		// object and of dropCube are spawned, both pieces go back to their bases, and the guide
		// returns to slot 0.
		DragTo(cube, new Vector3(3, -2, 0));                            // on a round piece: both fall
		Assert.True(gc.dialogFail[0].activeSelf);
		Assert.NotNull(GameObject.Find("dropCircle0(Clone)"));
		Assert.NotNull(GameObject.Find("dropCube(Clone)"));
		Assert.Equal(new Vector3(-4, -2, 0), circle.transform.position);
		Assert.Equal(new Vector3(-2, -2, 0), cube.transform.position);
		Assert.True(Lit(gc.guidePlan[0]) && !Lit(gc.guidePlan[1]));     // back to slot 0
		float y = pole.core.position.y;
		Scene.Tap(pole.core.gameObject);                                // ignored
		Engine.Run(0.4f);
		Assert.Equal(y, pole.core.position.y);
		// A click on empty screen space hits nothing, and it must not log an error.
		Engine.Click(new Vector2(10, 10));                              // empty: NULLHitObject
		Scene.NoErrors();
	}

	// ---- 235c3-penguin-find ----
	[Fact]
	public void job_235c3_penguin_find()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var gc = new GameObject("GameController").AddComponent<GameController_235C3_02>();
		var touch = new GameObject("touch").AddComponent<Touch_Controller>();
		touch.game_Controller = gc.gameObject; touch.targetCamera = cam;
		gc.touchController = touch; gc.waitingMessageObject = Waiting();
		string[] names = { "npc_father_penguin", "npc_mother_penguin", "npc_basic_penguin", "npc_basic_penguin" };
		// Four penguins start off-screen at y = 10. Two are the father and mother the player must
		// find.
		gc.penguin = names.Select(n => { var p = Scene.Box(n, new Vector3(0, 10, 0)); p.AddComponent<Animator>(); p.AddComponent<Penguin_235C3_02>(); return p; }).ToArray();
		gc.penguinPoint = Enumerable.Range(0, 4).Select(i => { var t = Point("point" + i, new Vector3(-3 + 2 * i, 0, 0)); t.gameObject.AddComponent<Point_235C3_02>().outPathPoint = new Transform[0]; return t; }).ToArray();
		gc.successAction = Hiddens("found", 2); gc.soundSuccess = Hidden("yes"); gc.soundFail = Hidden("no"); gc.dialogEnd = Hidden("end");
		Engine.Step();
		// The penguins are compared after sorting because the fact does not pin which penguin gets
		// which point. It only requires every point to be occupied.
		Assert.Equal(gc.penguinPoint.Select(p => p.position.x).OrderBy(x => x), gc.penguin.Select(p => p.transform.position.x).OrderBy(x => x));
		Assert.All(gc.penguinPoint, t => Assert.Equal(t.position, t.GetComponent<Point_235C3_02>().myPenguin.transform.position));
		// A basic penguin plays the fail sound, and its Animator Action flag is set.
		Scene.Tap(gc.penguin[2]);                                       // a basic penguin
		Assert.True(gc.soundFail.activeSelf);
		Assert.True(gc.penguin[2].GetComponent<Animator>().GetBool("Action"));
		Engine.Run(0.7f);
		// The Action flag is cleared again within 0.7 s.
		Assert.False(gc.penguin[2].GetComponent<Animator>().GetBool("Action"));
		Scene.Tap(gc.penguin[0]);
		Assert.True(gc.soundSuccess.activeSelf && gc.successAction[0].activeSelf);
		// A found penguin's collider is turned off.
		Assert.False(gc.penguin[0].collider.enabled);                   // cannot be found twice
		Scene.Tap(gc.penguin[1]);
		Assert.True(gc.successAction[1].activeSelf);
		Assert.False(gc.dialogEnd.activeSelf);
		Engine.Run(1.1f);
		// With both parents found, the end dialog appears after about a second and touch is
		// disabled.
		Assert.True(gc.dialogEnd.activeSelf);
		Assert.False(touch.Get_TouchEnable());
		Scene.NoErrors();
	}

	// ---- 235c3-baby-penguin ----
	[Fact]
	public void job_235c3_baby_penguin()
	{
		Scene.Fresh();
		var outer = new GameObject("outer");
		var inner = new GameObject("inner"); inner.transform.parent = outer.transform;
		var baby = new GameObject("baby");
		// The baby starts inactive so its start-up code runs only after its points are set.
		baby.SetActive(false);
		var p = baby.AddComponent<Penguin_235C3_01>();
		p.outer = outer; p.inner = inner; p.aniWalkStart = Hidden("walk"); p.aniJumpStart = Hidden("jump");
		p.movePoint = new[] { Point("move", new Vector3(3, 0, 0)) };
		p.jumpPoint = Enumerable.Range(0, 3).Select(i => Point("jump" + i, new Vector3(4 + i, 0, 0))).ToArray();
		p.lobHeight = 1f; p.lobTime = 0.5f;
		baby.SetActive(true);
		Engine.Step();
		Assert.True(p.aniWalkStart.activeSelf);
		Engine.Run(1.5f);
		// The walk to (3, 0, 0) is linear over 3 s, so after 1.5 s x is near 1.5.
		Assert.InRange(outer.transform.position.x, 1.3f, 1.7f);         // linear walk, 3 s
		Engine.Run(1.6f);
		Assert.Equal(new Vector3(3, 0, 0), outer.transform.position);
		// The jumps begin after the walk. Each lob lasts 0.5 s and peaks 1 unit up on the inner
		// object, and the outer object moves from jump point to jump point.
		Engine.Run(0.7f);                                               // in the first lob
		Assert.True(p.aniJumpStart.activeSelf);
		Assert.True(inner.transform.localPosition.y > 0.5f);
		Engine.Run(4f);
		// After the three jumps the baby rests at the last point, x = 6, with the inner height
		// back at 0.
		Assert.Equal(new Vector3(6, 0, 0), outer.transform.position);
		Assert.Equal(0f, inner.transform.localPosition.y, 3);
		Scene.NoErrors();
	}

	// ---- 235c3-shape-pieces ----
	[Fact]
	public void job_235c3_shape_pieces()
	{
		Scene.Fresh();
		var guide = Guide(0);
		Engine.Step();
		// FlickerOn lights the guide at once. It is off at 0.35 s and lit again by 0.65 s.
		guide.FlickerOn();
		Assert.True(Lit(guide.gameObject));
		Engine.Run(0.35f);
		Assert.False(Lit(guide.gameObject));
		Engine.Run(0.3f);
		Assert.True(Lit(guide.gameObject));
		// Off and On each hold their state steadily once flickering stops.
		guide.Off();
		Engine.Run(0.7f);
		Assert.False(Lit(guide.gameObject));
		guide.On();
		Engine.Run(0.7f);
		Assert.True(Lit(guide.gameObject));
		var cyl = Piece("cylinder", new Vector3(-2, 0, 0), ObjectType_235C301.cylinder);
		// Rotating the core by 270° about x makes its local z point along world up, and CoreUp
		// lifts along that axis.
		cyl.core.localRotation = Quaternion.Euler(270, 0, 0);
		cyl.CoreUp();
		Engine.Run(0.35f);
		Assert.Equal(0.35f, cyl.core.position.y, 2);                   // local z points up
		// GotoTargetPosition first puts the core back to height 0 and disables its collider.
		cyl.GotoTargetPosition(new Vector3(2, 1, 0));
		Assert.Equal(0f, cyl.core.position.y, 2);
		Assert.False(cyl.core.collider.enabled);
		Engine.Step(2);
		Assert.Equal(new Vector3(2, 1, 0), cyl.transform.position);
		// Two steps later the piece is at the target with a yaw of 13°.
		Assert.Equal(13f, cyl.transform.eulerAngles.y, 1);
		// The return to base takes between 0.15 s and 0.4 s. The collider stays off during the
		// flight and comes back on at the base.
		cyl.GotoBasePosition();
		Engine.Run(0.15f);
		Assert.False(cyl.core.collider.enabled);                        // cannot be grabbed mid-flight
		Engine.Run(0.25f);
		Assert.Equal(new Vector3(-2, 0, 0), cyl.transform.position);
		Assert.True(cyl.core.collider.enabled);
		cyl.GotoTargetPosition(new Vector3(2, 1, 0));
		Engine.Step(2);
		// DropObject sends the piece straight back to its base with its collider enabled, without
		// the flight.
		cyl.DropObject();
		Assert.Equal(new Vector3(-2, 0, 0), cyl.transform.position);
		Assert.True(cyl.core.collider.enabled);
		Scene.NoErrors();
	}

	// ---- 236c1-star-line ----
	[Fact]
	public void job_236c1_star_line()
	{
		Scene.Fresh();
		var go = new GameObject("line");
		var lr = go.AddComponent<LineRenderer>();
		var star = go.AddComponent<ep236_C1_Game02LineRenderer>();
		star.pointStar = Enumerable.Range(0, 3).Select(i => Point("star" + i, new Vector3(i, i * 2, 0))).ToArray();
		Engine.Step();
		// At start the line has one vertex at the first star.
		Assert.Equal(1, lr.positionCount);
		Assert.Equal(new Vector3(0, 0, 0), lr.GetPosition(0));
		// Each AddVertex appends the next star's position.
		go.SendMessage("AddVertex");
		go.SendMessage("AddVertex");
		Assert.Equal(3, lr.positionCount);
		Assert.Equal(new Vector3(1, 2, 0), lr.GetPosition(1));
		Assert.Equal(new Vector3(2, 4, 0), lr.GetPosition(2));
		Scene.NoErrors();
	}

	// ---- 239c1-button-alpha ----
	[Fact]
	public void job_239c1_button_alpha()
	{
		Scene.Fresh();
		var button = new GameObject("button");
		button.AddComponent<MeshRenderer>();
		button.AddComponent<ep239_C1_ButtonAlpha>();
		Engine.Step();
		// Alpha100 sets the button fully opaque and starts a fade timer.
		button.SendMessage("Alpha100");
		Assert.Equal(1f, button.renderer.material.color.a);
		Engine.Run(0.2f);
		button.SendMessage("Alpha100");                                 // restarts the timer
		Engine.Run(0.2f);
		Assert.Equal(1f, button.renderer.material.color.a);
		Engine.Run(0.15f);
		// After the restart, the button is still opaque at 0.2 s and reads 0.25 alpha at 0.35 s.
		Assert.Equal(0.25f, button.renderer.material.color.a);
		Scene.NoErrors();
	}

	// ---- s201c1-gift-lob ----
	static selfBehavior Gift(out s201C1GameManager mgr)
	{
		mgr = new GameObject("gameManager").AddComponent<s201C1GameManager>();
		mgr.endDialog = Hidden("end");
		var item = new GameObject("gift");
		Source(item);
		var core = new GameObject("core"); core.transform.parent = item.transform;
		var gift = item.AddComponent<selfBehavior>();
		gift.core = core; gift.endEffect = Hidden("effect"); gift.gameManager = mgr.gameObject;
		// The sack sits at (3, -1). The gift lands 0.2 above it at (3, -0.8).
		gift.giftSack = new GameObject("sack"); gift.giftSack.transform.position = new Vector3(3, -1, 0);
		gift.O_feedBack = Clip("right"); gift.X_feedBack = Clip("wrong");
		Engine.Step();
		return gift;
	}

	[Fact]
	public void job_s201c1_gift_lob()
	{
		Scene.Fresh();
		var gift = Gift(out s201C1GameManager mgr);
		// playJump plays the "right" feedback clip at once and lobs the core upward while the item
		// flies toward the sack.
		gift.playJump();
		Assert.Contains("right", Engine.SoundsPlayed);
		Engine.Run(0.75f);
		// At 0.75 s the core is about 2.4 units above the item, near the top of the lob.
		Assert.InRange(gift.core.transform.position.y - gift.transform.position.y, 2.3f, 2.5f);
		Engine.Run(0.8f);
		Assert.Equal(new Vector3(3, -0.8f, 0), gift.transform.position);
		Assert.Equal(0f, gift.core.transform.localPosition.y, 2);
		Assert.True(gift.endEffect.activeSelf);
		// On landing, the end effect shows and the sack starts to grow. Its x scale is 1.1 at
		// landing and the sack reaches 2 on every axis 0.35 s later.
		Assert.Equal(1.1f, gift.giftSack.transform.localScale.x, 3);
		Engine.Run(0.35f);
		Assert.Equal(Vector3.one * 2, gift.giftSack.transform.localScale);
		Engine.Run(0.5f);
		Assert.False(gift.gameObject.activeSelf);
		// The landed gift already counted once, so three more calls bring the total to the fourth
		// success.
		for (int i = 0; i < 3; i++) mgr.AddSuccessGiftCounter();
		Engine.Step();
		Assert.True(mgr.endDialog.activeSelf);                          // the fourth gift ends the game
		Scene.NoErrors();
	}

	[Fact]
	public void s201c1_wrong_gift_shakes_and_vanishes()
	{
		Scene.Fresh();
		var gift = Gift(out s201C1GameManager mgr);
		// pang plays the "wrong" clip and shakes the item sideways.
		gift.StartCoroutine(gift.pang());
		Assert.Contains("wrong", Engine.SoundsPlayed);
		Engine.Run(0.15f);
		Assert.NotEqual(0f, gift.transform.position.x);
		Engine.Run(0.4f);
		Assert.False(gift.core.activeSelf);
		Assert.True(gift.endEffect.activeSelf);
		// By about 1.1 s the shake has ended back at x = 0, the item is off, and the sack is
		// untouched. No success was counted.
		Engine.Run(0.55f);
		Assert.Equal(0f, gift.transform.position.x, 3);
		Assert.False(gift.gameObject.activeSelf);
		Assert.Equal(Vector3.one, gift.giftSack.transform.localScale);
		Assert.False(mgr.endDialog.activeSelf);
		gift.gameObject.SetActive(true);
		gift.core.SetActive(true);
		// UpDownMove puts the core at 0.13 on the first step and brings it back to 0 within 0.35
		// s.
		gift.StartCoroutine(gift.UpDownMove());
		Engine.Step();
		Assert.Equal(0.13f, gift.core.transform.position.y, 3);
		Engine.Run(0.35f);
		Assert.Equal(0f, gift.core.transform.position.y, 3);
		Scene.NoErrors();
	}

	// ---- scroll-bg-stops ----
	[Fact]
	public void job_scroll_bg_stops()
	{
		Scene.Fresh();
		var parent = new GameObject("bgParent");
		// The parent scrolls left by 0.05 per step. Two steps take it from -4.88 to -4.98, and the
		// third passes -5.
		parent.transform.localPosition = new Vector3(-4.88f, 0, 0);
		var children = Enumerable.Range(0, 2).Select(i => { var c = new GameObject("bg" + i); c.transform.parent = parent.transform; c.transform.localPosition = new Vector3(30 * i, 0, 0); return c; }).ToArray();
		var host = new GameObject("MoveGame");
		// The host stays inactive while its fields are set, so the controller starts only once
		// fully wired.
		host.SetActive(false);
		var mg = host.AddComponent<MoveGameController>();
		mg.backgroundParent = parent; mg.backgroundChild = children;
		mg.cutsceneActionItem = new[] { Receiver("cut0", Hidden("cutFx0")), Receiver("cut1", Hidden("cutFx1")) };
		mg.objectActiveItem = new[] { Receiver("obj0", Hidden("objFx0")), Receiver("obj1", Hidden("objFx1")) };
		host.SetActive(true);
		Engine.Step(2);
		Assert.Equal(-4.98f, parent.transform.localPosition.x, 3);
		Assert.Equal(30f, children[1].transform.localPosition.x, 3);
		Engine.Step();
		Assert.Equal(90.7f, children[1].transform.localPosition.x, 3);   // past -5: the other tile jumps
		Assert.Equal(0f, children[0].transform.localPosition.x, 3);
		host.SendMessage("ActionStop");
		float x = parent.transform.localPosition.x;
		Engine.Step(5);
		Assert.Equal(x, parent.transform.localPosition.x);
		// ActionStop freezes the scroll and fires the first cutscene receiver. The next stop fires
		// the second.
		Assert.True(Shown(mg.cutsceneActionItem[0]).activeSelf);
		host.SendMessage("ActionPlay");
		// After one tile swap, ActionPlay fires the object receiver at index 1.
		Assert.True(Shown(mg.objectActiveItem[1]).activeSelf);
		host.SendMessage("AnimationStart");
		Engine.Step();
		// AnimationStart resumes scrolling at 0.05 per step.
		Assert.Equal(x - 0.05f, parent.transform.localPosition.x, 3);
		host.SendMessage("ActionStop");
		Assert.True(Shown(mg.cutsceneActionItem[1]).activeSelf);
		host.SetActive(false); host.SetActive(true);                    // OnEnable scrolls again
		Engine.Step();
		// Re-enabling the host resumes scrolling without an AnimationStart message.
		Assert.Equal(x - 0.1f, parent.transform.localPosition.x, 3);
		Scene.NoErrors();
	}

	/// <summary>
	/// With only one object receiver, ActionPlay after one swap has no entry at index 1. It shows
	/// nothing and logs no error.
	/// </summary>
	[Fact]
	public void scroll_bg_action_play_ignores_a_count_outside_the_items()
	{
		Scene.Fresh();
		var parent = new GameObject("bgParent");
		var mg = new GameObject("MoveGame").AddComponent<MoveGameController>();
		mg.backgroundParent = parent; mg.backgroundChild = new[] { new GameObject("a"), new GameObject("b") };
		var only = Receiver("obj0", Hidden("objFx0"));
		mg.objectActiveItem = new[] { only };
		// Starting at -4.98, a single step crosses -5 and performs one swap.
		parent.transform.localPosition = new Vector3(-4.98f, 0, 0);
		Engine.Step();                                                  // changeCount 1
		mg.ActionPlay();
		Assert.False(Shown(only).activeSelf);
		Scene.NoErrors();
	}
}

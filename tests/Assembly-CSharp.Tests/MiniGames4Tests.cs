using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Mini-games (4): jobs of JOBS.md section "Mini-games (4)", each played from its entry class.
public class MiniGames4Tests
{
	static GameObject Off(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(false);
		return go;
	}

	static GameObject[] Offs(string name, int n)
	{
		var a = new GameObject[n];
		for (int i = 0; i < n; i++) a[i] = Off(name + i);
		return a;
	}

	static void Path(string name, params Vector3[] nodes)
	{
		var p = new GameObject(name).AddComponent<iTweenPath>();
		p.pathName = name;
		p.nodes = new List<Vector3>(nodes);
	}

	static T At<T>(string name, Vector3 pos) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		return go.AddComponent<T>();
	}

	// ---------------------------------------------------------------- e109w2g2 / e109w2g3

	class Restaurant
	{
		public GameController_e109W2G2 gc;
		public QuestionManager_e109W2G2 qm;
		public Charactor_e109W2G2 benny;
		public Table_e109W2G2 table;
		public GameObject food, carrier, point, center, bubble;
	}

	static Restaurant MakeRestaurant()
	{
		var r = new Restaurant();
		Camera cam = Scene.MainCamera();
		var tables = new GameObject[4];
		for (int i = 0; i < 4; i++) tables[i] = new GameObject("Table0" + (i + 1));
		foreach (GameObject t in tables) t.AddComponent<Table_e109W2G2>();
		r.table = tables[0].GetComponent<Table_e109W2G2>();
		r.point = new GameObject("point0");
		r.point.transform.position = new Vector3(2f, 0f, 0f);
		r.point.AddComponent<TablePoint_e109W2G2>().tableNumber = 0;
		r.center = new GameObject("center0");
		r.center.transform.position = new Vector3(2f, -1f, 0f);

		r.bubble = new GameObject("bubble");
		var pulse = new GameObject("tableFeedback").AddComponent<ScaleLoopSpeechBubble_e109W2G3>();
		pulse.table = new[] { r.bubble };
		pulse.defaultScale = Vector3.one; pulse.targetScale = Vector3.one * 1.2f; pulse.playTime = 0.3f;

		r.gc = new GameObject("gameController").AddComponent<GameController_e109W2G2>();
		r.gc.table = tables;
		r.gc.tableSelectPoint = new[] { r.point.transform };
		r.gc.tableCenterPoint = new[] { r.center.transform };
		r.gc.dialogSuccess = Offs("good", 2);
		r.gc.dialogFail = Offs("bad", 2);
		r.gc.soundFly = Off("soundFly");
		r.gc.soundSelect = Off("soundSelect");
		r.gc.tableFeedback = pulse.gameObject;
		var touch = new GameObject("touch").AddComponent<Touch_Controller_Multi>();
		touch.game_Controller = r.gc.gameObject;
		touch.targetCamera = cam;

		// A flying carrier (AnimalBehaviorAllowOverlap, as FoodManager's copies) holds the food.
		r.carrier = new GameObject("ufo");
		r.carrier.transform.position = new Vector3(-2f, 0f, 0f);
		r.carrier.AddComponent<Animator>();
		r.carrier.AddComponent<AnimalBehaviorAllowOverlap>().isLookAtMoveDirection = false;
		r.food = Scene.Box("cake", new Vector3(-2f, 0f, 0f), r.carrier.transform);
		r.food.tag = "UFO";
		var item = r.food.AddComponent<FoodItem_e109W2G2>();
		item.myParent = r.carrier.transform;
		item.tableScale = Vector3.one * 0.5f;

		Path("walk_in", new Vector3(5f, 3f, 0f), new Vector3(3f, 3f, 0f));
		Path("jump_in", new Vector3(3f, 3f, 0f), new Vector3(2f, 1f, 0f));
		Path("walk_out", new Vector3(2f, 1f, 0f), new Vector3(6f, 3f, 0f));
		Path("jump_out", new Vector3(2f, 1f, 0f), new Vector3(3f, 3f, 0f));

		r.qm = new GameObject("questionManager").AddComponent<QuestionManager_e109W2G2>();
		r.qm.intervalTime = 0.5f;
		r.qm.dialogEnd = Off("end");
		r.qm.bennyTable = tables[0];
		r.qm.notBennyTable = new[] { tables[1], tables[2], tables[3] };
		r.benny = new GameObject("benny").AddComponent<Charactor_e109W2G2>();
		r.benny.transform.position = new Vector3(5f, 3f, 0f);
		r.benny.baseTransform = new GameObject("bennyBase").transform;
		r.benny.questionManager = r.qm;
		r.qm.bennyCharactor = r.benny.gameObject;
		r.benny.pathIn = new[] { "jump_in", "jump_in", "walk_in" };
		r.benny.pathOut = new[] { "jump_out", "jump_out", "walk_out" };
		r.benny.moveTime = 0.5f; r.benny.jumpTime = 0.3f; r.benny.rotateTime = 0.1f;
		r.benny.myFood = new[] { "cake" };
		r.benny.handFood = Offs("hand", 1); r.benny.headFood = Offs("head", 1);
		r.benny.questionDialog = Offs("ask", 1);
		r.benny.speechBubble = Off("speech");
		r.benny.speechBubbleScleAnimation = pulse.gameObject;
		r.benny.pork = Off("pork"); r.benny.eatingAnimation = Off("eat");
		r.benny.actionMoveIn = Off("moveIn"); r.benny.actionMoveOut = Off("moveOut"); r.benny.actionIdle = Off("idle");
		// The three other guests have already eaten and left.
		var others = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			others[i] = new GameObject("guest" + i);
			others[i].AddComponent<Charactor_e109W2G2>().myState = "Complete";
		}
		r.qm.notBennyCharactor = others;
		return r;
	}

	static void DragTo(GameObject what, Vector3 world)
	{
		Engine.MouseDown(Engine.ScreenPointOf(what)); Engine.Step();
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Engine.MouseMove(new Vector2(s.x, s.y)); Engine.Step();
		Engine.MouseUp(); Engine.Step(2);
	}

	[Fact]
	public void job_e109w2g2()
	{
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		r.qm.SendMessage("StartQuestion");                 // from the scene
		Engine.Run(3f);
		Assert.True(r.benny.actionMoveIn.activeSelf);       // benny is asked (3 in 4, repeated)
		Assert.False(r.table.GetisBlankTable());
		Assert.Same(r.table.gameObject, r.benny.myTable);
		r.benny.SendMessage("MoveIn");                      // benny's move-in action
		r.benny.SendMessage("AddFoodName");
		Engine.Run(2f);                                     // walk, jump, sit, ask
		Assert.Equal("Sitdown", r.benny.GetState());
		Assert.True(r.benny.questionDialog[0].activeSelf && r.benny.pork.activeSelf);
		Assert.Equal("cake", r.table.GetMyFood());

		Engine.MouseDown(Engine.ScreenPointOf(r.food)); Engine.Step();
		Assert.True(r.gc.soundSelect.activeSelf);           // grabbing a UFO food
		Vector3 s = Camera.main.WorldToScreenPoint(r.point.transform.position);
		Engine.MouseMove(new Vector2(s.x, s.y)); Engine.Step();
		Engine.MouseUp(); Engine.Step(2);
		Assert.Contains(r.gc.dialogSuccess, d => d.activeSelf);
		Assert.True(r.gc.soundFly.activeSelf);
		Assert.Equal("none", r.table.GetMyFood());
		Assert.False(r.food.GetComponent<BoxCollider>().enabled);
		Engine.Run(1f);
		Assert.True(Vector3.Distance(r.food.transform.position, r.center.transform.position) < 0.01f);
		Assert.Equal(0.5f, r.food.transform.localScale.x, 2);
		Assert.True(r.benny.eatingAnimation.activeSelf);
		Engine.Run(6f);
		Assert.True(r.benny.actionMoveOut.activeSelf);       // eaten: benny leaves
		r.benny.SendMessage("AddEatingCount");               // benny's move-out action
		r.benny.SendMessage("JumpOut");
		Engine.Step(2);
		Assert.True(r.table.GetisBlankTable());
		Assert.True(r.carrier == null);                      // the plate is cleared
		Engine.Run(1.5f);
		Assert.Equal("Complete", r.benny.GetState());
		Assert.True(r.qm.dialogEnd.activeSelf);              // four guests complete
		Scene.NoErrors();
	}

	[Fact]
	public void e109w2g2_wrong_food_or_far_drop_fails_and_food_flies_back()
	{
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		r.table.SetMyFood("pie");                           // the guest asked for something else
		DragTo(r.food, r.point.transform.position);
		Assert.Contains(r.gc.dialogFail, d => d.activeSelf);
		Assert.DoesNotContain(r.gc.dialogSuccess, d => d.activeSelf);
		Assert.False(r.food.GetComponent<FoodItem_e109W2G2>().GetSelectedBoolean());
		Engine.Run(0.6f);
		Assert.Equal(Vector3.zero, r.food.transform.localPosition);   // back on its carrier
		Assert.Equal("pie", r.table.GetMyFood());

		foreach (GameObject d in r.gc.dialogFail) d.SetActive(false);
		r.table.SetMyFood("cake");                           // right food, dropped far from the table
		DragTo(r.food, new Vector3(0f, 2f, 0f));
		Assert.Contains(r.gc.dialogFail, d => d.activeSelf);
		Assert.Equal("cake", r.table.GetMyFood());
		Scene.NoErrors();
	}

	[Fact]
	public void e109w2g2_questions_wait_for_free_tables()
	{
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		r.qm.notBennyTable[0].SendMessage("SetisBlankTable", false);
		r.qm.notBennyTable[1].SendMessage("SetisBlankTable", false);
		r.qm.SendMessage("StartQuestion");                   // only two tables free: nobody is asked
		Engine.Run(2f);
		Assert.False(r.benny.actionMoveIn.activeSelf);
		r.qm.notBennyTable[1].SendMessage("ReSet");          // a guest left: three free
		Engine.Run(3f);
		Assert.True(r.benny.actionMoveIn.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void e109w2g2_food_manager_sends_out_flying_copies()
	{
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		var sky = new GameObject("sky");
		sky.AddComponent<MeshRenderer>();
		sky.transform.localScale = new Vector3(4f, 2f, 1f);
		var fly = r.carrier.GetComponent<AnimalBehaviorAllowOverlap>();
		fly.moveBoundary = sky; fly.speed = 1f;
		r.carrier.SetActive(false);                          // the template
		var fm = new GameObject("foodManager").AddComponent<FoodManager_e109W2G2>();
		fm.food = new[] { r.carrier };
		fm.createInterval = 1f;
		fm.SendMessage("Play");                              // from the scene
		Engine.Run(2.1f);
		GameObject copy = GameObject.Find("ufo(Clone)");
		Assert.NotNull(copy);
		Vector3 start = copy.transform.position;
		Engine.Run(0.5f);
		Assert.NotEqual(start, copy.transform.position);     // MoveStart: it flies
		fm.SendMessage("Stop");
		Scene.NoErrors();
	}

	[Fact]
	public void job_e109w2g3()
	{
		Scene.Fresh();
		var bubble = new GameObject("bubble");
		var pulse = new GameObject("pulse").AddComponent<ScaleLoopSpeechBubble_e109W2G3>();
		pulse.table = new[] { bubble };
		pulse.defaultScale = Vector3.one; pulse.targetScale = Vector3.one * 2f; pulse.playTime = 0.5f;
		Engine.Run(0.5f);                                    // Start: PlayAction
		float grown = bubble.transform.localScale.x;
		Assert.True(grown > 1.5f);
		Engine.Run(0.4f);                                    // ping-pong: shrinking again
		Assert.True(bubble.transform.localScale.x < grown);
		pulse.SendMessage("StopAction");
		Engine.Run(0.3f);
		Assert.Equal(Vector3.one, bubble.transform.localScale);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201_w4

	// An action item of the scene: records the messages it gets (ActionStart, SetIndex).
	class Hear : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void ActionStart() { got.Add("ActionStart"); }
		void SetIndex(int i) { got.Add("SetIndex" + i); }
		public int Count(string m) { return got.FindAll(x => x == m).Count; }
	}

	static Hear Ear(string name, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		return go.AddComponent<Hear>();
	}

	static GameObject Spot(string name, float x, string tag = "CollisionBox")
	{
		GameObject go = Scene.Box(name, new Vector3(x, 0f, 2f));
		go.tag = tag;
		return go;
	}

	[Fact]
	public void job_e201_w4()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject key1 = Spot("key1", -3f), key2 = Spot("key2", 0f), tree = Spot("tree", 3f);
		var ispy = new GameObject("ispy").AddComponent<Controller_ClickMove_E201_W4_ispy_key>();
		ispy.interactionItems = new[] { key1, key2, tree };
		Hear f1 = Ear("find1"), f2 = Ear("find2"), f3 = Ear("find3");
		ispy.actionItem_FindInteractionItems = new[] { f1.gameObject, f2.gameObject, f3.gameObject };
		ispy.gimmickInteractionItems = new GameObject[0];
		ispy.actionItem_GimmickInteractionItems = new GameObject[0];
		ispy.answerItems = new[] { key1, key2 };
		Hear ending = Ear("ending", false), start = Ear("start"), wait = Ear("wait");
		ispy.actionItem_Ending = ending.gameObject;
		ispy.startActionItem = start.gameObject;
		ispy.waitActionItem = wait.gameObject;
		ispy.waitDelayTime = 2f;
		ispy.touchInduceEff = new GameObject("hint");
		Engine.Step();
		Assert.Equal(1, start.Count("ActionStart"));
		Scene.Tap(key1); ispy.SendMessage("SetTargetCamera");     // touch still off
		Assert.Empty(f1.got);
		ispy.SendMessage("SetIsTouchEnable");                       // from the scene
		Scene.Tap(key1);
		Assert.False(ispy.touchInduceEff.activeSelf);               // a tap hides the hint
		ispy.SendMessage("SetTargetCamera");
		Assert.Equal(1, f1.Count("ActionStart"));
		Engine.Run(2.1f);
		Assert.Equal(1, wait.Count("ActionStart"));                 // idle hint every 2 s
		Scene.Tap(key2); ispy.SendMessage("SetTargetCamera");
		Assert.Equal(1, f2.Count("ActionStart"));
		Assert.True(ending.gameObject.activeSelf);                  // both keys found
		Scene.Tap(tree); ispy.SendMessage("SetTargetCamera");
		Assert.Equal(1, f3.Count("ActionStart"));
		Assert.Equal(1, ending.Count("ActionStart"));               // once

		// The treasure variant: taps count only after SetOnClick; the camera aims 1 back on z.
		var tr = new GameObject("treasure").AddComponent<Controller_ClickMove_E201_w4_treasure>();
		tr.interactionItems = new[] { key1 };
		tr.actionItem_FindInteractionItem = new[] { f1.gameObject };
		tr.answerItems = new[] { key2, key1 };
		Hear cam = Ear("moveCam"), find = Ear("findItem"), findEnd = Ear("findEnd", false), end2 = Ear("end2", false);
		tr.actionItem_MoveCam = cam.gameObject; tr.actionItem_FindItem = find.gameObject;
		tr.actionItem_FindItemEnding = findEnd.gameObject; tr.actionItem_Ending = end2.gameObject;
		tr.temp_CamPos = new GameObject("camPos");
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");
		Assert.Empty(cam.got);
		tr.SendMessage("SetOnClick");
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");
		Assert.Equal(2, f1.Count("ActionStart"));
		Assert.Equal(new List<string> { "SetIndex1", "ActionStart" }, find.got);
		Assert.Equal(new Vector3(-3f, 0f, 1f), tr.temp_CamPos.transform.position);
		Assert.Equal(1, cam.Count("ActionStart"));
		Scene.Tap(key2); tr.SendMessage("SetTargetCamera");
		Assert.True(findEnd.gameObject.activeSelf);
		Assert.False(end2.gameObject.activeSelf);                   // the ending waits for a later tap
		Scene.Tap(tree); tr.SendMessage("SetTargetCamera");
		Assert.True(end2.gameObject.activeSelf);
		Assert.Equal(1, findEnd.Count("ActionStart"));
		Scene.NoErrors();
	}

	[Fact]
	public void e201_w4_other_collider_clears_target_and_paused_taps_are_ignored()
	{
		Scene.Fresh();
		Scene.MainCamera();
		GameObject key1 = Spot("key1", -3f), rock = Spot("rock", 3f, "Untagged");
		var tr = new GameObject("treasure").AddComponent<Controller_ClickMove_E201_w4_treasure>();
		tr.interactionItems = new GameObject[0];
		tr.answerItems = new[] { key1 };
		Hear cam = Ear("moveCam"), find = Ear("findItem");
		tr.actionItem_MoveCam = cam.gameObject; tr.actionItem_FindItem = find.gameObject;
		tr.actionItem_FindItemEnding = Ear("findEnd", false).gameObject;
		tr.temp_CamPos = new GameObject("camPos");
		tr.SendMessage("SetOnClick");
		Scene.Tap(key1); Scene.Tap(rock);                           // the rock cancels the key
		tr.SendMessage("SetTargetCamera");
		Assert.Empty(cam.got);
		Time.timeScale = 0f;
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");         // paused: ignored
		Time.timeScale = 1f;
		Assert.Empty(cam.got);
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");
		Assert.Equal(1, cam.Count("ActionStart"));
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201w3

	static e201w3_InputManager MakeFishPond()
	{
		Camera cam = Scene.MainCamera();
		var im = new GameObject("input").AddComponent<e201w3_InputManager>();
		im.targetCamera = cam;
		var fish = new GameObject[3];
		im.fishParent = new GameObject[3]; im.fish_Rotate = new GameObject[3]; im.fish_Rotate_Inner = new GameObject[3];
		var tico = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			fish[i] = Scene.Box("npc_fish_0" + (i + 1), new Vector3(-3f + 3f * i, -2f, 0f));
			var ring = new GameObject("ring" + i);
			ring.transform.position = new Vector3(-3f + 3f * i, 2f, 0f);
			ring.AddComponent<e201w3_FishRotator_Object>();
			im.fishParent[i] = ring;
			im.fish_Rotate_Inner[i] = new GameObject("inner" + i);
			im.fish_Rotate_Inner[i].transform.parent = ring.transform;
			im.fish_Rotate_Inner[i].transform.localPosition = Vector3.zero;
			im.fish_Rotate[i] = new GameObject("outer" + i);
			im.fish_Rotate[i].transform.parent = ring.transform;
			im.fish_Rotate[i].transform.localPosition = new Vector3(0f, 0f, 1f);
			tico[i] = new GameObject("tico" + i);
			tico[i].transform.position = ring.transform.position;
		}
		im.fish1 = fish[0]; im.fish2 = fish[1]; im.fish3 = fish[2];
		im.ticoPosition1 = tico[0]; im.ticoPosition2 = tico[1]; im.ticoPosition3 = tico[2];
		im.eff1 = Off("eff1"); im.eff2 = Off("eff2"); im.eff3 = Off("eff3");
		im.successAction = Ear("success").gameObject;
		im.EndScene = Off("end");
		return im;
	}

	[Fact]
	public void job_e201w3()
	{
		Scene.Fresh();
		e201w3_InputManager im = MakeFishPond();
		Hear success = im.successAction.GetComponent<Hear>();
		Scene.Tap(im.fish1);
		Assert.True(im.eff1.activeSelf);
		Assert.False(im.fish1.GetComponent<Collider>().enabled);
		Assert.Equal(1, im.cnt);
		Assert.Equal(1, success.Count("ActionStart"));
		Engine.Run(0.6f);                                    // swum to Tico, turned to yaw 25
		Assert.Equal(25f, im.fish1.transform.eulerAngles.y, 1);
		float turned = im.fishParent[0].transform.eulerAngles.y;
		Assert.True(turned > 0f);                            // the ring turns
		Engine.Run(0.6f);                                    // synced: eased onto the ring's point
		Assert.True(Vector3.Distance(im.fish1.transform.position, im.fish_Rotate[0].transform.position) < 0.5f);
		Scene.Tap(im.fish2); Scene.Tap(im.fish3);
		Assert.False(im.EndScene.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(3, im.cnt);
		Assert.Equal(270f, im.fish3.transform.eulerAngles.y, 1);
		Assert.True(im.EndScene.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void e201w3_a_fish_counts_once_and_paused_or_other_taps_do_nothing()
	{
		Scene.Fresh();
		e201w3_InputManager im = MakeFishPond();
		GameObject rock = Scene.Box("rock", new Vector3(0f, -4f, 0f));
		Scene.Tap(rock);
		Time.timeScale = 0f;
		Scene.Tap(im.fish2);
		Time.timeScale = 1f;
		Assert.Equal(0, im.cnt);
		Assert.False(im.eff2.activeSelf);
		Scene.Tap(im.fish2);
		Scene.Tap(im.fish2);                                 // its collider is off now
		Assert.Equal(1, im.cnt);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201w3g2

	static e201w3g2_GameManager MakeParking()
	{
		Scene.MainCamera(true, 8f).transform.position = new Vector3(0f, 0f, 990f);
		var gm = new GameObject("GameManager").AddComponent<e201w3g2_GameManager>();
		gm.car_Object = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			gm.car_Object[i] = Scene.Box("car" + i, new Vector3(-5f + 2f * i, 0f, 1000f));
			var car = gm.car_Object[i].AddComponent<e201w3g2_Car>();
			car.GameManager = gm.gameObject; car.myNumber = i;
		}
		gm.SE_Touch_Horn = Offs("horn", 3);
		gm.SE_Wait_Horn = Off("waitHorn"); gm.SE_New_Episode = Off("newEpisode");
		gm.touch_Effect = Offs("touchEff", 6);
		gm.startCar_00 = Off("start0"); gm.startCar_01 = Off("start1");
		gm.startCar_02 = Offs("start2_", 2); gm.startCar_03 = Offs("start3_", 2);
		gm.startCar_04 = Offs("start4_", 2); gm.startCar_05 = Offs("start5_", 2);
		gm.endScene_Effect = Off("endEff"); gm.endScene = Off("end");
		gm.guideHand = new GameObject("guideHand");
		return gm;
	}

	[Fact]
	public void job_e201w3g2()
	{
		Scene.Fresh();
		e201w3g2_GameManager gm = MakeParking();
		Engine.Run(2.1f);                                    // touch on after 2 s
		Scene.Tap(gm.car_Object[2]);
		Assert.True(gm.touch_Effect[2].activeSelf);
		Assert.True(gm.startCar_02[1].activeSelf);           // car 0 has not moved yet
		Assert.False(gm.guideHand.activeSelf);
		Assert.Contains(gm.SE_Touch_Horn, h => h.activeSelf);
		gm.car_Object[2].transform.position = new Vector3(-1f, 0f, 920f);   // its start animation drives off
		Engine.Step();
		Assert.False(gm.car_Object[2].activeSelf);
		foreach (int n in new[] { 0, 1, 3, 4, 5 })
		{
			Engine.Run(2.1f);
			Scene.Tap(gm.car_Object[n]);
			Assert.True(gm.touch_Effect[n].activeSelf);
		}
		Assert.True(gm.startCar_03[0].activeSelf);           // car 1 had moved
		Assert.True(gm.startCar_04[0].activeSelf);           // cars 2 and 0 had moved
		Assert.False(gm.endScene.activeSelf);
		Engine.Run(0.6f);
		Assert.True(gm.endScene.activeSelf && gm.endScene_Effect.activeSelf && gm.SE_New_Episode.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void e201w3g2_cool_down_moving_car_pause_idle_horn_and_tilt()
	{
		Scene.Fresh();
		e201w3g2_GameManager gm = MakeParking();
		Scene.Tap(gm.car_Object[0]);                         // before touch is on
		Assert.False(gm.touch_Effect[0].activeSelf);
		Engine.Run(2.1f);
		Time.timeScale = 0f;
		Scene.Tap(gm.car_Object[0]);
		Time.timeScale = 1f;
		Assert.False(gm.touch_Effect[0].activeSelf);
		gm.car_Object[1].transform.eulerAngles = new Vector3(10f, 30f, 2.5f);  // mid-wobble
		Scene.Tap(gm.car_Object[1]);
		Assert.Equal(0f, gm.car_Object[1].transform.eulerAngles.z, 3);       // the tilt is cleared
		Assert.Equal(new Vector2(10f, 30f), new Vector2(Mathf.Round(gm.car_Object[1].transform.eulerAngles.x), Mathf.Round(gm.car_Object[1].transform.eulerAngles.y)));
		Scene.Tap(gm.car_Object[0]);                         // cool-down
		Assert.False(gm.touch_Effect[0].activeSelf);
		Engine.Run(2.1f);
		gm.touch_Effect[1].SetActive(false);
		Scene.Tap(gm.car_Object[1]);                         // already moving
		Assert.False(gm.touch_Effect[1].activeSelf);
		Assert.False(gm.SE_Wait_Horn.activeSelf);
		Engine.Run(13f);                                     // idle horn, 13 s after the last start
		Assert.True(gm.SE_Wait_Horn.activeSelf);
		Scene.NoErrors();
	}
}

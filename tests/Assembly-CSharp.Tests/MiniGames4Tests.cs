/*
 * Drives each mini-game through its public entry points as xUnit facts. Every test starts from
 * Scene.Fresh, builds the game's objects by hand through small factories, then plays it with taps,
 * drags and SendMessage calls that stand in for scene actions. Time moves forward through
 * Engine.Step and Engine.Run, and the checks read active flags, positions, counters, PlayerPrefs
 * and the engine's logs. The shared helpers (Path, At, Ear, Spot, Trace, MoveThrough, Set and Get)
 * serve several sections. Some tests set Time.timeScale to 0 to check paused input and set it back
 * to 1 before asserting. Each test ends with Scene.NoErrors.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

// Mini-games e109w2g2, e109w2g3, e201w3, e201w3g2, e201w3g3, e201w4, e202w1, e202w2, ep107c1, ep201c0,
// ep202c1 to ep202c3, ep203c2 and ep204c1, each played from its entry class.
public class MiniGames4Tests
{
	static void Path(string name, params Vector3[] nodes)
	{
		// The path gets the same string as its GameObject name and its pathName, so paths can
		// later be referred to by name alone, as Charactor_e109W2G2.pathIn and pathOut do with
		// "walk_in", "jump_in" and the rest.
		var p = new GameObject(name).AddComponent<iTweenPath>();
		p.pathName = name;
		// The params array is copied into a new List, so the caller's array and the path's node
		// list are separate collections.
		p.nodes = new List<Vector3>(nodes);
	}

	static T At<T>(string name, Vector3 pos) where T : Component
	{
		// Creates a named object at a world position and adds T to it. It places named markers
		// whose positions later asserts compare against, such as the treasure key origins and the
		// item back positions.
		var go = new GameObject(name);
		go.transform.position = pos;
		return go.AddComponent<T>();
	}

	// ---------------------------------------------------------------- e109w2g2 / e109w2g3

	class Restaurant
	{
		/// <summary>
		/// Holds the restaurant parts that MakeRestaurant wires together, so each test can reach
		/// the controller, the question manager, benny, benny's table and the food objects without
		/// looking them up.
		/// </summary>
		public GameController_e109W2G2 gc;
		public QuestionManager_e109W2G2 qm;
		public Charactor_e109W2G2 benny;
		public Table_e109W2G2 table;
		public GameObject food, carrier, point, center, bubble;
	}

	static Restaurant MakeRestaurant()
	{
		// Builds one playable restaurant: four tables, of which only the first has a select point
		// and a center point, one guest (benny) bound to that first table, three other guests
		// already in state "Complete", and one cake riding on a flying carrier. The question
		// manager, benny and the game controller all hold references to the same table objects, so
		// state set on one is visible to the others.
		var r = new Restaurant();
		Camera cam = Scene.MainCamera();
		var tables = new GameObject[4];
		// The tables are named Table01 to Table04, since the name uses i + 1.
		for (int i = 0; i < 4; i++) tables[i] = new GameObject("Table0" + (i + 1));
		foreach (GameObject t in tables) t.AddComponent<Table_e109W2G2>();
		// r.table is the same table that is later given to qm.bennyTable, so the asserts on
		// r.table follow benny's seat.
		r.table = tables[0].GetComponent<Table_e109W2G2>();
		r.point = new GameObject("point0");
		r.point.transform.position = new Vector3(2f, 0f, 0f);
		// tableNumber 0 matches the only entry of tableSelectPoint and tableCenterPoint, which are
		// one-element arrays.
		r.point.AddComponent<TablePoint_e109W2G2>().tableNumber = 0;
		r.center = new GameObject("center0");
		// The center point sits one unit below the select point. A correct drop is expected to
		// carry the food here, so this is the position the success path compares against.
		r.center.transform.position = new Vector3(2f, -1f, 0f);

		r.bubble = new GameObject("bubble");
		var pulse = new GameObject("tableFeedback").AddComponent<ScaleLoopSpeechBubble_e109W2G3>();
		// The pulse scales only this bubble, from 1 to 1.2 over 0.3 s. The same pulse object also
		// serves as the controller's tableFeedback and as benny's speech bubble animation, so the
		// wrong-drop test can read the bubble's scale to see whether feedback was left running.
		pulse.table = new[] { r.bubble };
		pulse.defaultScale = Vector3.one; pulse.targetScale = Vector3.one * 1.2f; pulse.playTime = 0.3f;

		r.gc = new GameObject("gameController").AddComponent<GameController_e109W2G2>();
		r.gc.table = tables;
		r.gc.tableSelectPoint = new[] { r.point.transform };
		r.gc.tableCenterPoint = new[] { r.center.transform };
		// Success and fail each get two dialogs, and the asserts only check that one of them is
		// active, not which one.
		r.gc.dialogSuccess = Hiddens("good", 2);
		r.gc.dialogFail = Hiddens("bad", 2);
		r.gc.soundFly = Hidden("soundFly");
		r.gc.soundSelect = Hidden("soundSelect");
		r.gc.tableFeedback = pulse.gameObject;
		var touch = new GameObject("touch").AddComponent<Touch_Controller_Multi>();
		// The touch controller is pointed at the game controller's GameObject and the main camera,
		// so mouse input reaches GameController_e109W2G2.
		touch.game_Controller = r.gc.gameObject;
		touch.targetCamera = cam;

		// A flying carrier (AnimalBehaviorAllowOverlap, as FoodManager's copies) holds the food.
		r.carrier = new GameObject("ufo");
		// The carrier and the cake share the world position (-2, 0, 0), so the cake's
		// localPosition under the carrier is zero. The fly-back check in the failure test relies
		// on this.
		r.carrier.transform.position = new Vector3(-2f, 0f, 0f);
		r.carrier.AddComponent<Animator>();
		// The carrier only moves when it has a moveBoundary and a speed, which the FoodManager
		// test sets. Here it stays where it is.
		r.carrier.AddComponent<AnimalBehaviorAllowOverlap>().isLookAtMoveDirection = false;
		r.food = Scene.Box("cake", new Vector3(-2f, 0f, 0f), r.carrier.transform);
		// The "UFO" tag marks the food as one that can be picked up. The napkin in the failure
		// test has no such tag and must not trigger the select sound.
		r.food.tag = "UFO";
		var item = r.food.AddComponent<FoodItem_e109W2G2>();
		// myParent is the transform the food returns under after a failed drop. tableScale 0.5 is
		// the scale the success test expects once the food lands on the table.
		item.myParent = r.carrier.transform;
		item.tableScale = Vector3.one * 0.5f;

		// The paths chain end to start: walk_in starts at benny's spawn point (5, 3, 0) and ends
		// at (3, 3, 0), where jump_in begins. jump_in ends at (2, 1, 0), and walk_out and jump_out
		// both start from that point.
		Path("walk_in", new Vector3(5f, 3f, 0f), new Vector3(3f, 3f, 0f));
		Path("jump_in", new Vector3(3f, 3f, 0f), new Vector3(2f, 1f, 0f));
		Path("walk_out", new Vector3(2f, 1f, 0f), new Vector3(6f, 3f, 0f));
		Path("jump_out", new Vector3(2f, 1f, 0f), new Vector3(3f, 3f, 0f));

		r.qm = new GameObject("questionManager").AddComponent<QuestionManager_e109W2G2>();
		// The question manager checks for free tables every 0.5 s. The tests run for whole seconds
		// so that several of these checks pass.
		r.qm.intervalTime = 0.5f;
		r.qm.dialogEnd = Hidden("end");
		r.qm.bennyTable = tables[0];
		// These three tables must be free for a question to be asked. The waiting test occupies
		// two of them to hold the questions back.
		r.qm.notBennyTable = new[] { tables[1], tables[2], tables[3] };
		r.benny = new GameObject("benny").AddComponent<Charactor_e109W2G2>();
		// benny starts on the first node of walk_in.
		r.benny.transform.position = new Vector3(5f, 3f, 0f);
		r.benny.baseTransform = new GameObject("bennyBase").transform;
		r.benny.questionManager = r.qm;
		r.qm.bennyCharactor = r.benny.gameObject;
		// Entries name paths made by Path, looked up by their pathName string.
		r.benny.pathIn = new[] { "jump_in", "jump_in", "walk_in" };
		r.benny.pathOut = new[] { "jump_out", "jump_out", "walk_out" };
		r.benny.moveTime = 0.5f; r.benny.jumpTime = 0.3f; r.benny.rotateTime = 0.1f;
		// "cake" is both benny's wish and the name of the food box, so after AddFoodName the
		// table's food reads "cake" and a drop of the cake counts as correct.
		r.benny.myFood = new[] { "cake" };
		r.benny.handFood = Hiddens("hand", 1); r.benny.headFood = Hiddens("head", 1);
		r.benny.questionDialog = Hiddens("ask", 1);
		r.benny.speechBubble = Hidden("speech");
		r.benny.speechBubbleScleAnimation = pulse.gameObject;
		r.benny.pork = Hidden("pork"); r.benny.eatingAnimation = Hidden("eat");
		r.benny.actionMoveIn = Hidden("moveIn"); r.benny.actionMoveOut = Hidden("moveOut"); r.benny.actionIdle = Hidden("idle");
		// The three other guests have already eaten and left.
		var others = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			others[i] = new GameObject("guest" + i);
			// These three guests are already "Complete", so the end dialog depends on benny alone.
			others[i].AddComponent<Charactor_e109W2G2>().myState = "Complete";
		}
		r.qm.notBennyCharactor = others;
		return r;
	}

	static void DragTo(GameObject what, Vector3 world)
	{
		// Presses on the object's screen point, then jumps to the target in one move with one step
		// between each input, and releases with two steps so the drop is fully handled. Unlike
		// Trace it does not pass through the points in between.
		Engine.MouseDown(Engine.ScreenPointOf(what)); Engine.Step();
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Engine.MouseMove(new Vector2(s.x, s.y)); Engine.Step();
		Engine.MouseUp(); Engine.Step(2);
	}

	[Fact]
	public void job_e109w2g2()
	{
		// Plays one full guest cycle: asked, seated, served the right food, eats, leaves, and the
		// end dialog appears.
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		r.qm.SendMessage("StartQuestion");                 // from the scene
		// Three seconds covers several 0.5 s question checks.
		Engine.Run(3f);
		Assert.True(r.benny.actionMoveIn.activeSelf);       // benny is asked (3 in 4, repeated)
		// Being asked takes benny's table, so the table is no longer blank and is recorded as
		// benny's table.
		Assert.False(r.table.GetisBlankTable());
		Assert.Same(r.table.gameObject, r.benny.myTable);
		r.benny.SendMessage("MoveIn");                      // benny's move-in action
		r.benny.SendMessage("AddFoodName");
		Engine.Run(2f);                                     // walk, jump, sit, ask
		Assert.Equal("Sitdown", r.benny.GetState());
		Assert.True(r.benny.questionDialog[0].activeSelf && r.benny.pork.activeSelf);
		Assert.Equal("cake", r.table.GetMyFood());

		// The drag is written out step by step instead of using DragTo, so the select sound can be
		// checked between the press and the move.
		Engine.MouseDown(Engine.ScreenPointOf(r.food)); Engine.Step();
		Assert.True(r.gc.soundSelect.activeSelf);           // grabbing a UFO food
		Vector3 s = Camera.main.WorldToScreenPoint(r.point.transform.position);
		Engine.MouseMove(new Vector2(s.x, s.y)); Engine.Step();
		Engine.MouseUp(); Engine.Step(2);
		Assert.Contains(r.gc.dialogSuccess, d => d.activeSelf);
		Assert.True(r.gc.soundFly.activeSelf);
		// A correct drop clears the table's wanted food back to "none" and turns off the food's
		// collider, so the same food cannot be grabbed again.
		Assert.Equal("none", r.table.GetMyFood());
		Assert.False(r.food.GetComponent<BoxCollider>().enabled);
		Engine.Run(1f);
		// After one second the food has flown onto the center point, (2, -1, 0), within 0.01.
		Assert.True(Vector3.Distance(r.food.transform.position, r.center.transform.position) < 0.01f);
		Assert.Equal(0.5f, r.food.transform.localScale.x, 2);
		Assert.True(r.benny.eatingAnimation.activeSelf);
		// The six seconds cover the eating before benny starts to leave.
		Engine.Run(6f);
		Assert.True(r.benny.actionMoveOut.activeSelf);       // eaten: benny leaves
		r.benny.SendMessage("AddEatingCount");               // benny's move-out action
		r.benny.SendMessage("JumpOut");
		Engine.Step(2);
		Assert.True(r.table.GetisBlankTable());
		// The comparison goes through UnityEngine.Object's == operator, so a destroyed carrier
		// compares equal to null. Assert.Null would not see that.
		Assert.True(r.carrier == null);                      // the plate is cleared
		Engine.Run(1.5f);
		Assert.Equal("Complete", r.benny.GetState());
		// Three guests were "Complete" from the start, so benny's completion makes four, and the
		// end dialog appears.
		Assert.True(r.qm.dialogEnd.activeSelf);              // four guests complete
		Scene.NoErrors();
	}

	[Fact]
	public void e109w2g2_wrong_food_or_far_drop_fails_and_food_flies_back()
	{
		// Three failing cases in a row: the wrong food at the right table, the right food dropped
		// far away, and an untagged object. Dialogs are reset between the cases so each check only
		// sees the newest reaction.
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		// The table now wants "pie", so the cake no longer matches.
		r.table.SetMyFood("pie");                           // the guest asked for something else
		DragTo(r.food, r.point.transform.position);
		Assert.Contains(r.gc.dialogFail, d => d.activeSelf);
		Assert.DoesNotContain(r.gc.dialogSuccess, d => d.activeSelf);
		Assert.False(r.food.GetComponent<FoodItem_e109W2G2>().GetSelectedBoolean());
		Engine.Run(0.6f);
		// After a failure the cake flies back under its carrier within 0.6 s, ending at
		// localPosition zero. The table keeps "pie" as its wanted food.
		Assert.Equal(Vector3.zero, r.food.transform.localPosition);   // back on its carrier
		Assert.Equal("pie", r.table.GetMyFood());

		foreach (GameObject d in r.gc.dialogFail) d.SetActive(false);
		r.table.SetMyFood("cake");                           // right food, dropped far from the table
		// (0, 2, 0) is more than two units from the select point at (2, 0, 0), far enough to count
		// as a miss.
		DragTo(r.food, new Vector3(0f, 2f, 0f));
		Assert.Contains(r.gc.dialogFail, d => d.activeSelf);
		Assert.Equal("cake", r.table.GetMyFood());

		foreach (GameObject d in r.gc.dialogFail) d.SetActive(false);
		r.gc.soundSelect.SetActive(false);
		// The napkin has a FoodItem but no "UFO" tag. Dropped on the select point, it gives no
		// select sound and no fail dialog.
		GameObject napkin = Scene.Box("napkin", new Vector3(0f, -3f, 0f));   // not a UFO food
		napkin.AddComponent<FoodItem_e109W2G2>();
		DragTo(napkin, new Vector3(2f, 0f, 0f));
		Engine.Run(0.3f);
		Assert.False(r.gc.soundSelect.activeSelf);
		Assert.DoesNotContain(r.gc.dialogFail, d => d.activeSelf);
		Assert.Equal(Vector3.one, r.bubble.transform.localScale);   // only StopAction: the table pulse rests
		Scene.NoErrors();
	}

	[Fact]
	public void e109w2g2_questions_wait_for_free_tables()
	{
		// The question manager waits until all three non-benny tables are free before it asks
		// benny.
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		// Two of the three other tables are marked occupied through their own SetisBlankTable
		// message.
		r.qm.notBennyTable[0].SendMessage("SetisBlankTable", false);
		r.qm.notBennyTable[1].SendMessage("SetisBlankTable", false);
		r.qm.SendMessage("StartQuestion");                   // only two tables free: nobody is asked
		Engine.Run(2f);
		Assert.False(r.benny.actionMoveIn.activeSelf);
		// ReSet frees one table again, after which the next checks within three seconds ask benny.
		r.qm.notBennyTable[1].SendMessage("ReSet");          // a guest left: three free
		Engine.Run(3f);
		Assert.True(r.benny.actionMoveIn.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void e109w2g2_food_manager_sends_out_flying_copies()
	{
		// FoodManager makes copies of an inactive template carrier at intervals, and each copy is
		// expected to start flying at once.
		Scene.Fresh();
		Restaurant r = MakeRestaurant();
		var sky = new GameObject("sky");
		sky.AddComponent<MeshRenderer>();
		// The sky's renderer, scaled 4 by 2, gives the carriers' movement a boundary.
		sky.transform.localScale = new Vector3(4f, 2f, 1f);
		var fly = r.carrier.GetComponent<AnimalBehaviorAllowOverlap>();
		fly.moveBoundary = sky; fly.speed = 1f;
		// The carrier is deactivated so it serves only as the source for copies.
		r.carrier.SetActive(false);                          // the template
		var fm = new GameObject("foodManager").AddComponent<FoodManager_e109W2G2>();
		fm.food = new[] { r.carrier };
		fm.createInterval = 1f;
		fm.SendMessage("Play");                              // from the scene
		// With a 1 s createInterval, 2.1 s allows at least one copy. The copy is found by the
		// "(Clone)" suffix that Instantiate adds to the name.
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
		// The pulse begins on its own at Start, grows toward targetScale, swings back, and snaps
		// back to defaultScale on StopAction.
		Scene.Fresh();
		var bubble = new GameObject("bubble");
		var pulse = new GameObject("pulse").AddComponent<ScaleLoopSpeechBubble_e109W2G3>();
		pulse.table = new[] { bubble };
		pulse.defaultScale = Vector3.one; pulse.targetScale = Vector3.one * 2f; pulse.playTime = 0.5f;
		Engine.Run(0.5f);                                    // Start: PlayAction
		float grown = bubble.transform.localScale.x;
		// With defaultScale 1, targetScale 2 and playTime 0.5, half a second in the scale is
		// expected above 1.5.
		Assert.True(grown > 1.5f);
		Engine.Run(0.4f);                                    // ping-pong: shrinking again
		// Another 0.4 s later it is smaller than the value read at 0.5 s, because the loop turns
		// back.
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
		/// <summary>
		/// Records the name of each message the object receives, in order. SetIndex adds its
		/// argument to the name, so SetIndex(1) is stored as "SetIndex1".
		/// </summary>
		public List<string> got = new List<string>();
		void ActionStart() { got.Add("ActionStart"); }
		void SetIndex(int i) { got.Add("SetIndex" + i); }
		/// <summary>
		/// Counts exact matches only, so "SetIndex1" is not counted as "SetIndex".
		/// </summary>
		public int Count(string m) { return got.FindAll(x => x == m).Count; }
	}

	static Hear Ear(string name, bool active = true)
	{
		var go = new GameObject(name);
		// The active flag is set before the component is added, so an ear can start inactive. The
		// tests use that flag to see whether the game switched an ending item on.
		go.SetActive(active);
		return go.AddComponent<Hear>();
	}

	static GameObject Spot(string name, float x, string tag = "CollisionBox")
	{
		// Spots stand at z = 2 and carry the "CollisionBox" tag by default. An "Untagged" spot
		// plays the role of some other collider.
		GameObject go = Scene.Box(name, new Vector3(x, 0f, 2f));
		go.tag = tag;
		return go;
	}

	[Fact]
	public void job_e201_w4()
	{
		// Covers both controllers. In the ispy one, taps find interaction items, the found answers
		// unlock the ending, and an idle wait hint shows. In the treasure one, taps move the
		// camera and report which answer was found.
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
		// With a 2 s waitDelayTime, the 2.1 s run later gives exactly one wait hint.
		ispy.waitDelayTime = 2f;
		ispy.touchInduceEff = new GameObject("hint");
		Engine.Step();
		// One step is enough to send ActionStart to the start item once.
		Assert.Equal(1, start.Count("ActionStart"));
		// Each pick is a tap followed by SetTargetCamera, the message the scene sends once the
		// camera has moved. Before SetIsTouchEnable the pair reaches no find item.
		Scene.Tap(key1); ispy.SendMessage("SetTargetCamera");     // touch still off
		Assert.Empty(f1.got);
		ispy.SendMessage("SetIsTouchEnable");                       // from the scene
		Scene.Tap(key1);
		Assert.False(ispy.touchInduceEff.activeSelf);               // a tap hides the hint
		ispy.SendMessage("SetTargetCamera");
		// key1 is interactionItems[0], so its find item f1 receives the ActionStart.
		Assert.Equal(1, f1.Count("ActionStart"));
		Engine.Run(2.1f);
		Assert.Equal(1, wait.Count("ActionStart"));                 // idle hint every 2 s
		Scene.Tap(key2); ispy.SendMessage("SetTargetCamera");
		Assert.Equal(1, f2.Count("ActionStart"));
		// Both answerItems have been found now, so the ending item is switched on.
		Assert.True(ending.gameObject.activeSelf);                  // both keys found
		Scene.Tap(tree); ispy.SendMessage("SetTargetCamera");
		Assert.Equal(1, f3.Count("ActionStart"));
		// The tree is not an answer. Tapping it only starts its own find item, and the ending's
		// ActionStart still counts once.
		Assert.Equal(1, ending.Count("ActionStart"));               // once
		// Four origin markers at x = 1 to 4 and y = 1, plus the back-up and back-down points.
		for (int i = 1; i <= 4; i++) At<Transform>("treasure_key0" + i + "OriginPos", new Vector3(i, 1f, 0f));
		At<Transform>("itemBackUpPos", new Vector3(0f, 2f, 0f)); At<Transform>("itemBackDownPos", new Vector3(0f, 1.5f, 0f));
		ispy.SendMessage("SetTouchInduceEffEnable");               // the hint hand under a key
		Vector3 hint = ispy.touchInduceEff.transform.position;
		Assert.True(ispy.touchInduceEff.activeSelf);
		// The asserts expect the hint at one marker's x plus 0.3 and at y = 0.5. For the marker at
		// (2, 1, 0) that is (2.3, 0.5).
		Assert.Equal(0.5f, hint.y, 3);
		Assert.Contains(hint.x, new[] { 1.3f, 2.3f, 3.3f, 4.3f });

		// The treasure variant: taps count only after SetOnClick; the camera aims 1 back on z.
		var tr = new GameObject("treasure").AddComponent<Controller_ClickMove_E201_w4_treasure>();
		tr.interactionItems = new[] { key1 };
		tr.actionItem_FindInteractionItem = new[] { f1.gameObject };
		// The order matters: key1 is answerItems[1], which is why its find reports "SetIndex1"
		// before "ActionStart".
		tr.answerItems = new[] { key2, key1 };
		Hear find = Ear("findItem"), findEnd = Ear("findEnd", false), end2 = Ear("end2", false);
		tr.actionItem_MoveCam = Camera.main.gameObject; tr.actionItem_FindItem = find.gameObject;
		var cam = tr.actionItem_MoveCam.AddComponent<CbActionItem_MoveObject>();
		tr.actionItem_FindItemEnding = findEnd.gameObject; tr.actionItem_Ending = end2.gameObject;
		tr.temp_CamPos = new GameObject("camPos");
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");
		// Taps before SetOnClick do not count, so the camera mover still has no target.
		Assert.Null(cam.posTarget);
		tr.SendMessage("SetOnClick");
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");
		Assert.Equal(2, f1.Count("ActionStart"));
		Assert.Equal(new List<string> { "SetIndex1", "ActionStart" }, find.got);
		Engine.Run(0.6f);
		// key1 is at (-3, 0, 2), and the camera ends one unit back on z, at (-3, 0, 1), after 0.6
		// s.
		Assert.Equal(new Vector3(-3f, 0f, 1f), cam.transform.position);
		Scene.Tap(key2); tr.SendMessage("SetTargetCamera");
		// The second answer makes the find ending active at once, but the final ending item waits.
		Assert.True(findEnd.gameObject.activeSelf);
		Assert.False(end2.gameObject.activeSelf);                   // the ending waits for a later tap
		Scene.Tap(tree); tr.SendMessage("SetTargetCamera");
		// The next tap on any item after all answers are found starts the ending, and the find
		// ending has still started only once.
		Assert.True(end2.gameObject.activeSelf);
		Assert.Equal(1, findEnd.Count("ActionStart"));
		Scene.NoErrors();
	}

	[Fact]
	public void e201_w4_other_collider_clears_target_and_paused_taps_are_ignored()
	{
		// A tap on a collider that is not an item drops the pending target, and taps while
		// Time.timeScale is 0 are not recorded.
		Scene.Fresh();
		Scene.MainCamera();
		GameObject key1 = Spot("key1", -3f), rock = Spot("rock", 3f, "Untagged");
		var tr = new GameObject("treasure").AddComponent<Controller_ClickMove_E201_w4_treasure>();
		tr.interactionItems = new GameObject[0];
		tr.answerItems = new[] { key1 };
		tr.actionItem_MoveCam = Camera.main.gameObject; tr.actionItem_FindItem = Ear("findItem").gameObject;
		var cam = tr.actionItem_MoveCam.AddComponent<CbActionItem_MoveObject>();
		tr.actionItem_FindItemEnding = Ear("findEnd", false).gameObject;
		tr.temp_CamPos = new GameObject("camPos");
		tr.SendMessage("SetOnClick");
		// The rock tap comes after the key tap and before SetTargetCamera, so the key is forgotten
		// and the camera gets no target.
		Scene.Tap(key1); Scene.Tap(rock);                           // the rock cancels the key
		tr.SendMessage("SetTargetCamera");
		Assert.Null(cam.posTarget);
		Time.timeScale = 0f;
		// While paused the tap is ignored. Time.timeScale is set back before the assert, so later
		// tests run at normal speed.
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");         // paused: ignored
		Time.timeScale = 1f;
		Assert.Null(cam.posTarget);
		Scene.Tap(key1); tr.SendMessage("SetTargetCamera");
		Assert.Same(tr.temp_CamPos.transform, cam.posTarget);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201w3

	static e201w3_InputManager MakeFishPond()
	{
		// Builds three fish at x = -3, 0 and 3 below three rings, each ring at y = 2. Each ring
		// has an inner child at its center and an outer child one unit along local z, and each
		// ring has a matching Tico position at its center. The manager's arrays are filled by the
		// same index i, so fish i, ring i, the rotate points i and effect i all belong together.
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
			// The outer point is where a synced fish is expected to end up, as the first-fish
			// checks show.
			im.fish_Rotate[i].transform.localPosition = new Vector3(0f, 0f, 1f);
			tico[i] = new GameObject("tico" + i);
			tico[i].transform.position = ring.transform.position;
		}
		im.fish1 = fish[0]; im.fish2 = fish[1]; im.fish3 = fish[2];
		im.ticoPosition1 = tico[0]; im.ticoPosition2 = tico[1]; im.ticoPosition3 = tico[2];
		im.eff1 = Hidden("eff1"); im.eff2 = Hidden("eff2"); im.eff3 = Hidden("eff3");
		im.successAction = Ear("success").gameObject;
		// The end scene is checked as an active flag after three fish are done.
		im.EndScene = Hidden("end");
		return im;
	}

	[Fact]
	public void job_e201w3()
	{
		// Tapping a fish turns its collider off, counts it, and starts the success action. The
		// fish then swims to Tico and turns, and later eases onto its ring's outer point as the
		// ring turns.
		Scene.Fresh();
		e201w3_InputManager im = MakeFishPond();
		Hear success = im.successAction.GetComponent<Hear>();
		Scene.Tap(im.fish1);
		Assert.True(im.eff1.activeSelf);
		Assert.False(im.fish1.GetComponent<Collider>().enabled);
		Assert.Equal(1, im.cnt);
		Assert.Equal(1, success.Count("ActionStart"));
		Engine.Run(0.6f);                                    // swum to Tico, turned to yaw 25
		// After 0.6 s the first fish faces yaw 25, within one decimal place.
		Assert.Equal(25f, im.fish1.transform.eulerAngles.y, 1);
		float turned = im.fishParent[0].transform.eulerAngles.y;
		Assert.True(turned > 0f);                            // the ring turns
		Engine.Run(0.6f);                                    // synced: eased onto the ring's point
		// After another 0.6 s the fish is within 0.5 units of its ring's outer point.
		Assert.True(Vector3.Distance(im.fish1.transform.position, im.fish_Rotate[0].transform.position) < 0.5f);
		Scene.Tap(im.fish2); Scene.Tap(im.fish3);
		// The end scene waits until all three fish have finished moving, not just until they are
		// tapped.
		Assert.False(im.EndScene.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(3, im.cnt);
		// The third fish is expected at yaw 270.
		Assert.Equal(270f, im.fish3.transform.eulerAngles.y, 1);
		Assert.True(im.EndScene.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void e201w3_a_fish_counts_once_and_paused_or_other_taps_do_nothing()
	{
		// Checks that a tap on a non-fish and a paused tap leave the count at zero, and that a
		// second tap on the same fish is not counted.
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
		// The first tap turned this fish's collider off, so the second tap hits nothing and cnt
		// stays at 1.
		Scene.Tap(im.fish2);                                 // its collider is off now
		Assert.Equal(1, im.cnt);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201w3g2

	static e201w3g2_GameManager MakeParking()
	{
		// The orthographic camera sits at z = 990 with size 8, looking at the cars ten units ahead
		// at z = 1000.
		Scene.MainCamera(true, 8f).transform.position = new Vector3(0f, 0f, 990f);
		var gm = new GameObject("GameManager").AddComponent<e201w3g2_GameManager>();
		gm.car_Object = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Six cars in a row from x = -5 to x = 5, two units apart. Each knows its index
			// through myNumber and reports to the manager.
			gm.car_Object[i] = Scene.Box("car" + i, new Vector3(-5f + 2f * i, 0f, 1000f));
			var car = gm.car_Object[i].AddComponent<e201w3g2_Car>();
			car.GameManager = gm.gameObject; car.myNumber = i;
		}
		gm.SE_Touch_Horn = Hiddens("horn", 3);
		gm.SE_Wait_Horn = Hidden("waitHorn"); gm.SE_New_Episode = Hidden("newEpisode");
		gm.touch_Effect = Hiddens("touchEff", 6);
		gm.startCar_00 = Hidden("start0"); gm.startCar_01 = Hidden("start1");
		// Cars 2 to 5 each get two start variants. Which one plays depends on which earlier cars
		// have already moved, as the main test checks.
		gm.startCar_02 = Hiddens("start2_", 2); gm.startCar_03 = Hiddens("start3_", 2);
		gm.startCar_04 = Hiddens("start4_", 2); gm.startCar_05 = Hiddens("start5_", 2);
		gm.endScene_Effect = Hidden("endEff"); gm.endScene = Hidden("end");
		// The guide hand is a plain object, so its active flag starts true. The first car tap is
		// expected to hide it.
		gm.guideHand = new GameObject("guideHand");
		return gm;
	}

	[Fact]
	public void job_e201w3g2()
	{
		Scene.Fresh();
		e201w3g2_GameManager gm = MakeParking();
		// Touch is only accepted after the first 2 s.
		Engine.Run(2.1f);                                    // touch on after 2 s
		Scene.Tap(gm.car_Object[2]);
		Assert.True(gm.touch_Effect[2].activeSelf);
		// startCar_02 has two variants. Variant [1] is expected here because car 0 has not moved
		// yet.
		Assert.True(gm.startCar_02[1].activeSelf);           // car 0 has not moved yet
		Assert.False(gm.guideHand.activeSelf);
		Assert.Contains(gm.SE_Touch_Horn, h => h.activeSelf);
		// The car is moved to z = 920 by hand, in place of its start animation. After one step the
		// manager has hidden it.
		gm.car_Object[2].transform.position = new Vector3(-1f, 0f, 920f);   // its start animation drives off
		Engine.Step();
		Assert.False(gm.car_Object[2].activeSelf);
		// Each car after the first needs a fresh 2.1 s wait because of the cool-down between taps.
		foreach (int n in new[] { 0, 1, 3, 4, 5 })
		{
			Engine.Run(2.1f);
			Scene.Tap(gm.car_Object[n]);
			Assert.True(gm.touch_Effect[n].activeSelf);
		}
		Assert.True(gm.startCar_03[0].activeSelf);           // car 1 had moved
		Assert.True(gm.startCar_04[0].activeSelf);           // cars 2 and 0 had moved
		Assert.False(gm.endScene.activeSelf);
		// The end scene, its effect and the new-episode sound come 0.6 s after the last car
		// starts.
		Engine.Run(0.6f);
		Assert.True(gm.endScene.activeSelf && gm.endScene_Effect.activeSelf && gm.SE_New_Episode.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void e201w3g2_cool_down_moving_car_pause_idle_horn_and_tilt()
	{
		// Tests the gates on car taps: taps before touch is on, paused taps, the cool-down between
		// starts, and taps on cars already moving. Also checks that a tap clears only the z tilt
		// and that the idle horn sounds 13 s after the last start.
		Scene.Fresh();
		e201w3g2_GameManager gm = MakeParking();
		Scene.Tap(gm.car_Object[0]);                         // before touch is on
		Assert.False(gm.touch_Effect[0].activeSelf);
		Engine.Run(2.1f);
		Time.timeScale = 0f;
		Scene.Tap(gm.car_Object[0]);
		Time.timeScale = 1f;
		Assert.False(gm.touch_Effect[0].activeSelf);
		// A tilt of z = 2.5 stands for a wobble in progress. The tap zeroes z and keeps x = 10 and
		// y = 30. These are compared after rounding, because eulerAngles read back as floats.
		gm.car_Object[1].transform.eulerAngles = new Vector3(10f, 30f, 2.5f);  // mid-wobble
		Scene.Tap(gm.car_Object[1]);
		Assert.Equal(0f, gm.car_Object[1].transform.eulerAngles.z, 3);       // the tilt is cleared
		Assert.Equal(new Vector2(10f, 30f), new Vector2(Mathf.Round(gm.car_Object[1].transform.eulerAngles.x), Mathf.Round(gm.car_Object[1].transform.eulerAngles.y)));
		// Car 0 is tapped right after car 1 started, inside the cool-down, so no effect appears.
		Scene.Tap(gm.car_Object[0]);                         // cool-down
		Assert.False(gm.touch_Effect[0].activeSelf);
		Engine.Run(2.1f);
		// The effect is cleared so that any new activation from the second tap on car 1 would
		// show.
		gm.touch_Effect[1].SetActive(false);
		Scene.Tap(gm.car_Object[1]);                         // already moving
		Assert.False(gm.touch_Effect[1].activeSelf);
		Assert.False(gm.SE_Wait_Horn.activeSelf);
		Engine.Run(13f);                                     // idle horn, 13 s after the last start
		Assert.True(gm.SE_Wait_Horn.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201w3g3

	static e201w3g3_InputManager MakeAppleTree(int n, out e201w3g3_Shaker shaker)
	{
		// Builds n apples one unit apart from x = -5 at y = 2, each with a drop position straight
		// below at y = -3. The shaker gets the very same apples array, so picked and unpicked
		// apples are the same objects in both components.
		Camera cam = Scene.MainCamera(true, 6f);
		var im = new GameObject("input").AddComponent<e201w3g3_InputManager>();
		im.targetCamera = cam;
		im.apples = new GameObject[n];
		im.positions = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			im.apples[i] = Scene.Box("apple" + i, new Vector3(-5f + i, 2f, 0f));
			im.apples[i].AddComponent<e201w3g3_Applebool>();
			im.positions[i] = new GameObject("pos" + i);
			im.positions[i].transform.position = new Vector3(-5f + i, -3f, 0f);
		}
		// appleBool has one flag per apple. numbers and appleEff also have n entries.
		im.appleBool = new bool[n];
		im.appleEff = Hiddens("appleEff", n);
		im.numbers = Hiddens("number", n);
		im.successAction = Ear("success").gameObject;
		im.endCutscene = Hidden("end");
		im.guideHand = Hidden("hand");
		shaker = new GameObject("shaker").AddComponent<e201w3g3_Shaker>();
		shaker.shakeObject = im.apples;
		// timeCheck is the shaker's GameObject.
		im.timeCheck = shaker.gameObject;
		return im;
	}

	[Fact]
	public void job_e201w3g3()
	{
		// With 10 apples: pick one, let the idle shake run, then pick the rest until the end
		// cutscene plays. The shake is expected to stop once nothing is left on the tree.
		Scene.Fresh();
		e201w3g3_InputManager im = MakeAppleTree(10, out e201w3g3_Shaker shaker);
		Engine.Step();
		// One step is enough for the guide hand to show.
		Assert.True(im.guideHand.activeSelf);
		Scene.Tap(im.apples[4]);
		Assert.False(im.apples[4].GetComponent<e201w3g3_Applebool>().GetBool());
		Assert.True(im.appleEff[4].activeSelf);
		// numbers is indexed by the order of picks and positions by the apple's index. The first
		// pick, apple 4, shows numbers[0] at positions[4].
		Assert.True(im.numbers[0].activeSelf);
		Assert.Equal(im.positions[4].transform.position, im.numbers[0].transform.position);
		Assert.Equal(1, im.successAction.GetComponent<Hear>().Count("ActionStart"));
		Engine.Run(2.1f);                                    // idle: three apples on the tree rock
		// After 2.1 s idle, the engine log holds three "shake success" entries, one for each of
		// three apples that rock.
		Assert.Equal(3, Engine.Log.FindAll(l => l == "shake success").Count);
		Engine.Run(0.5f);
		Assert.Contains(im.apples, a => a.transform.eulerAngles.x > 1f);
		// A picked apple is never chosen to shake, so its x rotation stays at 0.
		Assert.Equal(0f, im.apples[4].transform.eulerAngles.x, 3);   // picked: never shaken
		for (int i = 0; i < 10; i++) if (i != 4) Scene.Tap(im.apples[i]);
		Assert.Equal(10, im.count);
		Assert.True(im.endCutscene.activeSelf);
		// Another 2.5 s with every apple picked adds no shake logs, so the count stays at three.
		Engine.Run(2.5f);                                    // nothing left to shake: no hang, no hint
		Assert.Equal(3, Engine.Log.FindAll(l => l == "shake success").Count);
		Scene.NoErrors();
	}

	[Fact]
	public void e201w3g3_a_picked_apple_counts_once_and_paused_taps_are_ignored()
	{
		Scene.Fresh();
		// Three apples. A paused tap does nothing, and repeat taps on a picked apple count once.
		e201w3g3_InputManager im = MakeAppleTree(3, out _);
		Time.timeScale = 0f;
		Scene.Tap(im.apples[0]);
		Time.timeScale = 1f;
		Assert.Equal(0, im.count);
		Scene.Tap(im.apples[0]);
		Scene.Tap(im.apples[0]);
		Assert.Equal(1, im.count);
		// Only one pick counted, so the second number marker stays hidden.
		Assert.False(im.numbers[1].activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e201w4

	class Chests
	{
		/// <summary>
		/// Holds the chest game parts: the base manager, the key-matching subgame, the lock-tracing
		/// subgame, the two subgame cameras and the twelve trace spheres.
		/// </summary>
		public e201w4_match_Game_Manager gm;
		public e201w4_match_SubGame01_Manager keys;
		public e201w4_match_SubGame02_Manager locks;
		public Camera keyCam, lockCam;
		public GameObject[] spheres;
	}

	static Camera Cam(string name, float y)
	{
		// The camera stands at height y and 10 units back on z, orthographic with size 6, and
		// starts inactive so the main camera renders first. The key game is placed around y = -20
		// and the lock game around y = 20, away from the chests at y = 0.
		var go = new GameObject(name);
		go.transform.position = new Vector3(0f, y, -10f);
		Camera c = go.AddComponent<Camera>();
		c.orthographic = true; c.orthographicSize = 6f;
		go.SetActive(false);
		return c;
	}

	static Chests MakeChests()
	{
		// Wires the three managers to each other both ways: the base manager starts the key game,
		// the key game starts the lock game, and both subgames report back to the base manager.
		var c = new Chests();
		Camera cam = Scene.MainCamera(true, 6f);
		c.keyCam = Cam("matchCam", -20f); c.lockCam = Cam("dragCam", 20f);
		var gm = c.gm = new GameObject("GameManager").AddComponent<e201w4_match_Game_Manager>();
		gm.targetCamera = cam; gm.matchGame_Camera = c.keyCam;
		gm.treasure_Box = new GameObject[4]; gm.treasure_Positions = new GameObject[4]; gm.camera_Positions = new GameObject[5];
		// The loop makes five camera positions but only four chests. At i = 4 it creates camPos4
		// at (4, 1, -12) and breaks before touching the four-element chest arrays.
		for (int i = 0; i < 5; i++)
		{
			gm.camera_Positions[i] = new GameObject("camPos" + i);
			gm.camera_Positions[i].transform.position = new Vector3(i, 1f, -12f);
			if (i == 4) break;
			// The chests are named treasure_box_A to treasure_box_D and all start at the origin.
			// The main test expects each chest to sit at the slot given by its camera number.
			gm.treasure_Box[i] = Scene.Box("treasure_box_" + "ABCD"[i], Vector3.zero);
			gm.treasure_Box[i].AddComponent<e201w4_match_Treasure>();
			gm.treasure_Positions[i] = new GameObject("slot" + i);
			gm.treasure_Positions[i].transform.position = new Vector3(-4.5f + 3f * i, 0f, 0f);
		}
		gm.touch_Wait_Effect = Hiddens("wait", 4); gm.success_Treasure_Effect = Hiddens("opened", 4);
		gm.treasure_Box_Opened_Case = Hiddens("lid", 4);
		gm.Intro_Dialog = Hidden("intro"); gm.ReIntro_Dialog = Hidden("reintro"); gm.good_Dialog = Hidden("good"); gm.ending_Dialog = Hidden("ending");

		var k = c.keys = new GameObject("matchGame").AddComponent<e201w4_match_SubGame01_Manager>();
		gm.matchGame_Controller = k.gameObject;
		k.targetCamera = c.keyCam; k.Game_Manager = gm.gameObject;
		k.key = new GameObject[4]; k.key_Positions = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The keys are named treasure_key_a to treasure_key_d, and myAlphabet is the same
			// lowercase letter.
			k.key[i] = Scene.Box("treasure_key_" + "abcd"[i], Vector3.zero);
			var key = k.key[i].AddComponent<e201w4_match_Key>();
			key.myAlphabet = "abcd"[i].ToString(); key.drag_SE = Hidden("dragSE" + i); key.touch_SE = Hidden("touchSE" + i);
			k.key_Positions[i] = new GameObject("keyPos" + i);
			// Key slots are two units apart from x = -4.5 at y = -20, inside the key camera's
			// view.
			k.key_Positions[i].transform.position = new Vector3(-4.5f + 2f * i, -20f, 0f);
		}
		k.Fail_Dialog = Hiddens("keyFail", 2); k.success_Alphabet_Dialog = Hiddens("letter", 4); k.Wait_Dialog = Hiddens("keyWait", 2);
		k.success_Effect = Hidden("sparkle"); k.guide_Hand = Hidden("guide"); k.guide_Hand_Obect = new GameObject[0];
		k.dragGame_Camera = c.lockCam;

		var l = c.locks = new GameObject("dragGame").AddComponent<e201w4_match_SubGame02_Manager>();
		k.dragGame_Controller = l.gameObject;
		l.targetCamera = c.lockCam; l.Game_Manager = gm.gameObject; l.matchGame_Controller = k.gameObject;
		l.lock_Object_Group = Hidden("lockGroup"); l.lock_Object = Hiddens("lock", 2); l.lock_Open_Animation_Dialog = Hiddens("lockOpen", 2);
		l.alphabet = Hiddens("bigLetter", 4); l.Fail_Dialog = Hiddens("traceFail", 2); l.move_Guide_Hand = Hiddens("traceGuide", 2);
		l.start_Dialog = Hiddens("traceStart", 1); l.success_Dialog = Hiddens("quarter", 2); l.end_Action = Hidden("endAction");
		l.drag_Effect = Hidden("trail"); l.rotation_Key = new GameObject("turningKey");
		GameObject point = l.mouseInputPoint = new GameObject("mouseInputPoint");
		// The mouse input point is a 0.1-radius trigger with a kinematic Rigidbody. Unity reports
		// trigger contacts only when one of the two colliders has a Rigidbody, and the spheres it
		// touches have none.
		point.AddComponent<SphereCollider>().isTrigger = true;
		point.GetComponent<SphereCollider>().radius = 0.1f;
		point.AddComponent<Rigidbody>().isKinematic = true;
		point.AddComponent<e201w4_match_Drag_Input_Object>().subGame02_Manager = l.gameObject;
		c.spheres = new GameObject[12];
		// Twelve spheres named "t_Sphere", numbered 0 to 11 by myNumber, one unit apart from x =
		// -5.5 to 5.5 at y = 20. They are the trace path in the lock game.
		for (int i = 0; i < 12; i++)
		{
			c.spheres[i] = new GameObject("t_Sphere");
			c.spheres[i].transform.position = new Vector3(-5.5f + i, 20f, 5f);
			c.spheres[i].AddComponent<SphereCollider>().radius = 0.3f;
			c.spheres[i].AddComponent<e201w4_match_t_Sphere>().myNumber = i;
		}
		return c;
	}

	// Press at a world point seen by cam, move there in small steps through the given points, keep holding.
	static void Trace(Camera cam, params Vector3[] world)
	{
		// The press gets a step of its own before any move, so it is registered as a press before
		// the drag starts.
		Engine.MouseDown(cam.WorldToScreenPoint(world[0])); Engine.Step();
		MoveThrough(cam, world);
	}

	static void MoveThrough(Camera cam, params Vector3[] world)
	{
		// Moving starts from the current mouse position, so it can continue a drag that is still
		// held.
		Vector2 at = Input.mousePosition;
		foreach (Vector3 w in world)
		{
			Vector2 to = cam.WorldToScreenPoint(w);
			// Each leg is split into four equal moves with one step each. A leg from 0 to 100
			// pixels gives 25, 50, 75 and 100, so small trigger colliders on the way are not
			// jumped over.
			for (int f = 1; f <= 4; f++) { Engine.MouseMove(Vector2.Lerp(at, to, f / 4f)); Engine.Step(); }
			at = to;
		}
	}

	[Fact]
	public void job_e201w4()
	{
		// Plays chest B from start to finish: tap the chest, match its key, trace its letter on
		// the lock, come back to base, restart. It also checks the glow colour helper.
		Scene.Fresh();
		Chests c = MakeChests();
		Engine.Step(2);                                      // eSetup, eStart
		Assert.True(c.gm.Intro_Dialog.activeSelf);
		c.gm.SendMessage("Set_eTouchListner"); c.gm.SendMessage("Enable_Touch");   // from the scene
		// All four waiting effects show once touch is on.
		Assert.Equal(4, System.Array.FindAll(c.gm.touch_Wait_Effect, e => e.activeSelf).Length);
		GameObject boxB = c.gm.treasure_Box[1];
		// The chest's camera number picks both its slot and the camera position, so the checks
		// index both arrays with the same slot.
		int slot = boxB.GetComponent<e201w4_match_Treasure>().Get_myCamera_Number();
		Assert.Equal(c.gm.treasure_Positions[slot].transform.position, boxB.transform.position);
		Scene.Tap(boxB);
		Assert.True(c.gm.good_Dialog.activeSelf);
		Engine.Run(1.2f);                                    // the camera flies to the chest
		Assert.Equal(c.gm.camera_Positions[slot].transform.position, Camera.main.transform.position);
		// Once the camera has arrived at the chest, the key-game camera is switched on.
		Assert.True(c.keyCam.gameObject.activeSelf);          // Arrived_Treansure: the key game
		Engine.Step(3);
		c.keys.SendMessage("Enable_Touch");                  // from the scene
		GameObject keyB = c.keys.key[1];
		// Key B is dragged to x = 7 on the key camera's plane and released, which is far enough to
		// count.
		Trace(c.keyCam, keyB.transform.position, new Vector3(7f, -20f, 0f));
		Engine.MouseUp(); Engine.Step();
		Assert.True(c.keys.success_Alphabet_Dialog[1].activeSelf);
		// The success effect is spawned as a copy, found through Instantiate's "(Clone)" suffix.
		Assert.NotNull(GameObject.Find("sparkle(Clone)"));
		Engine.Run(2.1f);                                    // Goto_Drag_Game
		Assert.True(c.lockCam.gameObject.activeSelf);
		Assert.False(c.keyCam.gameObject.activeSelf);
		Engine.Run(3.5f);                                    // lock shown, guide, then tracing
		Assert.True(c.locks.alphabet[1].activeSelf && c.locks.lock_Object[0].activeSelf);
		// The trace path follows the spheres in myNumber order, 0 to 11.
		var path = new Vector3[12];
		for (int i = 0; i < 12; i++) path[i] = c.spheres[i].transform.position;
		Trace(c.lockCam, path[0], path[1], path[2]);
		Engine.Run(0.6f);
		// The first three spheres turn the key a quarter, to local yaw 270.
		Assert.Equal(270f, c.locks.rotation_Key.transform.localEulerAngles.y, 0);   // a quarter turn
		Assert.Contains(c.locks.success_Dialog, d => d.activeSelf);
		// path[3..] makes a new array of spheres 3 to 11, and the drag goes on through them
		// without a release.
		MoveThrough(c.lockCam, path[3..]);                   // on through the rest in the same drag
		Engine.Run(4f);
		Assert.True(c.locks.lock_Open_Animation_Dialog[0].activeSelf);
		Engine.MouseUp(); Engine.Run(1f);
		Assert.True(c.locks.end_Action.activeSelf);
		// After the release the lock game ends and the big letter is hidden.
		Assert.False(c.locks.alphabet[1].activeSelf);
		c.gm.SendMessage("Return_Base_Camera_Position");     // from the scene
		Engine.Run(1.2f);
		Assert.True(c.gm.success_Treasure_Effect[1].activeSelf);
		// Restarting brings back the re-intro dialog.
		c.gm.SendMessage("Set_eReStart"); Engine.Step();
		Assert.True(c.gm.ReIntro_Dialog.activeSelf);
		var fade = new GameObject("fade").AddComponent<AlphaColorChange_E201w4_treasure>();   // the chest glow
		fade.target = new GameObject("glow");
		fade.target.AddComponent<MeshRenderer>();
		fade.alphaValue = 0.4f; fade.greenValue = 0.5f;
		Engine.Step();
		// alphaValue 0.4 and greenValue 0.5 are applied with red and blue left at 1, giving (1,
		// 0.5, 1, 0.4).
		Assert.Equal(new Color(1f, 0.5f, 1f, 0.4f), fade.target.renderer.material.color);
		Scene.NoErrors();
	}

	[Fact]
	public void e201w4_wrong_key_short_drag_bad_trace_and_opened_chest()
	{
		// Covers the failure paths: the wrong key, a key drag that is too short, tracing in the
		// wrong order, releasing early, and tapping a chest that is already open.
		Scene.Fresh();
		Chests c = MakeChests();
		Engine.Step(2);
		c.gm.SendMessage("Set_eTouchListner"); c.gm.SendMessage("Enable_Touch");
		Scene.Tap(c.gm.treasure_Box[1]);                     // chest B
		Engine.Run(1.2f);
		c.keys.SendMessage("Enable_Touch");
		Engine.Step(3);
		GameObject keyA = c.keys.key[0], keyB = c.keys.key[1];
		Vector3 baseA = keyA.transform.position, baseB = keyB.transform.position;
		// Key A belongs to chest A, so the drag fails even though it goes far enough.
		Trace(c.keyCam, baseA, new Vector3(7f, -20f, 0f));  // the wrong key, far enough
		Engine.MouseUp(); Engine.Step();
		Assert.Contains(c.keys.Fail_Dialog, d => d.activeSelf);
		Assert.DoesNotContain(c.keys.success_Alphabet_Dialog, d => d.activeSelf);
		Engine.Run(0.6f);
		// After 0.6 s the wrong key is back at its slot, within 0.01.
		Assert.True(Vector3.Distance(baseA, keyA.transform.position) < 0.01f);   // gotoBackPosition
		// Only two units of drag: not enough, even for the right key.
		Trace(c.keyCam, baseB, baseB + new Vector3(2f, 0f, 0f));                 // the right key, short
		Engine.MouseUp(); Engine.Step();
		Assert.False(c.keys.success_Alphabet_Dialog[1].activeSelf);

		// Set_eSetup jumps straight to the lock game without a successful key match.
		c.locks.SendMessage("Set_eSetup");                   // straight to the lock game
		Engine.Run(3.5f);
		GameObject[] sp = c.spheres;
		Trace(c.lockCam, sp[0].transform.position, sp[1].transform.position, sp[0].transform.position);   // back: wrong order
		Assert.Contains(c.locks.Fail_Dialog, d => d.activeSelf);
		// Going back to sphere 0 after sphere 1 is wrong order. The drag object's completion
		// counter is expected at -1.
		Assert.Equal(-1, c.locks.mouseInputPoint.GetComponent<e201w4_match_Drag_Input_Object>().Get_complete_Trigger_Counter());
		foreach (GameObject d in c.locks.Fail_Dialog) d.SetActive(false);
		MoveThrough(c.lockCam, sp[1].transform.position, sp[2].transform.position, sp[3].transform.position);
		// Releasing after sphere 3 ends the trace before the path is done, so it fails too.
		Engine.MouseUp(); Engine.Step();                      // an early release
		Assert.Contains(c.locks.Fail_Dialog, d => d.activeSelf);
		Engine.Run(0.6f);
		// After 0.6 s the turning key is back at yaw 0.
		Assert.Equal(0f, c.locks.rotation_Key.transform.localEulerAngles.y, 0);   // rewound

		c.gm.SendMessage("Return_Base_Camera_Position");
		Engine.Run(1.2f);
		c.gm.SendMessage("Set_eTouchListner"); c.gm.SendMessage("Enable_Touch");
		c.gm.good_Dialog.SetActive(false);
		// Chest B counts as opened after the lock game, so tapping it again brings no good dialog.
		Scene.Tap(c.gm.treasure_Box[1]);                     // already opened: skipped
		Assert.False(c.gm.good_Dialog.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e202w1

	static e202w1_GameManager MakeFarm()
	{
		// Builds four animal boxes on the floor at y = -3, three units apart from x = -4.5, and
		// four landing spots above them at y = 3 and z = 5. The animals are found by name, not
		// kept in fields, so the box names must match exactly.
		Camera cam = Scene.MainCamera(true, 6f);
		var gm = new GameObject("GameManager").AddComponent<e202w1_GameManager>();
		gm.targetCamera = cam;
		gm.jumpPosition = new GameObject("jump");
		gm.jumpPosition.transform.position = new Vector3(0f, 4f, 0f);
		gm.landingPosition = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			Scene.Box("puzzle_" + new[] { "cow", "duck", "pig", "sheep" }[i] + "_3d_001_e202w1", new Vector3(-4.5f + 3f * i, -3f, 0f));
			gm.landingPosition[i] = new GameObject("land" + i);
			gm.landingPosition[i].transform.position = new Vector3(-4.5f + 3f * i, 3f, 5f);
		}
		// These effects are plain objects, so they start active. A tap is expected to hide the
		// tapped animal's effect.
		gm.touchEffect = new[] { new GameObject("fx0"), new GameObject("fx1"), new GameObject("fx2"), new GameObject("fx3") };
		gm.cow_Dialog = Hidden("cowSays"); gm.duck_Dialog = Hidden("duckSays"); gm.pig_Dialog = Hidden("pigSays"); gm.sheep_Dialog = Hidden("sheepSays");
		gm.ending_Dialog = Hidden("ending");
		return gm;
	}

	[Fact]
	public void job_e202w1()
	{
		// Tap each animal once and watch the remaining count fall from four to zero. A second part
		// drags a loose item onto a CheckItem target.
		Scene.Fresh();
		e202w1_GameManager gm = MakeFarm();
		Engine.Step();
		GameObject cow = GameObject.Find("puzzle_cow_3d_001_e202w1"), pig = GameObject.Find("puzzle_pig_3d_001_e202w1");
		Scene.Tap(cow);
		// CompleteCount counts the animals still left, so the first tap takes it from 4 to 3.
		Assert.Equal(3, gm.CompleteCount);
		Assert.True(gm.cow_Dialog.activeSelf);
		Assert.False(gm.touchEffect[0].activeSelf);
		Scene.Tap(pig);                                      // mid-jump: ignored
		Assert.Equal(3, gm.CompleteCount);
		Engine.Run(1.2f);
		// The cow, tapped first, is expected at landingPosition[3] after 1.2 s, scaled to 0.6.
		Assert.Equal(gm.landingPosition[3].transform.position, cow.transform.position);
		Assert.Equal(0.6f, cow.transform.localScale.x, 3);
		Scene.Tap(cow);                                      // landed: counts once only
		Assert.Equal(3, gm.CompleteCount);
		foreach (string a in new[] { "duck", "pig", "sheep" })
		{
			Scene.Tap(GameObject.Find("puzzle_" + a + "_3d_001_e202w1"));
			Engine.Run(1.2f);
		}
		Assert.Equal(0, gm.CompleteCount);
		Assert.True(gm.ending_Dialog.activeSelf);
		// The pig's dialog is still showing after the last jumps.
		Assert.True(gm.pig_Dialog.activeSelf);

		// Drag an item onto its target (a check item of a game item).
		GameObject target = Scene.Box("barn", new Vector3(3f, -20f, 0f));
		target.GetComponent<BoxCollider>().isTrigger = true;
		var check = target.AddComponent<CheckItem_e202w1>();
		check.obj_CheckBoxEnter = new[] { Hidden("glow") };
		check.dialog_Fail = Hidden("fail"); check.dialog_Success = Hidden("yes"); check.pressSound = Hidden("checkPress");
		// Index 0 is the item that fits the game item's first check target, which is this barn.
		DragItem_e202w1 item = MakeDragItem("hay", new Vector3(-3f, -20f, 0f), 0);
		MakeGameItem(target);
		Camera.main.transform.position = new Vector3(0f, -20f, -10f);
		Trace(Camera.main, item.transform.position, target.transform.position);
		// While the item is over the target, the enter glow is on. After the release the target's
		// collider turns off so it takes no more drops.
		Assert.True(check.obj_CheckBoxEnter[0].activeSelf);   // over the target
		Engine.MouseUp(); Engine.Step();
		Assert.True(check.dialog_Success.activeSelf);
		Assert.False(target.GetComponent<Collider>().enabled);
		Engine.Run(1f);
		// After one second the item rests on the barn at (3, -20, -0.05), within 0.01.
		Assert.True(Vector3.Distance(item.transform.position, new Vector3(3f, -20f, -0.05f)) < 0.01f);   // lobbed onto it
		Scene.NoErrors();
	}

	static DragItem_e202w1 MakeDragItem(string name, Vector3 at, int index)
	{
		GameObject go = Scene.Box(name, at);
		// The Rigidbody has gravity off, so the item does not fall but can still trigger the
		// target's trigger collider.
		go.AddComponent<Rigidbody>().useGravity = false;
		var item = go.AddComponent<DragItem_e202w1>();
		item.indexDragItem = index; item.pressSound = Hidden(name + "Sound");
		return item;
	}

	// A game item with two targets to fill (multi-answer): the first is the one played.
	static CbGameItem_Main MakeGameItem(GameObject target)
	{
		// The game item's object is inactive while its fields are set and only active afterwards,
		// so the component's enable-time code already sees the multi-answer mode and both targets.
		var go = Hidden("gameItem");
		var game = go.AddComponent<CbGameItem_Main>();
		game.bMultiAnswerMode = true;
		game.checkItems = new List<GameObject> { target, Hidden("otherTarget") };
		go.SetActive(true);
		return game;
	}

	[Fact]
	public void e202w1_wrong_item_fails_and_unlocks_in_retry_mode()
	{
		// A mismatched item with bFailMode false shows the fail dialog, keeps the target open for
		// another try, and returns the item to its start.
		Scene.Fresh();
		Scene.MainCamera(true, 6f);
		GameObject target = Scene.Box("barn", new Vector3(3f, 0f, 0f));
		target.GetComponent<BoxCollider>().isTrigger = true;
		var check = target.AddComponent<CheckItem_e202w1>();
		check.obj_CheckBoxEnter = new GameObject[0];
		check.dialog_Fail = Hidden("fail"); check.dialog_Success = Hidden("yes"); check.pressSound = Hidden("checkPress");
		check.bFailMode = false;
		// Index 5 matches neither target.
		DragItem_e202w1 wrong = MakeDragItem("egg", new Vector3(-3f, 0f, 0f), 5);
		MakeGameItem(target);
		Engine.Step();
		Trace(Camera.main, wrong.transform.position, target.transform.position);
		Engine.MouseUp(); Engine.Step();
		Assert.True(check.dialog_Fail.activeSelf);
		Assert.False(check.dialog_Success.activeSelf);
		Assert.True(target.GetComponent<Collider>().enabled);   // bFailMode false: tried again
		Assert.False(check.bStopProcess);
		Engine.Step(2);
		// Two steps after the release the item is back at exactly (-3, 0, 0).
		Assert.Equal(new Vector3(-3f, 0f, 0f), wrong.transform.position);   // back to its start
		Scene.NoErrors();
	}

	[Fact]
	public void e202w1_helpers_wait_timer_step_count_look_at()
	{
		// Three helpers in one timeline: the idle WaitTimer, a StepCount that moves on after its
		// fourth count, and an iTween look-at that turns both characters toward the barn.
		Scene.Fresh();
		var wait = new GameObject("wait").AddComponent<WaitTimer_e202w1>();
		wait.dialog = Hidden("hurry"); wait.dialogM = new GameObject[0];
		var steps = new GameObject("steps").AddComponent<StepCount_e202w1>();
		steps.nextScene = Hidden("next");
		var look = new GameObject("look").AddComponent<LookAt_itween_e202w1>();
		look.chracter = new GameObject("hero"); look.chracter2 = new GameObject("friend");
		look.lookTarget = new GameObject("barn");
		look.lookTarget.transform.position = new Vector3(5f, 0f, 0f);
		look.delaytime = 0.5f;
		look.SendMessage("ActionStart");                     // from an action sequence
		for (int i = 0; i < 3; i++) steps.SendMessage("StepCount");
		// After 9.5 s the idle dialog has not shown, and three counts have not moved the scene on.
		Engine.Run(9.5f);
		Assert.False(wait.dialog.activeSelf);
		Assert.False(steps.nextScene.activeSelf);
		// The barn lies along +x from the origin, so both characters face yaw 90 after the 0.5 s
		// delay.
		Assert.Equal(90f, look.chracter.transform.eulerAngles.y, 1);   // facing the barn
		Assert.Equal(90f, look.chracter2.transform.eulerAngles.y, 1);
		steps.SendMessage("StepCount");                      // the fourth
		// A total of 10.2 s passes the 10 s idle mark, and the fourth count brings the next scene
		// and deactivates the counter.
		Engine.Run(0.7f);
		Assert.True(wait.dialog.activeSelf);                 // 10 s idle
		Assert.True(steps.nextScene.activeSelf);
		Assert.False(steps.gameObject.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- e202w2

	static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }
	/// <summary>
	/// Both helpers read and write public instance fields by name through reflection, because the
	/// pig and sheep managers are separate types. If a name is misspelt, GetField returns null and
	/// the call throws.
	/// </summary>
	static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field).GetValue(o); }

	// The pig and sheep games share their fields; the hiding spots are named objects 0..3.
	static MonoBehaviour MakeISpy<T>(string[] spots) where T : MonoBehaviour
	{
		// Puts the four named hiding spots three units apart from x = -4.5, with the hero's
		// matching positions three units behind them on z. T is the manager type, and the fields
		// are filled by name through Set.
		Camera cam = Scene.MainCamera(true, 6f);
		var gm = new GameObject("GameManager").AddComponent<T>();
		var heroPos = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			Scene.Box(spots[i], new Vector3(-4.5f + 3f * i, 0f, 0f));
			heroPos[i] = new GameObject("heroPos" + i);
			heroPos[i].transform.position = new Vector3(-4.5f + 3f * i, 0f, 3f);
		}
		Set(gm, "heroPos", heroPos); Set(gm, "hero", new GameObject("hero")); Set(gm, "targetCamera", cam);
		Set(gm, "startDialog", Hidden("start")); Set(gm, "waitTouchDialog", Hiddens("hint", 2));
		Set(gm, "successDialog", Hiddens("yay", 1)); Set(gm, "successAction", Hiddens("found", 4));
		Set(gm, "failDialog", Hiddens("nope", 2)); Set(gm, "touchEffect", Hiddens("sparkle", 4));
		Set(gm, "object_Actions", Hiddens("objAct", 4)); Set(gm, "gotoDoraBoots", Hiddens("boots", 4));
		// The twinkle is an active object whose scale the idle-hint test reads.
		Set(gm, "gotoCamera", Hiddens("view", 5)); Set(gm, "scaleInOutAction", new GameObject("twinkle").AddComponent<TwinkleAction>().gameObject);
		return gm;
	}

	static int HidingIndex(MonoBehaviour gm)
	{
		// Returns the index of the hero position that equals the hero's own position, or -1 from
		// FindIndex if none does. Unity's Vector3 == allows for tiny float differences.
		GameObject hero = Get<GameObject>(gm, "hero");
		return System.Array.FindIndex(Get<GameObject[]>(gm, "heroPos"), p => p.transform.position == hero.transform.position);
	}

	// A pick, played through its scene callbacks (the boots walk, the camera view).
	static void Pick(MonoBehaviour gm, string spot, int n)
	{
		// Plays one guess through the scene callbacks it waits on: the boots walk to the spot
		// (gotoDoraBoots[n]), then the camera view (gotoCamera[n]). The touch hint is hidden
		// during the walk.
		Scene.Tap(GameObject.Find(spot));
		Engine.Step(2);
		Assert.True(Get<GameObject[]>(gm, "gotoDoraBoots")[n].activeSelf);
		Assert.False(Get<GameObject[]>(gm, "touchEffect")[0].activeSelf);
		gm.SendMessage("Finish_eEndDoraBoots"); Engine.Step();
		Assert.True(Get<GameObject[]>(gm, "gotoCamera")[n].activeSelf);
		gm.SendMessage("Finish_eGoCamera"); Engine.Step(3);
	}

	static void PlayISpy(MonoBehaviour gm, string[] spots)
	{
		int right = HidingIndex(gm);
		Assert.True(right >= 0);
		// The wrong pick is the next spot around. With the hero at 3, the wrong pick is (3 + 1) %
		// 4 = 0.
		int wrong = (right + 1) % 4;
		Pick(gm, spots[wrong], wrong);
		Assert.Contains(Get<GameObject[]>(gm, "failDialog"), d => d.activeSelf);
		Assert.True(Get<GameObject[]>(gm, "object_Actions")[wrong].activeSelf);
		gm.SendMessage("Finish_eBad"); Engine.Step();
		// gotoCamera has five entries. The fifth is the view back after a miss.
		Assert.True(Get<GameObject[]>(gm, "gotoCamera")[4].activeSelf);   // the return view
		gm.SendMessage("Finish_eBackCamera"); Engine.Step(3);
		Assert.True(Get<GameObject[]>(gm, "touchEffect")[0].activeSelf);  // another guess
		Pick(gm, spots[right], right);
		Assert.True(Get<GameObject[]>(gm, "successAction")[right].activeSelf);
		Assert.True(Get<GameObject[]>(gm, "object_Actions")[right].activeSelf);
	}

	static readonly string[] PigSpots = { "mud_clod", "fence_piece", "box_bundle_001", "woodblock_bundle" };
	static readonly string[] SheepSpots = { "cottoncandy", "cottonflower", "fence_piece", "woodblock_bundle" };

	[Fact]
	public void job_e202w2()
	{
		// The pig game shows its start dialog by itself. The sheep game waits for Finish_eSetup
		// before touch is on. Both then play one miss and one hit.
		Scene.Fresh();
		MonoBehaviour pig = MakeISpy<e202w2_ispy_pig_GameManager>(PigSpots);
		Engine.Step(3);
		Assert.True(Get<GameObject>(pig, "startDialog").activeSelf);
		PlayISpy(pig, PigSpots);
		Scene.NoErrors();

		// A second Scene.Fresh lets the sheep game run in a clean scene within the same test.
		Scene.Fresh();
		MonoBehaviour sheep = MakeISpy<e202w2_ispy_sheep_GameManager>(SheepSpots);
		Set(sheep, "SheepRot_Action", Hidden("sheepTurns"));
		Engine.Step(2);
		Assert.False(Get<GameObject[]>(sheep, "touchEffect")[0].activeSelf);   // waits for the start dialog
		// The sheep's turn action is active exactly when the hiding index is 1 or higher.
		Assert.Equal(HidingIndex(sheep) >= 1, Get<GameObject>(sheep, "SheepRot_Action").activeSelf);
		sheep.SendMessage("Finish_eSetup"); Engine.Step(2);
		PlayISpy(sheep, SheepSpots);
		Scene.NoErrors();
	}

	[Fact]
	public void e202w2_idle_hint_other_collider_and_pause()
	{
		// Checks that a tap on a non-spot only restarts the idle wait, that the wait hint follows,
		// that a paused tap is ignored, and that a real pick stops the twinkle.
		Scene.Fresh();
		MonoBehaviour pig = MakeISpy<e202w2_ispy_pig_GameManager>(PigSpots);
		GameObject tree = Scene.Box("tree", new Vector3(0f, 4f, 0f));
		Engine.Step(3);
		Engine.Run(14f);
		Scene.Tap(tree);                                     // not a hiding spot: only the hint waits again
		Assert.True(Get<GameObject[]>(pig, "touchEffect")[0].activeSelf);
		Engine.Run(14f);
		Assert.DoesNotContain(Get<GameObject[]>(pig, "waitTouchDialog"), d => d.activeSelf);
		Engine.Run(1.2f);
		// The wait hint is absent 14 s after the tree tap and present by 15.2 s.
		Assert.Contains(Get<GameObject[]>(pig, "waitTouchDialog"), d => d.activeSelf);
		Transform twinkle = Get<GameObject>(pig, "scaleInOutAction").transform;
		// The twinkle pulses above scale 1.05 while the hint is up.
		Assert.True(twinkle.localScale.x > 1.05f);           // the twinkle hint pulses
		Time.timeScale = 0f;
		Scene.Tap(GameObject.Find("mud_clod"));
		Time.timeScale = 1f;
		Engine.Step(2);
		Assert.DoesNotContain(Get<GameObject[]>(pig, "gotoDoraBoots"), d => d.activeSelf);
		Scene.Tap(GameObject.Find("mud_clod"));
		// The first unpaused tap on a spot resets the twinkle to scale one.
		Assert.Equal(Vector3.one, twinkle.localScale);       // a pick stops it
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep107c1

	static GameObject[] Cakes()
	{
		// Two hidden cakes, each with the same four hidden cream and syrup parts as children,
		// found later by name with transform.Find.
		var cakes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			cakes[i] = Hidden(i == 0 ? "cake_choco" : "cake_berry");
			foreach (string part in new[] { "cream_white", "cream_pink", "syrup_honey", "syrup_mint" }) Hidden(part, cakes[i].transform);
		}
		return cakes;
	}

	static void SaveCake(int step)
	{
		// Stores the choices from the earlier cake-making episode: berry cake, pink cream, mint
		// syrup, and the step reached.
		PlayerPrefs.SetString("ep107DATA_CakeName", "cake_berry");
		PlayerPrefs.SetString("ep107DATA_Cream", "cream_pink");
		PlayerPrefs.SetString("ep107DATA_Syrup", "syrup_mint");
		PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", step);
	}

	[Fact]
	public void job_ep107c1()
	{
		// Step 4 marks a finished cake. The saved cake shows with only the chosen cream and syrup,
		// and the saved keys are deleted so the cake appears only once.
		Scene.Fresh();
		SaveCake(4);                                         // the cake-making steps were finished
		GameObject[] cakes = Cakes();
		new GameObject("data").AddComponent<ep107C1_DATA>().cakeObject = cakes;
		Engine.Step();
		Assert.False(cakes[0].activeSelf);
		Assert.True(cakes[1].activeSelf);
		Assert.True(cakes[1].transform.Find("cream_pink").gameObject.activeSelf);
		Assert.True(cakes[1].transform.Find("syrup_mint").gameObject.activeSelf);
		Assert.False(cakes[1].transform.Find("cream_white").gameObject.activeSelf);
		Assert.False(PlayerPrefs.HasKey("ep107DATA_CakeName"));   // shown once
		Assert.False(PlayerPrefs.HasKey("ep107DATA_MadeCakeStep"));
		Scene.NoErrors();
	}

	[Fact]
	public void ep107c1_unfinished_or_missing_cake_shows_nothing()
	{
		// An unfinished step 3 shows no cake and still clears the saved keys.
		Scene.Fresh();
		SaveCake(3);                                         // stopped before the last step
		GameObject[] cakes = Cakes();
		new GameObject("data").AddComponent<ep107C1_DATA>().cakeObject = cakes;
		Engine.Step();
		Assert.DoesNotContain(cakes, c => c.activeSelf);
		Assert.False(PlayerPrefs.HasKey("ep107DATA_Cream"));

		// Only the step key is set again, because the first component has already cleared the
		// others. With no name saved, cakeName reads "NULL" and nothing is shown.
		PlayerPrefs.SetInt("ep107DATA_MadeCakeStep", 4);     // finished, but no cake name saved
		var data = new GameObject("data2").AddComponent<ep107C1_DATA>();
		data.cakeObject = cakes;
		Engine.Step();
		Assert.Equal("NULL", data.cakeName);
		Assert.DoesNotContain(cakes, c => c.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep201c0

	static ep201C0_Giftbox_minigame MakeGiftbox(Camera cam)
	{
		var mg = new GameObject("giftbox").AddComponent<ep201C0_Giftbox_minigame>();
		// The AudioSource does not play on its own. The minigame's clip names show up in
		// Engine.SoundsPlayed.
		mg.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		mg.targetCamera = cam;
		mg.cutScenes = Hiddens("cut", 2);
		mg.giftBox = new[] { new GameObject("box0"), new GameObject("box1") };
		mg.effect01 = Hidden("stars");
		// 4410 samples at 44100 Hz: a mono clip a tenth of a second long, used only by its name.
		mg.dragStartSE = AudioClip.Create("pick", 4410, 1, 44100, false);
		mg.dragEndSE = AudioClip.Create("drop", 4410, 1, 44100, false);
		// The two gift boxes are found by these names later, so the spellings must stay as they
		// are.
		Scene.Box("Guiter", new Vector3(-3f, -2f, 0f)).AddComponent<ep201C0_gift>();
		Scene.Box("HatFlower", new Vector3(3f, -2f, 0f)).AddComponent<ep201C0_gift>();
		return mg;
	}

	[Fact]
	public void job_ep201c0()
	{
		// Runs three stages in one scene: tapping the dress, dropping a gift into the box, and
		// picking the gift boxes in the right order, green then blue.
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 4f);
		// Dress: tap the dress.
		var dress = new GameObject("dress").AddComponent<ep201C0_Dress>();
		dress.targetCamera = cam;
		dress.nextCutScene = Hidden("nextCut"); dress.waitCutScene = Hidden("waitCut"); dress.touchEffect = new GameObject("dressFx");
		GameObject selectDress = Scene.Box("SelectDress", new Vector3(0f, 3f, 0f));
		Engine.Step();
		// StartWaitTouch starts the idle prompt, which shows again every 10 s until the dress is
		// tapped.
		dress.SendMessage("StartWaitTouch");                 // from the scene
		Engine.Run(10.1f);
		Assert.True(dress.waitCutScene.activeSelf);          // idle prompt every 10 s
		Scene.Tap(selectDress);
		Assert.True(dress.nextCutScene.activeSelf);
		// Tapping the dress shows the next cut and hides both the dress controller and its touch
		// effect.
		Assert.False(dress.gameObject.activeSelf || dress.touchEffect.activeSelf);
		Object.Destroy(selectDress);

		// Gifts: drop one into the box.
		ep201C0_Giftbox_minigame mg = MakeGiftbox(cam);
		Engine.Step();
		mg.SendMessage("EnableTouch");                       // from the scene
		GameObject guitar = GameObject.Find("Guiter");
		// The guitar is dragged to (0, 0.35, 0), inside the drop zone, and held there.
		Trace(cam, guitar.transform.position, new Vector3(0f, 0.35f, 0f));
		Engine.Run(0.8f);                                    // (after the shrink tween from outside the zone)
		Assert.True(mg.giftBox[0].transform.localScale.x >= 1.3f);   // the box grows under the gift
		Engine.MouseUp(); Engine.Step();
		Assert.True(mg.cutScenes[0].activeSelf);
		// A successful drop plays the first cut scene, moves cutSceneIter to 1, and spawns a copy
		// of the stars effect.
		Assert.Equal(1, mg.cutSceneIter);
		Assert.NotNull(GameObject.Find("stars(Clone)"));
		Engine.Run(0.4f);
		// 0.4 s after the drop the guitar is hidden. The "pick" clip played when the drag began.
		Assert.False(guitar.activeSelf);
		Assert.Contains("pick", Engine.SoundsPlayed);

		// Gift boxes: green, then blue.
		var mgr = new GameObject("touchMgr").AddComponent<ep201C0_TouchMgr>();
		mgr.targetCamera = cam;
		mgr.goodReAction = Hidden("good"); mgr.badReAction = Hidden("bad");
		mgr.doraGiftBoxNext = Hidden("doraNext"); mgr.bootsGiftBoxNext = Hidden("bootsNext");
		mgr.doraTouchEffectParticlePrefab = new GameObject("doraFx");
		GameObject green = Scene.Box("box_greenribbon", new Vector3(-2f, 2f, 0f)), blue = Scene.Box("box_blueribbon", new Vector3(2f, 2f, 0f));
		// With the gift minigame's touch off, taps go only to the gift-box manager.
		mg.SendMessage("DisableTouch");
		Scene.Tap(green);
		// Green first is good: the good reaction and Dora's next box show, and the particle object
		// is hidden.
		Assert.True(mgr.goodReAction.activeSelf && mgr.doraGiftBoxNext.activeSelf);
		Assert.False(mgr.doraTouchEffectParticlePrefab.activeSelf);
		Scene.Tap(blue);
		Assert.True(mgr.bootsGiftBoxNext.activeSelf);
		Assert.False(mgr.badReAction.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ep201c0_drop_outside_goes_back_and_wrong_box_order_is_bad()
	{
		// A drag while touch is off leaves the gift in place. With touch on, a drop outside the
		// zone plays "drop" and sends the gift back. Blue before green gets the bad reaction.
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 4f);
		ep201C0_Giftbox_minigame mg = MakeGiftbox(cam);
		Engine.Step();
		GameObject hat = GameObject.Find("HatFlower");
		// Touch is not enabled yet, so after the release the hat is still at (3, -2, 0).
		Trace(cam, hat.transform.position, new Vector3(1f, 1f, 0f));   // touch still off
		Engine.MouseUp(); Engine.Step();
		Assert.Equal(new Vector3(3f, -2f, 0f), hat.transform.position);
		mg.SendMessage("EnableTouch");
		Trace(cam, hat.transform.position, new Vector3(1f, 1f, 0f));   // outside the zone
		Engine.MouseUp(); Engine.Step();
		Assert.Contains("drop", Engine.SoundsPlayed);
		Assert.False(mg.cutScenes[0].activeSelf);
		Engine.Run(0.6f);
		// After 0.6 s the hat is back at exactly (3, -2, 0), and no cut scene has played.
		Assert.Equal(new Vector3(3f, -2f, 0f), hat.transform.position);   // gotoBackPosition

		var mgr = new GameObject("touchMgr").AddComponent<ep201C0_TouchMgr>();
		mgr.targetCamera = cam;
		mgr.goodReAction = Hidden("good"); mgr.badReAction = Hidden("bad");
		mgr.doraGiftBoxNext = Hidden("doraNext"); mgr.bootsGiftBoxNext = Hidden("bootsNext");
		mgr.doraTouchEffectParticlePrefab = new GameObject("doraFx");
		mg.SendMessage("DisableTouch");
		Scene.Tap(Scene.Box("box_blueribbon", new Vector3(2f, 2f, 0f)));   // blue before green
		Assert.True(mgr.badReAction.activeSelf);
		Assert.False(mgr.bootsGiftBoxNext.activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep202c1

	static ep202C1_Touch_GGoGGo MakeChick(out GameObject chick)
	{
		// One chick box with a touch object, and a controller that shows a touch icon and spawns
		// hearts while the chick is dragged.
		Camera cam = Scene.MainCamera(true, 6f);
		var g = new GameObject("ggoggo").AddComponent<ep202C1_Touch_GGoGGo>();
		g.targetCamera = cam;
		g.touch_Icon = Hidden("icon"); g.touch_Effect_Heart = Hidden("heart");
		chick = Scene.Box("chick", new Vector3(-2f, 0f, 0f));
		var t = chick.AddComponent<ep202C1_Touch_Object>();
		t.success_Action = Hidden("yay");
		return g;
	}

	[Fact]
	public void job_ep202c1()
	{
		// Drag the chick to (0, 1, 0): the icon and the chick follow the finger, a heart is
		// spawned, and the release gives the success action and stops the hearts.
		Scene.Fresh();
		ep202C1_Touch_GGoGGo g = MakeChick(out GameObject chick);
		Engine.Step();
		Trace(Camera.main, chick.transform.position, new Vector3(0f, 1f, 0f));
		Assert.True(g.touch_Icon.activeSelf);
		// The icon follows one unit in front of the finger on z, at (0, 1, 1), while the chick
		// stays on z = 0.
		Assert.True(Vector3.Distance(new Vector3(0f, 1f, 1f), g.touch_Icon.transform.position) < 0.01f);   // the icon follows the finger
		Assert.True(Vector3.Distance(new Vector3(0f, 1f, 0f), chick.transform.position) < 0.01f);          // the chick too
		GameObject heart = GameObject.Find("heart(Clone)");
		Assert.Equal(new Vector3(-2.5f, -33.3f, 0f), heart.transform.position);
		Engine.MouseUp(); Engine.Step();
		Assert.False(g.touch_Icon.activeSelf);
		Assert.True(chick.GetComponent<ep202C1_Touch_Object>().success_Action.activeSelf);
		Engine.Run(2.1f);
		// 2.1 s after the release no heart copy is left, since the repeat stopped with the
		// release.
		Assert.Null(GameObject.Find("heart(Clone)"));         // the repeat stopped at the release
		Scene.NoErrors();
	}

	[Fact]
	public void ep202c1_short_drag_no_success_and_a_missed_press_is_released()
	{
		// A drag of (0.3, 0.3), about 0.42 units, is too short for success. A press on empty space
		// still shows the icon until the release.
		Scene.Fresh();
		ep202C1_Touch_GGoGGo g = MakeChick(out GameObject chick);
		Engine.Step();
		Trace(Camera.main, chick.transform.position, chick.transform.position + new Vector3(0.3f, 0.3f, 0f));
		Engine.MouseUp(); Engine.Step();
		Assert.False(chick.GetComponent<ep202C1_Touch_Object>().success_Action.activeSelf);
		Trace(Camera.main, new Vector3(4f, 4f, 0f));          // a press on nothing shows the icon
		Assert.True(g.touch_Icon.activeSelf);
		Engine.MouseUp(); Engine.Step();
		Assert.False(g.touch_Icon.activeSelf);                // and the release hides it again
		Engine.Run(2.1f);
		Assert.Null(GameObject.Find("heart(Clone)"));
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep202c2

	static readonly string[] Hippos = { "hippo_Big", "hippo_medium", "hippo_Small" };

	static ep202C2_Game_Controller MakeHippoStage()
	{
		Camera cam = Scene.MainCamera(true, 6f);
		// The camera at (-2, 10, -16) with pitch 90 looks straight down. Screen points map onto
		// the floor, and the stage center at (-2, 0, -17) is in view.
		cam.transform.position = new Vector3(-2f, 10f, -16f);
		cam.transform.eulerAngles = new Vector3(90f, 0f, 0f);   // looking down on the floor
		var gc = new GameObject("controller").AddComponent<ep202C2_Game_Controller>();
		gc.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		gc.targetCamera = cam;
		gc.hippo = new GameObject[3]; gc.stage = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Each hippo is a box at the origin named after Hippos. The controller is expected to
			// place them, and drags start from where they end up.
			gc.hippo[i] = Scene.Box(Hippos[i], Vector3.zero);
			gc.hippo[i].AddComponent<ep202C2_Object_Behavior>().drag_SE = Hidden("dragSE" + i);
			gc.stage[i] = new GameObject("stage" + i);
			gc.stage[i].AddComponent<ep202C2_Stage>();
		}
		gc.question_Scene = Hiddens("question", 3);
		gc.stage_Center_Position = new GameObject("center");
		// The center is where a stage is shown. The right position at x = 8 is where it is sent
		// away after the step.
		gc.stage_Center_Position.transform.position = new Vector3(-2f, 0f, -17f);
		gc.stage_Right_Position = new GameObject("right");
		gc.stage_Right_Position.transform.position = new Vector3(8f, 0f, -17f);
		gc.success_Step1_Dialog = Hidden("step1Done"); gc.selectFail = Hidden("fail");
		gc.effect01 = Hidden("firework"); gc.successSound = Hidden("successSE");
		gc.move_SE = AudioClip.Create("move", 4410, 1, 44100, false);
		return gc;
	}

	/// <summary>
	/// The drop zone sits half a unit behind the stage center and just above the floor.
	/// </summary>
	static readonly Vector3 HippoZone = new Vector3(-2f, 0.1f, -17.5f);

	[Fact]
	public void job_ep202c2()
	{
		// Step 1 asks three questions. Each is answered by dragging the hippo the question wants
		// (Big, then medium, then Small) into the zone. Step 2 runs in a fresh scene and feeds
		// grass to the hippos.
		Scene.Fresh();
		ep202C2_Game_Controller gc = MakeHippoStage();
		Engine.Step(3);
		Assert.True(gc.question_Scene[0].activeSelf);
		for (int q = 0; q < 3; q++)
		{
			// Touch must be turned on again for every question.
			gc.SendMessage("Set_eTouchListner");             // after the question scene (no C# caller)
			GameObject h = gc.hippo[q];
			Trace(Camera.main, h.transform.position, HippoZone);
			// A picked hippo grows to 1.2 while held.
			Assert.Equal(1.2f, h.transform.localScale.x, 2);  // picked up: bigger
			Engine.MouseUp(); Engine.Step();
			Assert.True(gc.successSound.activeSelf);
			Assert.NotNull(GameObject.Find("firework(Clone)"));
			Assert.Contains("move", Engine.SoundsPlayed);
			Engine.Run(1.1f);
			if (q < 2) Assert.True(gc.question_Scene[q + 1].activeSelf);
		}
		Assert.True(gc.success_Step1_Dialog.activeSelf);
		Engine.Run(2f);
		// Two seconds after the last success, the third stage is at (8, -0.1, -12.5), within 0.01.
		Assert.True(Vector3.Distance(new Vector3(8f, -0.1f, -12.5f), gc.stage[2].transform.position) < 0.01f);   // out with its stage
		Scene.NoErrors();

		// Step 2: feed the hippo its grass.
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 4f);
		// Step 2 is set around y = -100, with the grass in a row at y = -100.7 and z = 2.3.
		cam.transform.position = new Vector3(0f, -100f, -10f);
		var g2 = new GameObject("controller2").AddComponent<ep202C2_Game_Controller2>();
		g2.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		g2.targetCamera = cam;
		g2.hippo = new[] { new GameObject("hippo_Big"), new GameObject("hippo_medium"), new GameObject("hippo_Small") };
		g2.stage = new[] { new GameObject("stage0"), new GameObject("stage1"), new GameObject("stage2") };
		foreach (GameObject st in g2.stage) st.AddComponent<ep202C2_Stage>();
		g2.grass = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			g2.grass[i] = Scene.Box(new[] { "grass_Big", "grass_Medium", "grass_Small" }[i], new Vector3(-2f + 2f * i, -100.7f, 2.3f));
			g2.grass[i].AddComponent<ep202C2_Object_Behavior>().drag_SE = Hidden("grassSE" + i);
		}
		g2.eat_Animation = Hiddens("eat", 3); g2.question_Scene = Hiddens("q", 3);
		g2.success_Step2_Dialog = Hidden("step2Done"); g2.selectFail = Hidden("fail2");
		g2.effect01 = Hidden("firework"); g2.successSound = Hidden("successSE");
		g2.move_SE = AudioClip.Create("move", 4410, 1, 44100, false);
		// After 1.2 s the first question shows.
		Engine.Run(1.2f);
		Assert.True(g2.question_Scene[0].activeSelf);
		Engine.Run(1.1f);                                    // the question's voice (the per-frame waits run out)
		g2.SendMessage("Set_eTouchListner");
		Trace(cam, g2.grass[0].transform.position, new Vector3(0f, -99.95f, 2.3f));
		Engine.Run(0.4f);
		// While the grass is held over the stage, 0.4 s widens the stage to 1.25.
		Assert.Equal(1.25f, g2.stage[0].transform.localScale.x, 2);   // the stage widens under the grass
		Engine.MouseUp(); Engine.Run(1f);
		Assert.True(g2.eat_Animation[0].activeSelf);
		// Once eating starts, the grass shrinks to scale 0.
		Assert.Equal(0f, g2.grass[0].transform.localScale.x, 2);
		Engine.Run(3f);
		Assert.True(g2.question_Scene[1].activeSelf);       // the next hippo comes in and asks
		g2.SendMessage("Set_eTouchListner");                 // at once: the question's wait does not park it again
		Trace(cam, g2.grass[1].transform.position, new Vector3(0f, -99.95f, 2.3f));
		Engine.MouseUp(); Engine.Step();
		Engine.Click(cam.WorldToScreenPoint(new Vector3(0f, -99.95f, 2.3f)));   // a tap while it eats: no second score
		Engine.Run(4.5f);
		Assert.True(g2.eat_Animation[1].activeSelf);
		Assert.True(g2.question_Scene[2].activeSelf);
		// After the second feeding the third question shows, and the step 2 success dialog has not
		// come yet.
		Assert.False(g2.success_Step2_Dialog.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ep202c2_wrong_hippo_or_outside_drop_fails_and_flies_back()
	{
		// The small hippo first is wrong. It flies back with its collider off and is restored
		// after 0.4 s. The right hippo dropped four units right of the zone also fails.
		Scene.Fresh();
		ep202C2_Game_Controller gc = MakeHippoStage();
		Engine.Step(3);
		gc.SendMessage("Set_eTouchListner");
		GameObject small = gc.hippo[2], big = gc.hippo[0];
		Vector3 home = small.transform.position;
		Trace(Camera.main, home, HippoZone);                 // the small one first: wrong
		Engine.MouseUp(); Engine.Step();
		Assert.True(gc.selectFail.activeSelf);
		Assert.False(small.GetComponent<Collider>().enabled);   // off while flying back
		Engine.Run(0.4f);
		Assert.True(small.GetComponent<Collider>().enabled);
		Assert.True(Vector3.Distance(home, small.transform.position) < 0.01f);
		// Back home, the hippo's scale is 1 again, having lost the 1.2 held scale.
		Assert.Equal(1f, small.transform.localScale.x, 2);
		gc.selectFail.SetActive(false);
		Trace(Camera.main, big.transform.position, new Vector3(2f, 0.1f, -17.5f));   // right one, outside the zone
		Engine.MouseUp(); Engine.Step();
		Assert.True(gc.selectFail.activeSelf);
		// A failed drop does not move on to the next question.
		Assert.False(gc.question_Scene[1].activeSelf);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep202c3

	static readonly string[] RiverAnimals = { "npc_bear", "npc_cat_02", "npc_deer_02", "npc_horse_02", "npc_pig_02", "npc_rabbit_02", "npc_racoon", "sheep_mommy_02", "npc_sleddog_father_02", "npc_zebra_02" };

	static GameObject Floater(string name, Vector3 at)
	{
		// Each floater is a box with a ConfigMoveObject. Drifting reads its moving flag.
		GameObject go = Scene.Box(name, at);
		go.AddComponent<ep202C3_ConfigMoveObject>();
		return go;
	}

	static ep202C3_Game_Manager MakeRiver(out ep202C3_Touch_Mgr touch)
	{
		// Builds three lanes at x = -2, 0 and 2, with the hero in the middle lane. Floaters start
		// at z = -5 and their rocks at z = -9. The touch pads are found by name. The game manager
		// gets the main camera as its touch_Mng.
		Camera cam = Scene.MainCamera(true, 6f);
		touch = cam.gameObject.AddComponent<ep202C3_Touch_Mgr>();
		touch.targetCamera = cam;
		// HopTo looks these pads up by name, so the names must not change.
		Scene.Box("left_TouchPad", new Vector3(-3f, -4f, 5f)); Scene.Box("right_TouchPad", new Vector3(3f, -4f, 5f));
		touch.touch_Button = new[] { new GameObject("leftButton"), new GameObject("rightButton") };
		touch.move_SE = Hidden("hop");
		touch.heroPosition = new GameObject[3];
		var gm = new GameObject("GameManager").AddComponent<ep202C3_Game_Manager>();
		gm.touch_Mng = cam;
		gm.start_Position = new GameObject[3]; gm.end_Position = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gm.start_Position[i] = new GameObject("start" + i);
			gm.start_Position[i].transform.position = new Vector3(-2f + 2f * i, 0f, -5f);
			gm.end_Position[i] = new GameObject("end" + i);
			gm.end_Position[i].transform.position = new Vector3(-2f + 2f * i, 0f, 1f);
			touch.heroPosition[i] = new GameObject("lane" + i);
			touch.heroPosition[i].transform.position = new Vector3(-2f + 2f * i, 0f, 0f);
		}
		// The hero is a trigger with a kinematic Rigidbody, so floaters that reach it raise
		// trigger contacts. The listener passes these to the game manager.
		touch.hero = Scene.Box("hero", new Vector3(0f, 0.137f, 0f));
		touch.hero.GetComponent<Collider>().isTrigger = true;
		touch.hero.AddComponent<Rigidbody>().isKinematic = true;
		touch.hero.AddComponent<ep202C3_Colleder_Listenter>().GameManager = gm.gameObject;
		touch.heroLeaf = new GameObject("leaf");
		gm.object_Log = Floater("Log", new Vector3(-2f, 0f, -5f));
		gm.object_Log1 = Floater("Log1", new Vector3(-2f, 0f, -5f));
		gm.other_Animal = new GameObject[10]; gm.rock = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gm.other_Animal[i] = Floater(RiverAnimals[i], new Vector3(0f, 0.2f, -5f));
			gm.rock[i] = Floater("rock" + i, new Vector3(0f, 0f, -9f));
			// The rock colliders are off, so only the floater itself can hit the hero.
			gm.rock[i].GetComponent<Collider>().enabled = false;
		}
		gm.save_Animal_Path = Hiddens("saved", 10);
		gm.jaguar = Floater("npc_baby_jaguar_02", new Vector3(0f, 0.2f, -5f));
		gm.jaguar_Rock = Floater("jaguarRock", new Vector3(0f, 0f, -9f));
		gm.save_Jaguar = Hidden("savedJaguar"); gm.successEffect = Hidden("rescueFx");
		gm.failDialog = Hidden("ouch"); gm.successDialog = Hidden("thanks");
		var map = new GameObject("map").AddComponent<ep202C3_Move_Map>();
		map.moveMap01 = new GameObject("tile1"); map.moveMap02 = new GameObject("tile2");
		// The second map tile starts 5.13 units back on z. The main test checks that tile1 stops
		// once everything halts.
		map.moveMap02.transform.position = new Vector3(0f, 0f, -5.13f);
		return gm;
	}

	// The lane (0..2) of whatever is moving down the river now.
	static GameObject Drifting(ep202C3_Game_Manager gm)
	{
		// Looks through the ten animals, both logs and the jaguar, and returns the first one that
		// reports moving, or null. The null check also skips destroyed ones.
		foreach (GameObject g in new List<GameObject>(gm.other_Animal) { gm.object_Log, gm.object_Log1, gm.jaguar })
			if (g != null && g.GetComponent<ep202C3_ConfigMoveObject>().Get_isMovingObject()) return g;
		return null;
	}

	static void HopTo(ep202C3_Touch_Mgr touch, float x)
	{
		// Taps the left pad while the hero is more than 0.1 to the right of x, then the right pad
		// while it is more than 0.1 to the left, waiting 0.2 s per hop. Going from 0 to -2 takes
		// one left tap.
		while (touch.hero.transform.position.x > x + 0.1f) { Scene.Tap(GameObject.Find("left_TouchPad")); Engine.Run(0.2f); }
		while (touch.hero.transform.position.x < x - 0.1f) { Scene.Tap(GameObject.Find("right_TouchPad")); Engine.Run(0.2f); }
	}

	[Fact]
	public void job_ep202c3()
	{
		Scene.Fresh();
		ep202C3_Game_Manager gm = MakeRiver(out ep202C3_Touch_Mgr touch);
		Engine.Step();
		touch.SendMessage("Set_Touch_Enable"); touch.SendMessage("Set_Guide_EnableTouch");   // from the scene
		// Starts the repeating spawner. The first floater comes at 4 s.
		gm.SendMessage("Set_eStartInvokeRepeating");
		Scene.Tap(GameObject.Find("left_TouchPad"));
		Engine.Run(0.3f);
		// One left tap moves the hero one lane, from 0 to -2, within 0.3 s, and plays the hop
		// sound.
		Assert.Equal(-2f, touch.hero.transform.position.x, 2);   // one lane left
		Assert.True(touch.move_SE.activeSelf);
		Engine.Run(4f);
		GameObject bear = Drifting(gm);                      // the first spawn, at 4 s (here the sled dog)
		// The first spawn is expected to be the sled dog, RiverAnimals[8]. Its rock has the same
		// index, rock[8].
		Assert.Equal("npc_sleddog_father_02", bear.name);
		GameObject rock = gm.rock[8];
		Assert.Equal(bear.transform.position.x, rock.transform.position.x);   // on its rock, in its lane
		HopTo(touch, bear.transform.position.x);
		Engine.Run(2.5f);                                    // it drifts into the hero
		Assert.True(gm.save_Animal_Path[8].activeSelf);
		Assert.True(gm.successDialog.activeSelf);
		Assert.NotNull(GameObject.Find("rescueFx(Clone)"));
		// The rescued animal's rock is destroyed, so the == check through UnityEngine.Object finds
		// it null.
		Assert.True(rock == null);
		Assert.Equal(0f, gm._MOVE_SPEED);                    // all stops; touch off
		Assert.False(touch.touch_Button[0].activeSelf);
		Vector3 tile = GameObject.Find("tile1").transform.position;
		Engine.Run(1f);
		// With the speed at 0, tile1 does not move in the next second.
		Assert.Equal(tile, GameObject.Find("tile1").transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void ep202c3_the_jaguar_rescue_ends_the_spawning()
	{
		// With the random pool empty, the next start sends the jaguar. Saving it ends the
		// repeating spawn.
		Scene.Fresh();
		ep202C3_Game_Manager gm = MakeRiver(out _);
		Engine.Step();
		// Clearing random_Animal stands for all ten animals having been rescued.
		gm.random_Animal.Clear();                            // all ten rescued
		gm.SendMessage("Set_Start_Animal");                  // the jaguar comes down the hero's lane
		Engine.Run(3f);
		Assert.True(gm.save_Jaguar.activeSelf);
		Assert.False(gm.IsInvoking("Random_Start_Object"));
		Scene.NoErrors();
	}

	[Fact]
	public void ep202c3_a_log_stops_all_and_pushes_the_hero_aside_and_edges_hold()
	{
		// At the left edge another left tap does nothing. A log in the hero's lane stops
		// everything, shows the fail dialog, turns touch off, pushes the hero one lane over, and
		// then the river flows again.
		Scene.Fresh();
		ep202C3_Game_Manager gm = MakeRiver(out ep202C3_Touch_Mgr touch);
		Engine.Step();
		touch.SendMessage("Set_Touch_Enable"); touch.SendMessage("Set_Guide_EnableTouch");
		HopTo(touch, -2f);
		Scene.Tap(GameObject.Find("left_TouchPad")); Engine.Run(0.3f);   // past the edge: nothing
		Assert.Equal(-2f, touch.hero.transform.position.x, 2);
		gm.SendMessage("Set_Start_Log");                     // the spawner's pick: a log
		// The hero hops into the log's lane. After 2.5 s of drift the log reaches it.
		HopTo(touch, gm.object_Log.transform.position.x);
		float lane = touch.hero.transform.position.x;
		Engine.Run(2.5f);
		Assert.True(gm.failDialog.activeSelf);
		Assert.False(touch.touch_Button[0].activeSelf);
		Engine.Run(1.5f);                                    // Aboid_Log: pushed to the next lane
		// The push moves the hero exactly one lane, two units, from where the log hit.
		Assert.Equal(2f, Mathf.Abs(touch.hero.transform.position.x - lane), 2);
		Assert.True(touch.touch_Button[0].activeSelf);
		Engine.Run(0.3f);
		// 0.3 s after the push the speed is back at 0.04.
		Assert.Equal(0.04f, gm._MOVE_SPEED);                 // off the log: the river flows again
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep203c2

	static bool Faces(Camera cam, GameObject g) { return Vector3.Angle(cam.transform.forward, g.transform.position - cam.transform.position) < 0.1f; }

	/// <summary>
	/// One name for each Get_ message the icon action takes, in item index order, so Drum is
	/// items[4]. The spellings must match the message names.
	/// </summary>
	static readonly string[] Instruments = { "Castanets", "Cymbals", "Triangle", "Xylophone", "Drum", "Maracas", "Tembourine" };

	static ep203C2_GetIconAction MakeIcons(GameObject hero)
	{
		// Builds seven instrument items far ahead at z = 20 with their UI icons at y = 5, a zoom
		// point and a down point for the pick-up flight, and four free points at x = 10, 20, 30
		// and 40 for the items to swap between.
		var icons = new GameObject("itemAction").AddComponent<ep203C2_GetIconAction>();
		icons.items = new GameObject[7]; icons.items_UI = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			icons.items[i] = new GameObject(Instruments[i]);
			icons.items[i].transform.position = new Vector3(i, 0f, 20f);
			icons.items_UI[i] = new GameObject("ui" + i);
			icons.items_UI[i].transform.position = new Vector3(i, 5f, 3f);
		}
		icons.effect_UI = Hiddens("uiFx", 7);
		icons.zoomPos = new GameObject("zoom"); icons.zoomPos.transform.position = new Vector3(0f, 2f, -5f);
		icons.downPos = new GameObject("down"); icons.downPos.transform.position = new Vector3(0f, -5f, -5f);
		icons.end_Dialog = Hidden("allFound");
		icons.baseCharacter = hero;
		icons.arrPoints = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			icons.arrPoints[i] = new GameObject("point" + i);
			icons.arrPoints[i].transform.position = new Vector3(10f * (i + 1), 0f, 0f);
			icons.arrPoints[i].AddComponent<ep203C2_PositionController>();
		}
		return icons;
	}

	[Fact]
	public void job_ep203c2()
	{
		// Checks that the camera turns to face the hero near a crossroad and stays still away from
		// it. Then the drum pick runs through ClickMove, and collecting all seven instruments
		// brings the end dialog.
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 6f);
		var hero = new GameObject("dora");
		hero.transform.position = new Vector3(3f, 0f, 0f);
		ep203C2_GetIconAction icons = MakeIcons(hero);
		var click = new GameObject("clickMove").AddComponent<ep203C2_Controller_ClickMove>();
		GameObject drum = Spot("Drum_box", -2f), bell = Spot("Bell_box", 2f);
		click.interactionItems = new[] { bell, drum };
		Hear f0 = Ear("bellAct"), f1 = Ear("drumAct"), find = Ear("findItem"), findEnd = Ear("findEnd", false);
		click.actionItem_FindInteractionItem = new[] { f0.gameObject, f1.gameObject };
		click.answerItems = new[] { drum };
		click.actionItem_MoveCam = cam.gameObject; click.actionItem_FindItem = find.gameObject;
		cam.gameObject.AddComponent<CbActionItem_MoveObject>();
		click.actionItem_FindItemEnding = findEnd.gameObject;
		click.temp_CamPos = new GameObject("camPos");
		click.itemActionController = icons.gameObject;
		var camCtl = new GameObject("camController").AddComponent<ep203C2_CamActionController>();
		camCtl.targetCamera = cam; camCtl.baseCharacter = hero;
		cam.gameObject.AddComponent<ep203C2_CamModeController>().baseCharacter = hero;
		camCtl.crossRoads_Point = new[] { new GameObject("cross") };
		camCtl.crossRoads_Point[0].transform.position = new Vector3(0f, 0f, 3f);
		click.camController = camCtl.gameObject;
		Engine.Step();
		// The hero at (3, 0, 0) is near the crossroad at (0, 0, 3), so one step turns the camera
		// to it.
		Assert.True(Faces(cam, hero));                       // near the crossroad: the camera turns to dora
		Quaternion turned = cam.transform.rotation;
		hero.transform.position = new Vector3(0f, 0f, 10f);
		Engine.Step(2);
		// With the hero moved to (0, 0, 10), the rotation stays as it was.
		Assert.Equal(turned, cam.transform.rotation);        // away: fixed camera

		Scene.Tap(drum);
		// Tapping an item stops the items from swapping about.
		Assert.False(icons.IsInvoking("Swap_Item"));         // Stop_Swap_Item
		click.SendMessage("SetTargetCamera");                // from the walk's action (no C# caller)
		Assert.Equal(1, f1.Count("ActionStart"));
		// The drum is interactionItems[1] but answerItems[0], so drumAct starts and the find
		// reports "SetIndex0".
		Assert.Equal(new List<string> { "SetIndex0", "ActionStart" }, find.got);
		// The camera target is one unit in front of the drum box on z: (-2, 0, 2) becomes (-2, 0,
		// 1). The drum is the only answer, so the find ending comes at once.
		Assert.Equal(new Vector3(-2f, 0f, 1f), click.temp_CamPos.transform.position);
		Assert.True(findEnd.gameObject.activeSelf);

		icons.SendMessage("Get_Drum");                       // the find action collects the drum
		Engine.Run(1f);
		Assert.Equal(new Vector3(-2f, 0f, 1f), cam.transform.position);
		// One second after Get_Drum, the camera is at the target and the drum is at the zoom
		// point.
		Assert.True(Vector3.Distance(icons.items[4].transform.position, icons.zoomPos.transform.position) < 0.01f);
		Engine.Run(2.6f);
		Assert.False(icons.items[4].activeSelf);
		// 2.6 s later the drum is hidden and its UI icon has moved to z = 1 with its effect on.
		// Five seconds after that the effect is off.
		Assert.Equal(1f, icons.items_UI[4].transform.position.z);
		Assert.True(icons.effect_UI[4].activeSelf);
		Engine.Run(5f);
		Assert.False(icons.effect_UI[4].activeSelf);
		foreach (string n in new[] { "Castanets", "Cymbals", "Triangle", "Xylophone", "Maracas", "Tembourine" })
			icons.SendMessage("Get_" + n);
		Engine.Run(3.6f);
		Assert.True(icons.end_Dialog.activeSelf);            // all seven
		// No "has no receiver" log was written, so every Get_ message found a method.
		Assert.False(Scene.Logged("has no receiver"));
		Scene.NoErrors();
	}

	[Fact]
	public void ep203c2_swap_boots_and_other_clicks()
	{
		// After four instruments are collected, the three left (Drum, Maracas, Tembourine) move to
		// free points. The boots switch the camera to rotating mode for three seconds, and a
		// non-item tap clears a pending target.
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 6f);
		var hero = new GameObject("dora");
		ep203C2_GetIconAction icons = MakeIcons(hero);
		Engine.Step();
		foreach (string n in new[] { "Castanets", "Cymbals", "Triangle", "Xylophone" })
			icons.SendMessage("Get_" + n);                   // three left: they start to move about
		Engine.Run(3.6f + 10f + 2.1f);
		// After 3.6 + 10 + 2.1 s the three remaining items sit on the first three free points, at
		// x = 10, 20 and 30, in item order.
		Assert.Equal(new Vector3(10f, 0f, 0f), icons.items[4].transform.position);   // nearest free points
		Assert.Equal(new Vector3(20f, 0f, 0f), icons.items[5].transform.position);
		Assert.Equal(new Vector3(30f, 0f, 0f), icons.items[6].transform.position);

		var camCtl = new GameObject("camController").AddComponent<ep203C2_CamActionController>();
		camCtl.targetCamera = cam; camCtl.baseCharacter = hero; camCtl.crossRoads_Point = new GameObject[0];
		cam.gameObject.AddComponent<ep203C2_CamModeController>().baseCharacter = hero;
		var click = new GameObject("clickMove").AddComponent<ep203C2_Controller_ClickMove>();
		click.camController = camCtl.gameObject; click.itemActionController = icons.gameObject;
		click.actionItem_MoveCam = cam.gameObject;
		var moveCam = cam.gameObject.AddComponent<CbActionItem_MoveObject>();
		hero.transform.position = new Vector3(3f, 0f, 0f);
		Scene.Tap(Scene.Box("rotateMode_Boots", new Vector3(0f, 3f, 0f)));
		// Tapping the boots makes the camera face the hero at once. After 3.1 s the mode is over,
		// so a moved hero is no longer followed.
		Assert.True(Faces(cam, hero));                       // the boots: rotating camera for 3 s
		Engine.Run(3.1f);
		hero.transform.position = new Vector3(-3f, 0f, 0f);
		Engine.Step();
		Assert.False(Faces(cam, hero));
		Scene.Tap(Spot("Drum_box", -2f));
		Scene.Tap(Scene.Box("wall", new Vector3(2f, -3f, 0f)));   // another collider clears the target
		click.SendMessage("SetTargetCamera");
		// The wall tap comes after the drum tap, so the camera mover gets no target.
		Assert.Null(moveCam.posTarget);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep204c1

	static ep204C1_Get_Boots_PutOn_Value Wardrobe()
	{
		// The reader's two boots objects start hidden. PutOn_Muffler shows the one that matches
		// the saved value.
		var get = new GameObject("getBoots").AddComponent<ep204C1_Get_Boots_PutOn_Value>();
		get.boots_PutOn_01 = Hidden("boots1"); get.boots_PutOn_02 = Hidden("boots2");
		return get;
	}

	[Fact]
	public void job_ep204c1()
	{
		// Saves the boots choice as 2, shows boots 2, then saves 1 and shows boots 1. Each read
		// uses a new Wardrobe, so the old boots flags cannot carry over.
		Scene.Fresh();
		var save = new GameObject("saveBoots").AddComponent<ep204C1_Save_Boots_PutOn_Value>();
		save.SendMessage("PutOn_Set_02");                    // the boots chosen (scene action)
		// The choice is stored as an int under "ep204C1_Boots_PutOn".
		Assert.Equal(2, PlayerPrefs.GetInt("ep204C1_Boots_PutOn"));
		ep204C1_Get_Boots_PutOn_Value get = Wardrobe();
		get.SendMessage("PutOn_Muffler");                    // later, the scene shows them again
		Assert.True(get.boots_PutOn_02.activeSelf);
		Assert.False(get.boots_PutOn_01.activeSelf);
		save.SendMessage("PutOn_Set_01");
		get = Wardrobe();
		get.SendMessage("PutOn_Muffler");
		Assert.True(get.boots_PutOn_01.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ep204c1_missing_or_other_value_shows_no_boots()
	{
		// Neither an absent key nor a stored value of 3 shows any boots. Both reads go to the same
		// Wardrobe, so neither read may have shown boots.
		Scene.Fresh();
		ep204C1_Get_Boots_PutOn_Value get = Wardrobe();
		get.SendMessage("PutOn_Muffler");
		PlayerPrefs.SetInt("ep204C1_Boots_PutOn", 3);
		get.SendMessage("PutOn_Muffler");
		Assert.False(get.boots_PutOn_01.activeSelf || get.boots_PutOn_02.activeSelf);
		Scene.NoErrors();
	}
}

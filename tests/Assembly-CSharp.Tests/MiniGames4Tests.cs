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
}

// Jobs of JOBS.md "Mini-games and quizzes (8)", each played from its entry class as a scene joins it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A scene object whose own class is not in the tree: it notes the messages it gets.
public class Heard8 : MonoBehaviour
{
	public List<string> got = new List<string>();
	void ActionStart() { got.Add("ActionStart"); }
	void SetIndex(int i) { got.Add("SetIndex" + i); }
	void PlaySound() { got.Add("PlaySound"); }
	void DestoryRecordingSound() { got.Add("DestoryRecordingSound"); }
	void SuccessCleanning() { got.Add("SuccessCleanning"); }
	void CleanningComplete() { got.Add("CleanningComplete"); }
	void ShowNumber() { got.Add("ShowNumber"); }
	void HarvestBerry(GameObject g) { got.Add("HarvestBerry " + g.name); }
	void StartBlueBerryGame(int n) { got.Add("StartBlueBerryGame" + n); }
	public float speed;
	void SetSpeed(float v) { speed = v; }
}

public class MiniGames8Tests
{
	static GameObject Hidden(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.SetActive(false);
		return go;
	}
	static GameObject[] Hiddens(string name, int n) { return Enumerable.Range(0, n).Select(i => Hidden(name + i)).ToArray(); }
	static AudioClip Clip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false); }
	static AudioSource Source(GameObject go, string clip = null)
	{
		var s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		if (clip != null) s.clip = Clip(clip);
		return s;
	}
	static Heard8 Heard(string name) { return new GameObject(name).AddComponent<Heard8>(); }
	static Texture2D Tex(int w, int h, Color c)
	{
		var t = new Texture2D(w, h);
		t.SetPixels(Enumerable.Repeat(c, w * h).ToArray());
		t.Apply();
		return t;
	}

	// ---- ep140c3 ----
	static Ep140C3_Painter Painter(Camera cam, Color[] colours)
	{
		var canvas = new GameObject("canvas");
		canvas.transform.localScale = new Vector3(8f, 8f, 1f);
		canvas.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		canvas.AddComponent<MeshCollider>();
		var p = cam.gameObject.AddComponent<Ep140C3_Painter>();
		p.objectToBePainted = canvas;
		p.baseTexture_Tex = Tex(32, 32, new Color(1, 1, 1, 0));
		p.brushTexture = Tex(8, 8, Color.white);
		p.brushOpacity = 1f;
		p.colour = colours;
		p.dragSound = Source(cam.gameObject, "drag");
		p.completeDrawPercent = 0.05f;
		return p;
	}

	[Fact]
	public void job_ep140c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var items = new[] { Scene.Box("red", new Vector3(-3, 3, 0)), Scene.Box("blue", new Vector3(3, 3, 0)) };
		foreach (var it in items) it.tag = "CollisionBox";
		Ep140C3_Painter painter = Painter(cam, new[] { Color.red, Color.blue });
		var game = new GameObject("select").AddComponent<Ep140C3_SimpleSelectGame>();
		game.cam = cam; game.checkItem = items; game.waitDelayTime = 1f;
		Heard8 sel = Heard("selectAction"), wait = Heard("waitAction");
		game.selectActionItem = sel.gameObject; game.waitActionItem = wait.gameObject; game.drawingController = cam.gameObject;
		Engine.Step();
		game.SendMessage("ActionStart");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "ActionStart" }, wait.got);              // idle prompt
		Scene.Tap(items[1]);
		Assert.Equal(new[] { "SetIndex1", "ActionStart" }, sel.got);
		Scene.Tap(items[0]);                                          // input stopped after a pick
		Assert.Equal(2, sel.got.Count);
		cam.SendMessage("PainterStart");
		GameObject canvas = painter.objectToBePainted;
		Engine.MouseDown(Engine.ScreenPointOf(canvas)); Engine.Step(2);
		Assert.True(painter.isPainting());
		Assert.Contains("drag", Engine.SoundsPlayed);
		Engine.MouseUp(); Engine.Step();
		var tex = (Texture2D)canvas.renderer.sharedMaterial.mainTexture;
		Assert.Equal(Color.blue, tex.GetPixel(16, 16));               // colour of the picked item
		Assert.Equal(64, painter._count);
		Assert.True(painter.isPaintComplete());
		Assert.Equal(0f, painter.baseTexture_Tex.GetPixel(16, 16).a); // the original stays clean
		Scene.NoErrors();
	}

	[Fact]
	public void ep140c3_unlisted_box_is_ignored_and_rim_strokes_leave_no_paint()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var other = Scene.Box("other", new Vector3(0, 3, 0)); other.tag = "CollisionBox";
		var game = new GameObject("select").AddComponent<Ep140C3_SimpleSelectGame>();
		Heard8 sel = Heard("selectAction");
		game.cam = cam; game.checkItem = new GameObject[0]; game.waitDelayTime = 10f;
		game.selectActionItem = sel.gameObject; game.waitActionItem = sel.gameObject; game.drawingController = sel.gameObject;
		Ep140C3_Painter painter = Painter(cam, new[] { Color.red });
		Engine.Step();
		game.SendMessage("ActionStart");
		Scene.Tap(other);
		Assert.Empty(sel.got);
		GameObject canvas = painter.objectToBePainted;
		Scene.Tap(canvas);                                            // before PainterStart
		cam.SendMessage("PainterStart");
		Vector2 rim = Engine.ScreenPointOf(canvas) + new Vector2(0, 4 * 768f / 10f - 4f); // near the top edge
		Scene.Tap(canvas); Engine.Step();
		Engine.Click(rim);
		var tex = (Texture2D)canvas.renderer.sharedMaterial.mainTexture;
		Assert.Equal(64, painter._count);                             // only the middle stroke
		Assert.Equal(0f, tex.GetPixel(16, 31).a);
		Scene.NoErrors();
	}

	// ---- ep205c2 ----
	static ep205C2_ButtonManager Fishing(Camera cam, out ep205C2_FishingRod rod, out ep205C2_ControllerGame ctl)
	{
		ctl = new GameObject("controller").AddComponent<ep205C2_ControllerGame>();
		ctl.startActionItem = Heard("start").gameObject; ctl.successActionItem = Heard("success").gameObject;
		ctl.waitActionItem = Heard("wait").gameObject; ctl.waitDelayTime = 1f;
		ctl.failActionItem = new[] { Heard("failFish").gameObject }; ctl.failObjName = new[] { "fish" };
		var hook = Scene.Box("hook", new Vector3(0, 3, 0));
		hook.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		hook.collider.isTrigger = true;
		var body = hook.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		rod = hook.AddComponent<ep205C2_FishingRod>();
		rod.controller = ctl.gameObject; rod.fishingRod = hook; rod.finishBoxPos = new GameObject("boat").transform;
		rod.finishBoxPos.position = new Vector3(0, 4, 0);
		rod.limitLeft = -3f; rod.limitRight = 3f;
		rod.soundRodDown = Source(hook, "rodDown"); rod.soundRodUp = Source(new GameObject("up"), "rodUp");
		var buttons = new GameObject("buttons").AddComponent<ep205C2_ButtonManager>();
		buttons.cam = cam; buttons.speed = 3f; buttons.soundButtonClick = Source(buttons.gameObject, "click");
		buttons.leftButton = Scene.Box("left", new Vector3(-4, -4, 0)); buttons.rightButton = Scene.Box("right", new Vector3(4, -4, 0));
		buttons.rodButton = hook;
		return buttons;
	}

	[Fact]
	public void job_ep205c2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 8f);
		ep205C2_ButtonManager buttons = Fishing(cam, out ep205C2_FishingRod rod, out ep205C2_ControllerGame ctl);
		var box = Scene.Box("box", new Vector3(-1.5f, -6, 0)); box.tag = "Finish";
		Engine.Step();
		Assert.Equal(new[] { "ActionStart" }, ctl.startActionItem.GetComponent<Heard8>().got);
		Engine.MouseDown(Engine.ScreenPointOf(buttons.leftButton)); Engine.Run(0.5f); Engine.MouseUp(); Engine.Step();
		Assert.InRange(rod.transform.position.x, -1.6f, -1.4f);         // 3 units/s for 0.5 s
		Assert.Contains("click", Engine.SoundsPlayed);
		Engine.Click(new Vector2(512, 700));                           // empty water: drop
		Engine.Run(1.6f);
		Assert.Contains("rodDown", Engine.SoundsPlayed);
		Assert.Same(rod.finishBoxPos, box.transform.parent);
		Assert.Equal(rod.finishBoxPos.position, box.transform.position);
		Assert.False(box.collider.enabled);
		Assert.Equal(new[] { "ActionStart" }, ctl.successActionItem.GetComponent<Heard8>().got);
		Engine.Run(2f);
		Assert.Equal(3f, rod.transform.position.y, 2);                 // raised home
		Assert.Contains("rodUp", Engine.SoundsPlayed);
		Assert.Empty(ctl.waitActionItem.GetComponent<Heard8>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void ep205c2_a_fish_hit_fails_the_fish_swims_out_and_the_prompt_repeats()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 8f);
		ep205C2_ButtonManager buttons = Fishing(cam, out ep205C2_FishingRod rod, out ep205C2_ControllerGame ctl);
		var fish = Scene.Box("fish", new Vector3(0, -2, 0)); fish.tag = "CollisionBox";
		fish.AddComponent<Animator>();
		var pond = new GameObject("pond"); pond.AddComponent<MeshRenderer>();
		pond.transform.position = new Vector3(0, -2, 0); pond.transform.localScale = new Vector3(0.1f, 1f, 0.1f);
		var f = fish.AddComponent<ep205C2_Fish>(); f.boundary = pond; f.speed = 4f; f.indexSurprise = 2;
		Engine.Run(1f);
		Assert.InRange(fish.transform.position.x, -0.06f, 0.06f);      // wanders inside its pond
		Engine.Click(new Vector2(512, 700));
		Engine.Run(1f);
		Assert.Equal(new[] { "ActionStart" }, ctl.failActionItem[0].GetComponent<Heard8>().got);
		Assert.Equal(2f, fish.GetComponent<Animator>().GetFloat("ActionType"));
		Assert.True(fish.GetComponent<Animator>().GetBool("Action"));
		Engine.Run(2.5f);
		Assert.True((fish.transform.position - new Vector3(0, -2, 0)).magnitude > 0.1f); // swam out
		Assert.Equal(3f, rod.transform.position.y, 2);
		Assert.Equal(3, ctl.waitActionItem.GetComponent<Heard8>().got.Count); // every second after the fail
		Assert.Empty(ctl.successActionItem.GetComponent<Heard8>().got);
		Scene.NoErrors();
	}

	// ---- ep205c3 ----
	[Fact]
	public void job_ep205c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		var play = new GameObject("playPet").AddComponent<ep205C3_Controller_play_pet>();
		var pet = Scene.Box("pet", Vector3.zero);
		var ctrl = new RuntimeAnimatorController();
		ctrl.stateTags["Action"] = "action";
		Animator anim = pet.AddComponent<Animator>(); anim.runtimeAnimatorController = ctrl;
		var petScript = pet.AddComponent<ep205C3_Pet>();
		petScript.head = new GameObject("head").transform; petScript.target = pet.AddComponent<ActorChar>();
		petScript.sound_dog = Enumerable.Range(0, 4).Select(i => Source(new GameObject("dog" + i), "bark" + i)).ToArray();
		petScript.controller = play.gameObject;
		play.cam = cam; play.checkItem = pet; play.exitButton = Scene.Box("exit", new Vector3(4, 3, 0)); play.dummy = new GameObject("dummy");
		play.waitActionItem = Heard("wait").gameObject; play.successActionItem = Heard("success").gameObject;
		play.buttonGuideActionItem = Heard("guide").gameObject; play.endActionItem = Heard("end").gameObject;
		play.waitDelayTime = 10f; play.buttonAppearCount = 1;
		Engine.Step();
		Scene.Tap(pet);
		Assert.Single(play.successActionItem.GetComponent<Heard8>().got);
		Assert.True(anim.GetBool("Action"));
		Assert.InRange(anim.GetFloat("ActionType"), 3f, 6f);
		Assert.Single(Engine.SoundsPlayed, c => c.StartsWith("bark"));
		Scene.Tap(pet);                                                // still acting: ignored
		Assert.Single(Engine.SoundsPlayed, c => c.StartsWith("bark"));
		anim.Play("Action");                                           // the animator's transition
		Engine.Run(1f);
		Assert.False(anim.GetBool("Action"));
		Scene.Tap(pet);
		Assert.Equal(2, Engine.SoundsPlayed.Count(c => c.StartsWith("bark")));
		Assert.Single(play.buttonGuideActionItem.GetComponent<Heard8>().got); // more than 1 action
		anim.Play("Action"); Engine.Run(1f);                            // action over
		Engine.MouseDown(new Vector2(200, 100)); Engine.Step(2); Engine.MouseUp(); Engine.Step();
		Assert.Equal(-9.3f, play.dummy.transform.position.z, 3);
		Assert.NotEqual(Quaternion.identity, pet.transform.rotation);   // looks at the pointer
		Scene.Tap(play.exitButton);
		Assert.Single(play.endActionItem.GetComponent<Heard8>().got);
		Engine.Run(10f);
		Assert.Single(play.waitActionItem.GetComponent<Heard8>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void ep205c3_running_taps_speed_up_and_decay_and_the_game_ends()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		Scene.Box("ground", Vector3.zero).transform.localScale = new Vector3(20, 20, 1);
		Heard8 record = Heard("RecordObjectTarget"), bg = Heard("background");
		var run = new GameObject("running").AddComponent<ep205C3_Controller_running_game>();
		var chars = new GameObject("chars").AddComponent<ep205C3_Controller_charactor>();
		chars.actors = new[] { new GameObject("trey").AddComponent<Animator>(), new GameObject("dog").AddComponent<Animator>() };
		var swiper = new GameObject("swiperMove").AddComponent<ep205C3_Swiper_Move>(); swiper.swiper = new GameObject("swiper");
		run.startActionItem = Heard("start").gameObject; run.successActionItem = Heard("success").gameObject;
		run.endActionItem = Heard("end").gameObject; run.waitActionItem = Heard("wait").gameObject;
		run.controller_charactor = chars.gameObject; run.controller_background = bg.gameObject; run.controller_swiper_moving = swiper.gameObject;
		run.effectTouch = Hidden("touchFx"); run.camUI = cam; run.gameRunningTime = 6f;
		Engine.Step();
		Assert.Equal(110f, chars.actors[0].GetFloat("LoopActionType"));      // walk at the start
		for (int i = 0; i < 6; i++) Scene.Tap(GameObject.Find("ground"));
		Assert.Equal(2.2f, bg.speed, 3);
		Assert.Equal(111f, chars.actors[0].GetFloat("LoopActionType"));      // run from 2 up
		Assert.Equal(60f, chars.actors[1].GetFloat("LoopActionType"));
		Assert.Equal(6, record.got.Count(g => g == "PlaySound"));
		Assert.Equal(6, Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Count(g => g.name == "touchFx(Clone)" && g.activeSelf));
		Assert.Equal(6, run.successActionItem.GetComponent<Heard8>().got.Count);
		Engine.Run(1.5f);
		Assert.True(swiper.swiper.transform.position.x < 0f);
		Assert.InRange(bg.speed, 1.01f, 2.19f);                             // decaying
		Engine.Run(2f);
		Assert.Equal(1f, bg.speed);                                         // back to the minimum
		Assert.Equal(59f, chars.actors[1].GetFloat("LoopActionType"));
		Engine.Run(2.5f);
		Assert.Single(run.endActionItem.GetComponent<Heard8>().got);
		Assert.Contains("DestoryRecordingSound", record.got);
		Scene.Tap(GameObject.Find("ground"));                               // after the end: ignored
		Assert.Equal(6, record.got.Count(g => g == "PlaySound"));
		Scene.NoErrors();
	}

	// ---- ep207c0 ----
	[Fact]
	public void job_ep207c0()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var go = new GameObject("remind");
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		go.SetActive(false);                                           // wired before Awake, as a scene loads it
		var fade = go.AddComponent<ep207C0_Remind_LoadCutscene>();   // background left to fall back on itself
		fade.initColor = new Color(1f, 0.5f, 0f); fade.minAlphaValue = 0f; fade.maxAlphaValue = 1f; fade.speed = 2f; fade.delayTime = 1f;
		fade.nextCutscene = Hidden("next");
		go.SetActive(true);
		Engine.Run(0.25f);
		Color c = go.renderer.material.color;
		Assert.Equal(new Color(1f, 0.5f, 0f), new Color(c.r, c.g, c.b));
		Assert.InRange(c.a, 0.4f, 0.6f);                              // rising at 2 per second
		Engine.Run(0.4f);
		Assert.Equal(1f, go.renderer.material.color.a);
		Assert.False(fade.nextCutscene.activeSelf);
		Engine.Run(1.1f);
		Assert.True(fade.nextCutscene.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(0f, go.renderer.material.color.a);               // faded out
		go.SetActive(false); go.SetActive(true);                       // re-enabled: replays
		fade.nextCutscene.SetActive(false);
		Engine.Run(2.3f);
		Assert.True(fade.nextCutscene.activeSelf);
		fade.nextCutscene = null;                                      // no next cutscene: fade only
		go.SetActive(false); go.SetActive(true);
		Engine.Run(2.5f);
		Assert.Equal(0f, go.renderer.material.color.a);
		Scene.NoErrors();
	}

	// ---- ep213_c1 ----
	class Forest { public EP213_C1_Game02_GameManager gm; public GameObject dora, tree, berry, star, ground; public Heard8 basket; public EP213_C2_DialogManager dialogs; public Camera cam; }
	static Forest Berries()
	{
		var f = new Forest();
		f.cam = Scene.MainCamera(true, 10f);
		f.cam.transform.position = new Vector3(0, 20, 0); f.cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		f.ground = Scene.Box("ground", Vector3.zero); f.ground.transform.localScale = new Vector3(40, 0.2f, 40); f.ground.tag = "TouchAble";
		f.tree = Scene.Box("tree0", new Vector3(6, 1, 0)); f.tree.tag = "CollisionBox";
		f.berry = Scene.Box("berry0", new Vector3(6, 1, 3)); f.berry.tag = "CollisionBox"; f.berry.collider.enabled = false;
		var tree = f.tree.AddComponent<EP213_C1_Game02_Tree>(); tree.TreeObj = f.tree; tree.Berrys = new[] { f.berry }; tree.Eff_Touch = Hidden("treeFx");
		f.star = Scene.Box("star_ep105", new Vector3(-6, 1, 6)); f.star.AddComponent<Animator>();
		var star = f.star.AddComponent<EP213_C1_Game02_StarBerry>();
		star.StarBerry = f.star; star.HarvestPosition = new GameObject("harvest"); star.DefaultPosition = new GameObject("starHome");
		star.DefaultPosition.transform.position = f.star.transform.position;
		star.SE_ActionTypes = Enumerable.Range(0, 4).Select(i => { var g = new GameObject("se" + i); Source(g, "starSe"); return g; }).ToArray();
		f.dialogs = new GameObject("dialogs").AddComponent<EP213_C2_DialogManager>();
		f.dialogs.CS_Hints = new[] { Hidden("hint") }; f.dialogs.CS_ReadyCount = Hidden("ready");
		f.basket = Heard("basket");
		f.gm = new GameObject("GameManager").AddComponent<EP213_C1_Game02_GameManager>();
		f.dora = new GameObject("dora"); f.dora.transform.position = new Vector3(0, 0.1f, 0);
		f.dora.AddComponent<Animator>(); f.dora.AddComponent<ActorChar>(); f.dora.AddComponent<NavMeshAgent>().speed = 10f;
		var agent = f.dora.AddComponent<EP213_C1_Game02_DoraAgent>();
		agent.particle = new GameObject("touchFx"); agent.ReciveMessageTarget = f.gm.gameObject; agent.StarBerry = f.star;
		agent.TreeObjs = new[] { f.tree }; agent.StandPosition = new[] { new GameObject("stand0") };
		agent.StandPosition[0].transform.position = new Vector3(4, 0.1f, 0);
		agent.CameraPositionObjs = new[] { new GameObject("cp0"), new GameObject("cp1") };
		agent.SE_Land = new GameObject("land"); Source(agent.SE_Land, "land");
		agent.SE_Tree = new GameObject("treeSe"); Source(agent.SE_Tree, "treeSe");
		f.gm.DialogManager = f.dialogs.gameObject; f.gm.DoraObj = f.dora; f.gm.TreeObjs = new[] { f.tree };
		f.gm.CS_CameraMove = Hiddens("camMove", 2); f.gm.BasketObj = f.basket.gameObject;
		f.gm.DefaultDoraPosition = new GameObject("home"); f.gm.DefaultDoraPosition.transform.position = new Vector3(0, 0.1f, -2);
		f.gm.TouchHand = Hidden("hand"); f.gm.TouchCamera = f.cam; f.gm.nClearCount = 3;
		Engine.Step();
		return f;
	}
	static void TapAt(Forest f, Vector3 world) { Engine.Click(f.cam.WorldToScreenPoint(world)); }

	[Fact]
	public void job_ep213_c1()
	{
		Scene.Fresh();
		Forest f = Berries();
		f.gm.SendMessage("GameStart");
		Assert.True(f.gm.TouchHand.activeSelf && GameObject.Find("treeFx").activeSelf);
		Scene.Tap(f.star); Scene.Tap(f.star);                           // locked for 0.5 s
		Assert.Single(Engine.SoundsPlayed, c => c == "starSe");
		Assert.Contains(f.star.GetComponent<Animator>().GetFloat("ActionType"), new[] { 1f, 2f, 3f, 5f });
		Engine.Run(0.5f); Scene.Tap(f.star);
		Assert.Equal(2, Engine.SoundsPlayed.Count(c => c == "starSe"));
		TapAt(f, new Vector3(-4, 0.1f, -4));                            // the ground: walk there
		Assert.NotNull(GameObject.Find("touchFx(Clone)"));
		Assert.Contains("land", Engine.SoundsPlayed);
		Assert.False(f.dora.GetComponent<ActorChar>().enabled);
		Engine.Run(1f);
		Assert.Equal(-4f, f.dora.transform.position.x, 2); Assert.Equal(-4f, f.dora.transform.position.z, 2);
		Assert.Null(GameObject.Find("touchFx(Clone)"));
		Assert.True(f.dora.GetComponent<ActorChar>().enabled);
		Scene.Tap(f.tree);                                              // a tree: walk to its stand spot
		Assert.Contains("treeSe", Engine.SoundsPlayed);
		Engine.Run(1.5f);
		Assert.Equal(4f, f.dora.transform.position.x, 2); Assert.Equal(0f, f.dora.transform.position.z, 2);
		Assert.True(f.gm.CS_CameraMove[1].activeSelf);
		Assert.False(f.gm.isTouchEnable);
		Assert.False(f.tree.collider.enabled || f.tree.GetComponent<EP213_C1_Game02_Tree>().Eff_Touch.activeSelf);
		f.gm.SendMessage("StartBlueBerryGame", "3");
		Assert.True(f.gm.isPlaying && f.berry.collider.enabled);
		Assert.Equal(0, f.gm.nClearCount);
		Scene.Tap(f.berry);                                             // harvest
		Scene.Tap(f.berry);                                             // touch off until SetTouchAble
		Assert.Equal(new[] { "StartBlueBerryGame3", "HarvestBerry berry0" }, f.basket.got);
		f.gm.SendMessage("ClearBlueBerryGame");
		Assert.True(f.tree.GetComponent<EP213_C1_Game02_Tree>().isClear);
		Assert.True(f.gm.isClear && f.dialogs.CS_ReadyCount.activeSelf);
		Assert.False(f.gm.TouchHand.activeSelf);
		Engine.Run(1f);
		Assert.Equal(-2f, f.dora.transform.position.z, 1);              // home
		f.gm.SendMessage("GameStart");                                  // cleared: touch stays off
		Assert.False(f.gm.isTouchEnable);
		Scene.NoErrors();
	}

	[Fact]
	public void ep213_c1_hint_pause_and_cleared_tree()
	{
		Scene.Fresh();
		Forest f = Berries();
		f.gm.fHintWaitTime = 1f;
		f.gm.SendMessage("SetTouchAble");
		Engine.Run(0.7f);
		Scene.Tap(f.ground);                                            // a tap resets the hint timer
		Engine.Run(0.7f);
		Assert.False(f.dialogs.CS_Hints[0].activeSelf);
		Engine.Run(0.4f);
		Assert.True(f.dialogs.CS_Hints[0].activeSelf && f.gm.TouchHand.activeSelf);
		Time.timeScale = 0f;
		TapAt(f, new Vector3(5, 0.1f, 5));                              // paused: dropped
		Time.timeScale = 1f;
		Engine.Run(1f);
		Assert.True(f.dora.transform.position.x < 1f);
		f.gm.nClearCount = 6;
		Scene.Tap(f.tree); Engine.Run(1.5f);
		f.gm.SendMessage("StartBlueBerryGame", "3");
		f.gm.SendMessage("ClearBlueBerryGame");                         // 3 left: back to the overview camera
		Assert.True(f.gm.CS_CameraMove[0].activeSelf);
		Assert.False(f.gm.isClear);
		f.tree.SendMessage("EnableTree");                               // a cleared tree stays off
		f.tree.SendMessage("StartBlueBerryGame");
		Assert.False(f.tree.collider.enabled || f.berry.collider.enabled);
		var count = new GameObject("count").AddComponent<EP213_C1_Game02_CountManager>();
		count.BerryPositionObj = new[] { new GameObject("b1"), new GameObject("b2") };
		count.CountPositions = new[] { new GameObject("c1"), new GameObject("c2") };
		count.CountPositions[1].transform.position = new Vector3(3, 2, 1);
		count.NumberObjs = new[] { Heard("n1").gameObject, Heard("n2").gameObject };
		count.SendMessage("CountNumber", "2");
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(3, 2, 1), count.BerryPositionObj[1].transform.position);
		Assert.Equal(new Vector3(2, 2, 2), count.BerryPositionObj[1].transform.localScale);
		Assert.Equal(new[] { "ShowNumber" }, count.NumberObjs[1].GetComponent<Heard8>().got);
		Scene.NoErrors();
	}

	// ---- ep213_c2 ----
	static GameObject At(string name, Vector3 pos) { var g = new GameObject(name); g.transform.position = pos; return g; }

	[Fact]
	public void job_ep213_c2()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var bird = new GameObject("birdCtl").AddComponent<EP213_C2_Bird>();
		bird.ActionObj = new GameObject("bird"); Animator anim = bird.ActionObj.AddComponent<Animator>();
		bird.PathPosition = At("path", new Vector3(0, 2, 0));
		bird.MovePosition = new[] { At("mp0", new Vector3(3, 0.5f, 0)), At("mp1", new Vector3(-3, 0.5f, 0)) };
		bird.PeckPosition = new[] { Scene.Box("food0", new Vector3(3, 0, 0)), Scene.Box("food1", new Vector3(-3, 0, 0)) };
		bird.DefaultPosition = At("nest", Vector3.zero); bird.LastPosition = At("last", new Vector3(0, 0, 5));
		bird.CameraObj = At("cam", new Vector3(0, 0, -10)); bird.LastCameraPosition = At("lastCam", new Vector3(0, 0, -5));
		bird.SE_Fly = new GameObject("fly"); Source(bird.SE_Fly, "fly");
		bird.SE_Peak = new GameObject("peck"); Source(bird.SE_Peak, "peck");
		bird.Eff_Success = new GameObject("flap");
		Heard8 cb = Heard("cleaning"); bird.CallBackObj = cb.gameObject; bird.MoveSpeed = 10f;
		Engine.Step();
		bird.SendMessage("PlayCleanningAction", "0");
		Assert.True(anim.GetBool("LoopAction") && bird.SE_Fly.audio.loop);
		Assert.Contains("fly", Engine.SoundsPlayed);
		Engine.Run(0.8f);                                                // there, waiting to peck
		Assert.Equal(new Vector3(3, 0.5f, 0), bird.ActionObj.transform.position);
		Assert.False(anim.GetBool("LoopAction"));
		Engine.Run(0.5f);
		Assert.Equal(13f, anim.GetFloat("ActionType"));
		Assert.Contains("peck", Engine.SoundsPlayed);
		Engine.Run(0.5f);
		Assert.False(bird.PeckPosition[0].activeSelf);
		Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("flap(Clone)").transform.position);
		Assert.Equal(new[] { "SuccessCleanning" }, cb.got);
		Assert.False(bird.isClear);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, bird.ActionObj.transform.position);   // home
		Assert.Equal(new[] { "SuccessCleanning", "CleanningComplete" }, cb.got);
		bird.PlayCleanningAction("1");
		Engine.Run(3f);
		Assert.True(bird.isClear);
		Assert.Equal(new Vector3(0, 0, 5), bird.ActionObj.transform.position); // the last food gone: the last spot
		Assert.Equal(4, cb.got.Count);
		Scene.NoErrors();
	}

	[Fact]
	public void ep213_c2_crocodile_food_pulse_and_dialogs()
	{
		Scene.Fresh();
		var croc = new GameObject("croc").AddComponent<EP213_C2_Crocodile>();
		croc.CrocodileObj = new GameObject("crocBody"); Animator a = croc.CrocodileObj.AddComponent<Animator>();
		croc.OpenAction();
		Assert.True(a.GetBool("LoopAction")); Assert.Equal(11f, a.GetFloat("LoopActionType"));
		croc.CloseAction();
		Assert.False(a.GetBool("LoopAction"));
		var food = new GameObject("foods").AddComponent<EP213_C2_FoodGrounds>();
		food.ScaleObj = new GameObject("plate"); food.ScaleObj.transform.localScale = new Vector3(2, 2, 2);
		Engine.Step();
		food.StartScale();
		float max = 0f;
		for (int i = 0; i < 30; i++) { Engine.Step(); max = Mathf.Max(max, food.ScaleObj.transform.localScale.x); }
		Assert.InRange(max, 2.3f, 2.4f);                                 // ping-pong up to x1.2
		food.StopScale(); Engine.Run(0.6f);
		Assert.Equal(new Vector3(2, 2, 2), food.ScaleObj.transform.localScale);
		var d = new GameObject("dialogs").AddComponent<EP213_C2_DialogManager>();
		d.CS_Guide = Hiddens("guide", 2); d.CS_Count = new GameObject[0]; d.CS_Success = Hiddens("ok", 3);
		d.Play_CS_Guide("2"); d.Play_CS_Count("0");                      // out of range, empty: ignored
		Assert.DoesNotContain(d.CS_Guide, g => g.activeSelf);
		d.Play_CS_Guide("1"); d.Play_CS_Success();
		Assert.True(d.CS_Guide[1].activeSelf);
		Assert.Single(d.CS_Success, g => g.activeSelf);
		Scene.NoErrors();
	}

	// ---- ep221_c3 ----
	static EP221_C3_1_Scar Spot(string name, Vector3 pos, params string[] children)
	{
		var go = At(name, pos);
		foreach (string c in children)
		{
			var ch = new GameObject(c); ch.transform.parent = go.transform; ch.transform.localPosition = Vector3.zero;
			if (c.Contains("scar")) ch.AddComponent<Animator>().enabled = false;
		}
		return go.AddComponent<EP221_C3_1_Scar>();
	}

	[Fact]
	public void job_ep221_c3()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var cut = new GameObject("Cutscene").AddComponent<EP221_C3_1_CutScenes>();
		cut.effectCure = Hidden("cureFx"); cut.effectSyringe = Hidden("syringeFx"); cut.awayAction = Hidden("ouch");
		var gm = new GameObject("GameManager").AddComponent<EP221_C3_1_GameManager>();
		gm.clearCount = 3; gm.clearObj = Hidden("allCured");
		EP221_C3_1_Scar scar = Spot("scar01", new Vector3(-2, 0, 0), "scar");
		EP221_C3_1_Scar thorn = Spot("thorn01", new Vector3(0, 0, 0), "scar", "thorn");
		EP221_C3_1_Scar syringe = Spot("syringe01", new Vector3(2, 0, 0), "eff", "eff2");
		Engine.Step();
		scar.Cure();
		Transform scarChild = scar.transform.Find("scar");
		Assert.True(scarChild.GetComponent<Animator>().enabled);
		Assert.Equal("cureFx(Clone)", scar.transform.GetChild(1).name);  // the effect on the spot
		Assert.True(scar.transform.GetChild(1).gameObject.activeSelf);
		Engine.Run(2.1f);
		Assert.False(scar.gameObject.activeSelf || scarChild.gameObject.activeSelf);
		thorn.Cure();
		Transform t = thorn.transform.Find("thorn");
		Engine.Run(0.9f);
		Assert.False(cut.awayAction.activeSelf);
		Assert.InRange(t.localPosition.y, 0.45f, 0.55f);                 // pulled 0.5 up
		Engine.Run(0.9f);
		Assert.True(cut.awayAction.activeSelf);
		Assert.InRange(t.localPosition.y, 5.4f, 5.6f);                   // flung away
		Assert.Equal(-10f, t.localEulerAngles.z - 360f, 1);
		Engine.Run(1.3f);
		Assert.False(thorn.gameObject.activeSelf || t.gameObject.activeSelf);
		Assert.False(gm.clearObj.activeSelf);
		syringe.Cure();
		Assert.False(syringe.transform.Find("eff").gameObject.activeSelf);
		Assert.True(syringe.transform.Find("eff2").gameObject.activeSelf);   // only the first
		Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("syringeFx(Clone)").transform.position);
		Engine.Run(2.1f);
		Assert.False(syringe.gameObject.activeSelf);
		Assert.True(gm.clearObj.activeSelf);                              // three cures counted
		Scene.NoErrors();
	}

	[Fact]
	public void ep221_c3_without_a_game_manager_the_syringe_stays()
	{
		Scene.Fresh();
		var cut = new GameObject("Cutscene").AddComponent<EP221_C3_1_CutScenes>();
		cut.effectSyringe = Hidden("syringeFx");
		EP221_C3_1_Scar syringe = Spot("syringe01", Vector3.zero, "eff");
		Engine.Step();
		syringe.Cure();
		Engine.Run(2.1f);
		Assert.True(syringe.gameObject.activeSelf);
		Scene.NoErrors();
	}

	// ---- medal_quiz111 ----
	[Fact]
	public void job_medal_quiz111()
	{
		Scene.Fresh();
		Scene.MainCamera();
		PlayerPrefs.SetInt("SuccessCount_quiz111", 2);
		var medals = Hiddens("medal", 3);
		foreach (var m in medals) m.AddComponent<quiz111_medal_quiz111>().effSound = Hidden("ding");
		var gc = new GameObject("medals").AddComponent<GameController_medal_quiz111>();
		gc.medals = medals; gc.effect = Hidden("effect"); gc.nextScene = Hidden("next");
		Engine.Run(0.8f);
		Assert.True(medals[0].activeSelf && !medals[1].activeSelf);
		Assert.Equal(0.015f, medals[0].transform.localScale.x, 4);       // bounced to size
		Assert.True(medals[0].GetComponent<quiz111_medal_quiz111>().effSound.activeSelf);
		Engine.Run(0.7f);
		Assert.True(medals[1].activeSelf);
		Assert.False(gc.nextScene.activeSelf);
		Engine.Run(0.7f);
		Assert.True(gc.effect.activeSelf && gc.nextScene.activeSelf);
		Assert.False(medals[2].activeSelf);                              // one medal per right answer
		Engine.Run(1.5f);
		Assert.False(medals[2].activeSelf);                              // the ticks stopped
		Scene.NoErrors();
	}
}

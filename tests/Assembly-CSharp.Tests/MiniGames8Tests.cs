// Mini-games ep140c3, ep205c2, ep205c3, ep207c0, ep213_c1, ep213_c2 and ep221_c3, and the quizzes 106,
// 111 (with its medal) and 118, each played from its entry class as a scene joins it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// A scene object whose own class is not in the tree: it notes the messages it gets.
public class ActionCleaningNumberAndSpeedMessages : MonoBehaviour
{
	/// <summary>
	/// Messages are recorded in arrival order, so tests compare whole sequences such as SetIndex1
	/// followed by ActionStart.
	/// </summary>
	public List<string> got = new List<string>();
	void ActionStart() { got.Add("ActionStart"); }
	/// <summary>
	/// The index is appended to the name, so a pick of the second checkItem is recorded as
	/// SetIndex1.
	/// </summary>
	void SetIndex(int i) { got.Add("SetIndex" + i); }
	void SuccessCleanning() { got.Add("SuccessCleanning"); }
	void CleanningComplete() { got.Add("CleanningComplete"); }
	void ShowNumber() { got.Add("ShowNumber"); }
	/// <summary>
	/// Holds only the latest value passed to SetSpeed; the running-game test reads it as the
	/// background speed after taps and while it decays.
	/// </summary>
	public float speed;
	void SetSpeed(float v) { speed = v; }
}

// A dialog asset of the quiz scenes: it shows, speaks for `life` seconds and hides itself.
public class SelfHidingDialog : MonoBehaviour
{
	/// <summary>
	/// Seconds the dialog stays active once shown; every dialog built by Said in the quiz118 tests
	/// uses this default.
	/// </summary>
	public float life = 0.2f;
	float t;
	/// <summary>
	/// Resets the timer each time the object is shown, so a dialog shown again lives another full
	/// 0.2 s instead of hiding at once.
	/// </summary>
	void OnEnable() { t = 0f; }
	/// <summary>
	/// Counts scaled frame time, so with Time.timeScale at 0 the dialog would stay shown.
	/// </summary>
	void Update() { t += Time.deltaTime; if (t >= life) gameObject.SetActive(false); }
}

// The remind scene of the space warp: its animation ends by showing the warp's end-check object.
public class WarpRemindScene : MonoBehaviour
{
	public GameObject endCheck;
	/// <summary>
	/// Switches the end-check object on in the first frame the remind scene is active, and again in
	/// every frame while it stays active.
	/// </summary>
	void Update() { endCheck.SetActive(true); }
}

/// <summary>
/// Each test starts with Scene.Fresh, builds the objects a scene would hold, wires the public
/// fields the entry class reads, then drives it with steps, taps and messages and checks active
/// flags, positions, animator values, sounds played and PlayerPrefs keys.
/// </summary>
public class MiniGames8Tests
{
	/// <summary>
	/// Returns the recorder rather than the GameObject, so a test reads got directly and passes
	/// .gameObject where a field wants an object.
	/// </summary>
	static ActionCleaningNumberAndSpeedMessages Heard(string name) { return new GameObject(name).AddComponent<ActionCleaningNumberAndSpeedMessages>(); }
	/// <summary>
	/// Builds a w by h texture of one colour; Apply pushes the SetPixels data into the texture so
	/// later GetPixel reads see it.
	/// </summary>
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
		// The canvas is scaled 8 by 8 and given a Diffuse material and a MeshCollider, so a screen
		// ray can hit it and the painted texture can be read back from sharedMaterial.mainTexture.
		var canvas = new GameObject("canvas");
		canvas.transform.localScale = new Vector3(8f, 8f, 1f);
		canvas.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		canvas.AddComponent<MeshCollider>();
		// The painter sits on the camera's GameObject, so a PainterStart message sent to the
		// camera reaches it.
		var p = cam.gameObject.AddComponent<Ep140C3_Painter>();
		p.objectToBePainted = canvas;
		// 32 by 32 white pixels with alpha 0: a painted pixel stands out by its alpha, and the
		// tests check the base texture keeps alpha 0.
		p.baseTexture_Tex = Tex(32, 32, new Color(1, 1, 1, 0));
		p.brushTexture = Tex(8, 8, Color.white);
		p.brushOpacity = 1f;
		// Colours line up with the select game's checkItem indices; in job_ep140c3 index 1 is
		// blue.
		p.colour = colours;
		p.dragSound = Source(cam.gameObject, "drag");
		// Share of the canvas that must be painted: 0.05 of the 1024 base pixels is about 51,
		// below the 64 pixels one 8 by 8 brush stamp covers.
		p.completeDrawPercent = 0.05f;
		return p;
	}

	[Fact]
	public void job_ep140c3()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// Order matters: items[1] is blue, and the number in the SetIndex message a tap produces
		// is the item's position in checkItem.
		var items = new[] { Scene.Box("red", new Vector3(-3, 3, 0)), Scene.Box("blue", new Vector3(3, 3, 0)) };
		foreach (var it in items) it.tag = "CollisionBox";
		Ep140C3_Painter painter = Painter(cam, new[] { Color.red, Color.blue });
		var game = new GameObject("select").AddComponent<Ep140C3_SimpleSelectGame>();
		// With waitDelayTime 1 s, the 1.1 s run below leaves room for exactly one idle prompt on
		// the wait item.
		game.cam = cam; game.checkItem = items; game.waitDelayTime = 1f;
		ActionCleaningNumberAndSpeedMessages sel = Heard("selectAction"), wait = Heard("waitAction");
		game.selectActionItem = sel.gameObject; game.waitActionItem = wait.gameObject; game.drawingController = cam.gameObject;
		// One step before ActionStart lets the components run their start-up code with every field
		// already wired.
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
		// Press at the canvas centre and hold for two steps, so the painter is mid-stroke when
		// isPainting and the drag sound are checked.
		Engine.MouseDown(Engine.ScreenPointOf(canvas)); Engine.Step(2);
		Assert.True(painter.isPainting());
		Assert.Contains("drag", Engine.SoundsPlayed);
		Engine.MouseUp(); Engine.Step();
		// The material's main texture is read, not baseTexture_Tex: the stroke goes to a separate
		// texture, as the last assert on the base shows.
		var tex = (Texture2D)canvas.renderer.sharedMaterial.mainTexture;
		// Pixel (16,16) is the canvas centre where the stroke landed; blue is colour[1], matching
		// the index sent by SetIndex1.
		Assert.Equal(Color.blue, tex.GetPixel(16, 16));               // colour of the picked item
		// 64 equals the pixel count of one 8 by 8 brush stamp.
		Assert.Equal(64, painter._count);
		// 64 of 1024 pixels is 0.0625, above completeDrawPercent 0.05, so the painting is expected
		// to count as complete.
		Assert.True(painter.isPaintComplete());
		Assert.Equal(0f, painter.baseTexture_Tex.GetPixel(16, 16).a); // the original stays clean
		Scene.NoErrors();
	}

	[Fact]
	public void ep140c3_unlisted_box_is_ignored_and_rim_strokes_leave_no_paint()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// Tagged like a selectable item but not listed in checkItem, which is empty here.
		var other = Scene.Box("other", new Vector3(0, 3, 0)); other.tag = "CollisionBox";
		var game = new GameObject("select").AddComponent<Ep140C3_SimpleSelectGame>();
		ActionCleaningNumberAndSpeedMessages sel = Heard("selectAction");
		// A 10 s waitDelayTime keeps the idle prompt out of this short test, so got stays empty
		// unless a pick happens.
		game.cam = cam; game.checkItem = new GameObject[0]; game.waitDelayTime = 10f;
		// All three action items point at one recorder, so any message from the select game would
		// show up in sel.got.
		game.selectActionItem = sel.gameObject; game.waitActionItem = sel.gameObject; game.drawingController = sel.gameObject;
		Ep140C3_Painter painter = Painter(cam, new[] { Color.red });
		Engine.Step();
		game.SendMessage("ActionStart");
		Scene.Tap(other);
		Assert.Empty(sel.got);
		GameObject canvas = painter.objectToBePainted;
		Scene.Tap(canvas);                                            // before PainterStart
		cam.SendMessage("PainterStart");
		// Offset of 4 * 768 / 10 - 4 = 303.2 pixels above the canvas centre's screen point.
		Vector2 rim = Engine.ScreenPointOf(canvas) + new Vector2(0, 4 * 768f / 10f - 4f); // near the top edge
		// The centre tap after PainterStart makes the only counted stroke; the step lets it finish
		// before the rim click.
		Scene.Tap(canvas); Engine.Step();
		Engine.Click(rim);
		var tex = (Texture2D)canvas.renderer.sharedMaterial.mainTexture;
		Assert.Equal(64, painter._count);                             // only the middle stroke
		// Pixel (16,31) is the top row of the 32 by 32 texture; alpha 0 there shows the rim click
		// left no paint.
		Assert.Equal(0f, tex.GetPixel(16, 31).a);
		Scene.NoErrors();
	}

	// ---- ep205c2 ----
	static ep205C2_ButtonManager Fishing(Camera cam, out ep205C2_FishingRod rod, out ep205C2_ControllerGame ctl)
	{
		// The controller's prompts are recorders; failObjName and failActionItem are parallel
		// arrays, so a hit on an object named fish is expected to reach failActionItem[0].
		ctl = new GameObject("controller").AddComponent<ep205C2_ControllerGame>();
		ctl.startActionItem = Heard("start").gameObject; ctl.successActionItem = Heard("success").gameObject;
		ctl.waitActionItem = Heard("wait").gameObject; ctl.waitDelayTime = 1f;
		ctl.failActionItem = new[] { Heard("failFish").gameObject }; ctl.failObjName = new[] { "fish" };
		// A half-size box whose collider is a trigger, with a kinematic, gravity-free Rigidbody so
		// trigger contacts are reported while physics does not move it.
		var hook = Scene.Box("hook", new Vector3(0, 3, 0));
		hook.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		hook.collider.isTrigger = true;
		var body = hook.AddComponent<Rigidbody>(); body.isKinematic = true; body.useGravity = false;
		rod = hook.AddComponent<ep205C2_FishingRod>();
		// finishBoxPos is the boat at y 4; a caught box is expected to be parented there.
		rod.controller = ctl.gameObject; rod.fishingRod = hook; rod.finishBoxPos = new GameObject("boat").transform;
		rod.finishBoxPos.position = new Vector3(0, 4, 0);
		// Horizontal limits for the rod; the tests stay inside them, moving the rod only to x
		// -1.5.
		rod.limitLeft = -3f; rod.limitRight = 3f;
		rod.soundRodDown = Source(hook, "rodDown"); rod.soundRodUp = Source(new GameObject("up"), "rodUp");
		var buttons = new GameObject("buttons").AddComponent<ep205C2_ButtonManager>();
		// speed 3 is the rod's horizontal speed while a side button is held, giving 1.5 units in
		// the 0.5 s hold of job_ep205c2.
		buttons.cam = cam; buttons.speed = 3f; buttons.soundButtonClick = Source(buttons.gameObject, "click");
		buttons.leftButton = Scene.Box("left", new Vector3(-4, -4, 0)); buttons.rightButton = Scene.Box("right", new Vector3(4, -4, 0));
		// The hook doubles as the rod button.
		buttons.rodButton = hook;
		return buttons;
	}

	[Fact]
	public void job_ep205c2()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 8f);
		ep205C2_ButtonManager buttons = Fishing(cam, out ep205C2_FishingRod rod, out ep205C2_ControllerGame ctl);
		// Tagged Finish at x -1.5, where the rod ends after 0.5 s at 3 units per second from x 0,
		// so the drop lands on it.
		var box = Scene.Box("box", new Vector3(-1.5f, -6, 0)); box.tag = "Finish";
		Engine.Step();
		// Start-up alone sends ActionStart to the start item within one step.
		Assert.Equal(new[] { "ActionStart" }, ctl.startActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		// Hold the left button 0.5 s, then one step after release so the last movement and the
		// click sound are in.
		Engine.MouseDown(Engine.ScreenPointOf(buttons.leftButton)); Engine.Run(0.5f); Engine.MouseUp(); Engine.Step();
		Assert.InRange(rod.transform.position.x, -1.6f, -1.4f);         // 3 units/s for 0.5 s
		Assert.Contains("click", Engine.SoundsPlayed);
		Engine.Click(new Vector2(512, 700));                           // empty water: drop
		// 1.6 s covers the drop, the catch and the success prompt.
		Engine.Run(1.6f);
		Assert.Contains("rodDown", Engine.SoundsPlayed);
		// The caught box is expected to be parented to the boat, snapped to its position and to
		// have its collider off.
		Assert.Same(rod.finishBoxPos, box.transform.parent);
		Assert.Equal(rod.finishBoxPos.position, box.transform.position);
		Assert.False(box.collider.enabled);
		Assert.Equal(new[] { "ActionStart" }, ctl.successActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		// Two more seconds bring the rod back to its start height 3 with the up sound.
		Engine.Run(2f);
		Assert.Equal(3f, rod.transform.position.y, 2);                 // raised home
		Assert.Contains("rodUp", Engine.SoundsPlayed);
		// No idle prompt follows a success: the wait item gets nothing.
		Assert.Empty(ctl.waitActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void ep205c2_a_fish_hit_fails_the_fish_swims_out_and_the_prompt_repeats()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera(true, 8f);
		ep205C2_ButtonManager buttons = Fishing(cam, out ep205C2_FishingRod rod, out ep205C2_ControllerGame ctl);
		// The fish sits straight below the hook's start at x 0, so a drop without moving the rod
		// meets it.
		var fish = Scene.Box("fish", new Vector3(0, -2, 0)); fish.tag = "CollisionBox";
		fish.AddComponent<Animator>();
		// The pond is a bare MeshRenderer scaled 0.1 by 1 by 0.1 at the fish's spot and serves as
		// its boundary; the next assert keeps the fish within 0.06 of x 0.
		var pond = new GameObject("pond"); pond.AddComponent<MeshRenderer>();
		pond.transform.position = new Vector3(0, -2, 0); pond.transform.localScale = new Vector3(0.1f, 1f, 0.1f);
		// indexSurprise 2 is the ActionType the fish's animator is expected to show once hit.
		var f = fish.AddComponent<ep205C2_Fish>(); f.boundary = pond; f.speed = 4f; f.indexSurprise = 2;
		Engine.Run(1f);
		Assert.InRange(fish.transform.position.x, -0.06f, 0.06f);      // wanders inside its pond
		// Click away from the buttons to drop; the rod meets the fish instead of a Finish box.
		Engine.Click(new Vector2(512, 700));
		Engine.Run(1f);
		Assert.Equal(new[] { "ActionStart" }, ctl.failActionItem[0].GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		Assert.Equal(2f, fish.GetComponent<Animator>().GetFloat("ActionType"));
		Assert.True(fish.GetComponent<Animator>().GetBool("Action"));
		// After 2.5 s the fish has left its pond, the rod is back at y 3 and three idle prompts
		// have come.
		Engine.Run(2.5f);
		Assert.True((fish.transform.position - new Vector3(0, -2, 0)).magnitude > 0.1f); // swam out
		Assert.Equal(3f, rod.transform.position.y, 2);
		Assert.Equal(3, ctl.waitActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got.Count); // every second after the fail
		Assert.Empty(ctl.successActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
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
		// The controller maps the state Action to the tag action; the test plays that state later
		// so the pet's current action can finish.
		var ctrl = new RuntimeAnimatorController();
		ctrl.stateTags["Action"] = "action";
		Animator anim = pet.AddComponent<Animator>(); anim.runtimeAnimatorController = ctrl;
		var petScript = pet.AddComponent<ep205C3_Pet>();
		// target is an ActorChar on the pet itself; head is a bare transform.
		petScript.head = new GameObject("head").transform; petScript.target = pet.AddComponent<ActorChar>();
		// Four bark clips, bark0 to bark3; the asserts count any sound starting with bark, so
		// whichever one plays is accepted.
		petScript.sound_dog = Enumerable.Range(0, 4).Select(i => Source(new GameObject("dog" + i), "bark" + i)).ToArray();
		petScript.controller = play.gameObject;
		play.cam = cam; play.checkItem = pet; play.exitButton = Scene.Box("exit", new Vector3(4, 3, 0)); play.dummy = new GameObject("dummy");
		play.waitActionItem = Heard("wait").gameObject; play.successActionItem = Heard("success").gameObject;
		play.buttonGuideActionItem = Heard("guide").gameObject; play.endActionItem = Heard("end").gameObject;
		// With buttonAppearCount 1, the second completed action is the one that brings the button
		// guide.
		play.waitDelayTime = 10f; play.buttonAppearCount = 1;
		Engine.Step();
		Scene.Tap(pet);
		// The first tap counts as a success, sets Action true with an ActionType from 3 to 6, and
		// plays one bark.
		Assert.Single(play.successActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		Assert.True(anim.GetBool("Action"));
		Assert.InRange(anim.GetFloat("ActionType"), 3f, 6f);
		Assert.Single(Engine.SoundsPlayed, c => c.StartsWith("bark"));
		Scene.Tap(pet);                                                // still acting: ignored
		Assert.Single(Engine.SoundsPlayed, c => c.StartsWith("bark"));
		anim.Play("Action");                                           // the animator's transition
		// With the action state playing, one second lets the pet clear its Action flag.
		Engine.Run(1f);
		Assert.False(anim.GetBool("Action"));
		Scene.Tap(pet);
		Assert.Equal(2, Engine.SoundsPlayed.Count(c => c.StartsWith("bark")));
		Assert.Single(play.buttonGuideActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got); // more than 1 action
		anim.Play("Action"); Engine.Run(1f);                            // action over
		// A short press, hold and release at screen point (200, 100), away from the pet, turns the
		// pet toward the pointer and moves the dummy.
		Engine.MouseDown(new Vector2(200, 100)); Engine.Step(2); Engine.MouseUp(); Engine.Step();
		// -9.3 is the z the dummy is expected to take, checked to 3 decimals.
		Assert.Equal(-9.3f, play.dummy.transform.position.z, 3);
		Assert.NotEqual(Quaternion.identity, pet.transform.rotation);   // looks at the pointer
		Scene.Tap(play.exitButton);
		Assert.Single(play.endActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		// waitDelayTime is 10 s, so the 10 s run after the exit yields exactly one wait prompt.
		Engine.Run(10f);
		Assert.Single(play.waitActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		Scene.NoErrors();
	}

	[Fact]
	public void ep205c3_running_taps_speed_up_and_decay_and_the_game_ends()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		// A 20 by 20 box named ground; taps on it are the running taps.
		Scene.Box("ground", Vector3.zero).transform.localScale = new Vector3(20, 20, 1);
		// The voice AudioSource sits on an object named RecordObjectTarget with its script; each
		// tap plays voice, and after the end its clip is expected to be null.
		AudioSource record = Source(new GameObject("RecordObjectTarget"), "voice");
		record.gameObject.AddComponent<ep205C3_RecordObjectTarget>();
		ActionCleaningNumberAndSpeedMessages bg = Heard("background");
		var run = new GameObject("running").AddComponent<ep205C3_Controller_running_game>();
		var chars = new GameObject("chars").AddComponent<ep205C3_Controller_charactor>();
		// Both actors are read separately: the first goes between 110 and 111, the second between
		// 60 and 59.
		chars.actors = new[] { new GameObject("trey").AddComponent<Animator>(), new GameObject("dog").AddComponent<Animator>() };
		var swiper = new GameObject("swiperMove").AddComponent<ep205C3_Swiper_Move>(); swiper.swiper = new GameObject("swiper");
		run.startActionItem = Heard("start").gameObject; run.successActionItem = Heard("success").gameObject;
		run.endActionItem = Heard("end").gameObject; run.waitActionItem = Heard("wait").gameObject;
		run.controller_charactor = chars.gameObject; run.controller_background = bg.gameObject; run.controller_swiper_moving = swiper.gameObject;
		// gameRunningTime 6 s: the runs of 1.5, 2 and 2.5 s below add up to 6, when the end item
		// gets its single message.
		run.effectTouch = Hidden("touchFx"); run.camUI = cam; run.gameRunningTime = 6f;
		Engine.Step();
		Assert.Equal(110f, chars.actors[0].GetFloat("LoopActionType"));      // walk at the start
		// Six taps raise the background speed to 2.2, switch both actors to their running values
		// and each play voice once.
		for (int i = 0; i < 6; i++) Scene.Tap(GameObject.Find("ground"));
		Assert.Equal(2.2f, bg.speed, 3);
		Assert.Equal(111f, chars.actors[0].GetFloat("LoopActionType"));      // run from 2 up
		Assert.Equal(60f, chars.actors[1].GetFloat("LoopActionType"));
		Assert.Equal(6, Engine.SoundsPlayed.Count(c => c == "voice"));
		// Each tap leaves its own active touch effect clone, so six are found.
		Assert.Equal(6, Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Count(g => g.name == "touchFx(Clone)" && g.activeSelf));
		Assert.Equal(6, run.successActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got.Count);
		// After 1.5 s the swiper has moved to negative x and the speed lies between 2.2 and the
		// minimum 1.
		Engine.Run(1.5f);
		Assert.True(swiper.swiper.transform.position.x < 0f);
		Assert.InRange(bg.speed, 1.01f, 2.19f);                             // decaying
		// Two more seconds end the decay at exactly 1 and set the second actor back to 59.
		Engine.Run(2f);
		Assert.Equal(1f, bg.speed);                                         // back to the minimum
		Assert.Equal(59f, chars.actors[1].GetFloat("LoopActionType"));
		Engine.Run(2.5f);
		Assert.Single(run.endActionItem.GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		Assert.Null(record.clip);                                           // the recording is dropped
		Scene.Tap(GameObject.Find("ground"));                               // after the end: ignored
		// Still six voice plays: the tap after the end added none.
		Assert.Equal(6, Engine.SoundsPlayed.Count(c => c == "voice"));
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
		// Alpha rises from 0 to 1 at speed 2 per second, holds for delayTime 1 s, then
		// nextCutscene is shown and the colour fades back down.
		fade.initColor = new Color(1f, 0.5f, 0f); fade.minAlphaValue = 0f; fade.maxAlphaValue = 1f; fade.speed = 2f; fade.delayTime = 1f;
		fade.nextCutscene = Hidden("next");
		go.SetActive(true);
		// 0.25 s at 2 per second gives alpha 0.5, inside the 0.4 to 0.6 window, with initColor's
		// RGB kept.
		Engine.Run(0.25f);
		Color c = go.renderer.material.color;
		Assert.Equal(new Color(1f, 0.5f, 0f), new Color(c.r, c.g, c.b));
		Assert.InRange(c.a, 0.4f, 0.6f);                              // rising at 2 per second
		// 0.65 s in all would give 1.3, so alpha is expected to sit at its maximum 1, with the
		// next cutscene not yet shown.
		Engine.Run(0.4f);
		Assert.Equal(1f, go.renderer.material.color.a);
		Assert.False(fade.nextCutscene.activeSelf);
		// 1.75 s in all covers the 0.5 s rise and the 1 s hold, so the next cutscene is on.
		Engine.Run(1.1f);
		Assert.True(fade.nextCutscene.activeSelf);
		// 0.6 s more exceeds the 0.5 s a fall from 1 to 0 takes at speed 2.
		Engine.Run(0.6f);
		Assert.Equal(0f, go.renderer.material.color.a);               // faded out
		go.SetActive(false); go.SetActive(true);                       // re-enabled: replays
		// Hide next again so its reactivation by the replay can be seen.
		fade.nextCutscene.SetActive(false);
		// 2.3 s covers another 0.5 s rise and 1 s hold.
		Engine.Run(2.3f);
		Assert.True(fade.nextCutscene.activeSelf);
		fade.nextCutscene = null;                                      // no next cutscene: fade only
		// Third play with nextCutscene null: the run has to end faded out and log no errors.
		go.SetActive(false); go.SetActive(true);
		Engine.Run(2.5f);
		Assert.Equal(0f, go.renderer.material.color.a);
		Scene.NoErrors();
	}

	// ---- ep213_c1 ----
	class Forest { public EP213_C1_Game02_GameManager gm; public GameObject dora, tree, berry, berry1, star, ground; public EP213_C1_Game02_CountManager count; public EP213_C2_DialogManager dialogs; public Camera cam; }
	static Forest Berries()
	{
		var f = new Forest();
		// A camera at y 20 pitched 90 degrees looks straight down on the x-z plane, so TapAt turns
		// ground points into screen points.
		f.cam = Scene.MainCamera(true, 10f);
		f.cam.transform.position = new Vector3(0, 20, 0); f.cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		// 40 by 40 flat ground tagged TouchAble: taps on it are walk targets.
		f.ground = Scene.Box("ground", Vector3.zero); f.ground.transform.localScale = new Vector3(40, 0.2f, 40); f.ground.tag = "TouchAble";
		f.tree = Scene.Box("tree0", new Vector3(6, 1, 0)); f.tree.tag = "CollisionBox";
		// Both berries start with colliders off; job_ep213_c1 checks berry0's collider is on after
		// StartBlueBerryGame.
		f.berry = Scene.Box("berry0", new Vector3(6, 1, 3)); f.berry.tag = "CollisionBox"; f.berry.collider.enabled = false;
		f.berry1 = Scene.Box("berry1", new Vector3(6, 1, -3)); f.berry1.tag = "CollisionBox"; f.berry1.collider.enabled = false;
		var tree = f.tree.AddComponent<EP213_C1_Game02_Tree>(); tree.TreeObj = f.tree; tree.Berrys = new[] { f.berry, f.berry1 }; tree.Eff_Touch = Hidden("treeFx");
		// Named star_ep105, with an Animator whose ActionType the star taps set.
		f.star = Scene.Box("star_ep105", new Vector3(-6, 1, 6)); f.star.AddComponent<Animator>();
		var star = f.star.AddComponent<EP213_C1_Game02_StarBerry>();
		star.StarBerry = f.star; star.HarvestPosition = new GameObject("harvest"); star.DefaultPosition = new GameObject("starHome");
		star.DefaultPosition.transform.position = f.star.transform.position;
		// Four sound objects share the clip name starSe, so any chosen one counts in the starSe
		// asserts.
		star.SE_ActionTypes = Enumerable.Range(0, 4).Select(i => { var g = new GameObject("se" + i); Source(g, "starSe"); return g; }).ToArray();
		f.dialogs = new GameObject("dialogs").AddComponent<EP213_C2_DialogManager>();
		f.dialogs.CS_Hints = new[] { Hidden("hint") }; f.dialogs.CS_ReadyCount = Hidden("ready");
		f.count = new GameObject("count").AddComponent<EP213_C1_Game02_CountManager>();
		// Two berry slots and two count positions; c2 at (3,2,1) is where the second harvested
		// berry is expected to end up.
		f.count.BerryPositionObj = new[] { new GameObject("b1"), new GameObject("b2") };
		f.count.CountPositions = new[] { new GameObject("c1"), new GameObject("c2") };
		f.count.CountPositions[1].transform.position = new Vector3(3, 2, 1);
		f.count.NumberObjs = new[] { Heard("n1").gameObject, Heard("n2").gameObject };
		f.gm = new GameObject("GameManager").AddComponent<EP213_C1_Game02_GameManager>();
		var basket = new GameObject("basket").AddComponent<EP213_C1_Game02_Basket>(); basket.GameManager = f.gm.gameObject; basket.CountManager = f.count.gameObject;
		f.dora = new GameObject("dora"); f.dora.transform.position = new Vector3(0, 0.1f, 0);
		// NavMeshAgent speed 10: the 5.66 units from the start to (-4,-4) fit within the 1 s run
		// in job_ep213_c1.
		f.dora.AddComponent<Animator>(); f.dora.AddComponent<ActorChar>(); f.dora.AddComponent<NavMeshAgent>().speed = 10f;
		var agent = f.dora.AddComponent<EP213_C1_Game02_DoraAgent>();
		// particle is the touch effect's template; the tests find its clone as touchFx(Clone).
		agent.particle = new GameObject("touchFx"); agent.ReciveMessageTarget = f.gm.gameObject; agent.StarBerry = f.star;
		agent.TreeObjs = new[] { f.tree }; agent.StandPosition = new[] { new GameObject("stand0") };
		// Stand spot of tree0 at (4, 0.1, 0); tapping the tree sends Dora there.
		agent.StandPosition[0].transform.position = new Vector3(4, 0.1f, 0);
		agent.CameraPositionObjs = new[] { new GameObject("cp0"), new GameObject("cp1") };
		agent.SE_Land = new GameObject("land"); Source(agent.SE_Land, "land");
		agent.SE_Tree = new GameObject("treeSe"); Source(agent.SE_Tree, "treeSe");
		f.gm.DialogManager = f.dialogs.gameObject; f.gm.DoraObj = f.dora; f.gm.TreeObjs = new[] { f.tree };
		f.gm.CS_CameraMove = Hiddens("camMove", 2); f.gm.BasketObj = basket.gameObject;
		f.gm.DefaultDoraPosition = new GameObject("home"); f.gm.DefaultDoraPosition.transform.position = new Vector3(0, 0.1f, -2);
		// nClearCount starts at 2; the tests change it both by StartBlueBerryGame and directly.
		f.gm.TouchHand = Hidden("hand"); f.gm.TouchCamera = f.cam; f.gm.nClearCount = 2;
		// One step so start-up code runs before a test sends GameStart or SetTouchAble.
		Engine.Step();
		return f;
	}
	/// <summary>
	/// Converts a world point through the overhead camera into a screen click.
	/// </summary>
	static void TapAt(Forest f, Vector3 world) { Engine.Click(f.cam.WorldToScreenPoint(world)); }

	[Fact]
	public void job_ep213_c1()
	{
		Scene.Fresh();
		Forest f = Berries();
		f.gm.SendMessage("GameStart");
		// GameStart shows the touch hand and the tree's touch effect.
		Assert.True(f.gm.TouchHand.activeSelf && GameObject.Find("treeFx").activeSelf);
		Scene.Tap(f.star); Scene.Tap(f.star);                           // locked for 0.5 s
		Assert.Single(Engine.SoundsPlayed, c => c == "starSe");
		// The star's ActionType is drawn from 1, 2, 3 or 5.
		Assert.Contains(f.star.GetComponent<Animator>().GetFloat("ActionType"), new[] { 1f, 2f, 3f, 5f });
		// After the 0.5 s lock a further tap plays the sound again, making two.
		Engine.Run(0.5f); Scene.Tap(f.star);
		Assert.Equal(2, Engine.SoundsPlayed.Count(c => c == "starSe"));
		TapAt(f, new Vector3(-4, 0.1f, -4));                            // the ground: walk there
		Assert.NotNull(GameObject.Find("touchFx(Clone)"));
		Assert.Contains("land", Engine.SoundsPlayed);
		// ActorChar is off while Dora walks and back on when she arrives, when the touch effect
		// clone is also gone.
		Assert.False(f.dora.GetComponent<ActorChar>().enabled);
		Engine.Run(1f);
		Assert.Equal(-4f, f.dora.transform.position.x, 2); Assert.Equal(-4f, f.dora.transform.position.z, 2);
		Assert.Null(GameObject.Find("touchFx(Clone)"));
		Assert.True(f.dora.GetComponent<ActorChar>().enabled);
		Scene.Tap(f.tree);                                              // a tree: walk to its stand spot
		Assert.Contains("treeSe", Engine.SoundsPlayed);
		// 1.5 s for the walk from (-4,-4) to the stand spot (4,0), about 8.94 units.
		Engine.Run(1.5f);
		Assert.Equal(4f, f.dora.transform.position.x, 2); Assert.Equal(0f, f.dora.transform.position.z, 2);
		// At the tree: camera move 1 on, touch off, and the tree's collider and effect off.
		Assert.True(f.gm.CS_CameraMove[1].activeSelf);
		Assert.False(f.gm.isTouchEnable);
		Assert.False(f.tree.collider.enabled || f.tree.GetComponent<EP213_C1_Game02_Tree>().Eff_Touch.activeSelf);
		// The string 2 starts the berry game; the test then expects nClearCount 0 and berry0's
		// collider on.
		f.gm.SendMessage("StartBlueBerryGame", "2");
		Assert.True(f.gm.isPlaying && f.berry.collider.enabled);
		Assert.Equal(0, f.gm.nClearCount);
		Scene.Tap(f.berry);                                             // harvested into the basket
		// 0.6 s for the harvest move into the basket.
		Engine.Run(0.6f);
		Assert.False(f.berry.activeSelf);
		Assert.True(f.gm.isPlaying && f.gm.isTouchEnable);              // the next berry
		Scene.Tap(f.berry1);                                            // the second: the round is over
		Engine.Run(0.6f);
		// The second berry's slot b2 moves to c2 at (3,2,1) and scales to 2, and the second number
		// object gets ShowNumber.
		Assert.Equal(new Vector3(3, 2, 1), f.count.BerryPositionObj[1].transform.position);
		Assert.Equal(new Vector3(2, 2, 2), f.count.BerryPositionObj[1].transform.localScale);
		Assert.Equal(new[] { "ShowNumber" }, f.count.NumberObjs[1].GetComponent<ActionCleaningNumberAndSpeedMessages>().got);
		Assert.True(f.tree.GetComponent<EP213_C1_Game02_Tree>().isClear);
		Assert.True(f.gm.isClear && f.dialogs.CS_ReadyCount.activeSelf);
		Assert.False(f.gm.TouchHand.activeSelf);
		// One second for the walk home to z -2.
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
		// The hint comes after 1 s without taps.
		f.gm.fHintWaitTime = 1f;
		f.gm.SendMessage("SetTouchAble");
		// 0.7 s, then a tap restarts the wait; 0.7 s more stays under 1 s so no hint, and 0.4 s
		// after that makes 1.1 s since the tap, so the hint shows.
		Engine.Run(0.7f);
		Scene.Tap(f.ground);                                            // a tap resets the hint timer
		Engine.Run(0.7f);
		Assert.False(f.dialogs.CS_Hints[0].activeSelf);
		Engine.Run(0.4f);
		Assert.True(f.dialogs.CS_Hints[0].activeSelf && f.gm.TouchHand.activeSelf);
		// At timeScale 0 the tap at (5, 0.1, 5) is dropped and Dora stays near x 0; timeScale is
		// put back to 1 before running on.
		Time.timeScale = 0f;
		TapAt(f, new Vector3(5, 0.1f, 5));                              // paused: dropped
		Time.timeScale = 1f;
		Engine.Run(1f);
		Assert.True(f.dora.transform.position.x < 1f);
		// With nClearCount 6 and a round of 3, ClearBlueBerryGame leaves 3 to go: overview camera
		// 0 comes back and isClear stays false.
		f.gm.nClearCount = 6;
		Scene.Tap(f.tree); Engine.Run(1.5f);
		f.gm.SendMessage("StartBlueBerryGame", "3");
		f.gm.SendMessage("ClearBlueBerryGame");                         // 3 left: back to the overview camera
		Assert.True(f.gm.CS_CameraMove[0].activeSelf);
		Assert.False(f.gm.isClear);
		// EnableTree and StartBlueBerryGame sent to the cleared tree leave its collider and
		// berry0's collider off.
		f.tree.SendMessage("EnableTree");                               // a cleared tree stays off
		f.tree.SendMessage("StartBlueBerryGame");
		Assert.False(f.tree.collider.enabled || f.berry.collider.enabled);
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
		// The bird flies to MovePosition[i], pecks PeckPosition[i], returns to DefaultPosition,
		// and after the last food ends at LastPosition.
		bird.PathPosition = At("path", new Vector3(0, 2, 0));
		bird.MovePosition = new[] { At("mp0", new Vector3(3, 0.5f, 0)), At("mp1", new Vector3(-3, 0.5f, 0)) };
		bird.PeckPosition = new[] { Scene.Box("food0", new Vector3(3, 0, 0)), Scene.Box("food1", new Vector3(-3, 0, 0)) };
		bird.DefaultPosition = At("nest", Vector3.zero); bird.LastPosition = At("last", new Vector3(0, 0, 5));
		bird.CameraObj = At("cam", new Vector3(0, 0, -10)); bird.LastCameraPosition = At("lastCam", new Vector3(0, 0, -5));
		bird.SE_Fly = new GameObject("fly"); Source(bird.SE_Fly, "fly");
		bird.SE_Peak = new GameObject("peck"); Source(bird.SE_Peak, "peck");
		bird.Eff_Success = new GameObject("flap");
		// cb records SuccessCleanning and CleanningComplete for each food.
		ActionCleaningNumberAndSpeedMessages cb = Heard("cleaning"); bird.CallBackObj = cb.gameObject; bird.MoveSpeed = 10f;
		Engine.Step();
		// The string 0 picks mp0 and food0; flying sets LoopAction and a looping fly sound.
		bird.SendMessage("PlayCleanningAction", "0");
		Assert.True(anim.GetBool("LoopAction") && bird.SE_Fly.audio.loop);
		Assert.Contains("fly", Engine.SoundsPlayed);
		Engine.Run(0.8f);                                                // there, waiting to peck
		Assert.Equal(new Vector3(3, 0.5f, 0), bird.ActionObj.transform.position);
		Assert.False(anim.GetBool("LoopAction"));
		// Half a second later: ActionType 13 and the peck sound.
		Engine.Run(0.5f);
		Assert.Equal(13f, anim.GetFloat("ActionType"));
		Assert.Contains("peck", Engine.SoundsPlayed);
		// Food0 is hidden, a flap clone appears at its position (3,0,0) and SuccessCleanning is
		// sent; isClear stays false with food1 left.
		Engine.Run(0.5f);
		Assert.False(bird.PeckPosition[0].activeSelf);
		Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("flap(Clone)").transform.position);
		Assert.Equal(new[] { "SuccessCleanning" }, cb.got);
		Assert.False(bird.isClear);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, bird.ActionObj.transform.position);   // home
		Assert.Equal(new[] { "SuccessCleanning", "CleanningComplete" }, cb.got);
		// Second food by direct call; 3 s covers its whole cycle, after which isClear is true, the
		// bird is at LastPosition and cb holds two messages per food.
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
		// OpenAction sets LoopAction with LoopActionType 11; CloseAction clears LoopAction.
		croc.OpenAction();
		Assert.True(a.GetBool("LoopAction")); Assert.Equal(11f, a.GetFloat("LoopActionType"));
		croc.CloseAction();
		Assert.False(a.GetBool("LoopAction"));
		var food = new GameObject("foods").AddComponent<EP213_C2_FoodGrounds>();
		food.ScaleObj = new GameObject("plate"); food.ScaleObj.transform.localScale = new Vector3(2, 2, 2);
		Engine.Step();
		// The pulse starts from the 2 by 2 by 2 scale; 30 steps track the largest x reached.
		food.StartScale();
		float max = 0f;
		for (int i = 0; i < 30; i++) { Engine.Step(); max = Mathf.Max(max, food.ScaleObj.transform.localScale.x); }
		Assert.InRange(max, 2.3f, 2.4f);                                 // ping-pong up to x1.2
		// StopScale and 0.6 s bring the plate back to exactly its original scale.
		food.StopScale(); Engine.Run(0.6f);
		Assert.Equal(new Vector3(2, 2, 2), food.ScaleObj.transform.localScale);
		var d = new GameObject("dialogs").AddComponent<EP213_C2_DialogManager>();
		// Two guide dialogs, no count dialogs and three success dialogs.
		d.CS_Guide = Hiddens("guide", 2); d.CS_Count = new GameObject[0]; d.CS_Success = Hiddens("ok", 3);
		d.Play_CS_Guide("2"); d.Play_CS_Count("0");                      // out of range, empty: ignored
		Assert.DoesNotContain(d.CS_Guide, g => g.activeSelf);
		// Index 1 is in range and shows guide 1; Play_CS_Success shows one of the three success
		// dialogs.
		d.Play_CS_Guide("1"); d.Play_CS_Success();
		Assert.True(d.CS_Guide[1].activeSelf);
		Assert.Single(d.CS_Success, g => g.activeSelf);
		Scene.NoErrors();
	}

	// ---- ep221_c3 ----
	static EP221_C3_1_Scar Spot(string name, Vector3 pos, params string[] children)
	{
		// A spot with named children at its origin; children whose names contain scar get a
		// disabled Animator, which Cure is expected to enable.
		var go = At(name, pos);
		foreach (string c in children)
		{
			var ch = new GameObject(c); ch.transform.parent = go.transform; ch.transform.localPosition = Vector3.zero;
			if (c.Contains("scar")) ch.AddComponent<Animator>().enabled = false;
		}
		// The Scar component is added after the children exist.
		return go.AddComponent<EP221_C3_1_Scar>();
	}

	[Fact]
	public void job_ep221_c3()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// Effects and the away action are hidden templates; their clones appear as cureFx(Clone)
		// and syringeFx(Clone).
		var cut = new GameObject("Cutscene").AddComponent<EP221_C3_1_CutScenes>();
		cut.effectCure = Hidden("cureFx"); cut.effectSyringe = Hidden("syringeFx"); cut.awayAction = Hidden("ouch");
		var gm = new GameObject("GameManager").AddComponent<EP221_C3_1_GameManager>();
		// clearCount 3: the all-cured object is expected after the third cure.
		gm.clearCount = 3; gm.clearObj = Hidden("allCured");
		// Three spots named scar01, thorn01 and syringe01 with different children; the asserts
		// below show a different cure sequence for each.
		EP221_C3_1_Scar scar = Spot("scar01", new Vector3(-2, 0, 0), "scar");
		EP221_C3_1_Scar thorn = Spot("thorn01", new Vector3(0, 0, 0), "scar", "thorn");
		EP221_C3_1_Scar syringe = Spot("syringe01", new Vector3(2, 0, 0), "eff", "eff2");
		Engine.Step();
		scar.Cure();
		Transform scarChild = scar.transform.Find("scar");
		Assert.True(scarChild.GetComponent<Animator>().enabled);
		// Child 0 is scar, so the effect clone placed on the spot is child 1.
		Assert.Equal("cureFx(Clone)", scar.transform.GetChild(1).name);  // the effect on the spot
		Assert.True(scar.transform.GetChild(1).gameObject.activeSelf);
		// After 2.1 s the spot and its scar child are inactive.
		Engine.Run(2.1f);
		Assert.False(scar.gameObject.activeSelf || scarChild.gameObject.activeSelf);
		thorn.Cure();
		Transform t = thorn.transform.Find("thorn");
		// 0.9 s in, the thorn has moved 0.5 up with no away action yet; by 1.8 s it is near 5.5
		// with z rotation -10, read back as 350, hence the minus 360.
		Engine.Run(0.9f);
		Assert.False(cut.awayAction.activeSelf);
		Assert.InRange(t.localPosition.y, 0.45f, 0.55f);                 // pulled 0.5 up
		Engine.Run(0.9f);
		Assert.True(cut.awayAction.activeSelf);
		Assert.InRange(t.localPosition.y, 5.4f, 5.6f);                   // flung away
		Assert.Equal(-10f, t.localEulerAngles.z - 360f, 1);
		// 1.3 s more hides the thorn spot; with two cures so far clearObj stays off.
		Engine.Run(1.3f);
		Assert.False(thorn.gameObject.activeSelf || t.gameObject.activeSelf);
		Assert.False(gm.clearObj.activeSelf);
		// Syringe: eff is hidden, eff2 is left on, and the syringeFx clone sits at the spot
		// (2,0,0).
		syringe.Cure();
		Assert.False(syringe.transform.Find("eff").gameObject.activeSelf);
		Assert.True(syringe.transform.Find("eff2").gameObject.activeSelf);   // only the first
		Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("syringeFx(Clone)").transform.position);
		// 2.1 s to hide the spot and count the third cure.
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
		// With no EP221_C3_1_GameManager in the scene, the syringe spot is expected to stay
		// active, with no errors logged.
		Assert.True(syringe.gameObject.activeSelf);
		Scene.NoErrors();
	}

	// ---- medal_quiz111 ----
	[Fact]
	public void job_medal_quiz111()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// Two right answers saved, so two of the three medals come in one after the other.
		PlayerPrefs.SetInt("SuccessCount_quiz111", 2);
		var medals = Hiddens("medal", 3);
		// Each medal gets a hidden ding object that it turns on as it appears.
		foreach (var m in medals) m.AddComponent<quiz111_medal_quiz111>().effSound = Hidden("ding");
		var gc = new GameObject("medals").AddComponent<GameController_medal_quiz111>();
		gc.medals = medals; gc.effect = Hidden("effect"); gc.nextScene = Hidden("next");
		// 0.8 s: first medal on at scale 0.015, second still off.
		Engine.Run(0.8f);
		Assert.True(medals[0].activeSelf && !medals[1].activeSelf);
		Assert.Equal(0.015f, medals[0].transform.localScale.x, 4);       // bounced to size
		Assert.True(medals[0].GetComponent<quiz111_medal_quiz111>().effSound.activeSelf);
		// 0.7 s later the second medal; 0.7 s after that the effect and next scene, while the
		// third never shows, even 1.5 s on.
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

	// ---- quiz106 ----
	static dialogArray_quiz111 Dialogs(string name) { return new dialogArray_quiz111 { dialogData = Hiddens(name, 2) }; }
	/// <summary>
	/// A box at basePos with a card component of type T; BasePos is a separate marker at the same
	/// spot, where cards are expected to return.
	/// </summary>
	static T Card<T>(string name, int id, Vector3 basePos) where T : ObjectBaseClass_quiz111
	{
		var go = Scene.Box(name, basePos);
		var c = go.AddComponent<T>(); c.id = id; c.BasePos = At(name + "Base", basePos).transform;
		return c;
	}
	static QuestionManager_quiz106 Quiz106()
	{
		// gc, tm and qm are wired to each other both ways before the single start-up step.
		Scene.MainCamera();
		var gc = new GameObject("gc").AddComponent<GameController_quiz106>();
		gc.isTouchEnable = Hidden("touchOn"); gc.backGround = Hiddens("bg", 2);
		var tm = new GameObject("tm").AddComponent<TimeManager_quiz106>();
		var qm = new GameObject("qm").AddComponent<QuestionManager_quiz106>();
		gc.timeMng = tm; gc.questionMng = qm; tm.gc = gc; tm.questionMng = qm; qm.gc = gc; qm.tm = tm;
		tm.timeIcon = Hiddens("icon", 4);
		// The clock starts at y 10 and slides in to clockIn (4,4,0); it shakes itself.
		tm.clockObj = At("clock", new Vector3(0, 10, 0)); tm.clockObj.AddComponent<Shaker_quiz111>().shakeObject = new[] { tm.clockObj };
		tm.clockInPos = At("clockIn", new Vector3(4, 4, 0)).transform; tm.clockOutPos = At("clockOut", new Vector3(4, 10, 0)).transform;
		tm.clockSound = Hidden("tick"); tm.clockSpeedUpSound = Hidden("fast");
		tm.clockEndSound = Hidden("end1"); tm.clockEndSound2 = Hidden("end2");
		// Three card rounds of three cards with ids 0 to 2 at base y -10, each card with two
		// images and two touch dialogs, one per question type.
		qm.questionCards = Enumerable.Range(0, 3).Select(r => new QuizObjArray_quiz106 { cards = Enumerable.Range(0, 3).Select(i =>
		{
			var c = Card<Card_quiz106>("card" + r + i, i, new Vector3(-6 + 2 * i, -10, 0));
			c.qm = qm; c.gc = gc; c.image = Hiddens("img", 2); c.touchDialog = Hiddens("touch", 2); return c;
		}).ToArray() }).ToArray();
		// Two O/X cards with ids 0 and 1.
		qm.oxCard = Enumerable.Range(0, 2).Select(i => { var c = Card<Card_quiz106>("ox" + i, i, new Vector3(i, -10, 0)); c.qm = qm; c.gc = gc; c.touchDialog = Hiddens("oxTouch", 2); return c; }).ToArray();
		qm.oxQuizObjs = Enumerable.Range(0, 3).Select(i => new OXQuizObjArray_quiz106 { objs = Hiddens("oxQ" + i, 2) }).ToArray();
		// Right O/X card id per question type: type 0 needs id 1, type 1 needs id 0.
		qm.oxRightNums = Enumerable.Range(0, 3).Select(i => new OXRightNum_quiz106 { nums = new[] { 1, 0 } }).ToArray();
		// Dealt cards go to x -2 or 2 at y 0.
		qm.cardActivePos = new[] { At("left", new Vector3(-2, 0, 0)).transform, At("right", new Vector3(2, 0, 0)).transform };
		// Six question dialogs: rounds 0 to 2 use cards, 3 to 5 the O/X cards.
		qm.questionDialog = Enumerable.Range(0, 6).Select(i => Dialogs("q" + i)).ToArray();
		qm.successChecks = Enumerable.Range(0, 3).Select(i => new CheckDialog_quiz106 { dialogs = Hiddens("sc", 2) }).ToArray();
		qm.failChecks = Enumerable.Range(0, 3).Select(i => new CheckDialog_quiz106 { dialogs = Hiddens("fc" + i, 2) }).ToArray();
		qm.successDialog = Hiddens("ok", 1); qm.successDialog_ox = Hiddens("okOx", 1); qm.failDialog = Hiddens("ng", 1); qm.failDialog_ox = Hiddens("ngOx", 1);
		qm.nextDialog = Hiddens("next", 1); qm.endDialog = Hidden("end"); qm.goodAnswerDialog = Hidden("goodAnswer"); qm.timeOverFailDialog = Hidden("timeOver");
		qm.successEffect = new[] { Hidden("fxL"), Hidden("fxR") };
		qm.questionStartSound = Hidden("qs"); qm.questionEndSound = Hidden("qe"); qm.successSound = Hidden("okSnd"); qm.failSound = Hidden("ngSnd"); qm.endSound = Hidden("endSnd");
		Engine.Step();
		return qm;
	}
	/// <summary>
	/// Finds a dealt card: any card above y -5 has left its base at y -10. Card rounds have right
	/// id 0; O/X rounds look it up by the current question type, so a right false returns the first
	/// dealt wrong card.
	/// </summary>
	static Card_quiz106 Shown106(QuestionManager_quiz106 qm, int round, bool right)
	{
		Card_quiz106[] cards = round < 3 ? qm.questionCards[round].cards : qm.oxCard;
		int rightId = round < 3 ? 0 : qm.oxRightNums[round - 3].nums[qm.questionType];
		return cards.First(c => c.transform.position.y > -5f && (c.id == rightId) == right);
	}

	[Fact]
	public void job_quiz106()
	{
		Scene.Fresh();
		QuestionManager_quiz106 qm = Quiz106();
		GameController_quiz106 gc = qm.gc;
		Assert.Single(gc.backGround, b => b.activeSelf);
		for (int round = 0; round < 6; round++)
		{
			// ActionQuestion counts the question and saves its type under the round's key while
			// touch is still off.
			gc.ActionQuestion();
			Assert.Equal(round + 1, PlayerPrefs.GetInt("TotalQuestionCount_quiz106"));
			Assert.Equal(qm.questionType, PlayerPrefs.GetInt("QuestionType_quiz106_" + round));
			Assert.True(qm.questionDialog[round].dialogData[qm.questionType].activeSelf);
			Assert.False(gc.GetTouchState());
			Engine.Run(0.4f);                                               // cards dealt
			if (round >= 3) Assert.True(qm.oxQuizObjs[round - 3].objs[qm.questionType].activeSelf);
			// Touch, the timer and the card zoom are started by hand.
			gc.EnalbeTouch(); qm.tm.SendMessage("StartTimer"); qm.StartZoomCard();
			Engine.Run(1.1f);
			// 1.1 s at one icon per second turns icon 3 off.
			Assert.False(qm.tm.timeIcon[3].activeSelf);                     // one icon per second
			Card_quiz106 right = Shown106(qm, round, true);
			Scene.Tap(right.gameObject);
			Assert.True(right.touchDialog[qm.questionType].activeSelf);
			// Card rounds use successDialog, O/X rounds successDialog_ox.
			Assert.True(qm.successSound.activeSelf && (round < 3 ? qm.successDialog : qm.successDialog_ox)[0].activeSelf);
			Engine.Run(0.5f);
			Assert.Equal(1.2f, right.transform.localScale.x, 3);
			// The success effect clone is fxL when the right card sits at the left active
			// position, fxR otherwise.
			Assert.NotNull(GameObject.Find(qm.cardActivePos[0].position.x == right.transform.position.x ? "fxL(Clone)" : "fxR(Clone)"));
			Assert.True(qm.tm.timeIcon[2].activeSelf && !qm.tm.IsInvoking("MinusTimeBar")); // timer stopped
			qm.SendMessage("ReSet");
			Engine.Run(1.1f);
			// 1.1 s after ReSet the card is back at its base y -10.
			Assert.Equal(-10f, right.transform.position.y, 2);              // back to base
		}
		Assert.True(qm.endDialog.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GameTurn_quiz106"));
		Scene.NoErrors();
	}

	[Fact]
	public void quiz106_wrong_card_timeout_flipped_type_and_captions()
	{
		Scene.Fresh();
		// GameTurn 1 with a saved type 0 for round 0: the replayed question is expected to use
		// type 1.
		PlayerPrefs.SetInt("GameTurn_quiz106", 1); PlayerPrefs.SetInt("QuestionType_quiz106_0", 0);
		QuestionManager_quiz106 qm = Quiz106();
		GameController_quiz106 gc = qm.gc;
		gc.ActionQuestion();
		Assert.Equal(1, qm.questionType);                                   // the saved type flipped
		Engine.Run(0.4f);
		Card_quiz106 wrong = Shown106(qm, 0, false), right = Shown106(qm, 0, true);
		Scene.Tap(wrong.gameObject);                                        // touch still off
		Assert.False(qm.failSound.activeSelf || wrong.touchDialog[1].activeSelf);
		gc.EnalbeTouch();
		// With touch on, the wrong card plays the fail sound and turns touch off at once; the fail
		// dialog follows 0.5 s later.
		Scene.Tap(wrong.gameObject);
		Assert.True(qm.failSound.activeSelf);
		Assert.False(gc.GetTouchState() || qm.failDialog[0].activeSelf);
		Engine.Run(0.5f);
		Assert.True(qm.failDialog[0].activeSelf);
		qm.SendMessage("AttentionDialog");                                  // the right card is shown
		Engine.Run(0.4f);
		// 0.4 s to zoom the right card to 1.2 and show goodAnswerDialog.
		Assert.Equal(1.2f, right.transform.localScale.x, 3);
		Assert.True(qm.goodAnswerDialog.activeSelf);
		qm.SendMessage("ReSet"); Engine.Run(1.1f);
		gc.ActionQuestion(); gc.EnalbeTouch(); qm.tm.SendMessage("StartTimer");
		// After 1.5 s the clock is in at (4,4,0); 1 s more and question 1 is asked again with the
		// timer paused.
		Engine.Run(1.5f);
		Assert.Equal(new Vector3(4, 4, 0), qm.tm.clockObj.transform.position); // the clock slides in
		Engine.Run(1f);
		Assert.True(qm.questionDialog[1].dialogData[qm.questionType].activeSelf);
		Assert.False(qm.tm.IsInvoking("MinusTimeBar"));                     // asked again, timer paused
		// Restarted, the timer runs down: by 3.2 s the speed-up sound is on and icon 0 off; within
		// 1 s more the time-over dialog and end sound come, with touch off.
		qm.tm.SendMessage("StartTimer");
		Engine.Run(3.2f);
		Assert.True(qm.tm.clockSpeedUpSound.activeSelf && !qm.tm.timeIcon[0].activeSelf);
		Assert.False(qm.timeOverFailDialog.activeSelf);
		Engine.Run(1f);
		Assert.True(qm.timeOverFailDialog.activeSelf && qm.tm.clockEndSound.activeSelf);
		Assert.False(gc.GetTouchState());
		Engine.Run(0.5f);
		Assert.False(qm.tm.clockObj.activeSelf);                            // moved out
		World.langCaptionIdx = 2;
		// A controller with isOn false under a caption index of 2 sets the key
		// World.langCaptionIdx to -1.
		var capOff = new GameObject("capOff").AddComponent<captionController_quiz106>();
		Engine.Step();
		Assert.Equal(-1, PlayerPrefs.GetInt("World.langCaptionIdx"));
		var capOn = new GameObject("capOn"); capOn.SetActive(false);
		// isOn is set while the object is inactive, so start-up sees it; it forces the static
		// index back to 0.
		capOn.AddComponent<captionController_quiz106>().isOn = true; capOn.SetActive(true);
		Engine.Step(2);
		Assert.Equal(0, World.langCaptionIdx);                              // captions on: forced back to 0
		// The static keeps its value for later tests in the same run, so it is put back to -1.
		World.langCaptionIdx = -1;
		Scene.NoErrors();
	}

	// ---- quiz111 ----
	static QuestionManager_quiz111 Quiz111()
	{
		// Same wiring as Quiz106 plus a heart manager shared by gc and qm, with five hearts of ids
		// 0 to 4.
		Scene.MainCamera();
		var gc = new GameObject("gc").AddComponent<GameController_quiz111>();
		gc.isTouchEnable = Hidden("touchOn"); gc.backGround = Hiddens("bg", 2);
		var tm = new GameObject("tm").AddComponent<TimeManager_quiz111>();
		var qm = new GameObject("qm").AddComponent<QuestionManager_quiz111>();
		var hearts = new GameObject("hearts").AddComponent<HeartIconManager_quiz111>();
		hearts.heartOn = Enumerable.Range(0, 5).Select(i => { var h = new GameObject("heart" + i); h.AddComponent<Heart_quiz111>().id = i; return h; }).ToArray();
		gc.timeMng = tm; gc.questionMng = qm; gc.heartMng = hearts; tm.gc = gc; tm.questionMng = qm; qm.gc = gc; qm.tm = tm; qm.heartMng = hearts;
		tm.timeIcon = Hiddens("icon", 4);
		tm.clockObj = At("clock", new Vector3(0, 10, 0)); tm.clockObj.AddComponent<Shaker_quiz111>().shakeObject = new[] { tm.clockObj };
		tm.clockInPos = At("clockIn", new Vector3(4, 4, 0)).transform; tm.clockOutPos = At("clockOut", new Vector3(4, 10, 0)).transform;
		tm.clockSound = Hidden("tick"); tm.clockSpeedUpSound = Hidden("fast"); tm.clockEndSound = Hidden("end1"); tm.clockEndSound2 = Hidden("end2");
		// Five stars based at y 6 with active spots at y 3; cardBasePos is the same base marker.
		qm.stars = Enumerable.Range(0, 5).Select(i =>
		{
			var st = Card<Star_quiz111>("star" + i, i, new Vector3(-4 + i, 6, 0));
			st.ActivePos = At("starOn" + i, new Vector3(-4 + i, 3, 0)).transform; st.cardBasePos = st.BasePos; return st;
		}).ToArray();
		// Five cards with ids 0 to 4 based at y -10, each with a hidden check UI.
		qm.cards = Enumerable.Range(0, 5).Select(i => { var c = Card<Card_quiz111>("card" + i, i, new Vector3(-4 + 2 * i, -10, 0)); c.qm = qm; c.checkUI = Hidden("check" + i); return c; }).ToArray();
		qm.cardActivePos = new[] { At("left", new Vector3(-2, 0, 0)).transform, At("right", new Vector3(2, 0, 0)).transform };
		// Success stacks on each side, 0.2 apart from y 1.5; star n is expected to land at index n
		// of the side the right card is on.
		qm.successCardMoveLeftPos = Enumerable.Range(0, 5).Select(i => At("sl" + i, new Vector3(-2, 1.5f + 0.2f * i, 0)).transform).ToArray();
		qm.successCardMoveRightPos = Enumerable.Range(0, 5).Select(i => At("sr" + i, new Vector3(2, 1.5f + 0.2f * i, 0)).transform).ToArray();
		qm.questionDialog = Enumerable.Range(0, 5).Select(i => Dialogs("q" + i)).ToArray();
		qm.touchDialog = Enumerable.Range(0, 5).Select(i => new touchDialogArray_quiz111 { dialogData = Hiddens("say" + i, 2) }).ToArray();
		qm.successDialog = Hiddens("ok", 1); qm.failDialog = Hiddens("ng", 1); qm.nextDialog = Hiddens("next", 1);
		qm.endDialog = Hidden("end"); qm.goodAnswerDialog = Hidden("goodAnswer"); qm.timeOverFailDialog = Hidden("timeOver");
		qm.successEffect = new[] { Hidden("fxL"), Hidden("fxR") };
		qm.questionStartSound = Hidden("qs"); qm.questionEndSound = Hidden("qe"); qm.successSound = Hidden("okSnd"); qm.failSound = Hidden("ngSnd"); qm.endSound = Hidden("endSnd");
		Engine.Step();
		return qm;
	}
	/// <summary>
	/// In round n the right card has id n; a dealt card is above y -5.
	/// </summary>
	static Card_quiz111 Shown111(QuestionManager_quiz111 qm, bool right, int round)
	{
		return qm.cards.First(c => c.transform.position.y > -5f && (c.id == round) == right);
	}

	[Fact]
	public void job_quiz111()
	{
		Scene.Fresh();
		QuestionManager_quiz111 qm = Quiz111();
		GameController_quiz111 gc = qm.gc;
		Assert.Single(gc.backGround, b => b.activeSelf);
		// After start-up the key reads 0; the -1 default would show a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("SuccessCount_quiz111", -1));
		for (int round = 0; round < 5; round++)
		{
			gc.ActionQuestion();
			Assert.Equal(round + 1, PlayerPrefs.GetInt("TotalQuestionCount_quiz111"));
			// The type is read back from PlayerPrefs and picks which dialog variant is on.
			int type = PlayerPrefs.GetInt("QuestionType_quiz111_" + round);
			Assert.True(qm.questionDialog[round].dialogData[type].activeSelf);
			Engine.Run(0.4f);
			Assert.Equal(3f, qm.stars[round].transform.position.y, 2);       // stars up to this round come in
			if (round < 4) Assert.Equal(6f, qm.stars[round + 1].transform.position.y, 2);
			gc.EnalbeTouch(); qm.tm.SendMessage("StartTimer"); qm.StartZoomCard();
			Card_quiz111 right = Shown111(qm, true, round);
			Scene.Tap(right.gameObject);
			// A right tap lights heart n and saves n + 1 as SuccessCount_quiz111.
			Assert.True(qm.heartMng.heartOn[round].activeSelf);
			Assert.Equal(round + 1, PlayerPrefs.GetInt("SuccessCount_quiz111"));
			Assert.True(right.checkUI.activeSelf && qm.touchDialog[round].dialogData[type].activeSelf && qm.successDialog[0].activeSelf);
			Engine.Run(0.6f);
			Assert.Equal(1.2f, right.transform.localScale.x, 3);
			// The side follows the card's x: left when negative.
			Transform[] side = right.transform.position.x < 0 ? qm.successCardMoveLeftPos : qm.successCardMoveRightPos;
			Assert.Equal(side[round].position, qm.stars[round].transform.position);   // stars beside the right card
			qm.SendMessage("ReSet");
			Engine.Run(1.1f);
			Assert.Equal(-10f, right.transform.position.y, 2);
			Assert.False(right.checkUI.activeSelf);
			// After ReSet even star 0 is back at y 6.
			Assert.Equal(6f, qm.stars[0].transform.position.y, 2);
		}
		Assert.True(qm.endDialog.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GameTurn_quiz111"));
		// The result object is hidden while wired, then activated so the gauge reads the saved
		// score at start-up: 303 for the bar, 5/5 and 100.
		var result = new GameObject("result");
		result.SetActive(false);
		var gauge = result.AddComponent<GuageManager_quiz111_result>();
		gauge.bar = new GameObject("bar", typeof(RectTransform));
		gauge.guageText = new GameObject("gt").AddComponent<UnityEngine.UI.Text>(); gauge.scoreText = new GameObject("st").AddComponent<UnityEngine.UI.Text>();
		var next = result.AddComponent<Result_quiz111_result2>(); next.popupWindow = Hidden("popup"); next.clickSound = Hidden("click");
		result.SetActive(true); Engine.Step();
		Assert.Equal(303f, gauge.bar.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal("5/5", gauge.guageText.text); Assert.Equal("100", gauge.scoreText.text);
		next.ViewPopup(); Assert.True(next.popupWindow.activeSelf);
		next.PopupClose(); Assert.False(next.popupWindow.activeSelf);
		// GotoNextScene saves Complete_quiz111 and loads GoToStart.
		next.GotoNextScene(); Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("Complete_quiz111"));
		Assert.Equal("GoToStart", Application.loadedLevelName);
		Scene.NoErrors();
	}

	[Fact]
	public void quiz111_wrong_card_shows_the_right_one_then_a_timeout()
	{
		Scene.Fresh();
		// GameTurn 1 with saved type 1: variant 0 is expected on replay.
		PlayerPrefs.SetInt("GameTurn_quiz111", 1); PlayerPrefs.SetInt("QuestionType_quiz111_0", 1);
		QuestionManager_quiz111 qm = Quiz111();
		GameController_quiz111 gc = qm.gc;
		gc.ActionQuestion();
		Assert.True(qm.questionDialog[0].dialogData[0].activeSelf);           // the saved variant flipped
		Engine.Run(0.4f);
		Card_quiz111 wrong = Shown111(qm, false, 0), right = Shown111(qm, true, 0);
		Scene.Tap(right.gameObject);                                          // touch off: ignored
		Assert.False(right.checkUI.activeSelf);
		gc.EnalbeTouch();
		// A wrong tap shows the tapped card's own touch dialog and the fail sound, and turns touch
		// off.
		Scene.Tap(wrong.gameObject);
		Assert.True(qm.failSound.activeSelf && qm.touchDialog[wrong.id].dialogData[0].activeSelf);
		Assert.False(gc.GetTouchState() || qm.failDialog[0].activeSelf);
		Engine.Run(0.5f);
		Assert.True(qm.failDialog[0].activeSelf);
		Assert.False(qm.goodAnswerDialog.activeSelf);
		// 1.6 s after the fail dialog, goodAnswerDialog and the right card's check show; the card
		// then zooms within 0.3 s.
		Engine.Run(1.6f);
		Assert.True(qm.goodAnswerDialog.activeSelf && right.checkUI.activeSelf);
		Engine.Run(0.3f); Assert.Equal(1.2f, right.transform.localScale.x, 3);
		// A fail lights no heart and saves no success.
		Assert.False(qm.heartMng.heartOn[0].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SuccessCount_quiz111"));
		qm.SendMessage("ReSet"); Engine.Run(1.1f);
		gc.ActionQuestion(); gc.EnalbeTouch(); qm.tm.SendMessage("StartTimer");
		// 2.2 s in, the clock is in and the timer paused after the re-ask; restarted, 4.2 s ends
		// in time over with touch off, the clock leaves within 0.5 s, and ReSet brings the next
		// dialog.
		Engine.Run(2.2f);
		Assert.True(qm.tm.clockObj.activeSelf && !qm.tm.IsInvoking("MinusTimeBar"));   // asked again
		qm.tm.SendMessage("StartTimer");
		Engine.Run(4.2f);
		Assert.True(qm.timeOverFailDialog.activeSelf);
		Assert.False(gc.GetTouchState());
		Engine.Run(0.5f);
		Assert.False(qm.tm.clockObj.activeSelf);
		qm.SendMessage("ReSet"); Engine.Run(1.1f);
		Assert.True(qm.nextDialog[0].activeSelf);
		Scene.NoErrors();
	}

	// ---- quiz118 ----
	static bool Until(System.Func<bool> done, float seconds = 15f)
	{
		// Steps at most seconds * 30 times, 450 for the default 15 s, stopping as soon as done is
		// true; done is checked once more so a timeout fails the assert.
		for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Step();
		return done();
	}
	/// <summary>
	/// A hidden object that hides itself 0.2 s after each showing.
	/// </summary>
	static GameObject Said(string name) { var g = Hidden(name); g.AddComponent<SelfHidingDialog>(); return g; }
	/// <summary>
	/// A row of n such dialogs named name0, name1 and so on.
	/// </summary>
	static SecondStepArray Row(string name, int n) { return new SecondStepArray { Obj = Enumerable.Range(0, n).Select(i => Said(name + i)).ToArray() }; }
	static SecondStepArray_Int Ints(params int[] no) { return new SecondStepArray_Int { no = no }; }
	static ShowSpaceWarp_CameraBlur Warp(GameObject gc)
	{
		// Wired while hidden, then activated, so start-up code sees every field.
		var fly = Hidden("warp");
		var w = fly.AddComponent<ShowSpaceWarp_CameraBlur>();
		// motionBlur is the fly camera itself, which carries the MotionBlur component.
		w.GameContoller = gc; w.moveCamera = new GameObject("flyCam"); w.motionBlur = w.moveCamera; w.moveCamera.AddComponent<MotionBlur>();
		w.zoomInPoint = At("zoomIn", new Vector3(0, 0, -10)).transform; w.zoomOutPoint = At("zoomOut", new Vector3(0, 3, -15)).transform;
		w.effMotionBlurStart = new[] { Hidden("stars") }; w.effMotionBlurEnd = Hidden("starEnd");
		// The remind scene turns its end-check object on as soon as it runs, through
		// WarpRemindScene.
		w.remindScene = Hidden("remind"); w.remindScene_endCheck = Hidden("remindEnd");
		w.remindScene.AddComponent<WarpRemindScene>().endCheck = w.remindScene_endCheck;
		w.Ufo = new GameObject("ufo"); w.ufoQuizPoint = At("ufoQuiz", Vector3.zero).transform; w.ufoBlurPoint = At("ufoBlur", Vector3.up).transform;
		// Warp moves take 0.2 s and the end effect waits 0.1 s.
		w.moveTime = 0.2f; w.Blur_MoveTime = 0.2f; w.effMotionBlurEnd_DelayTime = 0.1f;
		fly.SetActive(true);
		return w;
	}
	static GameController_Quiz118 Quiz118()
	{
		Camera cam = Scene.MainCamera();
		// The controller's GameObject stays hidden until every field is set, and is activated only
		// at the end.
		var go = Hidden("Quiz118");
		var gc = go.AddComponent<GameController_Quiz118>();
		// Every dialog array has two rows, one per quiz index, each of self-hiding dialogs.
		gc.quizDialog = new[] { Row("quizA", 4), Row("quizB", 4) };
		gc.waitDialog = new[] { Row("waitA", 8), Row("waitB", 8) };
		gc.selectedDialog = new[] { Row("selA", 8), Row("selB", 8) };
		gc.successDialog = new[] { Row("okA", 6), Row("okB", 6) };
		gc.failDialog = new[] { Row("ngA", 6), Row("ngB", 6) };
		gc.nextDialog = new[] { Row("nextA", 1), Row("nextB", 1) };
		gc.timeoverDialog = new[] { Row("lateA", 1), Row("lateB", 1) };
		gc.usedQuiz = new[] { Ints(0, 0, 0, 0), Ints(0, 0, 0, 0) };
		// Per quiz index and round: answerQuiz is the right item and touchItemIndex the first of
		// the two shown; round 1 shows 2 and 3 with 3 right, round 2 shows 4 and 5 with 4 right.
		gc.answerQuiz = new[] { Ints(0, 3, 4, 3), Ints(0, 3, 4, 3) };
		gc.touchItemIndex = new[] { Ints(0, 2, 4, 2), Ints(0, 2, 4, 2) };
		gc.quizTypeIndex = new[] { Ints(0, 2, 4, 2), Ints(0, 2, 4, 2) };
		gc.mainScene = new GameObject("mainScene");
		// Each quiz index has four round scenes, each with a quiz item and two answer items.
		gc.quizScene = new[] { new SecondStepArray { Obj = new GameObject[4] }, new SecondStepArray { Obj = new GameObject[4] } };
		for (int q = 0; q < 2; q++)
			for (int r = 0; r < 4; r++)
			{
				var sc = Hidden("scene" + q + r); var a = sc.AddComponent<AnswerAction_Quiz118_01_01>();
				a.GameContoller = go; a.quizItem = Hidden("quizItem" + q + r); a.answerItem = new[] { Said("answer" + q + r + "a"), Said("answer" + q + r + "b") };
				gc.quizScene[q].Obj[r] = sc;
			}
		gc.GameCamera = cam; gc.EffHandTouch = Hidden("hand"); gc.EffTouchWait = Hiddens("touchWait", 1);
		// Six hidden items tagged TargetPoint, even ones at x -2 and odd ones at x 2, so each
		// round's pair sits side by side.
		gc.touchItems = Enumerable.Range(0, 6).Select(i => { var t = Scene.Box("item" + i, new Vector3(i % 2 == 0 ? -2 : 2, 0, 0)); t.tag = "TargetPoint"; t.SetActive(false); return t; }).ToArray();
		// Sub-item groups for the pairs starting at 2 and 4, picked by first / 2 - 1.
		gc.touchSubItems = new[] { new SecondStepArray { Obj = Hiddens("sub3_", 2) }, new SecondStepArray { Obj = Hiddens("sub5_", 2) } };
		gc.effectSelected = Hiddens("picked", 6);
		gc.uiPanel = Hidden("panel");
		// A shaker rotating the camera about z.
		var shaker = new GameObject("shaker").AddComponent<Smooth_Shaker>(); shaker.shaker = cam.gameObject; shaker.Axis = "z"; shaker.cycleTime = 0.05f; shaker.rotateValue = 2f;
		gc.shakeCamera = shaker.gameObject;
		gc.spaceWarp = Warp(go).gameObject;
		var clock = Hidden("clock"); var c = clock.AddComponent<ActiveTimeOverClock>(); c.GameController = go;
		gc.timeOverClock = clock;
		gc.DialogData = new GameObject[17];
		go.SetActive(true);
		Engine.Step();
		return gc;
	}

	[Fact]
	public void job_quiz118()
	{
		Scene.Fresh();
		GameController_Quiz118 gc = Quiz118();
		Engine.Run(0.5f);
		Assert.Equal(GameController_Quiz118.SCENE_TYPE.Non, gc.sceneType);   // waits for TouchStart
		gc.SendMessage("TouchStart");
		for (int r = 0; r < 4; r++)
		{
			// Each round waits up to 15 s for the touch wait with input on.
			Assert.True(Until(() => gc.sceneType == GameController_Quiz118.SCENE_TYPE.TouchWait && gc.isInputUser));
			GameObject scene = gc.quizScene[gc.quizIndex].Obj[r];
			Assert.True(scene.activeSelf && scene.GetComponent<AnswerAction_Quiz118_01_01>().quizItem.activeSelf);
			Assert.False(gc.mainScene.activeSelf);
			Assert.True(gc.uiPanel.activeSelf && gc.EffHandTouch.activeSelf);
			int first = gc.touchItemIndex[gc.quizIndex].no[r];
			Assert.True(gc.touchItems[first].activeSelf && gc.touchItems[first + 1].activeSelf);
			// Pairs starting at 2 or 4 show exactly one sub-item of their group.
			if (first == 2 || first == 4) Assert.Single(gc.touchSubItems[first / 2 - 1].Obj, o => o.activeSelf); // one random sub-item
			// In round 1 items 2 and 3 are shown with 3 right, so tapping 2 fails; other rounds
			// tap the answer.
			int pick = r == 1 ? 2 : gc.answerQuiz[gc.quizIndex].no[r];                       // round 1 wrong
			Scene.Tap(gc.touchItems[pick]);
			// A tap is expected to set Touched at once, before the result.
			Assert.Equal(GameController_Quiz118.SCENE_TYPE.Touched, gc.sceneType);
			Assert.True(Until(() => gc.sceneType == (r == 1 ? GameController_Quiz118.SCENE_TYPE.Failed : GameController_Quiz118.SCENE_TYPE.Successed)));
			Assert.True(Until(() => !gc.uiPanel.activeSelf));
			// A wrong pick leaves no selection effect; a right one clones picked plus the index.
			if (r == 1) Assert.Null(GameObject.Find("picked2(Clone)"));
			else Assert.NotNull(GameObject.Find("picked" + pick + "(Clone)"));
			Assert.True(Until(() => gc.isEndAnswer));                                       // answer items played one by one
			Assert.DoesNotContain(scene.GetComponent<AnswerAction_Quiz118_01_01>().answerItem, a => a.activeSelf);
		}
		Assert.True(Until(() => gc.sceneType == GameController_Quiz118.SCENE_TYPE.GameEnd));
		Assert.True(gc.mainScene.activeSelf);
		Assert.False(gc.quizScene[gc.quizIndex].Obj[3].activeSelf);
		// rightAnswerCount 3 for the three right picks, successCount 4 after four rounds.
		Assert.Equal(3, gc.rightAnswerCount);
		Assert.Equal(4, gc.successCount);
		Scene.NoErrors();
	}

	[Fact]
	public void quiz118_idle_replays_the_question_then_times_out()
	{
		Scene.Fresh();
		GameController_Quiz118 gc = Quiz118();
		// Shortened waits: 2 s before the next prompt, a 0.5 s warning and a 0.2 s clock move.
		gc.NEXT_WAITTIME = 2f; gc.TIMEOVER_WARNING = 0.5f; gc.timerMoveTime = 0.2f;
		gc.SendMessage("TouchStart");
		Assert.True(Until(() => gc.sceneType == GameController_Quiz118.SCENE_TYPE.TouchWait && gc.isInputUser));
		var stray = Scene.Box("stray", new Vector3(0, 3, 0)); stray.tag = "TargetPoint";
		Scene.Tap(stray);                                                   // a TargetPoint not in touchItems
		Assert.Equal(GameController_Quiz118.SCENE_TYPE.TouchWait, gc.sceneType);
		GameObject question = gc.quizDialog[gc.quizIndex].Obj[0];
		// Within 2.5 s of idling, question 0 shows again and the scene type is Wait01, with no
		// clock yet.
		Assert.True(Until(() => question.activeSelf, 2.5f));                 // first timeout: asked again
		Assert.Equal(GameController_Quiz118.SCENE_TYPE.Wait01, gc.sceneType);
		Assert.False(gc.timeOverClock.activeSelf);
		Assert.True(Until(() => gc.sceneType == GameController_Quiz118.SCENE_TYPE.TouchWait && gc.isInputUser));
		// On the second wait the clock appears within 1.6 s and time over follows within 1 s,
		// showing the time-over dialog with input off.
		Assert.True(Until(() => gc.timeOverClock.activeSelf, 1.6f));         // the clock on the second wait
		Assert.True(Until(() => gc.sceneType == GameController_Quiz118.SCENE_TYPE.TimeOver, 1f));
		Assert.True(gc.timeoverDialog[gc.quizIndex].Obj[0].activeSelf);
		Assert.False(gc.isInputUser);
		// Then NextStart with panel and clock hidden, successCount 1 and no right answers.
		Assert.True(Until(() => gc.sceneType == GameController_Quiz118.SCENE_TYPE.NextStart));
		Assert.False(gc.uiPanel.activeSelf || gc.timeOverClock.activeSelf);
		Assert.Equal(1, gc.successCount);
		Assert.Equal(0, gc.rightAnswerCount);
		Scene.NoErrors();
	}
}

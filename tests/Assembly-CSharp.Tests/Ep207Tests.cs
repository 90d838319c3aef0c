// Mini-games ep207c1 (boat race), ep207c2 (items into boxes) and ep207c3 (sleep song and toys).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

// A scene object whose own class is not in the tree: it notes the messages it gets.
public class Ep207Messages : MonoBehaviour
{
	/// <summary>
	/// Messages are kept in arrival order. SetIndex and Move keep their argument in the entry, for
	/// example SetIndex0, so Count must be given that full text.
	/// </summary>
	public List<string> got = new List<string>();
	public int Count(string m) { return got.Count(x => x == m); }
	void ActionStart() { got.Add("ActionStart"); }
	void Hint() { got.Add("Hint"); }
	void SetIndex(int i) { got.Add("SetIndex" + i); }
	void Move(int lane) { got.Add("Move" + lane); }
}

public class Ep207Tests
{
	/// <summary>
	/// Ear makes a named object that records messages. Ears makes n of them, named name0 to
	/// name(n-1), and returns their GameObjects. H finds the recorder on an object.
	/// </summary>
	static Ep207Messages Ear(string name) { return new GameObject(name).AddComponent<Ep207Messages>(); }
	static GameObject[] Ears(string name, int n) { return Enumerable.Range(0, n).Select(i => Ear(name + i).gameObject).ToArray(); }
	static Ep207Messages H(GameObject g) { return g.GetComponent<Ep207Messages>(); }

	/// <summary>
	/// The clip is silent and sized as seconds × 44100 samples at 44100 Hz, so 2 s gives 88200
	/// samples and plays for 2 s. playOnAwake is off, so isPlaying only turns true when the code
	/// under test starts the source.
	/// </summary>
	static AudioSource Sound(string name, float seconds)
	{
		var a = new GameObject(name).AddComponent<AudioSource>();
		a.playOnAwake = false;
		a.clip = AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
		return a;
	}

	// ---------------------------------------------------------------- ep207c3

	static ep207C3_Controller_sleep_song_player Lullaby()
	{
		var p = new GameObject("song").AddComponent<ep207C3_Controller_sleep_song_player>();
		p.cam = Scene.MainCamera();
		// The three instruments stand at x -3, 0 and 3, tagged CollisionBox, with their colliders
		// off at the start.
		p.checkItem = Enumerable.Range(0, 3).Select(i =>
		{
			var b = Scene.Box("instrument" + i, new Vector3(-3 + 3 * i, 0, 0));
			b.tag = "CollisionBox"; b.collider.enabled = false; return b;
		}).ToArray();
		p.playActionItem = Ears("play", 3); p.stopActionItem = Ears("stop", 3);
		p.instrument_introduce = Enumerable.Range(0, 3).Select(i => Hidden("intro" + i)).ToArray();
		p.sleepsong_instrument = Enumerable.Range(0, 3).Select(i => Sound("inst" + i, 2f)).ToArray();
		p.sleepsong = Sound("lullaby", 12f);
		p.startActionItem = Ear("start").gameObject; p.endActionItem = Ear("end").gameObject;
		p.guideSuccessActionItem = Ear("guideOk").gameObject; p.guideEndActionItem = Ear("guideEnd").gameObject;
		p.eff_touch = Hidden("eff");
		// The wait object sends Hint to its three recorders, and the job test counts what each
		// target got.
		var wait = new GameObject("wait").AddComponent<ep207C3_SendMessage>();
		wait.obj_Targets = Ears("target", 3); wait.string_Message = "Hint";
		p.waitActionItem = wait.gameObject;
		p.guideItemIndex = 1;
		// The step runs the components' first frame before the caller sees them. The job test
		// expects startActionItem to hold ActionStart already.
		Engine.Step();
		return p;
	}

	[Fact]
	public void job_ep207c3()
	{
		Scene.Fresh();
		var p = Lullaby();
		Assert.Equal(1, H(p.startActionItem).Count("ActionStart"));
		// The guide only answers instrument guideItemIndex 1. The tap starts its 2 s sound and
		// sends guideSuccess. Once 2.5 s have passed, guideEnd has had ActionStart exactly once.
		p.StartGuide();
		Scene.Tap(p.checkItem[1]);
		Assert.True(p.sleepsong_instrument[1].isPlaying);
		Assert.Equal(1, H(p.guideSuccessActionItem).Count("ActionStart"));
		Engine.Run(2.5f);
		Assert.Equal(1, H(p.guideEndActionItem).Count("ActionStart"));

		p.StartSong();
		// Once the song starts, the lullaby plays at volume 0.5 and every instrument at 0. A tap
		// raises an instrument to 1, shows its introduction and sends its play action. A second
		// tap on instrument 2 sets it back to 0 and sends its stop action.
		Assert.True(p.sleepsong.isPlaying); Assert.Equal(0.5f, p.sleepsong.volume);
		Assert.All(p.sleepsong_instrument, a => Assert.Equal(0f, a.volume));
		Scene.Tap(p.checkItem[0]);
		Assert.Equal(1f, p.sleepsong_instrument[0].volume);
		Assert.True(p.instrument_introduce[0].activeSelf);
		Assert.Equal(1, H(p.playActionItem[0]).Count("ActionStart"));
		Scene.Tap(p.checkItem[2]); Scene.Tap(p.checkItem[2]);
		Assert.Equal(0f, p.sleepsong_instrument[2].volume);
		Assert.Equal(1, H(p.stopActionItem[2]).Count("ActionStart"));
		// idle: the hint goes to the muted instruments only (1 and 2), not to 0 that plays.
		Engine.Run(5.2f);
		var targets = p.waitActionItem.GetComponent<ep207C3_SendMessage>().obj_Targets;
		Assert.Equal(new[] { 0, 1, 1 }, targets.Select(t => H(t).Count("Hint")).ToArray());
		// a miss spawns the touch effect.
		Engine.Click(new Vector2(512, 700));
		Engine.Step();
		Assert.NotNull(GameObject.Find("eff(Clone)"));
		// Counted from StartSong, 5.2 + 7 = 12.2 s has passed, which is past the 12 s lullaby
		// clip. The end action has then had ActionStart exactly once.
		Engine.Run(7f);
		Assert.Equal(1, H(p.endActionItem).Count("ActionStart"));
		Scene.NoErrors();
	}

	[Fact]
	public void ep207c3_guide_ignores_other_instruments_and_ends_once()
	{
		Scene.Fresh();
		var p = Lullaby();
		// Every collider is on, so taps reach all instruments, and StartGuide is never called. A
		// tap on instrument 0 must start nothing, and after two taps on instrument 1 its sound is
		// not playing.
		foreach (var c in p.checkItem) c.collider.enabled = true;
		Scene.Tap(p.checkItem[0]);
		Assert.False(p.sleepsong_instrument[0].isPlaying);
		Assert.Empty(H(p.playActionItem[0]).got);
		Scene.Tap(p.checkItem[1]); Scene.Tap(p.checkItem[1]);
		Assert.False(p.sleepsong_instrument[1].isPlaying);
		// Three steps leave room for a repeated end message to show before the count is checked.
		Engine.Step(3);
		// slip mended: the second guide tap ends the guide once, not again on the next frame.
		Assert.Equal(1, H(p.guideEndActionItem).Count("ActionStart"));
		Scene.NoErrors();
	}

	[Fact]
	public void ep207c3_toys_gimmick_tickle_zoom()
	{
		Scene.Fresh();
		var cam = Scene.MainCamera();
		// toys: a tap fires the toy's action, the first also its dialogue; the end button ends the game.
		var toys = new GameObject("toys").AddComponent<ep207C3_Controller_toy_game>();
		toys.cam = cam;
		toys.UICheckItem = new[] { Scene.Box("toy0", new Vector3(-3, 0, 0)), Scene.Box("toy1", new Vector3(0, 0, 0)) };
		toys.UISuccessActionItem = Ears("toyOk", 2); toys.guideDialogue = new[] { Hidden("d0"), Hidden("d1") };
		toys.UIStartActionItem = Ear("toyStart").gameObject; toys.endActionItem = Ear("toyEnd").gameObject;
		toys.waitActionItem = Ear("toyWait").gameObject;
		// The end button is a separate box at x 3, and no field of the controller refers to it.
		var endButton = Scene.Box("ui_end_button", new Vector3(3, 0, 0));
		Engine.Step();
		Scene.Tap(toys.UICheckItem[0]); Scene.Tap(toys.UICheckItem[0]);
		// Two taps on toy 0 give two success actions, but only dialogue 0 is shown. After the end
		// button, a tap on toy 1 sends the end action once and no success action for toy 1.
		Assert.Equal(2, H(toys.UISuccessActionItem[0]).Count("ActionStart"));
		Assert.True(toys.guideDialogue[0].activeSelf); Assert.False(toys.guideDialogue[1].activeSelf);
		Scene.Tap(endButton);
		Scene.Tap(toys.UICheckItem[1]);
		Assert.Equal(1, H(toys.endActionItem).Count("ActionStart"));
		Assert.Empty(H(toys.UISuccessActionItem[1]).got);
		// The toy controller is removed at once, so only the gimmick below handles the later taps
		// on toy1, which it uses as its own check item.
		Object.DestroyImmediate(toys.gameObject);

		// gimmick: the third tap on its item fires the end action; further taps count no more.
		var gOff = Hidden("gimmick");
		// The gimmick is added to an inactive object and turned on only after its fields are set.
		// The next step then sends ActionStart to startActionItem.
		var g = gOff.AddComponent<ep207C3_Player_gimmick>();
		g.cam = cam; g.checkItem = toys.UICheckItem[1];
		g.successActionItem = Ear("gOk").gameObject; g.startActionItem = Ear("gStart").gameObject;
		g.endActionItem = Ear("gEnd").gameObject; g.waitActionItem = Ear("gWait").gameObject;
		gOff.SetActive(true);
		Engine.Step();
		Assert.Equal(1, H(g.startActionItem).Count("ActionStart"));
		// Of four taps, three send success and the third also sends the end action. The fourth
		// changes no count.
		for (int i = 0; i < 4; i++) Scene.Tap(g.checkItem);
		Assert.Equal(3, H(g.successActionItem).Count("ActionStart"));
		Assert.Equal(1, H(g.endActionItem).Count("ActionStart"));
		// Deactivated here so the gimmick does not handle the input that follows.
		gOff.SetActive(false);

		// tickle: pressing spawns a cycling hand, releasing destroys it.
		var hand = Hidden("hand");
		var motion = hand.AddComponent<ep207C3_Tickle_hand_motion>();
		// The hand has two child frames with delayTime 0.2. The test expects frame 1 off after 0.3
		// s held and frame 0 off after 0.55 s, so the frames take turns.
		motion.delayTime = 0.2f;
		motion.playMotionTarget = Enumerable.Range(0, 2).Select(i => { var f = new GameObject("frame" + i); f.transform.parent = hand.transform; return f; }).ToArray();
		var baby = Scene.Box("baby", new Vector3(0, -3, 0));
		var tickle = baby.AddComponent<ep207C3_Manager_attach_tickle_hand>();
		tickle.cam = cam; tickle.eff_tickle = hand;
		tickle.pressAction = Ear("press").gameObject; tickle.releaseAction = Ear("release").gameObject;
		// The mouse stays pressed on the baby across both runs. MouseUp and two steps must remove
		// the hand clone and send releaseAction once.
		Engine.MouseDown(Engine.ScreenPointOf(baby));
		Engine.Run(0.3f);
		var clone = GameObject.Find("hand(Clone)");
		Assert.NotNull(clone);
		Assert.False(clone.transform.GetChild(1).gameObject.activeSelf);
		Engine.Run(0.25f);
		Assert.False(clone.transform.GetChild(0).gameObject.activeSelf);
		Engine.MouseUp(); Engine.Step(2);
		Assert.Null(GameObject.Find("hand(Clone)"));
		Assert.Equal(1, H(tickle.releaseAction).Count("ActionStart"));

		// zoom: grows to scale × start, shrinks back, and stop restores the start scale.
		var z = new GameObject("zoom").AddComponent<ep207C3_Zoom_in_out_motion>();
		z.scale = 2f; z.playTime = 0.5f;
		Engine.Step();
		z.ActionStart();
		Engine.Run(0.5f);
		// With scale 2 and a start scale of 1, the scale is over 1.9 after playTime 0.5. It is
		// below 2 after 0.2 s more, and ActionStop sets it back to exactly 1.
		Assert.True(z.transform.localScale.x > 1.9f);
		Engine.Run(0.2f);
		Assert.True(z.transform.localScale.x < 2f);
		z.ActionStop();
		Assert.Equal(1f, z.transform.localScale.x);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep207c2

	static ep207C2_drag_item[] Board(out ep207C2_Controller_drag_game game, out GameObject[] boxes)
	{
		var cam = Scene.MainCamera();
		// Each item gets this transform, turned 30 degrees about z, as its held rotation. The
		// wrong-box test expects z to be 0 again once the item is sent back.
		var rot = new GameObject("held").transform; rot.eulerAngles = new Vector3(0, 0, 30);
		boxes = new GameObject[2];
		var items = new ep207C2_drag_item[2];
		for (int i = 0; i < 2; i++)
		{
			// Boxes stand at (-2, 2) and (2, 2), and items at (-3, -2) and (3, -2). Each box is a
			// trigger with a kinematic, gravity-free Rigidbody, so Unity reports trigger contacts
			// while the box stays put.
			var box = Scene.Box("box" + i, new Vector3(-2 + 4 * i, 2, 0));
			box.tag = "CollisionBox"; box.collider.isTrigger = true;
			var rb = box.AddComponent<Rigidbody>(); rb.isKinematic = true; rb.useGravity = false;
			// Child 0 of a box is its picture and child 1 its snap point, 0.2 above the centre.
			// After a good drop, job_ep207c2 expects the picture hidden and the item standing on
			// the snap point.
			new GameObject("picture" + i).transform.parent = box.transform;
			var snap = new GameObject("snap" + i).transform; snap.parent = box.transform; snap.position = box.transform.position + new Vector3(0, 0.2f, 0);
			boxes[i] = box;
			var item = Scene.Box("item" + i, new Vector3(-3 + 6 * i, -2, 0)).AddComponent<ep207C2_drag_item>();
			item.cam = cam; item.SelectRotation = rot; item.checkItem = new[] { box };
			item.pressSound = Sound("press" + i, 0.2f); item.releaseSound = Sound("release" + i, 0.2f);
			items[i] = item;
		}
		game = new GameObject("game").AddComponent<ep207C2_Controller_drag_game>();
		game.startActionItem = Ear("start").gameObject; game.successActionItem = Ears("ok", 2);
		game.failActionItem = Ear("fail").gameObject; game.eff_touch = Hidden("eff");
		game.checkItem = items.Select(x => x.gameObject).ToArray();
		Engine.Step();
		return items;
	}

	[Fact]
	public void job_ep207c2()
	{
		Scene.Fresh();
		var items = Board(out var game, out var boxes);
		Assert.Equal(1, H(game.startActionItem).Count("ActionStart"));
		// The touch effect is active from the start and must be off after the first success.
		Assert.True(game.eff_touch.activeSelf);
		DragTo(items[0].gameObject, boxes[0].transform.position);
		// Within 0.6 s of a drop on its own box, the item and box colliders are off and that box's
		// success action has fired once.
		Engine.Run(0.6f);
		Assert.False(items[0].collider.enabled); Assert.False(boxes[0].collider.enabled);
		Assert.False(boxes[0].transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(boxes[0].transform.GetChild(1).position, items[0].transform.position);
		Assert.Equal(1, H(game.successActionItem[0]).Count("ActionStart"));
		Assert.False(game.eff_touch.activeSelf);
		DragTo(items[1].gameObject, boxes[1].transform.position);
		Engine.Run(0.6f);
		Assert.Equal(1, H(game.successActionItem[1]).Count("ActionStart"));
		Assert.Empty(H(game.failActionItem).got);
		Scene.NoErrors();
	}

	[Fact]
	public void ep207c2_wrong_box_or_nowhere_sends_the_item_back()
	{
		Scene.Fresh();
		var items = Board(out var game, out var boxes);
		Vector3 start = items[1].transform.position;
		// When item 1 is dropped on box 0, one step puts it back at its start with z rotation 0.
		// Its release sound plays, one fail is sent and box 0 keeps its picture.
		DragTo(items[1].gameObject, boxes[0].transform.position);
		Engine.Step();
		Assert.Equal(start, items[1].transform.position);
		Assert.Equal(0f, items[1].transform.eulerAngles.z);
		Assert.True(items[1].releaseSound.isPlaying);
		Assert.Equal(1, H(game.failActionItem).Count("ActionStart"));
		Assert.True(boxes[0].transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(0.5f);
		// A drop over no box, at (0, -3), also sends the item back but adds no fail.
		DragTo(items[1].gameObject, new Vector3(0, -3, 0));
		Assert.Equal(start, items[1].transform.position);
		Assert.Equal(1, H(game.failActionItem).Count("ActionStart"));
		Assert.Empty(H(game.successActionItem[0]).got);
		Scene.NoErrors();
	}

	// ---------------------------------------------------------------- ep207c1

	class Race { public ep207C1_Controller_game game; public ep207C1_Controller_boat boat; public ep207C1_Follow_crocodile croc; public GameObject root, eff, landing; }

	static Race BoatRace()
	{
		var r = new Race();
		var cam = Scene.MainCamera();
		// the course runs along y = 0 (the water); the lane buttons are under it.
		r.root = new GameObject("boatRoot"); r.root.transform.position = new Vector3(0, 0, 0);
		var boatGo = Scene.Box("boat", new Vector3(0, 0, 0), r.root.transform);
		boatGo.tag = "Player";
		var rb = boatGo.AddComponent<Rigidbody>(); rb.isKinematic = true; rb.useGravity = false;
		r.boat = boatGo.AddComponent<ep207C1_Controller_boat>();
		r.game = new GameObject("game").AddComponent<ep207C1_Controller_game>();
		// The boat moves inside root. The tests read root for progress along x and boat.z for the
		// lane, and expect boat.x to equal root.x.
		r.boat.target = r.root; r.boat.controller = r.game.gameObject; r.boat.bStart = true;
		r.eff = new GameObject("wave"); r.landing = Hidden("splash");
		r.boat.eff = r.eff; r.boat.eff_jump_end = r.landing; r.boat.sound_move = Sound("row", 0.3f);
		// The crocodile starts 3 behind at x -3 and follows root. The job test expects that gap of
		// 3 to hold after the boat moves.
		var crocGo = new GameObject("croc"); crocGo.transform.position = new Vector3(-3, 0, 0);
		var body = new GameObject("crocBody"); body.transform.parent = crocGo.transform; body.transform.localPosition = Vector3.zero;
		body.AddComponent<Animator>(); body.AddComponent<ActorChar>();
		r.croc = crocGo.AddComponent<ep207C1_Follow_crocodile>(); r.croc.followingTarget = r.root.transform;
		r.game.cam = cam;
		// The lane buttons stand at x -3, 0 and 3, at y -3. A tap on lane 0 takes the boat to z 2,
		// and the boat starts in lane 1 at z 0.
		r.game.checkItem = Enumerable.Range(0, 3).Select(i => Scene.Box("lane" + i, new Vector3(-3 + 3 * i, -3, 0))).ToArray();
		r.game.controller_boat = boatGo; r.game.controller_croc = new[] { crocGo };
		var placer = new GameObject("huddles").AddComponent<ep207C1_Controller_huddle>();
		// The placer's one gate is SUCCESS and starts inactive. Placed hurdles are counted by
		// their CollisionBox tag.
		placer.huddle = new[] { Hurdle("gate", Vector3.zero, ep207C1_huddle_info.SUCCESS) }; placer.huddle[0].SetActive(false);
		r.game.controller_huddle = placer.gameObject;
		r.game.startActionItem = Ear("start").gameObject; r.game.successActionItem = Ear("ok").gameObject;
		r.game.failActionItem = Ear("fail").gameObject; r.game.endActionItem = Ear("end").gameObject;
		Engine.Step();
		return r;
	}

	/// <summary>
	/// A hurdle is a trigger box tagged CollisionBox whose info field says SUCCESS or FAIL.
	/// </summary>
	static GameObject Hurdle(string name, Vector3 pos, int info)
	{
		var h = Scene.Box(name, pos); h.collider.isTrigger = true; h.tag = "CollisionBox";
		h.AddComponent<ep207C1_huddle_info>().info = info;
		return h;
	}

	[Fact]
	public void job_ep207c1()
	{
		Scene.Fresh();
		var r = BoatRace();
		Assert.Equal(1, H(r.game.startActionItem).Count("ActionStart"));
		var bad = Hurdle("rock", new Vector3(4, 0, 0), ep207C1_huddle_info.FAIL);
		// The rock sits in lane z 0 and the ring in lane z 2. Once the boat moves to lane 0 (z 2),
		// it hits the ring and passes the rock.
		var good = Hurdle("ring", new Vector3(7, 0, 2), ep207C1_huddle_info.SUCCESS);
		// Each map end is stretched to 10 along z, so the boat reaches it in any lane.
		ep207C1_CheckNextMap MapEnd(float x) { var m = Scene.Box("mapEnd", new Vector3(x, 0, 0)); m.collider.isTrigger = true; m.transform.localScale = new Vector3(1, 1, 10);
			var c = m.AddComponent<ep207C1_CheckNextMap>(); c.controller = r.game.gameObject; return c; }
		// two map ends leapfrog, each moving the other on when the boat reaches it
		var check = MapEnd(12); var check2 = MapEnd(-50); check.nextMap = check2.gameObject; check2.nextMap = check.gameObject;
		Scene.Tap(r.game.checkItem[0]);
		Assert.True(r.boat.sound_move.isPlaying);
		Engine.Run(0.6f);
		Assert.Equal(2f, r.boat.transform.position.z, 2);
		Assert.Equal(r.root.transform.position.x, r.boat.transform.position.x, 3);
		Assert.Equal(r.root.transform.position.x - 3f, r.croc.transform.position.x, 1);
		// the rock in the middle lane is passed by; the ring in lane 0 is hit.
		Engine.Run(1.2f);
		Assert.False(good.collider.enabled); Assert.True(bad.collider.enabled);
		Assert.Equal(2f, r.croc.transform.GetChild(0).position.z, 1);
		Assert.Equal(new[] { "SetIndex0", "ActionStart" }, H(r.game.successActionItem).got);
		Assert.False(r.game.checkItem[0].collider.enabled);
		Assert.Empty(H(r.game.failActionItem).got);
		Engine.Run(1.5f);
		// Reaching the map end at x 12 moves the other end to 12 + 28.9 = 40.9.
		Assert.Equal(12f + 28.9f, check.nextMap.transform.position.x, 2);
		// at each map end a pair of hurdles goes ahead in the boat's lane, and the boat meets them; the seventh request ends the course
		int Placed() { return GameObject.FindGameObjectsWithTag("CollisionBox").Length - 2; }
		// After the first map end, one pair has been placed and two successes counted: the ring
		// and the first hurdle met. At the end, 12 hurdles make six pairs, and 13 successes are
		// the ring plus those 12.
		Assert.Equal(2, Placed());
		Assert.Equal(2, H(r.game.successActionItem).Count("ActionStart"));
		Engine.Run(17f);
		Assert.Equal(1, H(r.game.endActionItem).Count("ActionStart"));
		Assert.Equal(12, Placed());
		Assert.Equal(13, H(r.game.successActionItem).Count("ActionStart"));
		// Lane 0's button is on again once the course has ended.
		Assert.True(r.game.checkItem[0].collider.enabled);
		Scene.NoErrors();
	}

	[Fact]
	public void ep207c1_bad_hurdle_spins_and_jump_arcs()
	{
		Scene.Fresh();
		var r = BoatRace();
		// The rock sits at x 2 in the boat's lane. Within 0.5 s a fail is sent, the wave is hidden
		// and lane 1's button is off.
		Hurdle("rock", new Vector3(2, 0, 0), ep207C1_huddle_info.FAIL);
		Engine.Run(0.5f);
		Assert.Equal(1, H(r.game.failActionItem).Count("ActionStart"));
		Assert.False(r.eff.activeSelf); Assert.False(r.game.checkItem[1].collider.enabled);
		float x = r.root.transform.position.x;
		Engine.Run(0.5f);
		// During the spin, root keeps moving 0.5 to 1 along x in 0.5 s while the boat turns about
		// y. Four seconds later the wave, the button and a y angle of 0 are all back.
		Assert.InRange(r.root.transform.position.x - x, 0.5f, 1f);   // 0.275 × 0.1 per step
		Assert.NotEqual(0f, r.boat.transform.eulerAngles.y);
		Engine.Run(4f);
		Assert.True(r.eff.activeSelf); Assert.True(r.game.checkItem[1].collider.enabled);
		Assert.Equal(0f, r.boat.transform.eulerAngles.y);
		Assert.Empty(H(r.game.successActionItem).got);

		Scene.Fresh();
		r = BoatRace();
		var ramp = new GameObject("ramp");
		// The jump is an untagged trigger under a ramp that has a second child. Hitting it must
		// leave the ramp with one child, send SetIndex1 then ActionStart, hide the wave and lift
		// root above 0.5.
		var jump = Scene.Box("jump", new Vector3(2, 0, 0), ramp.transform); jump.collider.isTrigger = true;
		new GameObject("rampRock").transform.parent = ramp.transform;
		Engine.Run(0.5f);
		Assert.Equal(1, ramp.transform.childCount);
		Assert.False(r.eff.activeSelf);
		Assert.Equal(new[] { "SetIndex1", "ActionStart" }, H(r.game.successActionItem).got);
		Assert.True(r.root.transform.position.y > 0.5f);
		// After 1.2 s more, root is back between 0 and 0.5 and the splash shows. It is hidden
		// again, and the wave back, 1.6 s later.
		Engine.Run(1.2f);
		Assert.InRange(r.root.transform.position.y, 0f, 0.5f);   // the landing ends below 0.5
		Assert.True(r.landing.activeSelf);
		Engine.Run(1.6f);
		Assert.False(r.landing.activeSelf); Assert.True(r.eff.activeSelf);
		// resting at y 1 the fall never goes below 0.5: it undoes all the rise steps and lands back at 1
		Scene.Fresh();
		r = BoatRace();
		// Root starts at y 1 and the jump stands at y 1 as well.
		r.root.transform.position = Vector3.up;
		Scene.Box("jump", new Vector3(2, 1, 0), new GameObject("ramp").transform).collider.isTrigger = true;
		Engine.Run(2f);
		Assert.InRange(r.root.transform.position.y, 0.9f, 1.1f);
		Assert.True(r.landing.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ep207c1_same_lane_other_hits_and_close_requests()
	{
		Scene.Fresh();
		var r = BoatRace();
		// The buoy at (0, 3) is no lane button. Neither it nor a tap on the current lane may start
		// the row sound or move the boat off z 0.
		var buoy = Scene.Box("buoy", new Vector3(0, 3, 0));
		Scene.Tap(r.game.checkItem[1]);   // the boat is in lane 1 already
		Scene.Tap(buoy);
		Engine.Run(0.6f);
		Assert.False(r.boat.sound_move.isPlaying);
		Assert.Equal(0f, r.boat.transform.position.z);
		// placements, 10 ahead: the first pair, none for one too close, then a pair for one more than 10 on.
		foreach (int x in new[] { 5, 12, 30 }) r.game.gameObject.SendMessage("AttachHuddle", new Vector3(x, 0, 0));
		// For x 5 the pair lands at 5 + 10 = 15 and 15 + 15 = 30. For x 30 it lands at 40 and 55.
		Assert.Equal(new[] { 15f, 30f, 40f, 55f }, GameObject.FindGameObjectsWithTag("CollisionBox").Select(h => h.transform.position.x));
		Scene.NoErrors();
	}
}

// Reusable input, hint and effect helpers, each run from its entry class as a scene would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// xUnit tests for scene helper components. Each test starts from Scene.Fresh(), builds plain
/// objects, attaches the component with Wired and its field values, then drives time with
/// Engine.Step and Engine.Run. It checks only what can be seen afterwards: active flags,
/// transforms, logged messages and the names in Engine.SoundsPlayed.
/// </summary>
public class Helpers2Tests
{
	// Adds a component to an inactive object, wires it as the scene file would, then wakes it.

	static GameObject Child(string name, Transform parent, Vector3 pos = default(Vector3))
	{
		// Position is set after parenting, so it is a world position; with the default argument
		// the child sits at the world origin.
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		// The clip has 4410 samples at 44100 Hz, mono, so it lasts 0.1 s. With playOnAwake off,
		// the source sounds only when the component under test plays it, which keeps
		// Engine.SoundsPlayed limited to deliberate plays.
		AudioSource s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		s.clip = AudioClip.Create(clip, 4410, 1, 44100, false);
		return s;
	}

	static GameObject Shown(string name, Vector3 pos = default(Vector3))
	{
		// Each call gets its own white Diffuse material, so texture offsets and colours read back
		// from one object are not shared with another.
		var go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { color = Color.white };
		return go;
	}

	/// <summary>
	/// Maps a Unity euler angle from 0..360 into -180..180 so tilts both ways can be compared with
	/// min and max; for example 350 becomes -10, while 10 stays 10.
	/// </summary>
	static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }

	// ---- guide-hint ----

	static GameObject Hand(string name, Transform parent = null)
	{
		// Builds the hand hierarchy that the guide components look up by child name. UI_effhand
		// carries a looping "idle" clip so isPlaying can be checked, and UI_effhand_eff_01 is the
		// effect child that is switched on and off. A null parent leaves the hand at the scene
		// root.
		var hand = new GameObject(name);
		if (parent != null) hand.transform.parent = parent;
		var anim = Child("UI_effhand", hand.transform).AddComponent<Animation>();
		anim.clip = new AnimationClip("idle", 1f, WrapMode.Loop);
		anim.AddClip(anim.clip, "idle");
		Child("UI_effhand_eff_01", hand.transform);
		return hand;
	}

	[Fact]
	public void job_guide_hint()
	{
		Scene.Fresh();
		GameObject hand = Hand("Hand");
		Sound(hand, "hand_move");
		var point = new GameObject("Point");
		point.transform.position = new Vector3(3f, 1f, 0f);
		// handMoveTime and handHitDelayTime are both 0.5 s. The first 0.6 s run therefore ends
		// after the move but inside the delay, and the second run ends after the delay.
		var moveHand = Wired<MoveTouchHand>(hand, m => { m.pointAutoSelected = point.transform; m.GameController = new GameObject("GameController"); m.handMoveTime = 0.5f; m.handHitDelayTime = 0.5f; });
		// One frame runs before MoveHand so the component has woken and started before it is
		// driven directly.
		Engine.Step();
		moveHand.MoveHand();
		// While the hand travels, the effect child is expected to be off and the move sound to
		// have played at once.
		Assert.False(hand.transform.Find("UI_effhand_eff_01").gameObject.activeSelf);
		Assert.Contains("hand_move", Engine.SoundsPlayed);
		Engine.Run(0.6f);
		Assert.True(Vector3.Distance(point.transform.position, hand.transform.position) < 0.01f);
		Assert.True(hand.transform.Find("UI_effhand_eff_01").gameObject.activeSelf);
		Assert.True(hand.transform.Find("UI_effhand").GetComponent<Animation>().isPlaying);
		// After the hit delay the hand is expected to switch itself off, return to the world
		// origin and send EndAutoMoveHand to the GameController.
		Engine.Run(0.6f);
		Assert.False(hand.activeSelf);
		Assert.Equal(Vector3.zero, hand.transform.position);
		Assert.True(Scene.Logged("SendMessage EndAutoMoveHand"));
		Scene.NoErrors();

		// GuideController_Witch: the guide effect flies to its end point, comes back and switches off.
		Scene.Fresh();
		GameObject fly = Shown("GuideEffect");
		var end = new GameObject("GuideEnd");
		end.transform.position = new Vector3(2f, 0f, 0f);
		var guideObj = new GameObject("Guide");
		var particles = guideObj.AddComponent<ParticleEmitter>();
		particles.minEnergy = 1f; particles.maxEnergy = 2f;
		// Linear ease at speed 2 with one loop. After the first second the texture offset is still
		// zero, so the flight has not yet changed the material.
		Wired<GuideController_Witch>(guideObj, g => { g.animationObj = fly; g.GuideEndPos = end.transform; g.particleEff = particles; g.speed = 2f; g.easeType = iTween.EaseType.linear; g.loopCount = 1; });
		Engine.Run(1.0f);
		Assert.Equal(Vector2.zero, fly.renderer.sharedMaterial.GetTextureOffset("_MainTex"));
		float farthest = 0f;
		// The peak x is sampled frame by frame because the effect passes the end point at x = 2
		// and turns back, so a single reading at the end would miss it.
		for (int i = 0; i < 45; i++) { Engine.Step(); farthest = Math.Max(farthest, fly.transform.position.x); }
		Assert.True(farthest > 1.99f);
		Engine.Run(1.0f);
		Assert.False(guideObj.activeSelf);
		Assert.Equal(Vector3.zero, fly.transform.position);
		// Once the loop is done the object is expected to be inactive and back at the origin, with
		// the texture offset moved to (0.5, 0). The particle minEnergy must still be 1, the value
		// set above.
		Assert.Equal(new Vector2(0.5f, 0f), fly.renderer.sharedMaterial.GetTextureOffset("_MainTex"));
		Assert.Equal(1f, particles.minEnergy);
		Scene.NoErrors();
	}

	[Fact]
	public void guide_hint_rules()
	{
		// No GameController: the hand still hides and goes back, nothing is sent.
		Scene.Fresh();
		GameObject hand = Hand("Hand");
		var point = new GameObject("Point");
		point.transform.position = new Vector3(1f, 0f, 0f);
		// There is no GameController here. With 0.2 s for the move and 0.2 s for the delay, the
		// 0.6 s run covers the whole cycle.
		var moveHand = Wired<MoveTouchHand>(hand, m => { m.pointAutoSelected = point.transform; m.handMoveTime = 0.2f; m.handHitDelayTime = 0.2f; });
		Engine.Step();
		moveHand.MoveHand();
		Engine.Run(0.6f);
		Assert.False(hand.activeSelf);
		Assert.False(Scene.Logged("EndAutoMoveHand"));
		// SetTouchHand is called on an inactive hand and is expected to switch the effect child
		// back on.
		moveHand.SetTouchHand();
		Assert.True(hand.transform.Find("UI_effhand_eff_01").gameObject.activeSelf);
		Scene.NoErrors();

		// isStarting set in the scene: the guide effect does not start.
		Scene.Fresh();
		GameObject fly = Shown("GuideEffect");
		// A non-zero starting offset makes it visible if the effect touches the material at all.
		fly.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.25f, 0f));
		var guideObj = new GameObject("Guide");
		var particles = guideObj.AddComponent<ParticleEmitter>();
		// isStarting is set before the first frame. After 3 s the object stays active and the
		// offset stays 0.25, so nothing ran.
		Wired<GuideController_Witch>(guideObj, g => { g.animationObj = fly; g.GuideEndPos = new GameObject("End").transform; g.particleEff = particles; g.isStarting = true; });
		Engine.Run(3f);
		Assert.True(guideObj.activeSelf);
		Assert.Equal(new Vector2(0.25f, 0f), fly.renderer.sharedMaterial.GetTextureOffset("_MainTex"));
		Scene.NoErrors();
	}

	// ---- fx-item-feedback ----

	[Fact]
	public void job_fx_item_feedback()
	{
		Scene.Fresh();
		var item = new GameObject("Item");
		var hint = new GameObject("GuideHand");
		hint.SetActive(false);
		AudioSource zoomIn = Sound(item, "zoom_in");
		// The item is expected to grow to zoomInRate (2) and return to 1, twice, with one zoom_in
		// sound per loop. The guide hand starts inactive, and ActionStart is expected to show it.
		Wired<EffectZoomInOut_Sound>(item, z => { z.zoomInRate = 2f; z.zoomOutRate = 1f; z.playTime = 0.2f; z.easeType = iTween.EaseType.linear; z.bLoop = true; z.loopCount = 2; z.sndZoomIn = zoomIn; z.GuideHands = new[] { hint }; });
		Engine.Step();
		item.SendMessage("ActionStart");
		Assert.True(hint.activeSelf);
		float biggest = 0f;
		// The peak scale is sampled each frame because the item is back near 1 by the end of the
		// 40 frames.
		for (int i = 0; i < 40; i++) { Engine.Step(); biggest = Math.Max(biggest, item.transform.localScale.x); }
		Assert.True(biggest > 1.99f);
		Assert.Equal(1f, item.transform.localScale.x, 3);
		Assert.Equal(2, Engine.SoundsPlayed.Count(s => s == "zoom_in"));

		// ButtonDown presses the button down by downGapValue and lets it back up.
		var button = new GameObject("Button");
		Sound(button, "press");
		// The button should sink by downGapValue (-0.2 in y) over downTime, rise back to y 0, play
		// the press sound and log EndButtonUp.
		Wired<TouchDown_Button>(button, b => { b.downGapValue = new Vector3(0f, -0.2f, 0f); b.downTime = 0.1f; b.sndDown = button.GetComponent<AudioSource>(); });
		Engine.Step();
		button.SendMessage("ButtonDown");
		float lowest = 0f;
		for (int i = 0; i < 12; i++) { Engine.Step(); lowest = Math.Min(lowest, button.transform.position.y); }
		Assert.True(lowest < -0.199f);
		Assert.Equal(0f, button.transform.position.y, 3);
		Assert.Contains("press", Engine.SoundsPlayed);
		Assert.True(Scene.Logged("EndButtonUp"));

		// TriggerScaler pulses while something is inside its trigger and settles when it leaves.
		var pad = Scene.Box("Pad", new Vector3(5f, 0f, 0f));
		// The pad is a trigger at x 5. The ball gets a Rigidbody without gravity because Unity
		// sends trigger events only when one of the two colliders has a Rigidbody, and gravity
		// would pull it out of the pad.
		pad.GetComponent<BoxCollider>().isTrigger = true;
		var scaler = pad.AddComponent<TriggerScaler>();
		scaler.originScale = Vector3.one; scaler.toScale = new Vector3(1.5f, 1.5f, 1.5f);
		var ball = new GameObject("Ball");
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.transform.position = new Vector3(5f, 0f, 0f);
		// With the ball inside for 0.3 s the pad should be pulsing above its origin scale. Once
		// the ball is moved to x 20 the pad should settle exactly on originScale.
		Engine.Run(0.3f);
		Assert.True(pad.transform.localScale.x > 1.05f);
		ball.transform.position = new Vector3(20f, 0f, 0f);
		Engine.Run(0.3f);
		Assert.Equal(Vector3.one, pad.transform.localScale);
		Scene.NoErrors();
	}

	[Fact]
	public void fx_item_feedback_rules()
	{
		Scene.Fresh();
		var item = new GameObject("Item");
		AudioSource zoomIn = Sound(item, "zoom_in");
		AudioSource zoomOut = Sound(item, "zoom_out");
		// zoomOutRate 0.5 is the scale that both ActionStop and the shrink are expected to end on.
		// playTime 1 makes each phase long enough to interrupt.
		Wired<EffectZoomInOut_Sound>(item, z => { z.zoomInRate = 2f; z.zoomOutRate = 0.5f; z.playTime = 1f; z.bLoop = true; z.isPlayCheck = true; z.sndZoomIn = zoomIn; z.sndZoomOut = zoomOut; z.GuideHands = new GameObject[0]; });
		Engine.Step();
		// ActionStop halts a grow at once at minScale.
		item.SendMessage("ActionStartBig");
		Engine.Run(0.3f);
		item.SendMessage("ActionStop");
		Engine.Run(0.5f);
		// ActionStop is sent 0.3 s into a grow, and the scale is expected to be 0.5 rather than
		// somewhere between 1 and 2.
		Assert.Equal(0.5f, item.transform.localScale.x, 3);
		// ActionStartSmall sounds and shrinks to minScale.
		item.transform.localScale = Vector3.one;
		item.SendMessage("ActionStartSmall");
		Engine.Run(1.1f);
		Assert.Equal(0.5f, item.transform.localScale.x, 3);
		Assert.Contains("zoom_out", Engine.SoundsPlayed);
		// isPlayCheck: a looping grow does not restart zoom_in while it is still sounding.
		Engine.SoundsPlayed.Clear();
		// The new clip has 441000 samples at 44100 Hz, which is 10 s long. It keeps sounding
		// through the 2.5 s run, so with isPlayCheck the loop must not start zoom_in again.
		zoomIn.clip = AudioClip.Create("zoom_in", 441000, 1, 44100, false);
		item.SendMessage("ActionStart");
		Engine.Run(2.5f);
		Assert.Equal(1, Engine.SoundsPlayed.Count(s => s == "zoom_in"));
		// Stops the endless loop so it does not run into the button and pad checks below.
		item.SendMessage("ActionStop");

		// An unknown downDirection moves nothing.
		var button = new GameObject("Button");
		// No sndDown is set, and the downDirection string matches no direction, so after 0.3 s the
		// position must still be exactly zero.
		Wired<TouchDown_Button>(button, b => { b.downGapValue = new Vector3(0f, -0.2f, 0f); b.downTime = 0.1f; b.downDirection = "q"; });
		Engine.Step();
		button.SendMessage("ButtonDown");
		Engine.Run(0.3f);
		Assert.Equal(Vector3.zero, button.transform.position);

		// isActionStop: entering the trigger does not start the pulse.
		var pad = Scene.Box("Pad", new Vector3(5f, 0f, 0f));
		pad.GetComponent<BoxCollider>().isTrigger = true;
		var scaler = pad.AddComponent<TriggerScaler>();
		// isActionStop is set before any frame runs, so the ball's entry into the trigger already
		// finds the pulse disabled.
		scaler.originScale = Vector3.one; scaler.toScale = new Vector3(1.5f, 1.5f, 1.5f); scaler.isActionStop = true;
		var ball = new GameObject("Ball");
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.transform.position = new Vector3(5f, 0f, 0f);
		Engine.Run(0.3f);
		Assert.Equal(Vector3.one, pad.transform.localScale);
		Scene.NoErrors();
	}

	// ---- fx-spawn-pop ----

	[Fact]
	public void job_fx_spawn_pop()
	{
		Scene.Fresh();
		// All four components keep their default field values; only the timings they produce on
		// their own are checked.
		GameObject shake = Shown("Shake"); shake.AddComponent<figure_shake>();
		GameObject spring = Shown("Spring"); spring.AddComponent<itween_spring>();
		GameObject txt = Shown("Txt"); txt.AddComponent<itween_txt>();
		GameObject bubble = Shown("Bubble"); bubble.AddComponent<itween_bubblestick>();
		Engine.Run(0.55f);
		// At 0.55 s the spring's x scale and the bubble's y scale are expected at 0.04, and the
		// bubble's colour to be fully transparent.
		Assert.Equal(0.04f, spring.transform.localScale.x, 3);
		Assert.Equal(0.04f, bubble.transform.localScale.y, 3);
		Assert.Equal(0f, bubble.renderer.material.color.a, 2);
		Engine.Run(0.7f);
		// A destroyed UnityEngine.Object compares equal to null, so these checks show that shake
		// and spring destroyed their own objects by 1.25 s.
		Assert.True(shake == null);
		Assert.True(spring == null);
		Assert.True(txt != null && bubble != null);
		Engine.Run(2.5f);
		// At 3.75 s txt is expected to be squashed in x only (0.05, 1). By 4.35 s it is gone,
		// while bubble is never destroyed in this span.
		Assert.Equal(0.05f, txt.transform.localScale.x, 3);
		Assert.Equal(1f, txt.transform.localScale.y, 3);
		Engine.Run(0.6f);
		Assert.True(txt == null);
		Assert.True(bubble != null);
		Scene.NoErrors();
	}

	// ---- fx-smooth-shake ----

	[Fact]
	public void job_fx_smooth_shake()
	{
		Scene.Fresh();
		var rocket = new GameObject("Rocket");
		var cam = new GameObject("ShakeCamera");
		AudioSource snd = Sound(cam, "shake");
		// The rocket is turned about z by ±rotateValue (10 degrees), with a cycle of 0.2 s, for
		// two shakes, and the shake sound plays once at the start.
		Wired<Smooth_Shaker>(cam, s => { s.shaker = rocket; s.Axis = "z"; s.rotateValue = 10f; s.cycleTime = 0.2f; s.shakeCount = 2; s.sndShake = snd; s.GameController = new GameObject("GameController"); });
		Engine.Step();
		cam.SendMessage("ActionStartShaker");
		float most = 0f, least = 0f;
		// Signed is needed because a tilt of -10 degrees reads back from eulerAngles as 350.
		for (int i = 0; i < 45; i++) { Engine.Step(); float z = Signed(rocket.transform.eulerAngles.z); most = Math.Max(most, z); least = Math.Min(least, z); }
		Assert.Equal(10f, most, 1);
		Assert.Equal(-10f, least, 1);
		Assert.Equal(0f, Signed(rocket.transform.eulerAngles.z), 2);
		// This overload of Single requires exactly one "shake" entry in the sound list.
		Assert.Single(Engine.SoundsPlayed, "shake");

		// shake_ani_stop stops the blender's animation.
		var blender = new GameObject("Blender");
		var anim = blender.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("spin", 1f, WrapMode.Loop), "spin");
		anim.Play("spin");
		var stopper = new GameObject("Stopper");
		Wired<shake_ani_stop>(stopper, s => s.blender = blender);
		// No frame runs after wiring, so aniStop is expected to stop the blender's animation
		// synchronously.
		stopper.SendMessage("aniStop");
		Assert.False(anim.isPlaying);
		Scene.NoErrors();
	}

	[Fact]
	public void fx_smooth_shake_rules()
	{
		Scene.Fresh();
		var rocket = new GameObject("Rocket");
		var cam = new GameObject("ShakeCamera");
		AudioSource snd = Sound(cam, "shake");
		// shakeCount and GameController are left unset; the big shake below supplies its own count
		// and angle.
		var shaker = Wired<Smooth_Shaker>(cam, s => { s.shaker = rocket; s.Axis = "z"; s.rotateValue = 10f; s.cycleTime = 0.2f; s.sndShake = snd; });
		Engine.Step();
		// An endless big shake (count -1) until ActionStop_Big; a start meanwhile is ignored.
		shaker.ActionStartBigShaker(-1, 6f);
		Engine.Run(0.5f);
		cam.SendMessage("ActionStartShaker");
		Engine.Run(0.5f);
		Assert.Single(Engine.SoundsPlayed, "shake");
		float most = 0f;
		// The peak absolute tilt is sampled over 15 frames. It should match the big shake's 6
		// degrees, not rotateValue's 10.
		for (int i = 0; i < 15; i++) { Engine.Step(); most = Math.Max(most, Math.Abs(Signed(rocket.transform.eulerAngles.z))); }
		Assert.Equal(6f, most, 1);
		cam.SendMessage("ActionStop_Big");
		Engine.Run(0.5f);
		Assert.Equal(0f, Signed(rocket.transform.eulerAngles.z), 2);
		// After the stop the rocket rests at 0, and rotateValue still reads 10, so the big shake's
		// angle did not replace it.
		Assert.Equal(10f, shaker.rotateValue);
		// After the stop a new shake is accepted.
		cam.SendMessage("ActionStartShaker");
		// The first shake sound came from the big shake, so a second entry shows the new
		// ActionStartShaker was accepted after the stop.
		Assert.Equal(2, Engine.SoundsPlayed.Count(s => s == "shake"));
		Scene.NoErrors();
	}

	// ---- fx-blink ----

	[Fact]
	public void job_fx_blink()
	{
		Scene.Fresh();
		var a = new GameObject("A");
		var b = new GameObject("B");
		b.SetActive(false);
		// b starts inactive. Each 0.2 s cycle is expected to flip every item's active state, so a
		// and b alternate. After ActionCount (3) cycles, both end up active.
		var blink = Wired<FlickeringObject>(new GameObject("Blink"), f => { f.Item = new[] { a, b }; f.cycleTime = 0.2f; f.ActionCount = 3; });
		// Nothing changes before ActionStart_Flickering is called.
		Engine.Run(0.5f);
		Assert.True(a.activeSelf);
		blink.ActionStart_Flickering();
		Engine.Run(0.21f);
		Assert.False(a.activeSelf);
		Assert.True(b.activeSelf);
		Engine.Run(0.2f);
		Assert.True(a.activeSelf);
		Assert.False(b.activeSelf);
		Engine.Run(0.2f);
		// After the third cycle both items are expected on, and they stay on through the extra 0.6
		// s, so the blinking has stopped.
		Assert.True(a.activeSelf && b.activeSelf);
		Engine.Run(0.6f);
		Assert.True(a.activeSelf && b.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void fx_blink_empty_list_blinks_itself_endlessly()
	{
		Scene.Fresh();
		var self = new GameObject("Self");
		// With an empty Item list the component blinks its own object.
		var blink = Wired<FlickeringObject>(self, f => f.Item = new GameObject[0]);
		Engine.Step();
		blink.ActionStart_Flickering();
		Engine.Run(0.21f);
		Assert.False(self.activeSelf);
		// The object is reactivated from outside, and 0.21 s later it is expected off again, so
		// the blinking keeps going with no end count.
		self.SetActive(true);
		Engine.Run(0.21f);
		Assert.False(self.activeSelf);
		Scene.NoErrors();
	}

	// ---- quiz-timeover ----

	[Fact]
	public void job_quiz_timeover()
	{
		Scene.Fresh();
		var clock = new GameObject("TimeOverClock");
		clock.transform.position = new Vector3(0f, 2f, 0f);
		var warning = new GameObject("effWarning"); warning.SetActive(false);
		var warnSound = new GameObject("sndWarning"); warnSound.SetActive(false);
		// effWarning and sndWarning start inactive, and the timer is expected to turn them on. The
		// clock starts at y 2.
		var timer = Wired<ActiveTimeOverClock>(clock, t => { t.GameController = new GameObject("GameController"); t.effWarning = warning; t.sndWarning = warnSound; });
		Engine.Step();
		// With arguments 0.5 and 1, the clock is expected 0.3 lower (y 1.7) after 0.6 s, with both
		// warnings on. The warnings should be off 1.1 s later, and by another 0.6 s the clock
		// should be back at y 2, inactive, with "Start  TimeOver" logged.
		timer.ActiveTimerStart(0.5f, 1f);
		Engine.Run(0.6f);
		Assert.Equal(1.7f, clock.transform.position.y, 3);
		Assert.True(warning.activeSelf && warnSound.activeSelf);
		Engine.Run(1.1f);
		Assert.False(warning.activeSelf);
		Engine.Run(0.6f);
		Assert.False(clock.activeSelf);
		Assert.Equal(2f, clock.transform.position.y, 3);
		Assert.True(Scene.Logged("Start  TimeOver"));

		// Deactivated from outside before the time is up: it slides back and reports time-over.
		clock.SetActive(true);
		// Restarted with a 5 s second argument and stopped by DeactiveTimer after 0.3 s. It must
		// still slide back and log time-over a second time.
		timer.ActiveTimerStart(0.2f, 5f);
		Engine.Run(0.3f);
		timer.DeactiveTimer();
		Engine.Run(0.3f);
		Assert.False(clock.activeSelf);
		Assert.Equal(2f, clock.transform.position.y, 3);
		// Counting log lines keeps the first round's entry apart from this one.
		Assert.Equal(2, Engine.Log.Count(l => l.Contains("Start  TimeOver")));
		Scene.NoErrors();
	}

	[Fact]
	public void quiz_timeover_inactive_clock_sends_nothing()
	{
		Scene.Fresh();
		var clock = new GameObject("TimeOverClock");
		var timer = Wired<ActiveTimeOverClock>(clock, t => t.GameController = new GameObject("GameController"));
		Engine.Step();
		// The clock is deactivated before DeactiveTimer, so no slide runs and no time-over message
		// is sent.
		clock.SetActive(false);
		timer.DeactiveTimer();
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, clock.transform.position);
		Assert.False(Scene.Logged("Start  TimeOver"));
		Scene.NoErrors();
	}

	// ---- wait-dialog ----

	[Fact]
	public void job_wait_dialog()
	{
		Scene.Fresh();
		var dialog = new GameObject("Dialog_Wait");
		var player = new GameObject("WaitDialogPlayer");
		// waitTime 1. The dialog is hidden at 0.5 s and shown by 1.1 s.
		Wired<WaitDialogPlayer>(player, w => { w.Dialog_Wait = dialog; w.waitTime = 1f; });
		Engine.Run(0.5f);
		Assert.False(dialog.activeSelf);
		Engine.Run(0.6f);
		Assert.True(dialog.activeSelf);
		// timerStop pauses the count; timerStart counts again from zero.
		dialog.SetActive(false);
		player.SendMessage("timerStop");
		Engine.Run(2f);
		Assert.False(dialog.activeSelf);
		// 0.9 s after timerStart the dialog is still hidden, even though 2 s passed while stopped.
		// The count therefore restarted at zero instead of carrying the earlier time.
		player.SendMessage("timerStart");
		Engine.Run(0.9f);
		Assert.False(dialog.activeSelf);
		Engine.Run(0.2f);
		Assert.True(dialog.activeSelf);
		Scene.NoErrors();
	}

	// ---- space-warp ----

	[Fact]
	public void job_space_warp()
	{
		Scene.Fresh();
		var wall = new GameObject("wallSpace");
		var warp = new GameObject("effWarp");
		var smog = new GameObject("effSmog");
		var show = new GameObject("ShowSpaceWarp");
		// The field name GameContoller is used as the component declares it. Before ShowStartWarp
		// all three effects are expected inactive.
		Wired<ShowSpaceWarp>(show, w => { w.GameContoller = new GameObject("GameController"); w.wallSpace = wall; w.effWarp = warp; w.effSmog = smog; });
		Engine.Step();
		Assert.False(wall.activeSelf || warp.activeSelf || smog.activeSelf);
		// Smog is expected at once, the wall and warp by 1.1 s, and the wall still up at 4.1 s.
		// Wall and warp should be off again by 5.1 s.
		show.SendMessage("ShowStartWarp");
		Assert.True(smog.activeSelf);
		Engine.Run(1.1f);
		Assert.True(wall.activeSelf && warp.activeSelf);
		Engine.Run(3.0f);
		Assert.True(wall.activeSelf);
		Engine.Run(1.0f);
		Assert.False(wall.activeSelf || warp.activeSelf);

		// The camera flight: zoom out, warp with motion blur, remind scene, then back in to the quiz.
		var cam = new GameObject("WarpCamera");
		cam.AddComponent<Camera>();
		MotionBlur blur = cam.AddComponent<MotionBlur>();
		// Blur starts disabled so ShowStartWarp can be seen switching it on. The camera starts
		// exactly on zoomInPoint.
		blur.enabled = false;
		cam.transform.position = new Vector3(0f, 1f, -5f);
		var zoomIn = new GameObject("zoomInPoint"); zoomIn.transform.position = new Vector3(0f, 1f, -5f);
		var zoomOut = new GameObject("zoomOutPoint"); zoomOut.transform.position = new Vector3(0f, 3f, -15f);
		zoomOut.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
		var stars = new GameObject("effMotionBlurStart"); stars.SetActive(false);
		var starEnd = new GameObject("effMotionBlurEnd"); starEnd.SetActive(false);
		var remind = new GameObject("remindScene"); remind.SetActive(false);
		var remindEnd = new GameObject("remindScene_endCheck"); remindEnd.SetActive(false);
		var ufo = new GameObject("Ufo");
		var ufoQuiz = new GameObject("ufoQuizPoint"); ufoQuiz.transform.position = new Vector3(0f, -1f, 0f);
		var ufoBlur = new GameObject("ufoBlurPoint"); ufoBlur.transform.position = new Vector3(0f, 2f, 0f);
		var flight = new GameObject("CameraBlur");
		// moveTime and Blur_MoveTime are both 1 s. warpMaxCount 2 limits the warps to two
		// zoom-outs, the second of which is checked at the end.
		var cb = Wired<ShowSpaceWarp_CameraBlur>(flight, b => { b.moveCamera = cam; b.zoomInPoint = zoomIn.transform; b.zoomOutPoint = zoomOut.transform; b.motionBlur = cam; b.effMotionBlurStart = new[] { stars }; b.effMotionBlurEnd = starEnd; b.remindScene = remind; b.remindScene_endCheck = remindEnd; b.Ufo = ufo; b.ufoQuizPoint = ufoQuiz.transform; b.ufoBlurPoint = ufoBlur.transform; b.moveTime = 1f; b.Blur_MoveTime = 1f; b.warpMaxCount = 2; });
		Engine.Step();
		// Zoom-out run: the camera flies toward zoomOutPoint with motion blur at 0.92. Star
		// effects come on and warpCount becomes 1, then the camera comes back to z -5 and the
		// remind scene shows.
		flight.SendMessage("SetZoomOut");
		flight.SendMessage("ShowStartWarp");
		Assert.True(blur.enabled);
		Engine.Run(1.05f);
		Assert.True(Vector3.Distance(new Vector3(0f, 3f, -15f), cam.transform.position) < 0.5f);
		Assert.Equal(1, cb.warpCount);
		Assert.Equal(0.92f, blur.blurAmount, 3);
		Assert.True(stars.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal(-5f, cam.transform.position.z, 2);
		Assert.True(remind.activeSelf);
		Assert.False(stars.activeSelf);
		// GameObject.Find returns only active objects, so this line fails unless a spawned copy of
		// effMotionBlurEnd is active.
		Assert.True(GameObject.Find("effMotionBlurEnd(Clone)").activeSelf);
		// Switching on the end-check object stands in for the remind scene finishing. Two frames
		// later both are expected hidden and the camera placed at (0, 3, -10).
		remindEnd.SetActive(true);
		Engine.Step(2);
		Assert.False(remind.activeSelf || remindEnd.activeSelf);
		Assert.Equal(new Vector3(0f, 3f, -10f), cam.transform.position);
		// Zoom-in run: by 1.6 s the blur should be off and at 0, the camera on zoomInPoint and the
		// UFO on ufoQuizPoint.
		flight.SendMessage("SetZoomIn");
		flight.SendMessage("ShowStartWarp");
		Engine.Run(1.6f);
		Assert.False(blur.enabled);
		Assert.Equal(0f, blur.blurAmount);
		Assert.True(Vector3.Distance(zoomIn.transform.position, cam.transform.position) < 0.01f);
		Assert.True(Vector3.Distance(ufoQuiz.transform.position, ufo.transform.position) < 0.01f);
		// The last zoom-out reaches warpMaxCount: no more warp, the UFO waits at its warp point.
		flight.SendMessage("SetZoomOut");
		flight.SendMessage("ShowStartWarp");
		Engine.Run(1.1f);
		Assert.Equal(2, cb.warpCount);
		Assert.Equal(ufoBlur.transform.position, ufo.transform.position);
		Assert.False(remind.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void space_warp_without_controller_or_wall_runs_clean()
	{
		Scene.Fresh();
		var show = new GameObject("ShowSpaceWarp");
		// No fields are assigned. Running the full six-second sequence must log no error, even
		// with no controller and no effect objects.
		show.AddComponent<ShowSpaceWarp>();
		Engine.Step();
		show.SendMessage("ShowStartWarp");
		Engine.Run(6f);
		Scene.NoErrors();
	}

	// ---- auto-paint ----

	static Texture2D Filled(int w, int h, Func<int, int, Color> colour)
	{
		// Builds a w by h RGBA32 texture without mipmaps from a colour function of (x, y). Apply
		// is needed so the pixels written with SetPixel become the texture's contents.
		var t = new Texture2D(w, h, TextureFormat.RGBA32, false);
		for (int y = 0; y < h; y++) for (int x = 0; x < w; x++) t.SetPixel(x, y, colour(x, y));
		t.Apply();
		return t;
	}

	static AutoPainter Painter(out GameObject panel, out GameObject pen, out GameObject sound, Texture2D brush)
	{
		// An orthographic camera at z -10 with size 5 looks at the panel. The panel is scaled to 4
		// by 4 units, so it spans -2..2 in x and y, and its MeshCollider is what the pen's
		// position is tested against.
		var camObj = new GameObject("PaintCamera");
		camObj.transform.position = new Vector3(0f, 0f, -10f);
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5f;
		GameObject p = Shown("Panel");
		p.transform.localScale = new Vector3(4f, 4f, 1f);
		p.AddComponent<MeshCollider>();
		panel = p;
		pen = new GameObject("GuidePen");
		pen.transform.position = new Vector3(0f, 0f, -1f);
		// The lambda copies pn and snd because C# lambdas cannot capture out parameters.
		GameObject pn = pen;
		sound = new GameObject("paintingSound");
		sound.SetActive(false);
		GameObject snd = sound;
		// The base picture is 16 by 16 and fully clear, so any painted pixel shows up as non-zero
		// alpha.
		Texture2D picture = Filled(16, 16, (x, y) => Color.clear);
		return Wired<AutoPainter>(camObj, a => { a.objectToBePainted = new[] { p }; a.baseTexture_Tex = new[] { picture }; a.brushTexture = new[] { brush }; a.GuidePen = new[] { pn }; a.colour = new[] { Color.red, Color.blue }; a.paintingSound = snd; });
	}

	[Fact]
	public void job_auto_paint()
	{
		Scene.Fresh();
		GameObject panel, pen, sound;
		AutoPainter painter = Painter(out panel, out pen, out sound, Filled(4, 4, (x, y) => Color.white));
		Engine.Step();
		// With the pen at the panel centre (u = 0.5), the paint should land on pixel 8 of 16. The
		// guide pen is expected to switch the painting sound on.
		painter.SetGuideStart(0, 0, 0);
		painter.AcitveGuidePen(true, true);
		Assert.True(sound.activeSelf);
		Engine.Step();
		var painted = (Texture2D)panel.renderer.sharedMaterial.mainTexture;
		// The painted texture must be a new texture on the panel. The base texture keeps its clear
		// pixel, so painting never writes into baseTexture_Tex.
		Assert.NotSame(painter.baseTexture_Tex[0], painted);
		Color c = painted.GetPixel(8, 8);
		// Colour 0 is red, so the painted centre pixel is expected at 0.9 red with 0.9 alpha.
		Assert.Equal(0.9f, c.r, 2);
		Assert.Equal(0.9f, c.a, 2);
		Assert.Equal(0f, painter.baseTexture_Tex[0].GetPixel(8, 8).a);
		// Ending the guide switches the sound off, and after one more frame _count is expected to
		// read 16.
		painter.SetGuideEnd(true);
		Assert.False(sound.activeSelf);
		Engine.Step();
		Assert.Equal(16, painter._count);
		Scene.NoErrors();
	}

	[Fact]
	public void auto_paint_rules()
	{
		// Near the texture edge each written pixel takes its own brush pixel's colour.
		Scene.Fresh();
		GameObject panel, pen, sound;
		// Brush alpha rises by column, (x + 1) / 4, giving 0.25, 0.5, 0.75 and 1. The pen at x
		// -1.99 maps to u (-1.99 + 2) / 4 = 0.0025, which is pixel 0 of the 16-pixel texture.
		AutoPainter painter = Painter(out panel, out pen, out sound, Filled(4, 4, (x, y) => new Color(1f, 1f, 1f, (x + 1) / 4f)));
		pen.transform.position = new Vector3(-1.99f, 0f, -1f);
		Engine.Step();
		// The third argument 1 selects blue, which is why the checks below read the blue channel.
		painter.SetHintStart(0, 0, 1);
		Engine.Step();
		var painted = (Texture2D)panel.renderer.sharedMaterial.mainTexture;
		// 0.675 equals 0.9 × 0.75 and 0.9 equals 0.9 × 1, the alphas of brush columns 2 and 3.
		// Pixel 2 stays clear.
		Assert.True(Math.Abs(0.675f - painted.GetPixel(0, 8).b) < 0.01f);
		Assert.True(Math.Abs(0.9f - painted.GetPixel(1, 8).b) < 0.01f);
		Assert.Equal(0f, painted.GetPixel(2, 8).a);
		// SetHintEnd(false) is expected to deactivate the panel, and _count then reads 8.
		painter.SetHintEnd(false);
		Engine.Step();
		Assert.False(panel.activeSelf);
		Assert.Equal(8, painter._count);
		// An unknown colour falls back to colour 0; a pen over something else paints nothing.
		painter.ChangeColor(7);
		Assert.Equal(0, painter.colorIndex);
		Assert.True(Scene.Logged("No Color"));
		panel.SetActive(true);
		// The cover box sits at z -0.5, between the pen at z -1 and the panel. Pixel 12 (u = (1 +
		// 2) / 4 = 0.75) must therefore stay clear.
		Scene.Box("Cover", new Vector3(1f, 1f, -0.5f));
		pen.transform.position = new Vector3(1f, 1f, -1f);
		painter.SetHintStart(0, 0, 0);
		Engine.Step(2);
		Assert.Equal(0f, painted.GetPixel(12, 12).a);
		Scene.NoErrors();
	}

	// ---- webcam-photo ----

	[Fact]
	public void job_webcam_photo()
	{
		Scene.Fresh();
		// Of the two devices, the one added with true is expected to feed the monitor's live
		// texture, named "front".
		Engine.AddWebCam("back", false);
		Engine.AddWebCam("front", true);
		Camera cam = Scene.MainCamera();
		GameObject monitor = Shown("monitorQuad");
		GameObject pic = Shown("picQuad");
		pic.SetActive(false);
		GameObject button = Scene.Box("btn_Camera", new Vector3(3f, -3f, 0f));
		GameObject other = Scene.Box("Other", new Vector3(-3f, -3f, 0f));
		var capture = new GameObject("CaptureInWebCam");
		// delayTime 0.5. The photo should appear 0.6 s after the button is released, and
		// everything should shut down 0.6 s after that.
		Wired<CaptureInWebCam>(capture, c => { c.cam = cam; c.monitorQuad = monitor; c.picQuad = pic; c.btn_Camera = button; c.delayTime = 0.5f; });
		Engine.Step();
		var live = (WebCamTexture)monitor.renderer.material.mainTexture;
		Assert.True(live.isPlaying);
		Assert.Equal("front", live.deviceName);
		// A press elsewhere does nothing.
		Scene.Tap(other);
		Engine.Run(1f);
		Assert.True(button.activeSelf && monitor.activeSelf);
		// The button hides while the mouse is still held down. Only the release starts the
		// capture.
		Engine.MouseDown(Engine.ScreenPointOf(button));
		Engine.Step(3);
		Assert.False(button.activeSelf);
		Engine.MouseUp();
		Engine.Run(0.6f);
		Assert.False(monitor.activeSelf);
		Assert.True(pic.activeSelf);
		var photo = (Texture2D)pic.renderer.material.mainTexture;
		// The photo has the camera's pixel width, so it is taken from the rendered view.
		Assert.Equal(cam.pixelWidth, photo.width);
		Assert.True(capture.activeSelf);
		Engine.Run(0.6f);
		// After the second wait the webcam must have stopped and the capture object switched
		// itself off.
		Assert.False(live.isPlaying);
		Assert.False(capture.activeSelf);
		Scene.NoErrors();
	}

	// ---- persist-obj ----

	[Fact]
	public void job_persist_obj()
	{
		Scene.Fresh();
		// A level is loaded first so the level load further down counts as a real level change.
		Application.LoadLevel("Town");
		Engine.Step();
		GameObject bag = Shown("Bag", new Vector3(9f, 9f, 9f));
		var point = new GameObject("BagPoint");
		point.transform.position = new Vector3(1f, 2f, 3f);
		point.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		point.transform.localScale = new Vector3(2f, 2f, 2f);
		// The checker is expected to find both objects by name on its first frame and copy
		// BagPoint's position, rotation and scale onto Bag.
		var checker = Wired<Check_DontDestroyObject>(new GameObject("Checker"), c => { c.DontDestroyObjectName = "Bag"; c.MovePointName = "BagPoint"; });
		Engine.Step();
		Assert.Equal(point.transform.position, bag.transform.position);
		Assert.Equal(90f, bag.transform.eulerAngles.y, 2);
		Assert.Equal(new Vector3(2f, 2f, 2f), bag.transform.localScale);
		// A persistent copy survives the next level, where the point of that scene places it.
		checker.DontDestroyObjectName = "Backpack";
		// The original is expected to be deactivated and a new object named Backpack, tagged
		// DontDestroyObject, to exist.
		checker.CreateDonDestroyObject(bag);
		Assert.False(bag.activeSelf);
		GameObject kept = GameObject.Find("Backpack");
		Assert.Equal("DontDestroyObject", kept.tag);
		// The handler is registered before LoadLevel so that Point2 and the finder are created as
		// part of the new level.
		Engine.LevelLoaded += (i, n) =>
		{
			new GameObject("Point2").transform.position = new Vector3(5f, 0f, 0f);
			Wired<Find_DontDestroyObject>(new GameObject("Finder"), f => { f.DontDestroyObjectName = "Backpack"; f.MovePointName = "Point2"; });
		};
		Application.LoadLevel("Next");
		Engine.Step(2);
		// The original Bag is destroyed with the old level. The tagged copy survives, stays active
		// and is moved onto Point2 by the finder.
		Assert.True(bag == null);
		Assert.True(kept != null && kept.activeSelf);
		Assert.Equal(new Vector3(5f, 0f, 0f), kept.transform.position);
		Scene.NoErrors();
	}

	[Fact]
	public void persist_obj_missing_names_move_nothing()
	{
		Scene.Fresh();
		Application.LoadLevel("Town");
		Engine.Step();
		GameObject bag = Shown("Bag", new Vector3(9f, 9f, 9f));
		// The finder looks for a point that does not exist, and the checker looks for an object
		// that does not exist. Bag must stay where it was, and each missing name is logged with
		// "not Finded".
		Wired<Find_DontDestroyObject>(new GameObject("Finder"), f => { f.DontDestroyObjectName = "Bag"; f.MovePointName = "Nowhere"; });
		Wired<Check_DontDestroyObject>(new GameObject("Checker"), c => { c.DontDestroyObjectName = "Nothing"; c.MovePointName = "Bag"; });
		Engine.Step();
		Assert.Equal(new Vector3(9f, 9f, 9f), bag.transform.position);
		Assert.True(Scene.Logged("Nowhere not Finded"));
		Assert.True(Scene.Logged("Nothing not Finded"));
		Scene.NoErrors();
	}

	// ---- animal-wander ----

	[Fact]
	public void job_animal_wander()
	{
		Scene.Fresh();
		GameObject field = Shown("Field");
		field.transform.localScale = new Vector3(10f, 1f, 10f);
		var cow = new GameObject("Cow");
		Animator animator = cow.AddComponent<Animator>();
		// The field scaled 10 in x and z is the wandering boundary. With isMoveAbleYAxis off, y
		// must stay 0 on every frame.
		Wired<AnimalBehaviorAllowOverlap>(cow, a => { a.moveBoundary = field; a.speed = 4f; a.isMoveAbleYAxis = false; });
		// Wiring is expected to create an object named Cowpath with three children.
		Assert.Equal(3, GameObject.Find("Cowpath").transform.childCount);
		cow.SendMessage("MoveStart");
		// After MoveStart and three frames, the animator's Speed parameter is expected to equal
		// the speed field, 4.
		Engine.Step(3);
		Assert.Equal(4f, animator.GetFloat("Speed"));
		for (int i = 0; i < 90; i++)
		{
			Vector3 before = cow.transform.position;
			Engine.Step();
			Vector3 moved = cow.transform.position - before;
			Assert.Equal(0f, cow.transform.position.y);
			// Each frame the cow must stay within 6 units of the centre in x and z.
			Assert.True(Math.Abs(cow.transform.position.x) < 6f && Math.Abs(cow.transform.position.z) < 6f);
			// Every tenth frame, from the fifth, the facing is checked one frame after a clear
			// move (over 0.05). A dot product above 0.8 means it faces within about 37 degrees of
			// the move direction.
			if (i % 10 == 5 && moved.magnitude > 0.05f)
			{
				Engine.Step();
				Assert.True(Vector3.Dot(cow.transform.forward, moved.normalized) > 0.8f);
			}
		}
		// MovePause holds it, MoveResume goes on, MoveStop ends the walk.
		cow.SendMessage("MovePause");
		Vector3 held = cow.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(held, cow.transform.position);
		cow.SendMessage("MoveResume");
		Engine.Run(0.2f);
		Assert.NotEqual(held, cow.transform.position);
		// MoveStop must zero Speed at once. One frame later position and rotation must stay
		// frozen, unlike MovePause, which MoveResume can undo.
		cow.SendMessage("MoveStop");
		Assert.Equal(0f, animator.GetFloat("Speed"));
		Engine.Step();
		held = cow.transform.position;
		Quaternion facing = cow.transform.rotation;
		Engine.Run(0.5f);
		Assert.Equal(held, cow.transform.position);
		Assert.Equal(facing, cow.transform.rotation);
		Scene.NoErrors();
	}

	// ---- items-fly-in ----

	[Fact]
	public void job_items_fly_in()
	{
		Scene.Fresh();
		var items = Enumerable.Range(0, 3).Select(i => new GameObject("Item" + i)).ToArray();
		// The three points sit at x 1, 2 and 3 and y 2. Item i is expected to fly to point i.
		var points = Enumerable.Range(0, 3).Select(i => { var p = new GameObject("Point" + i); p.transform.position = new Vector3(i + 1, 2f, 0f); return p.transform; }).ToArray();
		var mover = new GameObject("MoveToItems");
		AudioSource snd = Sound(mover, "whoosh");
		Wired<MoveToItems>(mover, m => { m.Items = items; m.items_movePoint = points; m.sndMove = snd; });
		Engine.Step();
		// The items are hidden after the first frame. ActionStartMove is expected to show them all
		// at once and play the whoosh.
		Assert.All(items, it => Assert.False(it.activeSelf));
		mover.SendMessage("ActionStartMove");
		Assert.All(items, it => Assert.True(it.activeSelf));
		Assert.Contains("whoosh", Engine.SoundsPlayed);
		Engine.Run(0.5f);
		// At 0.5 s the first item has arrived but the third has not, and EndMoveItems is not yet
		// logged, so the arrivals are staggered. By 0.7 s all have arrived and it is logged.
		Assert.Equal(points[0].position, items[0].transform.position);
		Assert.NotEqual(points[2].position, items[2].transform.position);
		Assert.False(Scene.Logged("EndMoveItems"));
		Engine.Run(0.2f);
		for (int i = 0; i < 3; i++) Assert.Equal(points[i].position, items[i].transform.position);
		Assert.True(Scene.Logged("EndMoveItems"));
		Scene.NoErrors();
	}

	[Fact]
	public void items_fly_in_empty_lists_log_and_stop()
	{
		Scene.Fresh();
		var mover = new GameObject("MoveToItems");
		// Both arrays are empty. The start must log "Items are Null" and play no sound.
		Wired<MoveToItems>(mover, m => { m.Items = new GameObject[0]; m.items_movePoint = new Transform[0]; m.sndMove = Sound(mover, "whoosh"); });
		Engine.Step();
		mover.SendMessage("ActionStartMove");
		Assert.True(Scene.Logged("Items are Null"));
		Assert.Empty(Engine.SoundsPlayed);
		Scene.NoErrors();
	}

	// ---- shooter ----

	[Fact]
	public void job_shooter()
	{
		Scene.Fresh();
		Scene.MainCamera();
		var target = new GameObject("Target");
		target.transform.position = new Vector3(0f, 0f, 10f);
		var ball = new GameObject("Ball");
		ball.transform.position = new Vector3(0f, 1f, 0f);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.SetActive(false);
		var machine = new GameObject("ShootingMachine");
		// The machine is expected to turn toward lookTarget on its first frame, which faces +z
		// here. Shots need DebugMode, and the ball template stays inactive.
		var shooter = Wired<ShootingMachine>(machine, s => { s.shootObject = new[] { ball }; s.force = 500f; s.lookTarget = target.transform; s.tourque = new Vector3(1f, 1f, 1f); s.DebugMode = true; });
		Engine.Step();
		Assert.True(Vector3.Distance(Vector3.forward, machine.transform.forward) < 0.01f);
		// A click clones the template as Ball(Clone) with gravity on. The clone should be pushed
		// forward by the force and fall below its start height within 0.3 s.
		Engine.Click(new Vector2(100f, 100f));
		GameObject shot = GameObject.Find("Ball(Clone)");
		Assert.True(shot.rigidbody.useGravity);
		Engine.Run(0.3f);
		Assert.True(shot.transform.position.z > 0.5f);
		Assert.True(shot.transform.position.y < 1f);
		Assert.False(ball.activeSelf);
		// Without DebugMode a press shoots nothing.
		shooter.DebugMode = false;
		Engine.Click(new Vector2(100f, 100f));
		// Only one active Rigidbody may exist, the earlier clone, so the click without DebugMode
		// spawned nothing.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>(), r => r.gameObject.activeInHierarchy);
		Scene.NoErrors();
	}

	// ---- kite-line ----

	[Fact]
	public void job_kite_line()
	{
		Scene.Fresh();
		var hand = new GameObject("Hand"); hand.transform.position = new Vector3(0f, 0f, 0f);
		var middle = new GameObject("Middle"); middle.transform.position = new Vector3(1f, 2f, 0f);
		var kite = new GameObject("Kite"); kite.transform.position = new Vector3(3f, 5f, 0f);
		var line = new Material(Shader.Find("Diffuse"));
		var creator = new GameObject("KiteLine");
		// The creator is expected to add a LineRenderer with three points, width 0.01 and the
		// given material, drawn through hand, middle and kite.
		Wired<KiteLineRendererCreator>(creator, k => { k.startTransform = hand.transform; k.middleTransform = middle.transform; k.endTransform = kite.transform; k.lineMaterial = line; });
		Engine.Step();
		LineRenderer lr = creator.GetComponent<LineRenderer>();
		Assert.Equal(3, lr.positionCount);
		Assert.Equal(0.01f, lr.startWidth);
		Assert.Same(line, lr.sharedMaterial);
		Assert.Equal(middle.transform.position, lr.GetPosition(1));
		// The kite is moved after the first frame. One frame later the end point must follow, so
		// the positions are refreshed every frame.
		kite.transform.position = new Vector3(4f, 6f, 1f);
		Engine.Step();
		Assert.Equal(hand.transform.position, lr.GetPosition(0));
		Assert.Equal(kite.transform.position, lr.GetPosition(2));
		Scene.NoErrors();
	}

	// ---- witch-tap1 / witch-tapN ----

	static int Count(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Count(t => t.name == name); }

	// The one-target game on the camera object, with its children found by name as in the scene.
	static WitchOneTouchController OneTouch(out GameObject item, out GameObject[] dialogs, float nextWait = 10f)
	{
		Camera cam = Scene.MainCamera();
		GameObject root = cam.gameObject;
		// The target's collider starts disabled, and taps on it are expected to work only after
		// GameStart.
		item = Scene.Box("CheckBox", Vector3.zero, root.transform);
		item.GetComponent<BoxCollider>().enabled = false;
		Hand("UI_effhand_touch", root.transform);
		Child("Dora_Touch_Wait_eff_big", root.transform);
		// The star effect at (1, 1, 0) is cloned at that same position when the target is hit.
		Child("eff_starstamp_scale", root.transform, new Vector3(1f, 1f, 0f));
		// The auto-select point is built like a hand but not parented, and it sits at the target's
		// position.
		GameObject point = Hand("pointAutoSelected");
		point.transform.position = Vector3.zero;
		// Dialog slots: 0 Start, 1 TouchWait, 2 Success, 3 Wait01, 5 GameEnd, with slot 4 left
		// null. The default NEXT_WAITTIME of 10 s keeps the idle hint from firing during the main
		// round.
		GameObject[] d = { Hidden("DlgStart"), Hidden("DlgTouchWait"), Hidden("DlgSuccess"), Hidden("DlgWait01"), null, Hidden("DlgGameEnd") };
		dialogs = d;
		return Wired<WitchOneTouchController>(root, w => { w.DialogData = d; w.pointAutoSelected = point.transform; w.NEXT_WAITTIME = nextWait; w.handMoveTime = 0.5f; });
	}

	[Fact]
	public void job_witch_tap1()
	{
		Scene.Fresh();
		GameObject item; GameObject[] dialogs;
		WitchOneTouchController witch = OneTouch(out item, out dialogs);
		Engine.Step();
		// GameStart is expected to show the Start dialog and tag the target TargetPoint.
		witch.SendMessage("GameStart");
		Assert.True(dialogs[0].activeSelf);
		Assert.Equal("TargetPoint", item.tag);
		// Closing a dialog by deactivating it moves the round on: TouchWait appears after one
		// frame, and closing that shows the hand and the wait effect.
		dialogs[0].SetActive(false);
		Engine.Step();
		Assert.True(dialogs[1].activeSelf);
		dialogs[1].SetActive(false);
		Engine.Run(0.1f);
		Assert.True(witch.EffHandTouch.activeSelf && witch.EffTouchWait.activeSelf);
		// One tap is expected to spawn a single star, disable the target's collider and hide the
		// hand.
		Scene.Tap(item);
		Assert.Equal(1, Count("eff_starstamp_scale(Clone)"));
		Assert.Equal(new Vector3(1f, 1f, 0f), GameObject.Find("eff_starstamp_scale(Clone)").transform.position);
		Assert.False(item.GetComponent<BoxCollider>().enabled);
		Assert.False(witch.EffHandTouch.activeSelf);
		Engine.Run(0.9f);
		Assert.True(dialogs[2].activeSelf);
		// Closing the Success dialog leads to the GameEnd dialog and the GameEnd scene type.
		dialogs[2].SetActive(false);
		Engine.Run(0.2f);
		Assert.True(dialogs[5].activeSelf);
		Assert.Equal(WitchOneTouchController.SCENE_TYPE.GameEnd, witch.sceneType);
		Scene.NoErrors();

		// WitchTouchController: the same round without the TouchWait step.
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject target = Scene.Box("CheckBox", Vector3.zero, cam.transform);
		Hand("UI_effhand_touch", cam.transform);
		Child("Dora_Touch_Wait_eff_big", cam.transform);
		Child("eff_starstamp_scale", cam.transform);
		// This controller uses five slots: 0 Start, 1 Success, 4 GameEnd. After the Start dialog
		// closes it goes straight to waiting for a tap.
		GameObject[] d = { Hidden("DlgStart"), Hidden("DlgSuccess"), null, null, Hidden("DlgGameEnd") };
		var touch = Wired<WitchTouchController>(cam.gameObject, w => w.DialogData = d);
		Engine.Step();
		touch.SendMessage("GameStart");
		d[0].SetActive(false);
		Engine.Run(0.1f);
		Scene.Tap(target);
		Engine.Run(0.9f);
		d[1].SetActive(false);
		Engine.Run(0.2f);
		Assert.True(d[4].activeSelf);
		Assert.Equal(1, Count("eff_starstamp_scale(Clone)"));
		Scene.NoErrors();
	}

	[Fact]
	public void witch_tap1_rules()
	{
		Scene.Fresh();
		GameObject item; GameObject[] dialogs;
		// NEXT_WAITTIME is 1 s here so the idle hint starts within the test.
		WitchOneTouchController witch = OneTouch(out item, out dialogs, 1f);
		GameObject rock = Scene.Box("Rock", new Vector3(-3f, 0f, 0f));
		Engine.Step();
		witch.SendMessage("GameStart");
		// Input is still off during the Start dialog.
		Scene.Tap(item);
		Assert.Equal(0, Count("eff_starstamp_scale(Clone)"));
		dialogs[0].SetActive(false);
		Engine.Step();
		dialogs[1].SetActive(false);
		Engine.Run(0.1f);
		// An untagged object is only remembered; a paused game ignores taps.
		Scene.Tap(rock);
		Assert.Same(rock, witch.hitObject);
		// timeScale is restored right after the tap so the timed runs below still advance.
		Time.timeScale = 0f;
		Scene.Tap(item);
		Time.timeScale = 1f;
		Assert.Equal(0, Count("eff_starstamp_scale(Clone)"));
		// Idle: the Wait01 hint shows, then AutoWait01 (no dialog) moves the hand, which selects the target once.
		Engine.Run(1.2f);
		Assert.True(dialogs[3].activeSelf);
		Assert.True(witch.EffHandTouch.activeSelf);
		Engine.Run(1.5f);
		Assert.Equal(1, Count("eff_starstamp_scale(Clone)"));
		Assert.False(witch.EffHandTouch.activeSelf);
		Engine.Run(1f);
		Assert.True(dialogs[2].activeSelf);
		// Even after the automatic selection and the Success dialog, there is still only one star,
		// so the target was selected once.
		Assert.Equal(1, Count("eff_starstamp_scale(Clone)"));
		Scene.NoErrors();
	}

	static WitchMultiTouchController MultiTouch(out GameObject[] items, out GameObject[] dialogs, int successMax, float nextWait = 10f)
	{
		Camera cam = Scene.MainCamera();
		GameObject root = cam.gameObject;
		var its = new GameObject[2];
		var waits = new GameObject[2];
		var stars = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Two targets sit at x -2 and 2. Each has its own wait effect child and a star one
			// unit above it.
			its[i] = Scene.Box("CheckBox_" + i, new Vector3(i * 4f - 2f, 0f, 0f), root.transform);
			waits[i] = Child("Dora_Touch_Wait_eff_scale", its[i].transform);
			stars[i] = Child("eff_starstamp_scale", its[i].transform, its[i].transform.position + Vector3.up);
		}
		items = its;
		Hand("UI_effhand_touch", root.transform);
		// Dialog slots used: 0 Start, 2 Success, 5 GameEnd. GameCamera repeats the one camera once
		// for each success that is needed.
		GameObject[] d = { Hidden("DlgStart"), null, Hidden("DlgSuccess"), null, null, Hidden("DlgGameEnd") };
		dialogs = d;
		GameObject point = Hand("pointAutoSelected");
		return Wired<WitchMultiTouchController>(root, w => { w.DialogData = d; w.SUCCESS_MAX = successMax; w.touchItems = its; w.GameCamera = Enumerable.Repeat(cam, successMax).ToArray(); w.pointAutoSelected = point.transform; w.NEXT_WAITTIME = nextWait; w.EffTouchWait = waits; w.effectSelected = stars; });
	}

	[Fact]
	public void job_witch_tapN()
	{
		Scene.Fresh();
		GameObject[] items; GameObject[] dialogs;
		WitchMultiTouchController witch = MultiTouch(out items, out dialogs, 2);
		Engine.Step();
		witch.SendMessage("GameStart");
		Assert.True(dialogs[0].activeSelf);
		dialogs[0].SetActive(false);
		Engine.Run(0.1f);
		// Both targets' wait effects show at first. After a success, only the untouched target
		// keeps its wait effect.
		Assert.True(witch.EffTouchWait[0].activeSelf && witch.EffTouchWait[1].activeSelf);
		Scene.Tap(items[0]);
		Assert.Equal(1, Count("eff_starstamp_scale(Clone)"));
		Engine.Run(0.9f);
		Assert.True(dialogs[2].activeSelf);
		dialogs[2].SetActive(false);
		Engine.Run(0.1f);
		Assert.Equal(1, witch.successCount);
		Assert.False(witch.EffTouchWait[0].activeSelf);
		Assert.True(witch.EffTouchWait[1].activeSelf);
		// The target already found does not count again.
		Scene.Tap(items[0]);
		Assert.Equal(1, Count("eff_starstamp_scale(Clone)"));
		Scene.Tap(items[1]);
		Assert.Equal(2, Count("eff_starstamp_scale(Clone)"));
		Engine.Run(0.9f);
		dialogs[2].SetActive(false);
		Engine.Run(0.2f);
		Assert.True(dialogs[5].activeSelf);
		Assert.Equal(WitchMultiTouchController.SCENE_TYPE.GameEnd, witch.sceneType);
		Scene.NoErrors();
	}

	[Fact]
	public void witch_tapN_auto_hint_and_nothing_left()
	{
		// SUCCESS_MAX 3 with two targets: the idle hint picks the untouched one, then finds none left.
		Scene.Fresh();
		GameObject[] items; GameObject[] dialogs;
		// Three successes are required but there are only two targets, so after both are found the
		// automatic hint has nothing left to pick.
		WitchMultiTouchController witch = MultiTouch(out items, out dialogs, 3, 1f);
		Engine.Step();
		witch.SendMessage("GameStart");
		dialogs[0].SetActive(false);
		Engine.Run(0.1f);
		// Target 1 is tapped by hand, which leaves target 0 as the only one untouched.
		Scene.Tap(items[1]);
		Engine.Run(0.9f);
		dialogs[2].SetActive(false);
		// Idle 1 s, then the hand moves (1 s) and rests on the target (1 s) before it selects.
		Engine.Run(1.3f);
		Assert.True(witch.EffHandTouch.activeSelf);
		Assert.False(witch.isTouched[0]);
		Engine.Run(2f);
		// The automatic pick marks target 0 touched and sets selectIndex to it.
		Assert.True(witch.isTouched[0]);
		Assert.Equal(0, witch.selectIndex);
		Engine.Run(0.9f);
		dialogs[2].SetActive(false);
		// The next idle hint shows the auto-select point again. With both targets touched it logs
		// "TargetPoint Index is Nothing", sets selectIndex to -1 and adds no third star.
		Engine.Run(2.5f);
		Assert.True(witch.pointAutoSelected.gameObject.activeSelf);
		Engine.Run(0.8f);
		Assert.True(Scene.Logged("TargetPoint Index is Nothing"));
		Assert.Equal(-1, witch.selectIndex);
		Assert.Equal(2, Count("eff_starstamp_scale(Clone)"));
		Scene.NoErrors();
	}

	// ---- input-helpers ----

	// myTouchController has no subclass in the tree; this one only records its hooks and TouchAndDrag's answers.
	class DragRecorder : myTouchController
	{
		/// <summary>
		/// Each field holds the last object passed to its hook. The counters count drag calls and
		/// frames in which TouchAndDrag reports a down, a held drag or an up.
		/// </summary>
		public GameObject began, released, dropped;
		public int drags, downs, helds, ups, dragDirection;
		public override void touchBegan(GameObject t) { began = t; }
		public override void touchRelease(GameObject t) { released = t; }
		public override void dragAndDropAction(GameObject t) { dropped = t; }
		public override void drag(GameObject t) { drags++; dragDirection = isDirection; }
		public override void update()
		{
			if (TouchAndDrag.IsTouchDown()) downs++;
			if (TouchAndDrag.IsTouchDrag()) helds++;
			if (TouchAndDrag.IsTouchUp()) ups++;
		}
	}

	[Fact]
	public void job_input_helpers()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject piece = Scene.Box("Piece", Vector3.zero);
		GameObject slot = Scene.Box("Slot", new Vector3(3f, 0f, 1f));
		// Only objects named in touchTargetNameList can be picked. ObjDragMode makes the picked
		// object follow the pointer.
		var input = Wired<DragRecorder>(new GameObject("Touch"), t => { t.targetCamera = cam; t.touchTargetNameList = new[] { "Piece" }; t.touchEnable = true; t.ObjDragMode = true; });
		Engine.Step();
		Engine.MouseDown(Engine.ScreenPointOf(piece));
		Engine.Step();
		Assert.Same(piece, input.began);
		// The slot is at z 1, but the piece must reach x 3 while keeping its own z of 0.
		Engine.MouseMove(Engine.ScreenPointOf(slot));
		Engine.Step(3);
		Assert.Equal(2, input.dragDirection);
		Assert.Equal(3f, piece.transform.position.x, 2);
		Assert.Equal(0f, piece.transform.position.z, 3);
		Assert.True(input.drags > 0);
		Engine.MouseUp();
		Engine.Step();
		// On release the object under the pointer is reported as the drop target and the dragged
		// piece as released. touchTarget is cleared.
		Assert.Same(slot, input.dropped);
		Assert.Same(piece, input.released);
		Assert.Null(input.touchTarget);
		// The piece's collider is off right after the drop and back on within 0.15 s.
		Assert.False(piece.collider.enabled);
		Engine.Run(0.15f);
		Assert.True(piece.collider.enabled);
		// Over the whole gesture there is exactly one down and one up, with at least three held
		// frames between them.
		Assert.Equal(1, input.downs);
		Assert.True(input.helds >= 3);
		Assert.Equal(1, input.ups);
		Scene.NoErrors();
	}

	[Fact]
	public void input_helpers_unlisted_or_disabled_does_nothing()
	{
		Scene.Fresh();
		Camera cam = Scene.MainCamera();
		GameObject rock = Scene.Box("Rock", Vector3.zero);
		GameObject piece = Scene.Box("Piece", new Vector3(-3f, 0f, 0f));
		var input = Wired<DragRecorder>(new GameObject("Touch"), t => { t.targetCamera = cam; t.touchTargetNameList = new[] { "Piece" }; t.touchEnable = true; t.ObjDragMode = true; });
		Engine.Step();
		// Rock is not in the name list, so dragging it must neither call touchBegan nor move it.
		Engine.Drag(Engine.ScreenPointOf(rock), new Vector2(900f, 300f));
		Assert.Null(input.began);
		Assert.Equal(Vector3.zero, rock.transform.position);
		// With touchEnable off, even a listed object must be ignored.
		input.touchEnable = false;
		Engine.Drag(Engine.ScreenPointOf(piece), new Vector2(900f, 300f));
		Assert.Null(input.began);
		Assert.Equal(new Vector3(-3f, 0f, 0f), piece.transform.position);
		Scene.NoErrors();
	}

	// ---- agent-walk ----

	static SimpleAgent_SOLVEREL Walker(out GameObject dora, out GameObject tree, out GameObject[] cameras, out GameObject ground)
	{
		Camera cam = Scene.MainCamera();
		// The camera looks straight down from y 20 with size 10, so screen taps map onto the
		// ground plane. The ground box is 30 by 30 units.
		cam.transform.position = new Vector3(0f, 20f, 0f);
		cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		cam.orthographicSize = 10f;
		ground = Scene.Box("Ground", new Vector3(0f, -0.5f, 0f));
		ground.transform.localScale = new Vector3(30f, 1f, 30f);
		tree = Scene.Box("Tree1", new Vector3(4f, 0.5f, 4f));
		// The tree carries the CollisionBox tag and is listed in the manager's TreeObjs. Reaching
		// it is expected to make the manager show CS_Camera1.
		tree.tag = "CollisionBox";
		GameObject[] cams = { Hidden("CS_Camera0"), Hidden("CS_Camera1") };
		cameras = cams;
		GameObject t = tree;
		var managerObj = new GameObject("GameManager");
		Wired<EP213_C1_Game02_GameManager>(managerObj, m => { m.TreeObjs = new[] { t }; m.CS_CameraMove = cams; });
		dora = new GameObject("Dora");
		dora.AddComponent<NavMeshAgent>();
		dora.AddComponent<Animator>();
		dora.AddComponent<ActorChar>();
		var marker = new GameObject("TapMarker");
		// The marker template is parked far below the ground. Each tap places a copy of it.
		marker.transform.position = new Vector3(0f, -50f, 0f);
		AudioSource snd = Sound(dora, "tap");
		return Wired<SimpleAgent_SOLVEREL>(dora, a => { a.particle = marker; a.touchSound = snd; a.ReciveMessageTarget = managerObj; });
	}

	[Fact]
	public void job_agent_walk()
	{
		Scene.Fresh();
		GameObject dora, tree, ground; GameObject[] cameras;
		Walker(out dora, out tree, out cameras, out ground);
		Engine.Step();
		// Tapping the tree is expected to place the marker copy at (4, 1, 4), play the tap sound
		// and disable ActorChar while walking.
		Scene.Tap(tree);
		GameObject marker = GameObject.Find("TapMarker(Clone)");
		Assert.Equal(new Vector3(4f, 1f, 4f), marker.transform.position);
		Assert.Contains("tap", Engine.SoundsPlayed);
		Assert.False(dora.GetComponent<ActorChar>().enabled);
		Engine.Run(0.5f);
		Assert.True(dora.GetComponent<Animator>().GetFloat("Speed") > 1f);
		// Half a second in, Speed is above 1 and Dora faces the diagonal toward the tree.
		Assert.True(Vector3.Dot(dora.transform.forward, new Vector3(1f, 0f, 1f).normalized) > 0.99f);
		Engine.Run(2.5f);
		// On arrival at the tree's ground point, Speed is 0, the marker copy is destroyed,
		// ActorChar is re-enabled and CS_Camera1 is shown.
		Assert.True(Vector3.Distance(new Vector3(4f, 0f, 4f), dora.transform.position) < 0.01f);
		Assert.Equal(0f, dora.GetComponent<Animator>().GetFloat("Speed"));
		Assert.True(marker == null);
		Assert.True(dora.GetComponent<ActorChar>().enabled);
		Assert.True(cameras[1].activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void agent_walk_rules()
	{
		Scene.Fresh();
		GameObject dora, tree, ground; GameObject[] cameras;
		SimpleAgent_SOLVEREL agent = Walker(out dora, out tree, out cameras, out ground);
		Engine.Step();
		// Paused or touch disabled: the tap is ignored.
		Time.timeScale = 0f;
		Scene.Tap(tree);
		Time.timeScale = 1f;
		agent.isTouchEnable = false;
		Scene.Tap(tree);
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, dora.transform.position);
		Assert.Empty(Engine.SoundsPlayed);
		// A tap on the plain ground walks there, with no target and no message.
		agent.isTouchEnable = true;
		// The click is 100 pixels right of x 512. With the camera looking down it lands on plain
		// ground at positive x: Dora walks there, target stays null and no camera is switched.
		Engine.Click(new Vector2(512f + 100f, 384f));
		Engine.Run(2f);
		Assert.True(dora.transform.position.x > 1f);
		Assert.Null(agent.target);
		Assert.False(cameras[1].activeSelf);
		Scene.NoErrors();
	}

	// ---- idle-action ----

	[Fact]
	public void job_idle_action()
	{
		Scene.Fresh();
		var balloon = new GameObject("Balloon");
		balloon.transform.position = new Vector3(0f, 1f, 0f);
		var dora = new GameObject("Dora");
		Animator animator = dora.AddComponent<Animator>();
		// The controller only needs a clip named Action. The Action bool and ActionType float are
		// the parameters read below.
		animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip("Action", 1f) } };
		dora.AddComponent<ActorChar>();
		var sparkle = Hidden("Sparkle");
		var sounds = new GameObject("Sounds");
		AudioSource cheer = Sound(sounds, "cheer");
		AudioSource pop = Sound(new GameObject("Pop"), "pop");
		var holder = new GameObject("ActiveIdleItem");
		// actionIdex 2 is expected to become the ActionType value. Each of the actionCount (2)
		// rounds plays cheer at 0.2 s and pop at 0.5 s, with a sparkle copy for each sound.
		Wired<ActiveIdleItem>(holder, a => { a.item = balloon; a.actionItem = dora; a.actionIdex = 2; a.actionCount = 2; a.sndActions = new[] { cheer, pop }; a.soundDelayTimes = new[] { 0.2f, 0.5f }; a.effItem = sparkle; a.moveY = 0.2f; });
		Engine.Step();
		// The idle start sets Action with ActionType 0 and bobs the balloon by moveY (0.2) around
		// y 1.
		holder.SendMessage("ActiveIdleStart");
		Assert.True(animator.GetBool("Action"));
		Assert.Equal(0f, animator.GetFloat("ActionType"));
		float top = 0f, bottom = 2f;
		for (int i = 0; i < 95; i++) { Engine.Step(); top = Math.Max(top, balloon.transform.position.y); bottom = Math.Min(bottom, balloon.transform.position.y); }
		Assert.True(top > 1.19f && top < 1.22f);
		Assert.True(bottom < 0.81f);
		// Ending the idle puts the balloon back at exactly y 1 after one frame.
		holder.SendMessage("ActiveIdleEnd");
		Engine.Step();
		Assert.Equal(1f, balloon.transform.position.y);
		// The action: each sound at its time with a sparkle, then once the actor is idle again, once more.
		holder.SendMessage("ActiveActionStart");
		Assert.Equal(2f, animator.GetFloat("ActionType"));
		Engine.Run(0.3f);
		Assert.Equal(new[] { "cheer" }, Engine.SoundsPlayed);
		Assert.Equal(1, Count("Sparkle(Clone)"));
		Engine.Run(0.3f);
		Assert.Equal(new[] { "cheer", "pop" }, Engine.SoundsPlayed);
		// The second round plays the same two sounds again, giving four sounds and four sparkles,
		// and the balloon stays at y 1.
		Engine.Run(1.2f);
		Assert.Equal(new[] { "cheer", "pop", "cheer", "pop" }, Engine.SoundsPlayed);
		Assert.Equal(4, Count("Sparkle(Clone)"));
		Assert.Equal(1f, balloon.transform.position.y);
		Scene.NoErrors();
	}

	[Fact]
	public void idle_action_without_actor_logs()
	{
		Scene.Fresh();
		var holder = new GameObject("ActiveIdleItem");
		// No fields are set. ActiveActionStart must log that it has no actor, and the idle bob
		// must still run, raising the holder itself.
		holder.AddComponent<ActiveIdleItem>();
		Engine.Step();
		holder.SendMessage("ActiveActionStart");
		holder.SendMessage("ActiveIdleStart");
		Engine.Run(0.5f);
		Assert.True(Scene.Logged("ActiveActionStart :: ActiveIdleItem is Null"));
		Assert.True(holder.transform.position.y > 0.05f);
		Scene.NoErrors();
	}
}

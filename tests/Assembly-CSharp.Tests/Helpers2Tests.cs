// Issue 7: reusable input, hint and effect helpers (2), each run from its entry class as a scene would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Helpers2Tests
{
	// Adds a component to an inactive object, wires it as the scene file would, then wakes it.
	static T Wired<T>(GameObject go, Action<T> wire) where T : Component
	{
		bool was = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		wire(c);
		go.SetActive(was);
		return c;
	}

	static GameObject Child(string name, Transform parent, Vector3 pos = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		s.clip = AudioClip.Create(clip, 4410, 1, 44100, false);
		return s;
	}

	static GameObject Shown(string name, Vector3 pos = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse")) { color = Color.white };
		return go;
	}

	static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }

	// ---- guide-hint ----

	static GameObject Hand(string name, Transform parent = null)
	{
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
		var moveHand = Wired<MoveTouchHand>(hand, m => { m.pointAutoSelected = point.transform; m.GameController = new GameObject("GameController"); m.handMoveTime = 0.5f; m.handHitDelayTime = 0.5f; });
		Engine.Step();
		moveHand.MoveHand();
		Assert.False(hand.transform.Find("UI_effhand_eff_01").gameObject.activeSelf);
		Assert.Contains("hand_move", Engine.SoundsPlayed);
		Engine.Run(0.6f);
		Assert.True(Vector3.Distance(point.transform.position, hand.transform.position) < 0.01f);
		Assert.True(hand.transform.Find("UI_effhand_eff_01").gameObject.activeSelf);
		Assert.True(hand.transform.Find("UI_effhand").GetComponent<Animation>().isPlaying);
		Engine.Run(0.6f);
		Assert.False(hand.activeSelf);
		Assert.Equal(Vector3.zero, hand.transform.position);
		Scene.NoErrors();

		// GuideController_Witch: the guide effect flies to its end point, comes back and switches off.
		Scene.Fresh();
		GameObject fly = Shown("GuideEffect");
		var end = new GameObject("GuideEnd");
		end.transform.position = new Vector3(2f, 0f, 0f);
		var guideObj = new GameObject("Guide");
		var particles = guideObj.AddComponent<ParticleEmitter>();
		particles.minEnergy = 1f; particles.maxEnergy = 2f;
		Wired<GuideController_Witch>(guideObj, g => { g.animationObj = fly; g.GuideEndPos = end.transform; g.particleEff = particles; g.speed = 2f; g.easeType = iTween.EaseType.linear; g.loopCount = 1; });
		Engine.Run(1.0f);
		Assert.Equal(Vector2.zero, fly.renderer.sharedMaterial.GetTextureOffset("_MainTex"));
		float farthest = 0f;
		for (int i = 0; i < 45; i++) { Engine.Step(); farthest = Math.Max(farthest, fly.transform.position.x); }
		Assert.True(farthest > 1.99f);
		Engine.Run(1.0f);
		Assert.False(guideObj.activeSelf);
		Assert.Equal(Vector3.zero, fly.transform.position);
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
		var moveHand = Wired<MoveTouchHand>(hand, m => { m.pointAutoSelected = point.transform; m.handMoveTime = 0.2f; m.handHitDelayTime = 0.2f; });
		Engine.Step();
		moveHand.MoveHand();
		Engine.Run(0.6f);
		Assert.False(hand.activeSelf);
		Assert.False(Scene.Logged("EndAutoMoveHand"));
		moveHand.SetTouchHand();
		Assert.True(hand.transform.Find("UI_effhand_eff_01").gameObject.activeSelf);
		Scene.NoErrors();

		// isStarting set in the scene: the guide effect does not start.
		Scene.Fresh();
		GameObject fly = Shown("GuideEffect");
		fly.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0.25f, 0f));
		var guideObj = new GameObject("Guide");
		var particles = guideObj.AddComponent<ParticleEmitter>();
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
		Wired<EffectZoomInOut_Sound>(item, z => { z.zoomInRate = 2f; z.zoomOutRate = 1f; z.playTime = 0.2f; z.easeType = iTween.EaseType.linear; z.bLoop = true; z.loopCount = 2; z.sndZoomIn = zoomIn; z.GuideHands = new[] { hint }; });
		Engine.Step();
		item.SendMessage("ActionStart");
		Assert.True(hint.activeSelf);
		float biggest = 0f;
		for (int i = 0; i < 40; i++) { Engine.Step(); biggest = Math.Max(biggest, item.transform.localScale.x); }
		Assert.True(biggest > 1.99f);
		Assert.Equal(1f, item.transform.localScale.x, 3);
		Assert.Equal(2, Engine.SoundsPlayed.Count(s => s == "zoom_in"));

		// ButtonDown presses the button down by downGapValue and lets it back up.
		var button = new GameObject("Button");
		Sound(button, "press");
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
		pad.GetComponent<BoxCollider>().isTrigger = true;
		var scaler = pad.AddComponent<TriggerScaler>();
		scaler.originScale = Vector3.one; scaler.toScale = new Vector3(1.5f, 1.5f, 1.5f);
		var ball = new GameObject("Ball");
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.transform.position = new Vector3(5f, 0f, 0f);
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
		Wired<EffectZoomInOut_Sound>(item, z => { z.zoomInRate = 2f; z.zoomOutRate = 0.5f; z.playTime = 1f; z.bLoop = true; z.isPlayCheck = true; z.sndZoomIn = zoomIn; z.sndZoomOut = zoomOut; z.GuideHands = new GameObject[0]; });
		Engine.Step();
		// ActionStop halts a grow at once at minScale.
		item.SendMessage("ActionStartBig");
		Engine.Run(0.3f);
		item.SendMessage("ActionStop");
		Engine.Run(0.5f);
		Assert.Equal(0.5f, item.transform.localScale.x, 3);
		// ActionStartSmall sounds and shrinks to minScale.
		item.transform.localScale = Vector3.one;
		item.SendMessage("ActionStartSmall");
		Engine.Run(1.1f);
		Assert.Equal(0.5f, item.transform.localScale.x, 3);
		Assert.Contains("zoom_out", Engine.SoundsPlayed);
		// isPlayCheck: a looping grow does not restart zoom_in while it is still sounding.
		Engine.SoundsPlayed.Clear();
		zoomIn.clip = AudioClip.Create("zoom_in", 441000, 1, 44100, false);
		item.SendMessage("ActionStart");
		Engine.Run(2.5f);
		Assert.Equal(1, Engine.SoundsPlayed.Count(s => s == "zoom_in"));
		item.SendMessage("ActionStop");

		// An unknown downDirection moves nothing.
		var button = new GameObject("Button");
		Wired<TouchDown_Button>(button, b => { b.downGapValue = new Vector3(0f, -0.2f, 0f); b.downTime = 0.1f; b.downDirection = "q"; });
		Engine.Step();
		button.SendMessage("ButtonDown");
		Engine.Run(0.3f);
		Assert.Equal(Vector3.zero, button.transform.position);

		// isActionStop: entering the trigger does not start the pulse.
		var pad = Scene.Box("Pad", new Vector3(5f, 0f, 0f));
		pad.GetComponent<BoxCollider>().isTrigger = true;
		var scaler = pad.AddComponent<TriggerScaler>();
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
		GameObject shake = Shown("Shake"); shake.AddComponent<figure_shake>();
		GameObject spring = Shown("Spring"); spring.AddComponent<itween_spring>();
		GameObject txt = Shown("Txt"); txt.AddComponent<itween_txt>();
		GameObject bubble = Shown("Bubble"); bubble.AddComponent<itween_bubblestick>();
		Engine.Run(0.55f);
		Assert.Equal(0.04f, spring.transform.localScale.x, 3);
		Assert.Equal(0.04f, bubble.transform.localScale.y, 3);
		Assert.Equal(0f, bubble.renderer.material.color.a, 2);
		Engine.Run(0.7f);
		Assert.True(shake == null);
		Assert.True(spring == null);
		Assert.True(txt != null && bubble != null);
		Engine.Run(2.5f);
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
		Wired<Smooth_Shaker>(cam, s => { s.shaker = rocket; s.Axis = "z"; s.rotateValue = 10f; s.cycleTime = 0.2f; s.shakeCount = 2; s.sndShake = snd; s.GameController = new GameObject("GameController"); });
		Engine.Step();
		cam.SendMessage("ActionStartShaker");
		float most = 0f, least = 0f;
		for (int i = 0; i < 45; i++) { Engine.Step(); float z = Signed(rocket.transform.eulerAngles.z); most = Math.Max(most, z); least = Math.Min(least, z); }
		Assert.Equal(10f, most, 1);
		Assert.Equal(-10f, least, 1);
		Assert.Equal(0f, Signed(rocket.transform.eulerAngles.z), 2);
		Assert.Single(Engine.SoundsPlayed, "shake");

		// shake_ani_stop stops the blender's animation.
		var blender = new GameObject("Blender");
		var anim = blender.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("spin", 1f, WrapMode.Loop), "spin");
		anim.Play("spin");
		var stopper = new GameObject("Stopper");
		Wired<shake_ani_stop>(stopper, s => s.blender = blender);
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
		var shaker = Wired<Smooth_Shaker>(cam, s => { s.shaker = rocket; s.Axis = "z"; s.rotateValue = 10f; s.cycleTime = 0.2f; s.sndShake = snd; });
		Engine.Step();
		// An endless big shake (count -1) until ActionStop_Big; a start meanwhile is ignored.
		shaker.ActionStartBigShaker(-1, 6f);
		Engine.Run(0.5f);
		cam.SendMessage("ActionStartShaker");
		Engine.Run(0.5f);
		Assert.Single(Engine.SoundsPlayed, "shake");
		float most = 0f;
		for (int i = 0; i < 15; i++) { Engine.Step(); most = Math.Max(most, Math.Abs(Signed(rocket.transform.eulerAngles.z))); }
		Assert.Equal(6f, most, 1);
		cam.SendMessage("ActionStop_Big");
		Engine.Run(0.5f);
		Assert.Equal(0f, Signed(rocket.transform.eulerAngles.z), 2);
		Assert.Equal(10f, shaker.rotateValue);
		// After the stop a new shake is accepted.
		cam.SendMessage("ActionStartShaker");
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
		var blink = Wired<FlickeringObject>(new GameObject("Blink"), f => { f.Item = new[] { a, b }; f.cycleTime = 0.2f; f.ActionCount = 3; });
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
		var blink = Wired<FlickeringObject>(self, f => f.Item = new GameObject[0]);
		Engine.Step();
		blink.ActionStart_Flickering();
		Engine.Run(0.21f);
		Assert.False(self.activeSelf);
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
		var timer = Wired<ActiveTimeOverClock>(clock, t => { t.GameController = new GameObject("GameController"); t.effWarning = warning; t.sndWarning = warnSound; });
		Engine.Step();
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
		timer.ActiveTimerStart(0.2f, 5f);
		Engine.Run(0.3f);
		timer.DeactiveTimer();
		Engine.Run(0.3f);
		Assert.False(clock.activeSelf);
		Assert.Equal(2f, clock.transform.position.y, 3);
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
		clock.SetActive(false);
		timer.DeactiveTimer();
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, clock.transform.position);
		Assert.False(Scene.Logged("Start  TimeOver"));
		Scene.NoErrors();
	}
}

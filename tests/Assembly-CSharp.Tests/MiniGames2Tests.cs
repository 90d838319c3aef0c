// Jobs of the "Mini-games (2)" section of JOBS.md (issue 11), each played from its entry class.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGames2Tests
{
	static float Yaw(GameObject g) { return Mathf.DeltaAngle(0f, g.transform.eulerAngles.y); }

	static T Add<T>(string name, Vector3 pos = default(Vector3)) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = pos;
		return go.AddComponent<T>();
	}

	static GameObject Hidden(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static AudioSource Audio(string name = "audio")
	{
		var a = new GameObject(name).AddComponent<AudioSource>();
		a.playOnAwake = false;
		return a;
	}

	static AudioClip Clip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false); }

	// ---- 104c1: fx-shake ----
	static Effect_Shake_104c1 Shaker(out GameObject target)
	{
		target = new GameObject("target");
		var s = Add<Effect_Shake_104c1>("shake");
		s.obj_Target = target; s.speed = 0.1f; s.rotation = 10f; s.delayTime = 0.5f; s.totalCount = 2; s.startDelayTime = 0.2f;
		Engine.Step();
		return s;
	}

	[Fact]
	public void job_104c1_shake_bursts()
	{
		Scene.Fresh();
		var s = Shaker(out GameObject target);
		Engine.Run(1f);
		Assert.Equal(0f, Yaw(target), 3);          // nothing until SetEnable
		s.SendMessage("SetEnable");
		Engine.Run(0.85f);                          // start delay + pause + first step
		Assert.Equal(-10f, Yaw(target), 2);
		var seen = new HashSet<int>();
		for (int i = 0; i < 30; i++) { Engine.Step(); seen.Add(Mathf.RoundToInt(Yaw(target))); }
		Assert.Contains(10, seen);                  // swings to the other side
		Assert.Equal(0f, Yaw(target), 2);           // the burst ends at rest
		Engine.Run(0.6f);
		Assert.NotEqual(0f, Yaw(target), 2);        // and repeats after the pause
		Scene.NoErrors();
	}

	[Fact]
	public void job_104c1_rules_no_stacking_disable_z_axis()
	{
		Scene.Fresh();
		var s = Shaker(out GameObject target);
		s.SetEnable(); s.SetEnable();               // a second call restarts, not doubles
		Engine.Run(0.85f);
		Assert.Equal(-10f, Yaw(target), 2);
		Engine.Run(0.17f);
		Assert.Equal(10f, Yaw(target), 2);
		Engine.Run(0.5f);
		s.SetDisable();
		float y = Yaw(target);
		Engine.Run(2f);
		Assert.Equal(y, Yaw(target), 3);            // stopped
		Scene.Fresh();
		s = Shaker(out target);
		s.RotateZChange(); s.SetEnable();
		Engine.Run(0.85f);
		Assert.Equal(-10f, Mathf.DeltaAngle(0f, target.transform.eulerAngles.z), 2);
		Assert.Equal(0f, Yaw(target), 3);
	}

	// ---- 104c3: fx-lob ----
	[Fact]
	public void job_104c3_lob_to_slot_then_hide()
	{
		Scene.Fresh();
		var berry = new GameObject("berry");
		var core = new GameObject("core");
		core.transform.parent = berry.transform;
		var lob = berry.AddComponent<parabolaMove_104c3>();
		lob.parentObject = berry; lob.core = core; lob.lobHeight = 2f; lob.lobTime = 1f; lob.delayTime = 0.2f;
		lob.berrysPosHeart = new[] { new GameObject("h0"), new GameObject("h1") };
		lob.berrysPosSmile = new[] { new GameObject("s0"), new GameObject("s1") };
		lob.berrysPosHeart[1].transform.position = new Vector3(4f, 0f, 0f);
		lob.berrysPosSmile[1].transform.position = new Vector3(-4f, 0f, 0f);
		Engine.Step();
		berry.SendMessage("ActionStart", 1);
		Engine.Run(0.7f);
		Assert.True(core.transform.localPosition.y > 1f);    // the arc's top
		Assert.True(berry.activeSelf);
		Engine.Run(0.7f);
		Assert.False(berry.activeSelf);                      // "disappear" at the slot
		Assert.Equal(4f, berry.transform.position.x, 2);
		Scene.NoErrors();
		// after berryTypeChange the smile slots are used
		berry.SetActive(true);
		berry.transform.position = Vector3.zero;
		lob.berryTypeChange();
		berry.SendMessage("ActionStart", 1);
		Engine.Run(1.5f);
		Assert.Equal(-4f, berry.transform.position.x, 2);
	}
}

// Jobs of JOBS.md "Mini-games (1)", each played from its entry class as a scene joins it.
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGames1Tests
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
		Scene.Fresh();
		Camera target = Scene.MainCamera();
		var main = Hidden("MainCam");
		var mgr = new GameObject("gameMgr").AddComponent<miniGameMgr>();
		var square = new GameObject("squareCake");
		Scene.Box("squareBread", Vector3.zero, square.transform);
		var s1 = new GameObject("Select01");
		Source(s1);
		var sel = s1.AddComponent<Select01_Scene_Script>();
		sel.gameMgr = mgr.gameObject; sel.targetCamera = target; sel.mainCamera = main;
		sel.robotArm = Arm("cake_001"); sel.robotHand = new GameObject("hand");
		sel.squareCake = square; sel.selectSquare = Hidden("selSquare"); sel.nextScene = Hidden("next");
		sel.DoraHand01 = Hiddens("a", 3); sel.DoraHand02 = Hiddens("b", 3); sel.DoraHand03 = Hiddens("c", 3);
		sel.soundEffect01 = Clip("pick");
		Engine.Step();
		Scene.Tap(square.transform.GetChild(0).gameObject);           // before EnableTouch: ignored
		Assert.False(PlayerPrefs.HasKey("ep107DATA_CakeName"));
		s1.SendMessage("EnableTouch");
		Scene.Tap(square.transform.GetChild(0).gameObject);
		Assert.Equal("square", PlayerPrefs.GetString("ep107DATA_CakeName"));
		Assert.Equal(1, PlayerPrefs.GetInt("ep107DATA_MadeCakeStep"));
		Assert.Same(square, mgr.GetSelectedCakeObject());
		Assert.True(sel.DoraHand02[0].activeSelf && sel.selectSquare.activeSelf);
		Assert.False(sel.getIsTouch());                                // touch off during the pick
		Engine.Run(6f);
		Assert.True(main.activeSelf);
		Assert.False(target.gameObject.activeSelf);
		Assert.Contains("pick", Engine.SoundsPlayed);
		Assert.Same(main.transform, square.transform.parent);
		Assert.True(sel.nextScene.activeSelf);
		Assert.False(s1.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void ep107_last_fruit_ends_and_a_chosen_fruit_is_not_picked_again()
	{
		Scene.Fresh();
		Camera target = Scene.MainCamera();
		var mgr = new GameObject("gameMgr").AddComponent<miniGameMgr>();
		mgr.SetSelectedCakeObject(new GameObject("cake"));
		var s4 = new GameObject("Select04").AddComponent<Select04_Scene_Script>();
		s4.gameMgr = mgr.gameObject; s4.targetCamera = target; s4.mainCamera = Hidden("MainCam");
		s4.robotArm = Arm("topping_001", "topping_002", "topping_003"); s4.robotHand = new GameObject("hand");
		s4.baseParents = new GameObject("base");
		s4.fruit01 = Scene.Box("kiwi", new Vector3(-2, 0, 0)); s4.fruit03 = Scene.Box("strawberry", new Vector3(2, 0, 0));
		s4.FruitInADish03 = new GameObject("dish3");
		s4.setActiveFruit03 = Hiddens("deco", 2);
		s4.effect_Cake = Hidden("sparkle");
		s4.selectKiwi = Hidden("selKiwi"); s4.selectStrawberry = Hidden("selStraw");
		s4.endSelectCake = Hidden("end"); s4.dish = Hidden("dish"); s4.nextScene = Hidden("next"); s4.nowCutScene = Hidden("cut");
		Engine.Step();
		s4.selectedKiwi = true; s4.selectedOrange = true;
		s4.EnableTouch();
		Scene.Tap(s4.fruit01);                                          // kiwi already chosen
		Assert.False(s4.selectKiwi.activeSelf);
		Assert.True(s4.getIsTouch());
		Scene.Tap(s4.fruit03);
		Assert.True(s4.selectStrawberry.activeSelf);
		Engine.Run(6f);
		Assert.False(s4.FruitInADish03.activeSelf);
		Assert.True(s4.setActiveFruit03.All(d => d.activeSelf));
		Assert.NotNull(GameObject.Find("sparkle(Clone)"));
		Engine.Run(2.5f);
		Assert.Null(GameObject.Find("sparkle(Clone)"));
		Assert.True(s4.endSelectCake.activeSelf && s4.dish.activeSelf && s4.nextScene.activeSelf);
		Assert.False(s4.nowCutScene.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("ep107DATA_MadeCakeStep"));
		Scene.NoErrors();
	}
}

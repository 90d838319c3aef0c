// App flow screens and saved data: the boot, the web data, the episode choice with its bundle, the
// intro, the chapter map, play time, the record UI, the level-2 home, the world map, the sticker data and the
// debug tools; the web calls go to the stand-in of the game's server (stubs/Server), started by each test.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Scene;

public class AppFlowTests
{
	/// <summary>
	/// The folder where the tests look for cached bundles; Fresh deletes its parent UnityCache
	/// folder, so no bundle cached by an earlier test can be found here.
	/// </summary>
	static string SharedCache { get { return Path.Combine(Application.persistentDataPath, "UnityCache", "Shared"); } }

	// A fresh scene and app state, with the server addresses pointed at a new stand-in of the game's server.
	static GameServer Fresh()
	{
		// The scene is reset before the server starts, and the World statics below are set by
		// hand, so no value from an earlier test carries into this one.
		Scene.Fresh();
		GameServer server = GameServer.Start();
		// Both base addresses come from the new server, so every web call in the test reaches it;
		// disposing the returned server makes those calls fail, which the offline tests rely on.
		World.url_ApiBase = server.ApiBase;
		World.url_BundleBase = server.BundleBase;
		World.DoraXmlInfos.Clear();
		World.bDataRecieve = false;
		World.selectedEpisodeName = World.selectedEnglishEpisodeName = string.Empty;
		World.login_accesstoken = string.Empty;
		// Removing the whole UnityCache folder means a check such as RequestCount of 1, or a
		// bundle folder found in SharedCache, depends only on what this test did.
		if (Directory.Exists(Path.Combine(Application.persistentDataPath, "UnityCache"))) Directory.Delete(Path.Combine(Application.persistentDataPath, "UnityCache"), true);
		return server;
	}

	// Runs until the level loads (a fresh engine may already name it as the loaded one).
	static void RunUntilLevel(string level, int frames = 600)
	{
		bool loaded = false;
		// The handler ORs each match into the flag, so a load of another level in between does not
		// clear a match that already happened.
		Engine.LevelLoaded += (i, n) => loaded |= n == level;
		// Stepping stops on the first frame after the level loads; the frame cap (600 by default)
		// turns a level that never loads into a failed assert instead of an endless loop.
		for (int i = 0; i < frames && !loaded; i++) Engine.Step();
		Assert.True(loaded);
		// A second check on the current name, so a load of some other level after the awaited one
		// in the same frames still fails the test.
		Assert.Equal(level, Application.loadedLevelName);
	}

	/// <summary>
	/// The MeshRenderer gives the object a renderer.material, which the map test reads for its
	/// alpha to follow the fade.
	/// </summary>
	static GameObject Drawn(string name) { var go = new GameObject(name); go.AddComponent<MeshRenderer>(); return go; }

	static AudioSource Sound(string name)
	{
		var source = new GameObject(name).AddComponent<AudioSource>();
		// 4410 samples at 44100 Hz make a clip of 0.1 s (AudioClip.length is samples / frequency),
		// and the clip takes the object's name, which is the text Engine.SoundsPlayed records when
		// it sounds.
		source.clip = AudioClip.Create(name, 4410, 1, 44100, false);
		return source;
	}

	// The object tagged AppMgr, kept across loads, with the episode manager and the play-time counter.
	static Mgr_Episode AppMgr()
	{
		var go = new GameObject("AppMgr") { tag = "AppMgr" };
		// PlayTimeCheck sits on the same AppMgr object; job_app_playtime reads the PlayTime key it
		// keeps.
		go.AddComponent<PlayTimeCheck>();
		return go.AddComponent<Mgr_Episode>();
	}

	[Fact]
	public void job_app_boot()
	{
		Scene.Fresh();
		// Tagged DontDestroyObject and kept across loads, yet the assert two steps later shows the
		// boot controller destroys it, and carried compares equal to null once destroyed.
		var carried = new GameObject("Bgm") { tag = "DontDestroyObject" };
		UnityEngine.Object.DontDestroyOnLoad(carried);
		new GameObject("Boot").AddComponent<Controller_GoToStart>();
		Engine.Step(2);
		Assert.True(carried == null);
		// The landing level is not loaded after 0.4 s but is after 0.6 s, so the boot's wait lies
		// between those two times after its first steps.
		Engine.Run(0.4f);
		Assert.NotEqual("SOLVEREL_Landing_Korea", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("SOLVEREL_Landing_Korea", Application.loadedLevelName);
		new GameObject("Start").AddComponent<Controller_StartScene>();
		Engine.Step(2);
		// The start scene controller loads level index 1 within two steps.
		Assert.Equal(1, Application.loadedLevel);
		Scene.NoErrors();
	}

	[Fact]
	public void job_app_webdata()
	{
		using GameServer server = Fresh();
		// A saved account and password let the controller go on from the version check to the
		// login call.
		PlayerPrefs.SetString("login_AccountID", "kid@example.com");
		PlayerPrefs.SetString("login_Password", "1234");
		var web = new GameObject("WebData").AddComponent<Controller_WebData>();
		UnityEngine.Object.DontDestroyOnLoad(web.gameObject);
		int loads = 0;
		// Counting every load shows that the later calls in this test (the buy, the list asked
		// again, the reports) never load a level a second time.
		Engine.LevelLoaded += (i, n) => loads++;
		RunUntilLevel("SOLVEREL_Landing_Korea");
		Assert.Equal("1.0.1", World.bundleVersion_Server);
		Assert.Equal("1000", PlayerPrefs.GetString("userID"));
		Assert.Equal(1, PlayerPrefs.GetInt("englishLevel"));
		Assert.Equal("token-1000", PlayerPrefs.GetString("login_accesstoken"));
		Assert.Equal(4, PlayerPrefs.GetInt("infoCount"));
		// The episode list is kept in the order the server sends it, and each entry is also saved
		// under its index keys, as 2_name and 2_version show for the third entry.
		Assert.Equal(new[] { "tutorial", "episode001", "episode002", "episode003" }, World.DoraXmlInfos.Select(i => i.name));
		Assert.Equal("episode002", PlayerPrefs.GetString("2_name"));
		Assert.Equal(2, PlayerPrefs.GetInt("2_version"));
		Assert.Equal("episode_e201_w1", PlayerPrefs.GetString("2_name_English"));
		Assert.Equal(new[] { 2, 2, 1, 0 }, Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetInt(i + "_enable")));
		Assert.Equal(0, PlayerPrefs.GetInt("2_buyEpisode"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentEpisodeIndex_Server"));
		Assert.Equal("episode_e101_w2", PlayerPrefs.GetString("nextEnglishEpisodeName_01"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentEnglishIndex"));

		// The calls of the later screens: buying episode 2, the list asked again from the episode list (no
		// reload), the download report and a new password.
		new GameObject("EpisodeList") { tag = "GameController" };
		// The buy call is sent and three steps give its answer time to arrive before the list is
		// asked for again.
		web.SetBuyEpisode(2);
		Engine.Step(3);
		web.GetEpisodeListData(true);
		// A report with no episode name sends nothing: only the call for episode002 reaches the
		// server's DownloadsCompleted list.
		web.SetDownloadComplete(null);
		web.SetDownloadComplete("episode002");
		web.ModifyPassword("5678");
		Engine.Step(3);
		Assert.Equal(1, PlayerPrefs.GetInt("2_buyEpisode"));
		Assert.Equal(1, loads);
		Assert.Equal(new[] { "episode002" }, server.DownloadsCompleted);
		Assert.Equal("5678", PlayerPrefs.GetString("login_Password"));
		Scene.NoErrors();
	}

	[Fact]
	public void webdata_offline_uses_the_saved_list_and_a_failed_login_opens_the_account_scene()
	{
		// Server unreachable: the copy of the list kept in PlayerPrefs is loaded, names included.
		GameServer gone = Fresh();
		// Disposing the server at once leaves the addresses Fresh set with nothing answering, so
		// every call fails.
		gone.Dispose();
		PlayerPrefs.SetInt("infoCount", 1);
		PlayerPrefs.SetInt("0", 0);
		PlayerPrefs.SetString("0_name", "episode001");
		PlayerPrefs.SetInt("0_version", 3);
		// The saved values written here are the ones the asserts below expect to find in World
		// after the failed calls.
		PlayerPrefs.SetInt("currentEpisodeIndex_Server", 5);
		UnityEngine.Object.DontDestroyOnLoad(new GameObject("WebData").AddComponent<Controller_WebData>().gameObject);
		int loads = 0;
		Engine.LevelLoaded += (i, n) => loads++;
		RunUntilLevel("SOLVEREL_Landing_Korea");
		Engine.Step(3);                            // the login that follows fails too: no second load
		Assert.Equal(1, loads);
		Assert.Equal("episode001", World.DoraXmlInfos.Single().name);
		Assert.Equal(3, World.DoraXmlInfos.Single().version);
		Assert.Equal(5, World.currentEpisodeIndex_Server);

		// A wrong password, or no saved account at all: the account scene.
		foreach (string password in new[] { "wrong", "" })
		{
			using GameServer server = Fresh();
			PlayerPrefs.SetString("login_AccountID", "kid@example.com");
			PlayerPrefs.SetString("login_Password", password);
			new GameObject("WebData").AddComponent<Controller_WebData>();
			RunUntilLevel("SOLVEREL_Account_Korea");
			// A refused or missing login leaves no access token saved.
			Assert.False(PlayerPrefs.HasKey("login_accesstoken"));
		}
		Scene.NoErrors();
	}

	[Fact]
	public void webdata_on_ios_and_a_network_error_after_the_version_check()
	{
		// On an iOS device the version check asks for the iOS build's version.
		using (GameServer server = Fresh())
		{
			// The platform is set before the controller starts, since its first call carries the
			// os value the assert reads from the server's request log.
			Application.platform = RuntimePlatform.IPhonePlayer;
			PlayerPrefs.SetString("login_AccountID", "kid@example.com");
			PlayerPrefs.SetString("login_Password", "1234");
			new GameObject("WebData").AddComponent<Controller_WebData>();
			RunUntilLevel("SOLVEREL_Landing_Korea");
			Assert.Equal(1, server.RequestCount("getInfo?os=ios&"));
		}

		// The version check answers, then the login call or the list call fails: the saved list, and the landing scene.
		foreach (bool listFails in new[] { false, true })
		{
			using GameServer server = Fresh();
			// A second server started and disposed at once gives an address nobody answers, used
			// below to make only the calls after the version check fail.
			GameServer gone = GameServer.Start();
			gone.Dispose();
			PlayerPrefs.SetString("login_AccountID", "kid@example.com");
			PlayerPrefs.SetString("login_Password", "1234");
			PlayerPrefs.SetInt("infoCount", 1);
			PlayerPrefs.SetString("0_name", "episode001");
			PlayerPrefs.SetInt("currentEpisodeIndex_Server", 5);
			if (listFails) server.Episodes.Add(null);   // the list call answers with a server error
			new GameObject("WebData").AddComponent<Controller_WebData>();
			// After this one step the version check is already sent to the live server; pointing
			// url_ApiBase at the dead address afterwards fails only the login and the calls that
			// follow.
			Engine.Step();                              // the version check is on its way
			if (!listFails) World.url_ApiBase = gone.ApiBase;
			RunUntilLevel("SOLVEREL_Landing_Korea");
			// The version from the check is kept even though the later call failed, and the list
			// and index come from the saved copy.
			Assert.Equal("1.0.1", World.bundleVersion_Server);
			Assert.Equal("episode001", World.DoraXmlInfos.Single().name);
			Assert.Equal(5, World.currentEpisodeIndex_Server);
		}
		Scene.NoErrors();
	}

	static Controller_SelectEpisodeScene SelectScene(bool download)
	{
		var select = new GameObject("SelectEpisode").AddComponent<Controller_SelectEpisodeScene>();
		// With download mode on, a pick goes through the episode's bundle; off, as a later test
		// shows, the scene opens without a download.
		select.bDownloadMode = download;
		// Hidden so the tests can see whether a pick shows it: it stays shown while a bundle is
		// being downloaded.
		select.blockObject = Hidden("Blocker");
		select.progress_loading = new GameObject("Progress").AddComponent<UISlider>();
		return select;
	}

	[Fact]
	public void job_app_episode_select()
	{
		using GameServer server = Fresh();
		World.DoraXmlInfos.Add(new World.DoraXmlData { id = 1, name = "episode001", version = 2 });
		Mgr_Episode mgr = AppMgr();
		// Set here and found false after one step: the select scene clears the chapter flags of
		// the AppMgr when it starts.
		mgr.checkSuccessChapters[0] = true;
		Controller_SelectEpisodeScene select = SelectScene(true);
		Engine.Step();
		Assert.False(mgr.checkSuccessChapters[0]);
		select.Button001();
		// Shown at once by the pick, since this bundle has not been downloaded yet.
		Assert.True(select.blockObject.activeSelf);
		RunUntilLevel("episode001_intro");
		Assert.Equal("episode001", World.selectedEpisodeName);
		// A pick of an episode leaves changeSceneMode at 2; an English review pick in the intro
		// test gives 3.
		Assert.Equal(2, mgr.changeSceneMode);
		Assert.Equal(1, server.RequestCount("episode001_Android.unity3d"));
		// The bundle is cached in a SharedCache folder whose name contains the episode name.
		Assert.Contains(Directory.GetDirectories(SharedCache), d => d.Contains("episode001"));
		Assert.True(select.progress_loading.value > 0f);

		// Back on the select screen: the bundle is cached at its version and reused, without the blocker or a new download.
		Application.LoadLevel("SelectEpisode");
		Engine.Step();
		select = SelectScene(true);
		Engine.Step();
		select.Button001();
		Assert.False(select.blockObject.activeSelf);
		RunUntilLevel("episode001_intro");
		// The request count is still 1: the second pick uses the bundle of the first download.
		Assert.Equal(1, server.RequestCount("episode001_Android.unity3d"));
		Scene.NoErrors();
	}

	[Fact]
	public void episode_select_deletes_a_cached_bundle_of_another_version_and_without_appmgr_opens_intro()
	{
		using GameServer server = Fresh();
		World.DoraXmlInfos.Add(new World.DoraXmlData { id = 2, name = "episode002", version = 2 });
		// The saved version 1 differs from the listed version 2, so the cached copy counts as out
		// of date.
		PlayerPrefs.SetInt("episode002_version", 1);
		// The cache folder name is the escaped bundle URL followed by an underscore and the
		// version, here _1, the layout a pick looks for; a __data file makes it a filled entry.
		string old = Path.Combine(SharedCache, Uri.EscapeDataString(server.BundleBase + "Android/episode002_Android.unity3d") + "_1");
		Directory.CreateDirectory(old);
		File.WriteAllText(Path.Combine(old, "__data"), "old bundle");
		AppMgr();
		Controller_SelectEpisodeScene select = SelectScene(true);
		Engine.Step();
		select.Button002();
		// Checked right after the tap with no step in between: the old folder is deleted as part
		// of the pick itself.
		Assert.False(Directory.Exists(old));
		RunUntilLevel("episode002_intro");
		Assert.Equal(1, server.RequestCount("episode002_Android.unity3d"));

		// Cached on disk by an earlier run, not loaded in this one: read from the cache, with no request.
		Application.LoadLevel("SelectEpisode");
		Engine.Step();
		// Listed at version 1, matching the _1 folder written below, so that folder counts as
		// current.
		World.DoraXmlInfos.Add(new World.DoraXmlData { id = 1, name = "episode001", version = 1 });
		string cached = Path.Combine(SharedCache, Uri.EscapeDataString(server.BundleBase + "Android/episode001_Android.unity3d") + "_1");
		Directory.CreateDirectory(cached);
		File.WriteAllText(Path.Combine(cached, "__data"), "bundle of an earlier run");
		select = SelectScene(true);
		Engine.Step();
		select.Button001();
		RunUntilLevel("episode001_intro");
		// Zero requests: the bundle is read from the folder written by hand above.
		Assert.Equal(0, server.RequestCount("episode001_Android.unity3d"));

		// No AppMgr and no download mode: the shared Intro scene opens at once.
		Scene.Fresh();
		select = SelectScene(false);
		Engine.Step();
		select.ButtonE101W1();
		Engine.Step();
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Equal("episode_e101_w1", World.selectedEnglishEpisodeName);
		// An English pick sets only the English name; the episode name stays empty.
		Assert.Equal(string.Empty, World.selectedEpisodeName);
		Scene.NoErrors();
	}

	[Fact]
	public void job_app_bundle_socket()
	{
		using GameServer server = Fresh();
		World.DoraXmlInfos.Add(new World.DoraXmlData { id = 2, name = "episode002", version = 2 });
		string file = Path.Combine(Application.temporaryCachePath, "episode002_Android.unity3d");
		// Deleting the kept file makes the first run download it.
		File.Delete(file);
		var loader = new GameObject("Loader").AddComponent<de>();
		Engine.Step();
		loader.StartCoroutine(loader.CheckOrDown_AssetBundle("episode002"));
		// The socket is read once a frame, as the data comes in; the whole file opens the episode's intro.
		var clock = System.Diagnostics.Stopwatch.StartNew();
		// The data arrives over a real socket at its own pace, so the loop waits on the wall clock
		// (up to 10 s, sleeping 1 ms a frame) and the assert after it fails if the intro never
		// loads.
		while (clock.Elapsed.TotalSeconds < 10 && Application.loadedLevelName != "episode002_intro") { Engine.Step(); System.Threading.Thread.Sleep(1); }
		Assert.Equal("episode002_intro", Application.loadedLevelName);
		// The kept file holds exactly the bytes the server serves for episode002 at version 2.
		Assert.Equal(GameServer.BundleBytes("episode002", 2), File.ReadAllBytes(file));
		Assert.Equal(2, PlayerPrefs.GetInt("episode002_version"));

		// A second tap opens the kept file, with no new download.
		Application.LoadLevel("SelectEpisode");
		Engine.Step();
		loader = new GameObject("Loader").AddComponent<de>();
		Engine.Step();
		loader.StartCoroutine(loader.CheckOrDown_AssetBundle("episode002"));
		RunUntilLevel("episode002_intro");
		Assert.Equal("episode002_intro", PlayerPrefs.GetString("World.loadedLevelName"));
		// One file request over both runs: the second run opened the file kept by the first.
		Assert.Equal(1, server.RequestCount("FILE"));
		Scene.NoErrors();
	}

	static Controller_IntroSystem Intro()
	{
		var intro = new GameObject("IntroSystem").AddComponent<Controller_IntroSystem>();
		// Two level cutscene groups; the asserts look only at the first, used for level 1.
		intro.obj_LevelCutscenes = Hiddens("Level", 2);
		intro.cutscene_FirstStratLevel01 = Hidden("FirstStart1");
		intro.cutscene_FirstStratLevel02 = Hidden("FirstStart2");
		intro.cutscenes_StratLevel01 = Hiddens("Start1_", 2);
		intro.cutscenes_StratLevel02 = Hiddens("Start2_", 2);
		intro.cutscenes_EndLevel01 = Hiddens("End1_", 2);
		intro.cutscenes_EndLevel02 = Hiddens("End2_", 2);
		intro.cutscenes_InduceLevel01 = Hiddens("Induce1_", 2);
		intro.cutscenes_InduceLevel02 = Hiddens("Induce2_", 2);
		intro.checkbox_Episode = new[] { new GameObject("CheckBoxes1"), new GameObject("CheckBoxes2") };
		// Boxes named so GameObject.Find can reach them, placed under the first check-box group so
		// hiding that group hides them too; Scene.Tap later aims at them.
		Scene.Box("EpisodeCheckBox", new Vector3(-2f, 0f, 0f), intro.checkbox_Episode[0].transform);
		Scene.Box("EnglishCheckBox", new Vector3(2f, 0f, 0f), intro.checkbox_Episode[0].transform);
		intro.sound_Touch = AudioClip.Create("touch", 4410, 1, 44100, false);
		return intro;
	}

	[Fact]
	public void job_app_intro()
	{
		Scene.Fresh();
		Scene.MainCamera();
		World.selectedEpisodeName = "episode101";
		World.selectedEnglishEpisodeName = "episode_e101_w1";
		Mgr_Episode mgr = AppMgr();
		Controller_IntroSystem intro = Intro();
		Engine.Step();
		// On a first run the level 1 first-start cutscene shows after one step and FirstIntro is
		// saved as 1.
		Assert.True(intro.obj_LevelCutscenes[0].activeSelf && intro.cutscene_FirstStratLevel01.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstIntro"));

		intro.StartTouchCheck();
		// The induce cutscenes are still off at 4.9 s and on by 5.1 s, so the touch check waits
		// about 5 s for a tap.
		Engine.Run(4.9f);
		Assert.False(intro.cutscenes_InduceLevel01[0].activeSelf);
		Engine.Run(0.2f);
		Assert.True(intro.cutscenes_InduceLevel01[0].activeSelf && intro.cutscenes_InduceLevel01[1].activeSelf);
		// Both the episode and its English episode are saved as played.
		Assert.Equal(1, PlayerPrefs.GetInt("Play_episode101"));
		Assert.Equal(1, PlayerPrefs.GetInt("Play_episode_e101_w1"));

		Scene.Tap(GameObject.Find("EpisodeCheckBox"));
		Assert.Contains("touch", Engine.SoundsPlayed);
		Assert.True(intro.cutscenes_EndLevel01[0].activeSelf);
		// Tapping the episode box plays the touch sound, shows the end cutscene and hides the
		// check-box group.
		Assert.False(intro.checkbox_Episode[0].activeSelf);
		intro.ClickEpisode();
		Engine.Step();
		Assert.Equal("episode101_chapter0", Application.loadedLevelName);
		Assert.Equal("episode101_chapter0", PlayerPrefs.GetString("World.loadedLevelName"));
		Assert.Equal(2, mgr.changeSceneMode);
		Scene.NoErrors();
	}

	[Fact]
	public void intro_ignores_checkbox_taps_without_a_level_and_opens_the_english_review()
	{
		Scene.Fresh();
		Scene.MainCamera();
		// FirstIntro is already 1, yet the first-start cutscene is still shown for the tutorial.
		PlayerPrefs.SetInt("FirstIntro", 1);
		World.selectedEpisodeName = "tutorial";
		World.selectedEnglishEpisodeName = "review_e201";
		Mgr_Episode mgr = AppMgr();
		Controller_IntroSystem intro = Intro();
		Engine.Step();
		Assert.True(intro.cutscene_FirstStratLevel01.activeSelf);
		// This tap shows no end cutscene and leaves the check boxes on: the scene ignores it.
		Scene.Tap(GameObject.Find("EnglishCheckBox"));
		Assert.False(intro.cutscenes_EndLevel01[1].activeSelf);
		Assert.True(intro.checkbox_Episode[0].activeSelf);

		// With the episode name cleared, ClickEpisode loads nothing.
		World.selectedEpisodeName = string.Empty;
		intro.ClickEpisode();
		Engine.Step();
		Assert.NotEqual("tutorial_chapter0", Application.loadedLevelName);

		intro.ClickEnglishEpisode();
		Engine.Step();
		// The English review opens its chapter0 level, and only the bare review name is saved as
		// the loaded level.
		Assert.Equal("review_e201_chapter0", Application.loadedLevelName);
		Assert.Equal("review_e201", PlayerPrefs.GetString("World.loadedLevelName"));
		Assert.Equal(3, mgr.changeSceneMode);
		Scene.NoErrors();
	}

	// The map scene of episode101 as the scene wires it: three chapters, their items, cutscenes and effects.
	static Controller_MapScene Map()
	{
		// The map level is loaded first so the map's code sees episode101_map as the current
		// scene.
		Application.LoadLevel("episode101_map");
		Engine.Step();
		var map = new GameObject("MapScene").AddComponent<Controller_MapScene>();
		map.cam = Scene.MainCamera();
		map.obj_Map = new GameObject("Map");
		map.obj_MapImage = Drawn("MapImage");
		map.obj_ChapterButtons = new GameObject("ChapterButtons");
		map.obj_Stars = Hidden("Stars");
		map.obj_ClickAction = new GameObject("ClickAction");
		map.objGroup_ChapterItems = new GameObject("ChapterItems");
		// Three tap-able boxes at x = -3, 0 and 3 (i * 3 - 3), under the chapter items group.
		map.chapterItems = Enumerable.Range(0, 3).Select(i => Scene.Box("Chapter" + i, new Vector3(i * 3f - 3f, 0f, 0f), map.objGroup_ChapterItems.transform)).ToArray();
		// The same boxes serve as the chapter items and as the objects carrying their scripts.
		map.chapterItemScripts = map.chapterItems;
		map.objSuccessItems = Enumerable.Range(0, 3).Select(i => Drawn("Done" + i)).ToArray();
		foreach (GameObject item in map.objSuccessItems) item.AddComponent<Effect_ZoomInOut>();
		map.objSuccessItemBGs = Enumerable.Range(0, 3).Select(i => Drawn("DoneBG" + i)).ToArray();
		map.effect_SuccessItems = Hiddens("DoneEffect", 3);
		map.cutscenes_SelectChapter = Hiddens("Select", 3);
		map.cutscenes_ReturnChapter = Hiddens("Return", 3);
		map.cutscenes_InduceChapter = Hiddens("Induce", 3);
		map.cutscene_Endings = Hiddens("Ending", 3);
		map.cutscene_StartSong = Hidden("StartSong");
		map.cutscene_Explain = Hidden("Explain");
		map.chapterButtonImages = Enumerable.Range(0, 3).Select(i => Drawn("Button" + i)).ToArray();
		map.chapterButtonOverImages = Enumerable.Range(0, 3).Select(i => Drawn("ButtonOver" + i)).ToArray();
		map.sound_ButtonClickSuccess = Sound("click");
		map.sound_ButtonClickFail = Sound("fail");
		map.effectTouchWait = Hidden("TouchWait");
		return map;
	}

	[Fact]
	public void job_app_chapter_map()
	{
		Scene.Fresh();
		// Chapter 1 is saved as done, and the AppMgr reports chapter 2 as just finished.
		PlayerPrefs.SetInt("episode101chapter1", 1);
		Mgr_Episode mgr = AppMgr();
		mgr.nowSuccessEpisodeName = "episode101";
		mgr.nowSuccessChapterNumber = "chapter2";
		Controller_MapScene map = Map();
		Engine.Step();
		// The chapter items stay hidden while the map's opening plays.
		Assert.False(map.objGroup_ChapterItems.activeSelf);
		Engine.Run(14f);
		// After 14 s the finished chapter is saved, the AppMgr's report is cleared, and chapters 1
		// and 2 show as done while chapter 3 does not.
		Assert.Equal(1, PlayerPrefs.GetInt("episode101chapter2"));
		Assert.Equal(string.Empty, mgr.nowSuccessEpisodeName);
		Assert.True(mgr.checkSuccessChapters[1]);
		Assert.True(map.objSuccessItems[0].activeSelf && map.objSuccessItems[1].activeSelf && map.effect_SuccessItems[1].activeSelf);
		Assert.False(map.objSuccessItems[2].activeSelf);
		Assert.Equal(1f, map.obj_MapImage.renderer.material.color.a);
		Assert.True(map.cutscenes_ReturnChapter[1].activeSelf);
		Assert.True(map.objGroup_ChapterItems.activeSelf);

		// A tap during the return cutscene fails; once it has played, the tap picks chapter 3 and the map leaves.
		Scene.Tap(map.chapterItems[2]);
		Assert.Contains("fail", Engine.SoundsPlayed);
		Assert.False(map.cutscenes_SelectChapter[2].activeSelf);
		map.cutscenes_ReturnChapter[1].SetActive(false);
		// With time stopped, the tap after the cutscene is also refused; it is accepted once
		// timeScale is back to 1.
		Time.timeScale = 0f;
		Scene.Tap(map.chapterItems[2]);
		Assert.False(map.cutscenes_SelectChapter[2].activeSelf);
		Time.timeScale = 1f;
		Scene.Tap(map.chapterItems[2]);
		// The third box sets chapter index 2, as indexes count from 0.
		Assert.Equal(2, mgr.index_CurrentChapter);
		Assert.True(map.cutscenes_SelectChapter[2].activeSelf);
		Assert.Contains("click", Engine.SoundsPlayed);
		Engine.Run(3.8f);                          // 2 s, then 1.3 s, then one fade of 0.02 a step
		// Part way through the fade the map image's alpha lies between 0.5 and 0.9.
		Assert.InRange(map.obj_MapImage.renderer.material.color.a, 0.5f, 0.9f);
		Engine.Run(4.2f);
		// By 8 s after the pick the map object is hidden.
		Assert.False(map.obj_Map.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void chapter_map_with_all_chapters_done_plays_the_ending_and_idle_shows_the_wait_effect()
	{
		Scene.Fresh();
		PlayerPrefs.SetInt("episode101chapter1", 1);
		PlayerPrefs.SetInt("episode101chapter2", 1);
		Mgr_Episode mgr = AppMgr();
		mgr.nowSuccessEpisodeName = "episode101";
		mgr.nowSuccessChapterNumber = "chapter3";
		Controller_MapScene map = Map();
		Engine.Run(14f);
		Assert.True(map.cutscene_Endings[2].activeSelf);
		// With all three chapters done the ending of chapter 3 plays and the episode's chapter
		// keys are deleted.
		Assert.False(PlayerPrefs.HasKey("episode101chapter1") || PlayerPrefs.HasKey("episode101chapter3"));

		// No ending item in this scene: after the idle time the wait effect shows where it stands.
		map.cutscene_Endings[2].SetActive(false);
		// Running the map's idle time plus half a second shows the wait effect.
		Engine.Run(map.eventCheckTime + 0.5f);
		Assert.True(map.effectTouchWait.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_app_playtime()
	{
		Scene.Fresh();
		PlayerPrefs.SetInt("PlayTime", 100);
		Mgr_Episode mgr = AppMgr();
		Controller_SelectEpisodeScene select = SelectScene(false);
		Engine.Step();
		// The saved play time is still 100 after the first step.
		Assert.Equal(100, PlayerPrefs.GetInt("PlayTime"));
		select.Button001();
		Engine.Step();
		// A real sleep of 1.1 s, not engine time: the counter follows the wall clock, and the
		// range 101 to 103 leaves room for timing.
		System.Threading.Thread.Sleep(1100);
		select = SelectScene(false);
		Engine.Step();
		Assert.InRange(PlayerPrefs.GetInt("PlayTime"), 101, 103);
		Scene.NoErrors();
	}

	[Fact]
	public void job_app_record_ui()
	{
		Scene.Fresh();
		var plugin = new GameObject("Plugin").AddComponent<Controller_Plugin>();
		UnityEngine.Object.DontDestroyOnLoad(plugin.gameObject);
		plugin.RecordObject = Hidden("Record", plugin.transform);
		plugin.UIRoot = Hidden("UIRoot", plugin.transform);
		Engine.Step();
		Assert.True(plugin.RecordObject.activeSelf && plugin.UIRoot.activeSelf);
		// At level index 2 the UI root is hidden and the record object stays on; at index 4 the UI
		// root shows again.
		Application.LoadLevel(2);
		Engine.Step(2);
		Assert.True(plugin.RecordObject.activeSelf);
		Assert.False(plugin.UIRoot.activeSelf);
		Application.LoadLevel(4);
		Engine.Step(2);
		Assert.True(plugin.UIRoot.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_home_level2()
	{
		Scene.Fresh();
		// The home level is loaded first, since its name is what gets saved as the return level.
		Application.LoadLevel("episode201_home");
		Engine.Step();
		// A last place of doraWorld picks the from-DoraWorld action over the from-chapter one.
		PlayerPrefs.SetString("level2LastPlace", "doraWorld");
		var home = new GameObject("L2HomeManager").AddComponent<level2HomeManager>();
		home.targetCamera = Scene.MainCamera();
		home.goToMainMenu = Hidden("GoToMainMenu");
		home.goToDoraWorld = Hidden("GoToDoraWorld");
		home.fromChapter_Action = Hidden("FromChapter");
		home.fromDoraWorld_Action = Hidden("FromDoraWorld");
		home.touch_Effect = Hidden("TouchEffect");
		GameObject door = Scene.Box("homestart_door", new Vector3(-2f, 0f, 0f));
		GameObject world = Scene.Box("DoraWorld", new Vector3(2f, 0f, 0f));
		Engine.Step();
		Assert.True(home.fromDoraWorld_Action.activeSelf);
		Assert.False(home.fromChapter_Action.activeSelf);
		// Touch is off until Set_Enable_Touch, so this first tap opens nothing.
		Scene.Tap(world);
		Assert.False(home.goToDoraWorld.activeSelf);

		home.Set_Enable_Touch();
		Scene.Tap(world);
		Assert.True(home.goToDoraWorld.activeSelf);
		// Leaving for the DoraWorld saves this home as the level to return to.
		Assert.Equal("episode201_home", PlayerPrefs.GetString("Return Level2 Episode Name"));
		Scene.Tap(door);
		Assert.True(home.goToMainMenu.activeSelf);
		Assert.Equal("home", PlayerPrefs.GetString("level2LastPlace"));
		// After the door tap touch is off again and the touch effect is hidden.
		Assert.False(home.GetTouch() || home.touch_Effect.activeSelf);
		Scene.NoErrors();
	}

	[Fact]
	public void job_doraworld_map()
	{
		Scene.Fresh();
		PlayerPrefs.SetString("Return Level2 Episode Name", "episode201_home");
		Camera cam = Scene.MainCamera();
		var touch = new GameObject("TouchController").AddComponent<doraWorld_Touch_Controller>();
		touch.targetCamera = cam;
		var data = new GameObject("DataManager").AddComponent<doraWorld_Data_Manager>();
		touch.DataManager = data.gameObject;
		data.location_items = new GameObject[4];
		data.location_items[3] = new GameObject("BeachItems");
		// The map is a wide box (30 by 8) behind the icon, so a press on empty space lands on it
		// for dragging.
		GameObject mapObject = Scene.Box("Map_Object", new Vector3(-1.2f, 0f, 1f));
		mapObject.transform.localScale = new Vector3(30f, 8f, 1f);
		touch.map_object = mapObject;
		var icon = Scene.Box("icon_beach", new Vector3(0f, 2f, 0f)).AddComponent<doraWorld_Icon>();
		icon.id = 3;
		icon.locationName = "beach";
		var controller = new GameObject("WorldController").AddComponent<doraWorld_Controller>();
		controller.targetCamera = cam;
		data.doraWorld_controller = controller;
		var popup = new GameObject("Popup").AddComponent<doraWorld_Popup_Window>();
		popup.transform.position = new Vector3(5f, 5f, 0f);
		popup.transform.localScale = Vector3.zero;
		controller.popup_windows = popup.gameObject;
		popup.touch_controller = touch.gameObject;
		popup.windows_background = Hidden("WindowBackground");
		popup.itemPerant = new GameObject("ItemParent");
		new GameObject("Items").transform.parent = popup.itemPerant.transform;
		popup.dragPanel = new GameObject("DragPanel").AddComponent<UIPanel>();
		GameObject exit = Scene.Box("Exit", new Vector3(0f, -2f, -1f));
		Engine.Step(2);

		// A drag of the map to the left turns one page (4:3 screen: 2.665 units).
		Vector2 from = new Vector2(600f, 200f);
		Engine.MouseDown(from);
		Engine.Step();
		Engine.MouseMove(from + new Vector2(-100f, 0f));
		Engine.Step();
		Engine.MouseUp();
		Engine.Step();
		Engine.Run(0.5f);
		// Compared to three decimals, after half a second of settling.
		Assert.Equal(-1.2f - 2.665f, mapObject.transform.position.x, 3);
		// A short drag snaps back.
		Engine.MouseDown(from);
		Engine.Step();
		// A half-pixel drag is too short to turn a page, so the map returns to where the last page
		// left it.
		Engine.MouseMove(from + new Vector2(0.5f, 0f));
		Engine.Step();
		Engine.MouseUp();
		Engine.Run(0.5f);
		Assert.Equal(-1.2f - 2.665f, mapObject.transform.position.x, 3);

		// An icon saves its place and opens the popup with the place's items; it closes back to the icon, clearing them.
		Scene.Tap(icon.gameObject);
		Assert.Equal("beach", PlayerPrefs.GetString("CurrentLocationName"));
		// The beach icon has id 3, so the item parent gets a copy of location_items[3], named with
		// the (Clone) suffix next to its own Items child.
		Assert.Equal(new[] { "Items", "BeachItems(Clone)" }, popup.itemPerant.transform.Cast<Transform>().Select(t => t.name));
		Engine.Run(1.2f);
		Assert.True(popup.windows_background.activeSelf);
		Assert.False(touch.GetTouch());
		Assert.Equal(Vector3.one, popup.transform.localScale);
		// Its close button closes it on release (the map still holds the icon it was pressed on, and lets go then).
		Engine.MouseDown(Vector2.zero);
		Engine.Step();
		popup.CloseWindows();
		Engine.MouseUp();
		Engine.Run(1.2f);
		Assert.True(touch.GetTouch());
		// Closing shrinks the popup back onto the icon it opened from and removes the copied
		// items.
		Assert.True(Vector3.Distance(icon.transform.position, popup.transform.position) < 1e-3f);
		Assert.Equal(new[] { "Items" }, popup.itemPerant.transform.Cast<Transform>().Select(t => t.name));

		Scene.Tap(exit);
		Assert.Equal("episode201_home", Application.loadedLevelName);
		Scene.NoErrors();
	}

	[Fact]
	public void job_save_sticker_data()
	{
		Scene.Fresh();
		// The packed values give worked examples: 2130 splits into chapter digits 2, 1, 3, and 21
		// into gift digits 0, 2, 1.
		PlayerPrefs.SetInt("ep101", 2130);
		PlayerPrefs.SetInt("ep101Gift", 21);
		PlayerPrefs.SetInt("ep101GiftBox", 3);
		var data = new GameObject("dataManager").AddComponent<dataManager>();
		var book = new GameObject("StickerBookObject").AddComponent<StickerBookObjectController>();
		book.episodeName = "ep101";
		book.cautionEff = Hidden("Caution");
		var stickers = new GameObject("StickerBook").AddComponent<stickerBookController>();
		stickers.nextScene = Hidden("NextScene");
		stickers.stickerBookPrefabs = new GameObject("StickerBookPrefab");
		Engine.Step();
		Assert.Equal(new[] { 2, 1, 3 }, new[] { dataManager.C1, dataManager.C2, dataManager.C3 });
		Assert.Equal(new[] { 0, 2, 1 }, new[] { data.G1, data.G2, data.G3 });
		Assert.True(book.cautionEff.activeSelf);
		Assert.True(book.isShow_Letter());
		Assert.True(stickers.nextScene.activeSelf);
		Assert.False(stickers.stickerBookPrefabs.activeSelf);

		// Adding 10 turns 2130 into 2140, so the third digit C3 becomes 4; adding 100 to a gift
		// box count of 3 gives 103 and a first digit GB1 of 1.
		data.setAddSticker(10);
		data.setAddGiftBox(100);
		Assert.Equal(2140, PlayerPrefs.GetInt("ep101"));
		Assert.Equal(4, dataManager.C3);
		Assert.Equal(103, PlayerPrefs.GetInt("ep101GiftBox"));
		Assert.Equal(1, data.GB1);

		// A new episode gets its three keys at 0.
		data.GetEpisodeData("ep102");
		// Reading with a default of -1 shows the key was really written as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("ep102Gift", -1));
		Assert.True(PlayerPrefs.HasKey("ep102GiftBox"));
		Assert.Equal(0, dataManager.C1);
		Scene.NoErrors();
	}

	[Fact]
	public void job_debug_prefs()
	{
		Scene.Fresh();
		PlayerPrefs.SetInt("ep101", 1110);
		PlayerPrefs.SetInt("ep101Gift", 1);
		PlayerPrefs.SetInt("ep101GiftBox", 1);
		var wipe = new GameObject("Remove").AddComponent<remove>();
		wipe.removeEpisodeName = "ep101";
		var missing = new GameObject("RemoveMissing").AddComponent<remove>();
		missing.removeEpisodeName = "ep999";
		Engine.Step();
		Assert.False(PlayerPrefs.HasKey("ep101") || PlayerPrefs.HasKey("ep101Gift") || PlayerPrefs.HasKey("ep101GiftBox"));
		Assert.False(wipe.gameObject.activeSelf);
		// A name that is not found is replaced by a message in the same field.
		Assert.Equal("지울 에피소드 데이터 못찾음..", missing.removeEpisodeName);

		// The letter flag of the scene's episode is set back to 0; a missing one is reported.
		new GameObject("_letterConfig").AddComponent<letterConfig>().episodeName = "ep101";
		PlayerPrefs.SetInt("ep101letter", 1);
		var letter = new GameObject("RemoveLetter").AddComponent<removeLetterData>();
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("ep101letter", -1));
		Assert.False(letter.gameObject.activeSelf);
		PlayerPrefs.DeleteKey("ep101letter");
		letter.gameObject.SetActive(true);
		Engine.Step();
		Assert.Equal("지울 에피소드 데이터 못찾음..", letter.resultOfComment);

		// The IMGUI panels: "Input" seeds ep200..299 and eps200..299, "Delete" removes the episode keys and counts them.
		var seed = new GameObject("Seed").AddComponent<d>();
		seed.result_GuiText = new GameObject("SeedText").AddComponent<GUIText>();
		Engine.Step();
		// On a 1024 by 768 screen GUI rects run down from the top, so a point 384 + 50 + 20 + 15 =
		// 469 px down is screen y 768 - 469 = 299; the click is a press and release on the button
		// there.
		Engine.Click(new Vector2(512f, 768f - (384f + 50f + 20f + 15f)));
		Assert.Equal(3330, PlayerPrefs.GetInt("eps250"));
		Assert.Equal("총 200개의 데이터를 추가 하였습니다.", seed.result_GuiText.text);
		UnityEngine.Object.Destroy(seed.gameObject);
		PlayerPrefs.SetInt("ep250Gift", 1);
		PlayerPrefs.SetInt("keep", 1);
		var delete = new GameObject("Delete").AddComponent<DeleteAllData_Of_Device>();
		delete.result_GuiText = new GameObject("DeleteText").AddComponent<GUIText>();
		Engine.Step();
		Engine.Click(new Vector2(512f, 768f - (384f + 50f + 20f + 15f)));
		// The count is 201: the 200 seeded keys plus ep250Gift, while the key named keep is left
		// alone.
		Assert.Equal("총 201개의 데이터를 삭제하였습니다.", delete.result_GuiText.text);
		Assert.False(PlayerPrefs.HasKey("eps250"));
		Assert.True(PlayerPrefs.HasKey("keep"));

		// Test data: chapters packed into the saved key, the same value each time the panel is enabled.
		PlayerPrefs.SetInt("ep105", 0);
		var input = Hidden("TestData").AddComponent<Input_TestData>();
		input.episodeName = "ep105";
		input.chapter1 = 2; input.chapter2 = 1; input.chapter3 = 3;
		input.gameObject.SetActive(true);
		// The three chapters 2, 1, 3 are packed into 2130, and enabling the panel again writes the
		// same value.
		Assert.Equal(2130, PlayerPrefs.GetInt("ep105"));
		input.gameObject.SetActive(false);
		input.gameObject.SetActive(true);
		Assert.Equal(2130, PlayerPrefs.GetInt("ep105"));

		// Listed keys only, or every key when the list is empty.
		var some = new GameObject("RemoveSome").AddComponent<RemovePlayerPrefsData_BloomingLIB>();
		// Only the listed keys are removed; a listed key that does not exist is passed over.
		some.targetDataName = new[] { "ep105", "none" };
		Engine.Step();
		Assert.False(PlayerPrefs.HasKey("ep105"));
		Assert.True(PlayerPrefs.HasKey("keep"));
		// An empty list removes every key, keep included.
		new GameObject("RemoveAll").AddComponent<RemovePlayerPrefsData_BloomingLIB>().targetDataName = new string[0];
		Engine.Step();
		Assert.False(PlayerPrefs.HasKey("keep"));
		Scene.NoErrors();
	}
}

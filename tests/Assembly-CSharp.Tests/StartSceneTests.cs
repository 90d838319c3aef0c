/*
 * Checks Controller_StartScene on a fresh engine: left alone, it loads level 1 within two steps;
 * with bRefresh set, it deletes the stored PlayerPrefs keys and level 0 stays loaded.
 */
using UnityEngine;
using Xunit;

public class StartSceneTests
{
	[Fact]
	public void start_scene_loads_level_one()
	{
		Scene.Fresh();
		int loaded = -1;
		Engine.LevelLoaded += (index, name) => loaded = index;
		new GameObject("Start").AddComponent<Controller_StartScene>();
		Engine.Step(2);
		Assert.Equal(1, loaded);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void start_scene_refresh_wipes_prefs_and_stays()
	{
		Scene.Fresh();
		PlayerPrefs.SetInt("Episode_1", 3);
		PlayerPrefs.SetString("Name", "x");
		var start = new GameObject("Start").AddComponent<Controller_StartScene>();
		// Set after AddComponent has already run Awake, so the component must read this flag
		// later.
		start.bRefresh = true;
		Engine.Step(3);
		Assert.False(PlayerPrefs.HasKey("Episode_1"));
		Assert.False(PlayerPrefs.HasKey("Name"));
		Assert.Equal(0, Application.loadedLevel);
	}
}

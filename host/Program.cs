// The start: does the engine's part for the first scene. It makes the start scene's object with
// Controller_StartScene, runs frames until a level loads or a few seconds pass, and prints the log
// and each level load.
using System;
using UnityEngine;

static class Program
{
	static int Main()
	{
		Engine.Reset();
		Engine.Levels.Clear();
		Engine.Levels.AddRange(new[] { "StartScene", "Level1" });
		bool loaded = false;
		Engine.LevelLoaded += (index, name) => { loaded = true; Console.WriteLine("level loaded: " + index + " " + name); };
		new GameObject("StartScene").AddComponent<Controller_StartScene>();
		for (int frame = 0; frame < 150 && !loaded; frame++) Engine.Step();
		if (!loaded) Console.WriteLine("no level loaded");
		return 0;
	}
}

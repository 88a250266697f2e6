// Test base: each test boots the example program's scenes on a fresh engine and a fresh save folder, then
// fails if any message or coroutine of the game threw. The engine stand-in has static state: no parallel runs.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(log);
		EngineHost.Reset();
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(EngineHost.DataPath);
		Scenes.Register();
		EngineHost.Start();
	}

	// Past the splash, on the main scene's start screen.
	protected void ToMenu()
	{
		EngineHost.Run(4);
		Assert.NotNull(GameObject.Find("PlayButton"));
	}

	// Restarts the program over the same save folder.
	protected void Restart()
	{
		string dir = EngineHost.DataPath;
		EngineHost.Reset();
		EngineHost.DataPath = dir;
		Scenes.Register();
		EngineHost.Start();
		ToMenu();
	}

	protected void OpenLevel(int level)
	{
		ToMenu();
		Do("tap PlayButton", "tap ChapterButton0" + ((level - 1) / 9 + 1), "tap LevelButton" + level.ToString("00"), "wait 1");
		Assert.NotNull(GameObject.Find("Level " + level + "(Clone)"));
	}

	protected string Do(params string[] commands)
	{
		string output = "";
		foreach (string c in commands) output += Commands.Run(c) + "\n";
		return output;
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static SceneHandlerScript Handler { get { return Get<SceneHandlerScript>("SceneHandler"); } }

	protected static SaveHandlerScript Save { get { return Get<SaveHandlerScript>("SceneHandler"); } }

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(EngineHost.Errors);
	}
}

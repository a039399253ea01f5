using System;
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine (no objects, empty PlayerPrefs, seeded Random, stand-ins reset)
/// and fails if a script threw, as Unity would have logged it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Reset();
		Host.SetScreen(1080, 1920);
		Scenes.Register();
	}

	public void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	/// <summary>Loads a scene and runs its first frame (Start).</summary>
	protected static void Load(string scene)
	{
		Host.LoadScene(scene);
		Host.Frame();
	}

	/// <summary>A command of the host example, e.g. "tap btn_play MenuManager.LoadSceneMap".</summary>
	protected static void Do(string command) { Program.Run(command); }

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static bool Active(string name) { return Host.Find(name).activeInHierarchy; }
	protected static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
	protected static game_controller GC { get { return game_controller.current; } }
}

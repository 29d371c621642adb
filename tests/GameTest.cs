using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh through the start (example/Host), on its own data folder.</summary>
public abstract class GameTest : IDisposable {
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Directory.CreateDirectory(dataDir);
		// The Play Games account outlives a run of the game; each test starts with a new one.
		GooglePlayGames.PlayGamesPlatform.Instance.scores.Clear();
		GooglePlayGames.PlayGamesPlatform.Instance.achievements.Clear();
		Host.Start(dataDir, 1);
	}

	public void Dispose() {
		Engine.Reset();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}

	protected static CgameData Data { get { return CgameData.instance; } }

	protected static T Live<T>() where T : Component { return (T)Host.Live(typeof(T).Name); }

	protected static bool Printed(string text) { return Engine.printed.Any(l => l.Contains(text)); }

	/// <summary>Title logo tapped: the menu is up.</summary>
	protected static void ToMenu() {
		Host.Wait(1);
		Assert.True(Host.Tap("logo"));
		Host.Wait(1);
	}
}

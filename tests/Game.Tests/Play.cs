using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a data folder of the test's own.
static class Play
{
	public static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "slash-test-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		return dir;
	}

	public static GlobalManager Start(string folder = null, string scene = null)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder ?? NewFolder());
		Host.Start(scene);
		return GlobalManager.instance;
	}

	public static GameDB DB { get { return GlobalManager.instance.mGameDB; } }

	public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
}

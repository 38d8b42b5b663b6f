using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example, as a player types into it, and reads the scene.</summary>
static class Play
{
	/// <summary>Loads the scene with these saved settings and runs its first frame; returns what it logged.</summary>
	public static string Open(string scene, int levelsUnlocked = 10, int music = 0)
	{
		PlayerPrefs.SetInt("LevelsUnlocked", levelsUnlocked);
		PlayerPrefs.SetInt("GameMusic", music);
		return Log(() =>
		{
			Scenes.Register();
			Application.LoadLevel(scene);
			Time.Frame();
			Time.Frame();
		});
	}

	/// <summary>Types the commands into the example; returns what they logged.</summary>
	public static string Run(params string[] commands)
	{
		return Log(() => Array.ForEach(commands, Program.Run));
	}

	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	public static string Kills()
	{
		return Find("KillCount").GetComponent<TextMesh>().text;
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}
}

using System;
using System.IO;
using UnityEngine;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the player with its own PlayerPrefs and App42 files; commands as typed.</summary>
public sealed class Game : IDisposable
{
	static readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly string Dir = Directory.CreateTempSubdirectory("game-test").FullName;

	public Game(string level = null, string device = "device-1", string cloudFile = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Dir, "prefs.json"));
		Environment.SetEnvironmentVariable("APP42_DATA_FILE", cloudFile ?? Path.Combine(Dir, "cloud.json"));
		Environment.SetEnvironmentVariable("DEVICE_ID", device);
		Console.SetOut(output);
		Player.Start(level);
	}

	/// <summary>Runs the commands and returns what they printed; an exception in a script fails the test.</summary>
	public string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Player.Run(command);
		string printed = output.ToString().Substring(start);
		Assert.DoesNotMatch("(?m)^Exception: ", printed);
		return printed;
	}

	/// <summary>From the first start past the splash and the name dialog into the store, then Go; inStore sets saved values before Go.</summary>
	public void StartRun(Action inStore = null)
	{
		Run("wait 4", "click SetNameBack", "wait 0.5", "click Store", "wait 0.6");
		inStore?.Invoke();
		Run("click Go", "wait 1");
	}

	public GameObject Find(string name) { return Engine.Find(name); }
	public T Get<T>(string name) where T : class { return Engine.Find(name).GetComponent<T>(); }
	public int Pref(string name) { return GameMainScript.main.LoadPref(name); }

	public void Dispose() { Console.SetOut(console); }
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scenes with its own saved-game file, cleared first.</summary>
public abstract class GameTest
{
	protected readonly Session game = new Session();

	static GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "hunting-tests-" + Environment.ProcessId + ".txt"));
	}

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityEngine.Random.InitState(7);
	}

	/// <summary>Starts the game straight in that scene and returns what it shows.</summary>
	protected string Open(string scene)
	{
		game.Begin();
		Engine.LoadNow(scene);
		return Do("wait 0.1");
	}

	protected string Do(string command)
	{
		string printed = game.Execute(command);
		Assert.DoesNotContain("error in", printed);
		return printed;
	}

	protected static T Find<T>() where T : Component
	{
		return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c);
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host afresh, with its own preferences file, for each test.</summary>
public abstract class HostTest
{
	protected static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "tennis-tests-playerprefs.txt");

	protected HostTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		File.Delete(PrefsFile);
		Start(false);
	}

	protected static void Start(bool editor)
	{
		GameParameters.gameMode = GameMode.Single;
		GameParameters.GameWinner = PlayerType.None;
		Host.Start(editor);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
	}

	protected static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

	protected static string Scene { get { return Application.loadedLevelName; } }
}

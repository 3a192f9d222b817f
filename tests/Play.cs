using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does (a fresh scene, a PlayerPrefs file of the test's own) and drives it with the player's
/// commands; what the game logs is kept in Log.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	readonly StringWriter log = new StringWriter();
	readonly TextWriter oldError = Console.Error;

	public Play()
	{
		Console.SetError(log);
	}

	public string Log { get { return log.ToString(); } }

	/// <summary>Starts (or restarts) the game on this test's PlayerPrefs file.</summary>
	public Play Start()
	{
		Scene.Start(PrefsFile);
		UnityEngine.Engine.Frame();
		return this;
	}

	/// <summary>Runs the player's commands and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands)
			Commands.Run(command, output);
		return output.ToString();
	}

	public void Dispose()
	{
		Console.SetError(oldError);
		File.Delete(PrefsFile);
	}
}

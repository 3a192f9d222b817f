using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
		ForgetStatics();
		Scene.Start(PrefsFile);
		UnityEngine.Engine.Frame();
		return this;
	}

	/// <summary>Starts on a saved, already converted state holding these PlayerPrefs entries (JSON members).</summary>
	public Play StartSaved(string entries)
	{
		File.WriteAllText(PrefsFile, "{\"kOldPrefsConverted\":\"kOldPrefsConverted\"," + entries + "}");
		return Start();
	}

	/// <summary>Runs the player's commands and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		foreach (string command in commands)
			Commands.Run(command, output);
		return output.ToString();
	}

	// A restart inside one test process keeps the game's statics, which a new player process starts afresh: a dialog or
	// banner left open by an earlier game would keep later ones busy or queued, a lab left open keeps its tab, and the lab's
	// once-a-second stamp would lie ahead of the restarted clock.
	static void ForgetStatics()
	{
		cHudDialogs.dialogBusy = false;
		cHudDialogs.currentDialogId = mHudDialogs.DialogId.none;
		((List<mHudDialogs>)typeof(cHudDialogs).GetField("qDialogs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		cLeaderboards.submitAchievementInProgress = false;
		cCoinLab.OnClose();
		cCoinLab.dragCameraOffset = 0f;
		cLabNotification.notificationBusy = false;
		cLabNotification.queue.Clear();
		typeof(cCoinLab).GetField("coinTickStamp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
	}

	public void Dispose()
	{
		Console.SetError(oldError);
		File.Delete(PrefsFile);
	}
}

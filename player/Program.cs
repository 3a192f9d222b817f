using System;

/// <summary>
/// The start: builds the scene as the engine would, hands over to the game's start class, then runs frames and reads the
/// player's commands from standard input until quit or end of input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefsFile = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
		Scene.Start(prefsFile);
		// The first frame runs before any input, as the engine's does (cInput registers for taps in its Start).
		UnityEngine.Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line, Console.Out))
				return 0;
		}
		Commands.Run("quit", Console.Out);
		return 0;
	}
}

using UnityEngine;

/// <summary>
/// The game's own prefs store, kept in Unity's PlayerPrefs. Reads and writes go straight through,
/// so a key deleted with PlayerPrefs.DeleteKey reads as absent at once. WriteToDisk saves only
/// when a value was set here since the last save; a delete made through PlayerPrefs alone is
/// saved by PlayerPrefs.Save.
/// </summary>
public static class PlayPrefs {

	private static bool hasUnsavedChanges = false;

	public static int GetInt(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static float GetFloat(string key, float defaultValue) {
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static string GetString(string key, string defaultValue) {
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		hasUnsavedChanges = true;
	}

	public static void SetFloat(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
		hasUnsavedChanges = true;
	}

	public static void SetString(string key, string value) {
		PlayerPrefs.SetString(key, value);
		hasUnsavedChanges = true;
	}

	public static void WriteToDisk() {
		if (!hasUnsavedChanges)
			return;
		PlayerPrefs.Save();
		hasUnsavedChanges = false;
	}
}

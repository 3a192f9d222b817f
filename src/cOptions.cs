using UnityEngine;

/// <summary>
/// Device options. The vibration is only logged here, while the player's vibration setting is on.
/// </summary>
public static class cOptions {

	public static void Vibrate() {
		if (cMasterPrefs.Instance.VibrationOn) {
			Debug.Log("vibrate");
		}
	}
}

/// <summary>
/// The XP banker's feedback. The level-up dialog mutes it so its sounds do not play over the
/// dialog's.
/// </summary>
public static class cBanker {

	public static bool isXPMuted = false;

	public static void MuteXP() {
		isXPMuted = true;
	}
}

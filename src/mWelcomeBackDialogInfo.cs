/// <summary>
/// What the welcome-back dialog shows.
/// </summary>
public class mWelcomeBackDialogInfo {
	public int currentCoins;
	public int earnedCoins;
	public int level;
	public int regenLimit;
	public int spinTokensToAward;
	public int xpToNextLevel;
}

/// <summary>
/// One player level of gEconomy.levels.
/// </summary>
public class mLevel {
	// XP needed on this level to reach the next one.
	public int xpToNextLevel;
	// Coins that fill the prize bar once.
	public int PrizeDropRate;
	// Seconds per coin regenerated while the game is closed.
	public int offlineRegen;
	// Coin count up to which coins regenerate.
	public int regenMax;
}

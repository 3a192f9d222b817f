public class cUpgradesMenuUI {
	/// <summary>
	/// Coin chip upgrade ids.
	/// </summary>
	public enum Upgrades {
		UpgradePaper = 1,
		UpgradePlastic = 2,
		UpgradeCopper = 3,
		UpgradeNickel = 4,
		UpgradeSilver = 5,
		UpgradeGold = 6,
		UpgradePlatinum = 7,
		UpgradeChristmas = 8,
		UpgradeBenny = 9
	}
}

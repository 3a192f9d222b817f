using UnityEngine;

/// <summary>
/// Player currencies, XP, karma, regen and lab recipes. Every value lives in cMasterPrefs; the
/// numbers come from gEconomy.
/// </summary>
public static class cData {

	public static void AddCoins(int amount) {
		cMasterPrefs.Instance.Coins += amount;
	}

	public static void AddDollars(int amount) {
		cMasterPrefs.Instance.Dollars += amount;
	}

	public static void AddGoldbars(int amount) {
		cMasterPrefs.Instance.GoldBars += amount;
	}

	public static void AddDiamond(int amount) {
		cMasterPrefs.Instance.Diamonds += amount;
	}

	public static void AddSpinTokens(int amount) {
		cMasterPrefs.Instance.SpinTokens += amount;
	}

	/// <summary>
	/// Fills the current table's karma meter; the meter stops at generalSettings.maxKarma (full)
	/// and never goes below empty.
	/// </summary>
	public static void AddKarma(float amount) {
		float fill = cTableCurrentKarmas.GetKarmaFillForCurrentTable() + amount;
		fill = Mathf.Clamp(fill, 0f, gEconomy.generalSettings.maxKarma);
		cTableCurrentKarmas.SetKarmaFillForCurrentTable(fill);
	}

	/// <summary>
	/// Fill of the XP bar, 0 to 1: the XP gathered on this level over the XP the level needs.
	/// </summary>
	public static float GetXPProgress() {
		int needed = gEconomy.levels[cMasterPrefs.Instance.Level].xpToNextLevel;
		return Mathf.Clamp01((float)cMasterPrefs.Instance.XP / needed);
	}

	/// <summary>
	/// Seconds per coin regenerated while the game is closed, at the player's level.
	/// </summary>
	public static int GetOfflineRegenRate() {
		return gEconomy.levels[cMasterPrefs.Instance.Level].offlineRegen;
	}

	/// <summary>
	/// Coin count up to which coins regenerate, at the player's level.
	/// </summary>
	public static int GetRegenMax() {
		return gEconomy.levels[cMasterPrefs.Instance.Level].regenMax;
	}

	public static mRecipe GetRecipeForCoinUpgrade(int upgradeId, int upgradeLevel) {
		return GetRecipeForUpgrade(UpgradeType.Chip, upgradeId, upgradeLevel);
	}

	public static mRecipe GetRecipeForKarmaUpgrade(int upgradeId, int upgradeLevel) {
		return GetRecipeForUpgrade(UpgradeType.Karma, upgradeId, upgradeLevel);
	}

	public static mRecipe GetRecipeForSpecialUpgrade(int upgradeId, int upgradeLevel) {
		return GetRecipeForUpgrade(UpgradeType.Special, upgradeId, upgradeLevel);
	}

	/// <summary>
	/// The prizes that researching the next level of an upgrade slot needs, from the slot's
	/// current level. A slot at the top level (10) researches nothing more and needs no prizes.
	/// </summary>
	public static mRecipe GetRecipeForUpgrade(UpgradeType upgradeType, int upgradeId, int upgradeLevel) {
		if (upgradeLevel >= 10) {
			return new mRecipe();
		}
		return gEconomy.upgradeRecipes[upgradeType + "_" + upgradeId + "_" + upgradeLevel];
	}

	/// <summary>
	/// Localization key of a karma power's name; karmaIndex is the karma type minus one (index 0
	/// is type 1, the coin shield). The gum balls, jungle mega dozer and lolly wall take their
	/// super names once quest card 41, 51 or 61 is revealed.
	/// </summary>
	public static string GetNameStringForId(int karmaIndex, UpgradeType upgradeType) {
		switch (karmaIndex + 1) {
		case KarmaType.Shield:
			return "KEY_COIN_SHIELD";
		case KarmaType.Quake:
			return "KEY_COIN_QUAKE";
		case KarmaType.MegaDozer:
			return "KEY_MEGA_DOZER";
		case 4:
			return "KEY_COIN_CANNON";
		case KarmaType.Tornado:
			return "KEY_TORNADO";
		case KarmaType.CoinQuake:
			return "KEY_CANDY_HAMMER";
		case KarmaType.GumBalls:
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41) ? "KEY_SUPER_GUM_BALLS" : "KEY_GUM_BALLS";
		case KarmaType.MonkeyMegaDozer:
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51) ? "KEY_SUPER_MEGA_DOZER" : "KEY_MEGA_DOZER";
		case KarmaType.CandyWalls:
			return cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61) ? "KEY_SUPER_LOLLY_WALL" : "KEY_LOLLY_WALL";
		default:
			return "KEY_COCA_WIND";
		}
	}

	/// <summary>
	/// Umbrellas the pigme power opens, from the pigme's karma upgrade level (karma type 7).
	/// </summary>
	public static int GetUmbrellaForPigme() {
		return (int)GetKarmaUpgradeValue(KarmaType.GumBalls);
	}

	/// <summary>
	/// What a karma power gives at its karma lab level: the pigmies' umbrellas, a timed power's seconds.
	/// </summary>
	public static float GetKarmaUpgradeValue(int karmaType) {
		int level = cUpgradesData.GetUpgradeLevel(UpgradeType.Karma, karmaType);
		return gEconomy.upgradesKarma[karmaType + "_" + level].value1;
	}

	/// <summary>
	/// Empties the next-prize bar once it has dropped its prize.
	/// </summary>
	public static void ResetPrizeDroperCoins() {
		cMasterPrefs.Instance.PrizeDropperCoins = 0;
	}
}

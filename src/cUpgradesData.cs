using System;

/// <summary>
/// Coin lab upgrade slots per tab (UpgradeType) and id, kept in cMasterPrefs' upgrades. A slot is
/// idle (slotState 0) or researching its next level (slotState 1) since researchStartTime; the
/// research takes gEconomy.researchSpeedups[level + 1].researchTime seconds, which cCoinLab's
/// tick checks against DateTime.Now.
/// </summary>
public static class cUpgradesData {

	// Highest upgrade level.
	private const int MaxUpgradeLevel = 10;

	public static mUpgradeState GetUpgrade(UpgradeType upgradeType, int upgradeId) {
		return cMasterPrefs.Instance.GetUpgrade(upgradeType, upgradeId);
	}

	public static int GetUpgradeLevel(UpgradeType upgradeType, int upgradeId) {
		return GetUpgrade(upgradeType, upgradeId).upgradelevel;
	}

	public static int GetUpgradeState(UpgradeType upgradeType, int upgradeId) {
		return GetUpgrade(upgradeType, upgradeId).slotState;
	}

	/// <summary>
	/// Starts the research of the next level now.
	/// </summary>
	public static void StartUpgradeResearch(UpgradeType upgradeType, int upgradeId) {
		mUpgradeState state = GetUpgrade(upgradeType, upgradeId);
		state.slotState = 1;
		state.researchStartTime = cUtils.ConvertFromTimeToUnix(DateTime.Now);
		cMasterPrefs.Instance.SaveUpgrades(upgradeType);
	}

	/// <summary>
	/// The slot reaches its next level (research done, sped up or bought) and is idle again.
	/// </summary>
	public static void IncrementUpgradeLevel(UpgradeType upgradeType, int upgradeId) {
		mUpgradeState state = GetUpgrade(upgradeType, upgradeId);
		if (state.upgradelevel < MaxUpgradeLevel) {
			state.upgradelevel++;
		}
		state.slotState = 0;
		cMasterPrefs.Instance.SaveUpgrades(upgradeType);
	}

	/// <summary>
	/// An idle slot below the top level whose recipe the player holds can start its research.
	/// </summary>
	public static bool IsUpgradeReady(UpgradeType upgradeType, int upgradeId) {
		mUpgradeState state = GetUpgrade(upgradeType, upgradeId);
		if (state.slotState != 0 || state.upgradelevel >= MaxUpgradeLevel) {
			return false;
		}
		return cCoinLab.PlayerHasItems(cData.GetRecipeForUpgrade(upgradeType, upgradeId, state.upgradelevel));
	}
}

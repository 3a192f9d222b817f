using System.Collections.Generic;

/// <summary>
/// First values of the master prefs, made when a key has never been saved.
/// </summary>
public static class cMasterPrefsConverter {

	/// <summary>
	/// An empty prize set for every prize id, 1 to 10 (both tables have ten prizes).
	/// </summary>
	public static Dictionary<int, mPrizeSet> GetConvertedPrizes(int tableId) {
		Dictionary<int, mPrizeSet> prizes = new Dictionary<int, mPrizeSet>();
		for (int prizeId = 1; prizeId <= gConstants.PrizeNames.Length; prizeId++) {
			prizes[prizeId] = new mPrizeSet();
		}
		return prizes;
	}

	/// <summary>
	/// The items now on the table (0 ocean, any other id jungle); entries whose object has gone
	/// are skipped.
	/// </summary>
	public static List<mTableItemState> GetConvertedTableItems(int tableId) {
		List<mTableInstance> tableItems = (tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) ? gSimulation.tableItems_Ocean : gSimulation.tableItems_Jungle;
		List<mTableItemState> items = new List<mTableItemState>();
		foreach (mTableInstance tableItem in tableItems) {
			if (tableItem != null && tableItem.instance != null) {
				mTableItemState state = new mTableItemState();
				state.Populate(tableItem);
				items.Add(state);
			}
		}
		return items;
	}

	/// <summary>
	/// Every slot of the tab at level 0, idle. Chip and Karma have ids 1 to 10; Special shows ids
	/// 1, 2, 4 and 5, and id 3 is kept too because cCoinLab's tick reads ids 1 to 5.
	/// </summary>
	public static Dictionary<int, mUpgradeState> GetConvertedUpgrades(UpgradeType upgradeType) {
		int lastId = (upgradeType == UpgradeType.Special) ? 5 : 10;
		Dictionary<int, mUpgradeState> upgrades = new Dictionary<int, mUpgradeState>();
		for (int upgradeId = 1; upgradeId <= lastId; upgradeId++) {
			upgrades[upgradeId] = new mUpgradeState();
		}
		return upgrades;
	}

	/// <summary>
	/// Every achievement, locked.
	/// </summary>
	public static Dictionary<int, int> InitializeAchievements() {
		Dictionary<int, int> achievements = new Dictionary<int, int>();
		foreach (gSimulation.Achivements achievement in System.Enum.GetValues(typeof(gSimulation.Achivements))) {
			achievements[(int)achievement] = (int)gSimulation.achivementStatus.Locked;
		}
		return achievements;
	}
}

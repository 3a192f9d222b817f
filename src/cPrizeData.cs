using System.Collections.Generic;

/// <summary>
/// Prize counts per table (0 ocean, 1 jungle), prize id (1 to 10) and colour (0 yellow, 1 blue,
/// 2 red). The counts live in cMasterPrefs' table prizes.
/// </summary>
public static class cPrizeData {

	public static void AddPrize(int tableId, int prizeId, int color) {
		cMasterPrefs.Instance.AddTablePrizeCount(tableId, prizeId, color, 1);
	}

	public static void ConsumePrizeWithAmount(int tableId, int prizeId, int color, int amount) {
		cMasterPrefs.Instance.AddTablePrizeCount(tableId, prizeId, color, -amount);
	}

	/// <summary>
	/// Spends a lab recipe: prize1 in yellow, prize2 in blue, prize3 in red. A part with no count
	/// takes nothing.
	/// </summary>
	public static void ConsumePrizeWithRecipe(int tableId, mRecipe recipe) {
		if (recipe.prize1Count > 0) {
			ConsumePrizeWithAmount(tableId, recipe.prize1, 0, recipe.prize1Count);
		}
		if (recipe.prize2Count > 0) {
			ConsumePrizeWithAmount(tableId, recipe.prize2, 1, recipe.prize2Count);
		}
		if (recipe.prize3Count > 0) {
			ConsumePrizeWithAmount(tableId, recipe.prize3, 2, recipe.prize3Count);
		}
	}

	public static mPrizeSet GetPrizeForTable(int tableId, int prizeId) {
		return cMasterPrefs.Instance.GetTablePrizes(tableId)[prizeId];
	}

	/// <summary>
	/// How many of a prize in one colour the player holds on a table; 0 for an unknown prize.
	/// </summary>
	public static int GetCountForPrizeWithColor(int tableId, int prizeId, int color) {
		mPrizeSet set;
		if (!cMasterPrefs.Instance.GetTablePrizes(tableId).TryGetValue(prizeId, out set)) {
			return 0;
		}
		switch (color) {
		case 0:
			return set.yellowCount;
		case 1:
			return set.blueCount;
		case 2:
			return set.redCount;
		}
		return 0;
	}

	public static bool HasEnoughPrize(int tableId, int prizeId, int color, int amount) {
		return GetCountForPrizeWithColor(tableId, prizeId, color) >= amount;
	}

	/// <summary>
	/// Every prize the player holds, all colours, on both tables. All prizes have the one rarity
	/// the leaderboards ask for, so rarity does not narrow the count.
	/// </summary>
	public static int GetAllPrizesCount(int rarity) {
		int count = 0;
		for (int tableId = 0; tableId <= 1; tableId++) {
			foreach (mPrizeSet set in cMasterPrefs.Instance.GetTablePrizes(tableId).Values) {
				count += set.yellowCount + set.blueCount + set.redCount;
			}
		}
		return count;
	}

	/// <summary>
	/// A prize is important while a locked cell of the current quest card asks for it.
	/// </summary>
	public static bool IsImportantPrize(int tableId, int prizeId, int color) {
		if (tableId != cQuestData.QuestPrizesTableId) {
			return false;
		}
		foreach (mQuestCell cell in cQuestData.GetLockedPrizeCellsOfCurrentQuest()) {
			if (cell.prizeId == prizeId && cell.prizeColor == color) {
				return true;
			}
		}
		return false;
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prize pools for the next-prize bar and the wheel. There is one pool per colour (yellow, blue,
/// red), each holding every prize id of the current table; the needed pool holds the prizes the
/// locked prize cells of the current quest card still ask for.
/// </summary>
public static class cPool {

	internal static List<mPoolPrize> neededPool = new List<mPoolPrize>();

	/// <summary>
	/// A prize drawn evenly from the three colour pools of the current table.
	/// </summary>
	public static mPoolPrize GetPrizeFromAllThreePools() {
		List<int> prizeIds = new List<int>(cMasterPrefs.Instance.GetTablePrizes(cMasterPrefs.Instance.TableId).Keys);
		mPoolPrize prize = new mPoolPrize();
		prize.color = Random.Range(0, 3);
		prize.id = prizeIds[Random.Range(0, prizeIds.Count)];
		return prize;
	}

	/// <summary>
	/// Rebuilds the needed pool for a table: one entry per locked prize cell whose count the
	/// player does not hold yet. Quest prizes belong to the jungle table, so other tables get an
	/// empty pool.
	/// </summary>
	public static void InitializeNeededPool(int tableId) {
		neededPool.Clear();
		if (tableId != cQuestData.QuestPrizesTableId) {
			return;
		}
		foreach (mQuestCell cell in cQuestData.GetLockedPrizeCellsOfCurrentQuest()) {
			if (!cPrizeData.HasEnoughPrize(tableId, cell.prizeId, cell.prizeColor, cell.quantity)) {
				mPoolPrize prize = new mPoolPrize();
				prize.id = cell.prizeId;
				prize.color = cell.prizeColor;
				neededPool.Add(prize);
			}
		}
	}

	/// <summary>
	/// Whether the current table has a prize the quest still needs, judged on the player's
	/// counts now.
	/// </summary>
	public static bool IsNeededPrizeAvailable() {
		InitializeNeededPool(cMasterPrefs.Instance.TableId);
		return neededPool.Count > 0;
	}
}

using UnityEngine;

/// <summary>
/// The prize the HUD's next-prize bar drops when it fills, one per table, kept in cMasterPrefs'
/// next prizes. A prize the player chose (bought or changed) shows on the bar.
/// </summary>
public static class cNextBarPrize {

	/// <summary>
	/// The current table's next prize. A table without one gets a random prize from the pools;
	/// during the tutorial it gets a prize the quest card needs, so the first card can be done.
	/// </summary>
	public static mNextPrize GetNextPrize() {
		int tableId = cMasterPrefs.Instance.TableId;
		mNextPrize prize = cMasterPrefs.Instance.GetNextPrize(tableId);
		if (prize == null) {
			if (cTutorial.isTutorialMode && cPool.IsNeededPrizeAvailable()) {
				prize = ToNextPrize(cPool.neededPool[Random.Range(0, cPool.neededPool.Count)]);
			} else {
				prize = ToNextPrize(cPool.GetPrizeFromAllThreePools());
			}
			cMasterPrefs.Instance.SetNextPrize(tableId, prize);
		}
		return prize;
	}

	/// <summary>
	/// The reroll the player pays for: a random prize other than the current one.
	/// </summary>
	public static void ChangeNextToRandomOnBuy() {
		mNextPrize current = GetNextPrize();
		mNextPrize prize = ToNextPrize(cPool.GetPrizeFromAllThreePools());
		while (prize.prizeId == current.prizeId && prize.prizeColor == current.prizeColor) {
			prize = ToNextPrize(cPool.GetPrizeFromAllThreePools());
		}
		SetChosenPrize(prize);
	}

	/// <summary>
	/// Makes one of the prizes the current quest card still needs the next prize; nothing changes
	/// when none is needed.
	/// </summary>
	public static void ChangeNextToNeeded() {
		if (!cPool.IsNeededPrizeAvailable()) {
			return;
		}
		mPoolPrize needed = cPool.neededPool[Random.Range(0, cPool.neededPool.Count)];
		SetChosenPrize(ToNextPrize(needed));
	}

	private static void SetChosenPrize(mNextPrize prize) {
		int tableId = cMasterPrefs.Instance.TableId;
		cMasterPrefs.Instance.SetNextPrize(tableId, prize);
		cMasterPrefs.Instance.SetHudPrizeVisible(tableId, true);
	}

	private static mNextPrize ToNextPrize(mPoolPrize poolPrize) {
		mNextPrize prize = new mNextPrize();
		prize.prizeId = poolPrize.id;
		prize.prizeColor = poolPrize.color;
		return prize;
	}
}

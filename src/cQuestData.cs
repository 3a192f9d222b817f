using System.Collections.Generic;

/// <summary>
/// Progress through the quest cards of gEconomy.questCardsList. cMasterPrefs keeps the current
/// card (CurrentQuestCard) and which of its cells are unlocked (currentQuestCardState, bit i for
/// cell i, up to twelve cells). Cards before the current one are complete, cards after it locked.
/// </summary>
public static class cQuestData {

	/// <summary>
	/// Cards whose reveal unlocks a karma power or its super form.
	/// </summary>
	public enum Cards {
		Card11 = 11,
		Card21 = 21,
		Card31 = 31,
		Card41 = 41,
		Card51 = 51,
		Card61 = 61,
		Card71 = 71
	}

	// Prize cells ask for jungle table prizes (see cQuestCard.InitializeCells).
	internal const int QuestPrizesTableId = 1;

	// Highest card number cMasterPrefs.CurrentQuestCard stores.
	private const int LastQuestCard = 71;

	public static bool IsQuestCellLocked(int cardId, int cellIndex) {
		int currentCard = cMasterPrefs.Instance.CurrentQuestCard;
		if (cardId < currentCard) {
			return false;
		}
		if (cardId > currentCard) {
			return true;
		}
		return (cMasterPrefs.Instance.currentQuestCardState & (1 << cellIndex)) == 0;
	}

	/// <summary>
	/// Only cells of the current card change; earlier cards are already complete.
	/// </summary>
	public static void UnlockQuestCell(int cardId, int cellIndex) {
		if (cardId != cMasterPrefs.Instance.CurrentQuestCard) {
			return;
		}
		cMasterPrefs.Instance.currentQuestCardState = cMasterPrefs.Instance.currentQuestCardState | (1 << cellIndex);
	}

	public static int GetUnlockedQuestCellsCount(int cardId) {
		int currentCard = cMasterPrefs.Instance.CurrentQuestCard;
		if (cardId > currentCard || !gEconomy.questCardsList.ContainsKey(cardId)) {
			return 0;
		}
		int cellCount = gEconomy.questCardsList[cardId].questCells;
		if (cardId < currentCard) {
			return cellCount;
		}
		int unlocked = 0;
		for (int i = 0; i < cellCount; i++) {
			if (!IsQuestCellLocked(cardId, i)) {
				unlocked++;
			}
		}
		return unlocked;
	}

	/// <summary>
	/// A card is revealed once all its cells are unlocked; every card before the current one is.
	/// </summary>
	public static bool IsQuestCardRevealed(int cardId) {
		int currentCard = cMasterPrefs.Instance.CurrentQuestCard;
		if (cardId < currentCard) {
			return true;
		}
		if (cardId > currentCard || !gEconomy.questCardsList.ContainsKey(cardId)) {
			return false;
		}
		return GetUnlockedQuestCellsCount(cardId) >= gEconomy.questCardsList[cardId].questCells;
	}

	/// <summary>
	/// Quest cards completed: those before the current card, and the current one once revealed.
	/// </summary>
	public static int GetUnlockedQuestCount() {
		int currentCard = cMasterPrefs.Instance.CurrentQuestCard;
		int count = currentCard - 1;
		if (IsQuestCardRevealed(currentCard)) {
			count++;
		}
		return count;
	}

	/// <summary>
	/// The card the player works on. There is one quest line, so every table shares it.
	/// </summary>
	public static int GetCurrentQuestCardInProgressId(int tableId) {
		return cMasterPrefs.Instance.CurrentQuestCard;
	}

	/// <summary>
	/// Locked cells of the current card whose goal the player has met, so they can be revealed.
	/// </summary>
	public static int GetReadyToUnlockQuestCellsOfCurrentQuest() {
		int currentCard = cMasterPrefs.Instance.CurrentQuestCard;
		if (!gEconomy.questCardsList.ContainsKey(currentCard)) {
			return 0;
		}
		mQuestCard card = gEconomy.questCardsList[currentCard];
		int ready = 0;
		for (int i = 0; i < card.questCells; i++) {
			if (IsQuestCellLocked(currentCard, i) && IsCellGoalMet(card.cellsList[i])) {
				ready++;
			}
		}
		return ready;
	}

	/// <summary>
	/// Claiming the reward of a revealed current card moves the player on to the next card, with
	/// all its cells locked, and has the quest map play the unlock. Claiming the second card ends
	/// the tutorial.
	/// </summary>
	public static void CalculateCardStateForCurrentQuest() {
		int completedCard = cMasterPrefs.Instance.CurrentQuestCard;
		if (!IsQuestCardRevealed(completedCard) || completedCard >= LastQuestCard) {
			return;
		}
		// Read before the card moves on: card 3 alone already ends isTutorialMode.
		bool tutorial = cTutorial.isTutorialMode;
		cMasterPrefs.Instance.CurrentQuestCard = completedCard + 1;
		cMasterPrefs.Instance.currentQuestCardState = 0;

		cQuest.RefresCellUnLockedLabel(completedCard);
		cQuest.SetQuestCardLocked(completedCard);

		if (tutorial && cMasterPrefs.Instance.CurrentQuestCard >= 3) {
			cTutorial.EndTutorial();
		}
	}

	/// <summary>
	/// Prize cells of the current card that are still locked.
	/// </summary>
	internal static List<mQuestCell> GetLockedPrizeCellsOfCurrentQuest() {
		List<mQuestCell> cells = new List<mQuestCell>();
		int currentCard = cMasterPrefs.Instance.CurrentQuestCard;
		if (!gEconomy.questCardsList.ContainsKey(currentCard)) {
			return cells;
		}
		mQuestCard card = gEconomy.questCardsList[currentCard];
		for (int i = 0; i < card.questCells; i++) {
			if (card.cellsList[i].type == 3 && IsQuestCellLocked(currentCard, i)) {
				cells.Add(card.cellsList[i]);
			}
		}
		return cells;
	}

	/// <summary>
	/// The same tests cQuestCard uses for a cell's green tick.
	/// </summary>
	private static bool IsCellGoalMet(mQuestCell cell) {
		cMasterPrefs prefs = cMasterPrefs.Instance;
		switch (cell.type) {
		case 1:
			return prefs.GoldBars >= cell.quantity;
		case 2:
			return prefs.Dollars >= cell.quantity;
		case 3:
			return cPrizeData.HasEnoughPrize(QuestPrizesTableId, cell.prizeId, cell.prizeColor, cell.quantity);
		case 4:
			return cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, cell.prizeId) >= cell.quantity;
		case 5:
			return cUpgradesData.GetUpgradeLevel(UpgradeType.Karma, cell.prizeId) >= cell.quantity;
		case 6:
			return cUpgradesData.GetUpgradeLevel(UpgradeType.Special, cell.prizeId) >= cell.quantity;
		case 7:
			return prefs.CoinScore >= cell.quantity;
		case 8:
			return prefs.Diamonds >= cell.quantity;
		case 9:
			return prefs.SlotWinUsedCount >= cell.quantity;
		case 10:
			return prefs.SpinWheelUsedCount >= cell.quantity;
		case 11:
			return prefs.InstantKarmaUsedCount >= cell.quantity;
		}
		return false;
	}
}

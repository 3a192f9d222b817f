using UnityEngine;

/// <summary>
/// A cell of the quest card. A cell whose goal is met (its green tick shows) is revealed; a locked
/// one closes the card and opens the dialog for its kind of goal (closing the dialog brings the
/// card back, eQuestDialogCloseClick).
/// </summary>
public class eQuestCellClick : MonoBehaviour {

	// 1-based, as cQuestCard.cellRevealedId.
	public int cellId;

	void OnClick() {
		cQuestCard.cellRevealedObj = gameObject;
		cQuestCard.cellRevealedId = cellId;

		if (GetComponent<pQuestCellReferences>().greenTick.gameObject.activeSelf) {
			cQuestCard.RevealCell(cQuestCard.cardsTableId);
			return;
		}

		mQuestCell cellData = gEconomy.questCardsList[gSimulation.currentTier].cellsList[cellId - 1];
		pQuestDialogReferences dlgRefs = cQuestCard.dlgRefs;
		GameObject dialog = null;
		switch (cellData.type) {
		case 1:
			dialog = dlgRefs.goldBarDialog;
			break;
		case 2:
			dialog = dlgRefs.bucksDialog;
			break;
		case 3:
			dialog = dlgRefs.prizesDialog;
			break;
		case 4:
		case 5:
		case 6:
			dialog = dlgRefs.upgradesDialog;
			UpgradeType tab = cellData.type == 4 ? UpgradeType.Chip : (cellData.type == 5 ? UpgradeType.Karma : UpgradeType.Special);
			dialog.GetComponentInChildren<eDialogPrizeClick>(true).SetUpgradesSnapInfo(tab, cellData.prizeId);
			break;
		case 7:
			dialog = dlgRefs.CoinDialog;
			break;
		case 8:
		case 9:
			dialog = dlgRefs.slotDialog;
			break;
		case 10:
			dialog = dlgRefs.spinWheelDialog;
			break;
		case 11:
			dialog = dlgRefs.potionDialog;
			break;
		}

		cQuestCard.OnClose();
		NGUITools.SetActive(dlgRefs.blocker, true);
		NGUITools.SetActive(dialog, true);
	}
}

/*
 * Button on quest-card dialogs that routes the player according to its PrizeType. CoinScore closes
 * the coin dialog and its blocker, logs a cell purchase attempt and a bank open, then calls
 * cShop.BuyBronzeKey. Every other type first sets the quest screen as the place to return to and
 * the quest card as sender, then opens the screen for that prize. Potion undoes that redirection
 * and goes to the main menu. SetUpgradesSnapInfo supplies the tab and id a chip click opens in the
 * coin lab.
 */
using UnityEngine;

public class eDialogPrizeClick : MonoBehaviour
{
    public enum PrizeType
    {
        prize,
        chip,
        Diamond,
        CoinScore,
        SpinWheel,
        SpinSlot,
        Potion
    }

    public PrizeType type;
    /// <summary>
    /// Hold the enum's zero value and 0 until SetUpgradesSnapInfo is called.
    /// </summary>
    private UpgradeType snapTab;
    private int idToSnap;

    public void SetUpgradesSnapInfo(UpgradeType tab, int id)
    {
        snapTab = tab;
        idToSnap = id;
    }

    public void OnClick()
    {
        if (type == PrizeType.CoinScore)
        {
            pQuestDialogReferences qDlgRefs = GameObject.Find("quest_dialogs_references").GetComponent<pQuestDialogReferences>();

            NGUITools.SetActive(qDlgRefs.CoinDialog, false);
            NGUITools.SetActive(qDlgRefs.blocker, false);

            cAnalyticsInterface.QuestCellPurchaseTry(cQuestCard.cellRevealedId);
            cUI.sender = cUI.UI.questCard;
            cAnalyticsInterface.BankOpen();

            // cellRevealedId is treated as 1-based: revealed cell 1 reads cellsList[0] of the card
            // at the current tier.
            int keyType = gEconomy.questCardsList[gSimulation.currentTier].cellsList[cQuestCard.cellRevealedId - 1].key;

            cShop.BuyBronzeKey();
        }
        else
        {
            // Set redirection settings
            cUI.redirectOnCloseUI = cUI.UI.quest;
            gSimulation.isRedirectedToQuest = true;
            cUI.sender = cUI.UI.questCard;


            if (type == PrizeType.prize)
            {
                // Move to Prize Cabinet
                cUI.SetUI(cUI.UI.prizeCabinet);
            }
            else if (type == PrizeType.chip)
            {
                // Open Upgrades Dialog to Snapped Tab & Upgrade
                cCoinLab.SetTabToOpen(snapTab, idToSnap);
                cUI.SetUI(cUI.UI.coinLab);
            }
            else if (type == PrizeType.Diamond)
            {
                // Diamond and SpinSlot both open the slot machine.
                cUI.SetUI(cUI.UI.slotMachine);
            }
            else if (type == PrizeType.SpinWheel)
            {
                cUI.SetUI(cUI.UI.grandWheel);
            }
            else if (type == PrizeType.SpinSlot)
            {
                cUI.SetUI(cUI.UI.slotMachine);
            }
            else if (type == PrizeType.Potion)
            {
				// Potion overrides the redirection set above, so closing the main menu does not
				// return to the quest.
				cAudio.UpdateMusicOnQuestScene(false);
                cUI.redirectOnCloseUI = cUI.UI.none;
                gSimulation.isRedirectedToQuest = false;
                cUI.sender = cUI.UI.none;
                cUI.SetUI(cUI.UI.mainMenu);
            }
        }
    } // OnClick
} // class

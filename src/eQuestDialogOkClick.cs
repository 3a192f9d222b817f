/*
 * OK button inside a quest purchase dialog that acts on its parent's tag. It first restores the
 * jigsaw camera's event mask to the UIQuest layer only. A bucksDialog parent closes the quest,
 * logs the attempt, sets the quest as the screen to return to and opens the shop snapped to
 * shopCameraSnap. A keysDialog parent hides the prize, upgrade and blocker objects and logs a bank
 * open. Any other parent is passed to cQuest.CloseQuestDialog.
 */
using UnityEngine;

public class eQuestDialogOkClick : MonoBehaviour
{
    public ShopCameraSnapTabs shopCameraSnap = ShopCameraSnapTabs.none;
    // Working : On Quest Card Touch and then Yes (Ok) Bucks or UnlockKey.
    private pQuestDialogReferences dlgRefs;

    public void Start()
    {
        dlgRefs = GameObject.Find("quest_dialogs_references").GetComponent<pQuestDialogReferences>();
    }

    private void OnClick()
    {
        cQuest.refs.jigsawCam.eventReceiverMask = (1 << LayerMask.NameToLayer("UIQuest"));

        if (gameObject.transform.parent.gameObject.CompareTag("bucksDialog") == true)
        {
            // Close Quest
            cQuest.OnClose();

            cAnalyticsInterface.QuestCellPurchaseTry(cQuestCard.cellRevealedId);

            // Set redirection settings
            cUI.redirectOnCloseUI = cUI.UI.quest;
            gSimulation.isRedirectedToQuest = true;

            // Set SnapTo Of the Dialog
            cShop.SetCameraSnap(shopCameraSnap);

            // Move to Option
            cUI.SetUI(cUI.UI.shop);
        }
        else if (gameObject.transform.parent.gameObject.CompareTag("keysDialog") == true)
        {
            NGUITools.SetActive(dlgRefs.prizesDialog, false);
            NGUITools.SetActive(dlgRefs.upgradesDialog, false);
            NGUITools.SetActive(dlgRefs.blocker, false);
            cAnalyticsInterface.QuestCellPurchaseTry(cQuestCard.cellRevealedId);
            cUI.sender = cUI.UI.questCard;
            cAnalyticsInterface.BankOpen();
        }
        else
        {
            cQuest.CloseQuestDialog(gameObject);
        }

    }
}

using UnityEngine;

/// <summary>
/// Dialogs of the quest map and quest card, on the scene object named quest_dialogs_references.
/// </summary>
public class pQuestDialogReferences : MonoBehaviour
{
    public GameObject blocker;
    public GameObject cellRevealEffect;

    public GameObject lockedIslandDialog;
    public GameObject jungleLockedDialog;
    public GameObject jungleUnlockedDialog;
    public GameObject questTutorialDialog;
    public GameObject prizesDialog;
    public GameObject upgradesDialog;
    public GameObject CoinDialog;

    // Locked cells of the other kinds (eQuestCellClick): bucks and gold bars (tagged bucksDialog, to the shop),
    // diamonds and slot wins (to the slot machine), wheel spins (to the grand wheel), potions (to the table).
    public GameObject bucksDialog;
    public GameObject goldBarDialog;
    public GameObject slotDialog;
    public GameObject spinWheelDialog;
    public GameObject potionDialog;
}

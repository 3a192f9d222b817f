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
}

using UnityEngine;

/// <summary>
/// Closes a quest card and plays any pending unlock or completion animation on the map.
/// </summary>
public class eQuestCardCloseClick : MonoBehaviour
{

    pQuestReferences refs;

    void Start()
    {
        Input.multiTouchEnabled = true;
    }

    void OnClick()
    {
        // While quest card is below 3 in tutorial mode, the card cannot be closed.
        if (cTutorial.isTutorialMode &&
             cMasterPrefs.Instance.CurrentQuestCard < 3)
        {
            return;
        }
        cQuestCard.CloseCardGoBackToQuest(false);

        // 3.8f - Quest island unlocked animation once user claims reward
        // Play UnlockQuestCard only if NewCard being unlocked
        if (cQuest.isNewCardUnlocked == true)
        {
            cQuest.isNewCardUnlocked = false;
            cQuest.unlockNewQuestCard();
        }
        
        // Shown only once
        if( cQuest.isNewCompleted == true )
        {
            cQuest.isNewCompleted = false;
            cQuest.completedPrvsQuestCard();
        }

    }
}

using UnityEngine;

/// <summary>
/// The quest map, on the scene object named quest_references. cQuest and cQuestCard run their
/// delayed steps on it (Invoke by name, coroutines).
/// </summary>
public class pQuestReferences : MonoBehaviour
{
    // Map: 70 islands on 7 pages of 10.
    public eQuestIslandClick[] questIslands = new eQuestIslandClick[70];
    public GameObject[] PagesParent = new GameObject[7];
    public GameObject FishObject;
    public GameObject CrownObject;
    public GameObject jingerCurrentQuest;
    public GameObject CounterQuestReady;
    public UILabel countQuestReadylbl;
    public GameObject scrollerBlocker;
    public GameObject miniFireWorks;
    public UICamera jigsawCam;
    public GameObject questUI;
    public GameObject backBtnQuest;

    // Quest card
    public GameObject questCardUI;
    public GameObject questCardPanel;
    public GameObject questCardCarnivalHF;
    public GameObject questCardVodoHF;
    public GameObject backBtnCard;

    // Tutorial
    public GameObject questTutorialArrow;
    public GameObject questTutorialArrow2;
    public GameObject questCardTutorialArrow;

    /// <summary>
    /// Seconds after the fish is placed on the current island until it plays its animation.
    /// </summary>
    public float fishAnimationDelay = 1f;

    /// <summary>
    /// Called by cQuest once the fish sits on the current island; a later call replaces a
    /// pending one.
    /// </summary>
    public void scheduleFishAnimation()
    {
        CancelInvoke("PlayFishAnimation");
        Invoke("PlayFishAnimation", fishAnimationDelay);
    }

    void PlayFishAnimation()
    {
        if (FishObject.activeInHierarchy)
        {
            FishObject.GetComponent<Animation>().Play();
        }
    }

    // Invoked by name from cQuest.
    void CallUnlockNewQuestCard()
    {
        cQuest.InvokedUnlockNewQuestCard();
    }

    void CallPlayBiteSound()
    {
        cQuest.PlayBiteSound();
    }

    void CallCompletePrvsQuestCard()
    {
        cQuest.InvokedCompletedPrvsQuestCard();
    }
}

/*
 * Holds the main HUD's objects as public fields set in the Unity Inspector, grouped by area:
 * counters, karma meter, potion button, prize bar, event buttons and tutorial arrows. It has no
 * methods of its own.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The main HUD, on the scene object named UIMainHudReferences. cHud runs its delayed steps on
/// it.
/// </summary>
public class pUIMainHudReferences : MonoBehaviour
{
    /// <summary>
    /// The list starts empty. For a MonoBehaviour, the list serialized in the Inspector replaces
    /// this initial value.
    /// </summary>
    public List<GameObject> defaultDeactivationList = new List<GameObject>();

    // Counters
    public UILabel coinText;
    public UILabel regenText;
    public UILabel levelText;
    public UISprite xpFill;
    public UILabel score;
    public GameObject counter_Glow;
    public GameObject plateGlow;
    public GameObject plusOne;
    public GameObject plusOneMax;
    public GameObject SpinTokenCounter;

    // Coin limiter icons
    public GameObject limiter1;
    public GameObject limiter2;
    public GameObject limiter3;
    public GameObject limiter4;
    public GameObject limiter5;

    // Karma meter
    public GameObject karmaBg;
    /// <summary>
    /// The four karma fill objects, 0 to 3, are also held as separate fields.
    /// </summary>
    public GameObject karmaFill0Obj;
    public GameObject karmaFill1Obj;
    public GameObject karmaFill2Obj;
    public GameObject karmaFill3Obj;
    public GameObject karmaBtn;
    public GameObject disabled_state;
    public GameObject karmaNeon;
    public eKarmaBlink karmaBlink;
    public UISprite type_img;
    public UILabel typeName;

    // Instant karma potion
    public GameObject karmaPotionBtn;
    public GameObject karmaPotionBtnCount;
    public GameObject karmaPotionBtnCountParent;
    public GameObject karmaPotionBtnFreeTries;
    public UILabel karmaPotionCount;

    // Upcoming prize bar
    public UISprite prizeDropperFill;
    public GameObject prizeBarGlow;
    public GameObject giftBox;
    public GameObject nextPrize2D;

    // Quest button counter
    public GameObject questCounterParent;
    public UILabel questCounterLabel;

    // Event and sale buttons
    public GameObject freeCupidBtn;
    public GameObject specialOfferBtn;
    public UISprite specialOfferBtnSprite;
    /// <summary>
    /// Both sale buttons are eSaleOffer components, unlike the GameObject sale offers held by
    /// pUIHudDialogReferences.
    /// </summary>
    public eSaleOffer bumberSaleOffer;
    public eSaleOffer specialSaleOffer;

    // Tutorial
    public GameObject tutorialArrow;
    public GameObject tutorialArrowMenu;
    public GameObject tutorialArrowKarma;
    public GameObject KarmaUsageTutorialArrow;
    public GameObject questTutorialArrow;
    public GameObject tapHere;
    public GameObject tutorialTapAgain;

    // Other
    public GameObject ZombieWarning;
    public GameObject HammerSound;
    public GameObject devBtnEditor;
    public GameObject devBtnSpawner;
}

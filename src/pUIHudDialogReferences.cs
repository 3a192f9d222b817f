/*
 * Holds the objects of the queued HUD dialogs as public fields, filled in the Unity Inspector and
 * grouped by dialog. It has no methods, so the scripts that read these fields do all the showing,
 * hiding and filling.
 */
using UnityEngine;

/// <summary>
/// The HUD dialogs, on the scene object named UIHudDialogReferences. A dialog group that
/// cHudDialogs opens with a tween scales in through its TweenScale.
/// </summary>
public class pUIHudDialogReferences : MonoBehaviour
{
    public GameObject dialogBlocker;

    // Level up
    public GameObject dlgLevelUpGroup;
    /// <summary>
    /// The level-up labels share their names with the mLevel fields offlineRegen and regenMax.
    /// </summary>
    public UILabel lblLevel;
    public UILabel offlineRegen;
    public UILabel regenMax;
    /// <summary>
    /// There are two reward slots, each with one object per mlevelupReward.RewardType. The chip
    /// reward is a UISprite rather than a GameObject, in step with the chipId that a chip reward
    /// carries.
    /// </summary>
    public GameObject reward1Potion;
    public GameObject reward1Token;
    public GameObject reward1Coin;
    public UISprite reward1Chip;
    public GameObject reward2Potion;
    public GameObject reward2Token;
    public GameObject reward2Coin;
    public UISprite reward2Chip;

    // Welcome back
    public GameObject welcomeDialogGroup;
    /// <summary>
    /// Most of these labels share their names with mWelcomeBackDialogInfo fields. Gold bars and
    /// bucks have labels here but no field in that class.
    /// </summary>
    public UILabel currentCoins;
    public UILabel goldbarsWelcomeBack;
    public UILabel bucksWelcomeBack;
    public UILabel regenLimit;
    public UILabel earnedCoins;
    public UILabel xpToNextLevel;
    public UILabel level;
    public GameObject spin_reward;
    public GameObject spin_no_reward;
    public UILabel spinCountLbl;

    // Other dialogs
    public GameObject dlgNeedCoinsGroup;
    public GameObject dlgZombieGroup;
    public GameObject updateDialogGroup;
    public GameObject exitGameDlgGroup;
    public GameObject leaderboardDlgGroup;
    public GameObject internetAvailableDlgGroup;
    public GameObject freeShopDlgBlocker;
    public GameObject hallOfFameLoginDlgGroup;
    public GameObject needPotionDlgGroup;
    public GameObject changeUpcomingPrizeDlg;
    public GameObject specialOfferDlgGroup;

    // Sales and events
    public GameObject specialSaleOffer;
    /// <summary>
    /// specialSaleOffer here is a plain GameObject, while pUIMainHudReferences has an eSaleOffer
    /// field of the same name.
    /// </summary>
    public GameObject bumperSaleOffer;
    public GameObject EventSaleOffer;
    public UISprite eventOfferCharacter;
    public GameObject scienceEventRewardDialog;
    public GameObject concertEventRewardDialog;

    // Facebook
    public GameObject fbRetriveDlgGroup;
    public UILabel fbRetriveLevel;
    public GameObject fbLoadinglgGroup;
    public UILabel fbError;
    public UILabel fbErrorTitle;
    public GameObject fbDlgOKBtn;
    public GameObject fbDlgLoadingAnim;

    // Instant karma
    public GameObject instantKarmaDialogGroup;
    public GameObject instantKarmaDlgBlocker;
    /// <summary>
    /// There are two count labels: one for bought potions and one for free tries.
    /// </summary>
    public UILabel instantKarmaCount;
    public UILabel freeInstantKarmaCount;
    public GameObject instantKarmaDlgCount;
    public GameObject instantKarmaBuyBtn;
    public GameObject instantKarmaFreeTries;
    public GameObject instantKarmaPowerLockedDialogGroup;
    // Power buttons: each has the children Locked, FreeTry and BG/Background.
    public GameObject instantKarmaCannonBtn;
    public GameObject instantKarmaDozerBtn;
    public GameObject instantKarmaShieldBtn;
    public GameObject instantTornadoBtn;
    public GameObject tornadoLockBtn;
    public GameObject tornadoUnLockBtn;
}

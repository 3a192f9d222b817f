/*
 * Runs the game's HUD pop-up dialogs as static shared state: it shows a dialog, tracks which one
 * is open, and queues requests that arrive while another dialog is busy or the main menu is not
 * active. Initialize must run first; it finds the scene reference holders and fills the level-up
 * reward table. A typical Show method checks dialogBusy and cUI.activeId, then either appends an
 * mHudDialogs entry to the queue or sets the busy flag, turns on a blocker and tweens in a group
 * through ActivateTween. Closing goes through DeactivateDialog, which hides every tracked element,
 * clears the busy flag and replays the oldest queued entry through OpenQuedDlgIfAny. Purchase
 * errors, loading overlays and the instant karma panels use their own blockers outside this queue.
 */
using System.Collections.Generic;
using Debug = DebugUtility.Debug;
using UnityEngine;

public static class cHudDialogs
{
    /// <summary>
    /// Sprite names given to the power buttons by SetPowerupInstantKarmaButton once the matching
    /// quest card is revealed.
    /// </summary>
    public const string kSuperMegaDozerSprite = "SuperMegaDozer";
    public const string kSuperDozerWallSprite = "SuperDozerWall";
    public const string kSuperPharaohMagicSprite = "SuperPharaohMagic";
    // reference to deal with appstate helper properties.
    public static AppstateHelper permaRefs;

    /// <summary>
    /// Not read or written by any method in this class.
    /// </summary>
    public static pMenuRefs MenuRefs;

    /// <summary>
    /// Every object shown through ActivateTween, plus the need-potion group, is added here so
    /// DeactivateDialog can hide it later. Entries are only dropped when Initialize replaces the
    /// list.
    /// </summary>
    private static List<GameObject> activeElements = new List<GameObject>();
    /// <summary>
    /// Stays null until Initialize finds the "UIHudDialogReferences" object, so Show methods called
    /// before that fail on null.
    /// </summary>
    public static pUIHudDialogReferences refs = null;
    /// <summary>
    /// Gate that lets only one queued-style dialog be open at a time. Show methods set it, and
    /// DeactivateDialog or the matching Hide method clears it.
    /// </summary>
    public static bool dialogBusy = false;
    /// <summary>
    /// First-in, first-out queue of deferred dialog requests. OpenQuedDlgIfAny takes entries from
    /// index 0, and the Show methods append at the end.
    /// </summary>
    private static List<mHudDialogs> qDialogs = new List<mHudDialogs>();
    /// <summary>
    /// Read by DeactivateDialog to choose between returning to the instant karma panel and
    /// replaying the queue.
    /// </summary>
    public static mHudDialogs.DialogId currentDialogId = mHudDialogs.DialogId.none;

    /// <summary>
    /// Twelve level-up rewards filled in by Initialize. ShowLevelUpDialog draws the first prize
    /// from indices 0 to 3 and the second from indices 5 to 10.
    /// </summary>
    private static mlevelupReward[] levelupRewardList = new mlevelupReward[12];
    /// <summary>
    /// Ten rows of three prize sprite names, indexed as [row, column].
    /// </summary>
    private static string[,] prizeCollection = new string[,] {
        {"prize_1_0", "prize_1_1", "prize_1_2"},
        {"prize_2_0", "prize_2_1", "prize_2_2"},
        {"prize_3_0", "prize_3_1", "prize_3_2"},
        {"prize_4_0", "prize_4_1", "prize_4_2"},
        {"prize_5_0", "prize_5_1", "prize_5_2"},
        {"prize_6_0", "prize_6_1", "prize_6_2"},
        {"prize_7_0", "prize_7_1", "prize_7_2"},
        {"prize_8_0", "prize_8_1", "prize_8_2"},
        {"prize_9_0", "prize_9_1", "prize_9_2"},
        {"prize_10_0", "prize_10_1", "prize_10_2"}
    };

    /// <summary>
    /// Same ten-by-three layout as prizeCollection, with the jungle sprite names.
    /// </summary>
    private static string[,] prizeCollectionJungle = new string[,] {
        {"prize_jungle_1_0", "prize_jungle_1_1", "prize_jungle_1_2"},
        {"prize_jungle_2_0", "prize_jungle_2_1", "prize_jungle_2_2"},
        {"prize_jungle_3_0", "prize_jungle_3_1", "prize_jungle_3_2"},
        {"prize_jungle_4_0", "prize_jungle_4_1", "prize_jungle_4_2"},
        {"prize_jungle_5_0", "prize_jungle_5_1", "prize_jungle_5_2"},
        {"prize_jungle_6_0", "prize_jungle_6_1", "prize_jungle_6_2"},
        {"prize_jungle_7_0", "prize_jungle_7_1", "prize_jungle_7_2"},
        {"prize_jungle_8_0", "prize_jungle_8_1", "prize_jungle_8_2"},
        {"prize_jungle_9_0", "prize_jungle_9_1", "prize_jungle_9_2"},
        {"prize_jungle_10_0", "prize_jungle_10_1", "prize_jungle_10_2"}
    };

    /// <summary>
    /// Chip icon sprites. ShowLevelUpDialog reads Coins[chipId - 1], so chip id 1 maps to position
    /// 0 and chip id 10 to position 9.
    /// </summary>
    private static string[] Coins = new string[] {
        "img_icon_coin_1",
        "img_icon_coin_2",
        "img_icon_coin_3",
        "img_icon_coin_4",
        "img_icon_coin_5",
        "img_icon_coin_6",
        "img_icon_coin_7",
        "img_icon_coin_8",
        "img_icon_coin_9",
        "img_icon_coin_10"
    };

    /// <summary>
    /// Karma icon sprites in the same order as Coins, except that position 4 holds "tornado"
    /// instead of a numbered icon.
    /// </summary>
    private static string[] KarmaCoins = new string[] {
        "img_icon_karma_1",
        "img_icon_karma_2",
        "img_icon_karma_3",
        "img_icon_karma_4",
        "tornado",
        "img_icon_karma_6",
        "img_icon_karma_7",
        "img_icon_karma_8",
        "img_icon_karma_9",
        "img_icon_karma_10"
    };

    private static string[] SpecialCoins = new string[] {
        "img_icon_special_1",
        "img_icon_special_2",
        "img_icon_special_3",
        "img_icon_special_4"
    };

    /// <summary>
    /// Set by ShowSpecialOfferDialog and cleared by HideSpecialOfferDialog and
    /// HideChangeUpcomingDialog. No other method here reads or changes it.
    /// </summary>
    public static bool isOfferDialogBeingShown = false;

    /// <summary>
    /// Must run before any Show or Close method, because those methods use refs and permaRefs
    /// without checking them. Both objects are found by name, so each must exist in the loaded
    /// scene or GetComponent is called on null.
    /// </summary>
    public static void Initialize()
    {
        permaRefs = GameObject.Find("permanentUI").GetComponent<AppstateHelper>();
        refs = GameObject.Find("UIHudDialogReferences").GetComponent<pUIHudDialogReferences>();
        cMainMenu.Initialize(refs);
        // Starting with a fresh list drops objects tracked from an earlier scene, so
        // DeactivateDialog only touches elements from the current scene.
        activeElements = new List<GameObject>();
        for(int i=0; i<levelupRewardList.Length;i++) {
            levelupRewardList[i] = new mlevelupReward();
        }

        // Index 0 is a token, 1 is 25 coins, 2 is a potion, and 3 to 11 are chips with ids 8, 9,
        // 10, 1, 2, 4, 5, 6 and 7.
        levelupRewardList[0].rewardType = mlevelupReward.RewardType.token;

        levelupRewardList[1].rewardType = mlevelupReward.RewardType.coins25;

        levelupRewardList[2].rewardType = mlevelupReward.RewardType.potion;

        levelupRewardList[3].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[3].chipId = 8;
        levelupRewardList[4].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[4].chipId = 9;
        levelupRewardList[5].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[5].chipId = 10;
        levelupRewardList[6].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[6].chipId = 1;
        levelupRewardList[7].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[7].chipId = 2;
        levelupRewardList[8].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[8].chipId = 4;
        levelupRewardList[9].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[9].chipId = 5;
        levelupRewardList[10].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[10].chipId = 6;
        levelupRewardList[11].rewardType = mlevelupReward.RewardType.chips;
        levelupRewardList[11].chipId = 7;

    }

    /// <summary>
    /// Shows the level-up dialog with two random rewards and stores those rewards in
    /// gSimulation.levelupRewards for later use. If a dialog is busy or the UI is not the main
    /// menu, the level is saved in a queued entry and the dialog is shown later by
    /// OpenQuedDlgIfAny.
    /// </summary>
    public static void ShowLevelUpDialog(int level)
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            mHudDialogs info = new mHudDialogs();
            info.level = level;
            info.id = mHudDialogs.DialogId.levelUp;
            qDialogs.Add(info);
            return;
        }

        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.dlgLevelUpGroup);

        // Formats the offline regen rate in minutes as hours and minutes. For example, 95 minutes
        // gives 95 % 60 = 35 and 95 / 60 = 1, shown as "01:35". A single-digit minute value is
        // padded, so 5 becomes "05".
        int offlineTimeMins = cData.GetOfflineRegenRate();
        refs.lblLevel.text = "" + level;
        int minutes = offlineTimeMins % 60;
        string minutesText = (minutes < 10) ? "0" + minutes : minutes.ToString();
        refs.offlineRegen.text = "0" + offlineTimeMins / 60 + ":" + minutesText;
        refs.regenMax.text = "" + cData.GetRegenMax();
        // All eight reward icons are hidden first, so that only the icon for each drawn reward
        // type is turned on below.
        NGUITools.SetActive(refs.reward1Potion, false);
        NGUITools.SetActive(refs.reward1Token, false);
        NGUITools.SetActive(refs.reward1Coin, false);
        NGUITools.SetActive(refs.reward1Chip.gameObject, false);
        NGUITools.SetActive(refs.reward2Potion, false);
        NGUITools.SetActive(refs.reward2Token, false);
        NGUITools.SetActive(refs.reward2Coin, false);
        NGUITools.SetActive(refs.reward2Chip.gameObject, false);

        // The upper bound of Unity's integer Random.Range is exclusive, so this picks an index
        // from 0 to 3. For example, index 3 is chip id 8, which shows the sprite Coins[7],
        // "img_icon_coin_8".
        int rewardIndex = Random.Range(0, 4);
        mlevelupReward reward = levelupRewardList[rewardIndex];
        if (reward.rewardType == mlevelupReward.RewardType.potion)
        {
            NGUITools.SetActive(refs.reward1Potion, true);
        }
        else if (reward.rewardType == mlevelupReward.RewardType.coins25)
        {
            NGUITools.SetActive(refs.reward1Coin, true);
        }
        else if (reward.rewardType == mlevelupReward.RewardType.token)
        {
            NGUITools.SetActive(refs.reward1Token, true);
        }
        else if (reward.rewardType == mlevelupReward.RewardType.chips)
        {
            refs.reward1Chip.spriteName = Coins[reward.chipId - 1];
            NGUITools.SetActive(refs.reward1Chip.gameObject, true);
        }
        gSimulation.levelupRewards[0] = reward;

        // Picks an index from 5 to 10. Those entries are all chips, so the second slot always
        // shows a chip sprite.
        rewardIndex = Random.Range(5, 11);
        reward = levelupRewardList[rewardIndex];
        if (reward.rewardType == mlevelupReward.RewardType.potion)
        {
            NGUITools.SetActive(refs.reward2Potion, true);
        }
        else if (reward.rewardType == mlevelupReward.RewardType.coins25)
        {
            NGUITools.SetActive(refs.reward2Coin, true);
        }
        else if (reward.rewardType == mlevelupReward.RewardType.token)
        {
            NGUITools.SetActive(refs.reward2Token, true);
        }
        else if (reward.rewardType == mlevelupReward.RewardType.chips)
        {
            refs.reward2Chip.spriteName = Coins[reward.chipId - 1];
            NGUITools.SetActive(refs.reward2Chip.gameObject, true);
        }
        gSimulation.levelupRewards[1] = reward;

        // DeactivateDialog stops these fireworks when the dialog closes.
        cFireworks.StartFireworks();
        cAudio.PlaySound(cAudio.Sound.levelUp);
        cAudio.PlaySound(cAudio.Sound.applause);

        currentDialogId = mHudDialogs.DialogId.levelUp;
        cBanker.MuteXP();

    }

    /// <summary>
    /// Unlike the other Show methods, this request is dropped rather than queued when a dialog is
    /// busy or a power-up is active. It does not check which UI is active.
    /// </summary>
    public static void ShowNeedCoinsDialog()
    {

        if (dialogBusy || cHud.isPowerUpActive())
        {
            return;
        }

        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.dlgNeedCoinsGroup);
        currentDialogId = mHudDialogs.DialogId.needCoins;
    }


    /// <summary>
    /// OnClose and CloseDialog both just call DeactivateDialog; each serves as an entry point for a
    /// close action.
    /// </summary>
    public static void OnClose()
    {

        DeactivateDialog();  

    }

    public static void CloseDialog()
    {
        DeactivateDialog();  

    }

    /// <summary>
    /// Closes the current dialog first, while cUI.activeId is still the main menu, so
    /// DeactivateDialog hides the HUD blocker. It then opens the shop and sets the main menu as the
    /// screen to return to.
    /// </summary>
    public static void RedirectToCoinShop()
    {

        DeactivateDialog();
        cUI.redirectOnCloseUI = cUI.UI.mainMenu;
        cUI.sender = cUI.UI.mainMenu;
        cUI.SetUI(cUI.UI.shop);


    }

    /// <summary>
    /// Turns the group on and replays its scale tween from the start over 0.2 seconds. The group is
    /// added to activeElements so the next DeactivateDialog hides it. The object must have a
    /// TweenScale component.
    /// </summary>
    private static void ActivateTween(GameObject dlgItem)
    {
        NGUITools.SetActive(dlgItem, true);
        TweenScale tween = dlgItem.GetComponent<TweenScale>();
        tween.enabled = true;
        tween.duration = 0.2f;
        tween.ResetToBeginning();
        activeElements.Add(dlgItem);
    }

    /// <summary>
    /// Only turns the object on and logs it. The object is not added to activeElements, so
    /// DeactivateDialog does not hide it.
    /// </summary>
    private static void Activate(GameObject dlgItem)
    {
        NGUITools.SetActive(dlgItem,true);
        Debug.Log("icon activated is "+dlgItem.name+ " and state is "+ dlgItem.activeSelf);
      
    }

    /// <summary>
    /// Shared close path. It hides every tracked element, hides the HUD blocker only while the main
    /// menu is active, and turns off the two permanent shop blockers only if a dialog was marked
    /// busy. It then clears dialogBusy and stops the fireworks.
    /// </summary>
    private static void DeactivateDialog()
    {
        foreach (GameObject dlgItem in activeElements)
        {
            if (dlgItem != null)
            {
                NGUITools.SetActive(dlgItem, false);
            }
        }
        if (cUI.activeId == cUI.UI.mainMenu) {
            NGUITools.SetActiveSelf(refs.dialogBlocker, false);
        }

        // Callers such as CloseInstantKarmaDialog clear dialogBusy before calling this method, so
        // in those cases the permanent blockers are left as they are.
        if (dialogBusy) {
            NGUITools.SetActive(permaRefs.shopDlgBlocker, false);
            NGUITools.SetActive(permaRefs.freeShopDlgBlocker, false);
        }
        dialogBusy = false;
        cFireworks.StopFireworks();

        // Closing the need-potion dialog returns to the instant karma panel behind it, so the
        // queue is not replayed in that case. Otherwise the oldest queued dialog opens.
        // currentDialogId becomes none only when nothing was opened.
        if (currentDialogId == mHudDialogs.DialogId.needKarmaPotion) {
            currentDialogId = mHudDialogs.DialogId.intantKarmaDialog;
        } else if (!OpenQuedDlgIfAny()) {
            currentDialogId = mHudDialogs.DialogId.none;
        }
    }

    /// <summary>
    /// Opens the oldest queued dialog if the main menu is active and no UI is in the middle of
    /// opening. It returns true when an entry was taken, and the entry is removed even if its id
    /// matches none of the branches below.
    /// </summary>
    public static bool OpenQuedDlgIfAny()
    {
        bool isQuedDlgOpened = false;
        if (qDialogs.Count > 0)
        {
            if (cUI.activeId == cUI.UI.mainMenu && !cUI.openingUI)
            {
                isQuedDlgOpened = true;

                mHudDialogs info = qDialogs[0];

                // By this point dialogBusy has normally just been cleared by DeactivateDialog, so
                // each Show call below displays its dialog directly instead of queueing it again.
                if (info.id == mHudDialogs.DialogId.levelUp)
                {
                    cHudDialogs.ShowLevelUpDialog(info.level);
                }
                else if (info.id == mHudDialogs.DialogId.zombie)
                {
                    cHudDialogs.ShowZombieDialog();
                }
                else if (info.id == mHudDialogs.DialogId.welcomeBack)
                {
                    cHudDialogs.ShowWelcomeBackDialog(info.welcomeDialogInfo);
                }
                else if (info.id == mHudDialogs.DialogId.hallofFameLogin)
                {
                    cHudDialogs.ShowHallOfFameLoginDialog();
                }
                else if (info.id == mHudDialogs.DialogId.exitGame)
                {
                    cHudDialogs.ShowExitGameDialog();
                }
                else if (info.id == mHudDialogs.DialogId.fbRetrieve)
                {
                    cHudDialogs.ShowFbRetrieveDialog(info.level);
                }
                else if (info.id == mHudDialogs.DialogId.fbError)
                {
                    // The queued entry keeps only the message, so a replayed Facebook error always
                    // uses the title "Error!".
                    cHudDialogs.ShowFBErrorDialog(info.errorMessage, "Error!");
                }
                else if (info.id == mHudDialogs.DialogId.eventRewardsCollect)
                {
                    cHudDialogs.ShowEventRewardsCollectDialog();
                }
                // The entry is removed after the Show call. Any re-queued request is appended at
                // the end of the list, so index 0 is still the entry that was just handled.
                qDialogs.RemoveAt(0);
            }
        }
        return isQuedDlgOpened;
    }

    /// <summary>
    /// Removes every queued request with the given id. Matches are collected first and removed in a
    /// second pass, because removing items from a List during foreach throws
    /// InvalidOperationException.
    /// </summary>
    public static void CancelDialogType(mHudDialogs.DialogId type)
    {
        List<mHudDialogs> removeList = new List<mHudDialogs>();
        foreach (mHudDialogs dialogInfo in qDialogs)
        {
            if (dialogInfo.id == type)
            {
                removeList.Add(dialogInfo);
            }

        }
        foreach (mHudDialogs rDialogInfo in removeList)
        {
            qDialogs.Remove(rDialogInfo);
        }
    }

    public static void ShowZombieDialog()
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.zombie;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.dlgZombieGroup);
        currentDialogId = mHudDialogs.DialogId.zombie;
    }

    /// <summary>
    /// Queues the request with its level when a dialog is busy or the main menu is not active.
    /// Otherwise it writes the level followed by a period into the label and shows the dialog.
    /// </summary>
    public static void ShowFbRetrieveDialog(int level = 1)
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.fbRetrieve;
            info.level = level;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        refs.fbRetriveLevel.text = level + ".";
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.fbRetriveDlgGroup);
        currentDialogId = mHudDialogs.DialogId.fbRetrieve;
    }

    /// <summary>
    /// Does nothing in tutorial mode, not even queueing. Otherwise it refreshes the HUD coin label,
    /// then either queues the info or fills the welcome-back dialog with the balances, regen limit,
    /// level, earned coins, XP and the daily spin award.
    /// </summary>
    public static void ShowWelcomeBackDialog(mWelcomeBackDialogInfo info)
    {
        if (cTutorial.isTutorialMode)
            return;

        cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            mHudDialogs dlgInfo = new mHudDialogs();
            dlgInfo.welcomeDialogInfo = info;
            dlgInfo.id = mHudDialogs.DialogId.welcomeBack;
            qDialogs.Add(dlgInfo);
            return;
        }

        // Looks up the dialog references again by object name instead of using the cached refs
        // field.
        pUIHudDialogReferences sceneRefs = GameObject.Find ("UIHudDialogReferences").GetComponent<pUIHudDialogReferences> ();
        dialogBusy = true;
        NGUITools.SetActiveSelf(sceneRefs.dialogBlocker, true);
        ActivateTween(sceneRefs.welcomeDialogGroup);

        sceneRefs.currentCoins.text = info.currentCoins.ToString();
        sceneRefs.goldbarsWelcomeBack.text = cMasterPrefs.Instance.GoldBars.ToString ();
        sceneRefs.bucksWelcomeBack.text = cMasterPrefs.Instance.Dollars.ToString();

        sceneRefs.regenLimit.text = info.regenLimit.ToString();

        // Clears any localization key left on the label, such as the "maxed" key set on an earlier
        // showing, before writing the plain number into it.
        sceneRefs.earnedCoins.GetComponent<UILocalize>().key = string.Empty;
        sceneRefs.earnedCoins.text = info.earnedCoins.ToString ();

        // When zero or fewer coins were earned, the label gets the "maxed" localization key
        // instead of the number.
        if (info.earnedCoins <= 0) {
			cLocalization.SetLabelKey (sceneRefs.earnedCoins, "KEY_WELCOME_DLG_MAXED");
		}

        sceneRefs.xpToNextLevel.GetComponent<UILocalize>().key = string.Empty;
        sceneRefs.xpToNextLevel.text = info.xpToNextLevel.ToString ();

		// At level 999 the XP label gets the same "maxed" key in place of the XP count.
		if (cMasterPrefs.Instance.Level == 999) {
			cLocalization.SetLabelKey (sceneRefs.xpToNextLevel, "KEY_WELCOME_DLG_MAXED");
		}
        sceneRefs.level.text = info.level.ToString();

        // A positive spin award shows the reward panel with " X " and the count, for example " X
        // 3". Zero or a negative value shows the no-reward panel.
        if (info.spinTokensToAward > 0) {
            sceneRefs.spin_reward.SetActive(true);
            sceneRefs.spinCountLbl.text = " X " + info.spinTokensToAward;
            NGUITools.SetActive(sceneRefs.spin_no_reward, false);
        } else {
            NGUITools.SetActive(sceneRefs.spin_reward, false);
            NGUITools.SetActive(sceneRefs.spin_no_reward, true);
        }

        // Stores the spin award in gSimulation and resets incentiveCoins when the dialog is shown;
        // a queued request does neither.
        gSimulation.incentiveCoins = 0;
        currentDialogId = mHudDialogs.DialogId.welcomeBack;
        gSimulation.dailySpinTokenAwardCount = info.spinTokensToAward;
        cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());

    }

    /// <summary>
    /// Also queues while a power-up is active. Queued entries carry the updateAvailable id.
    /// </summary>
    public static void ShowUpdateDialog()
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu || cHud.isPowerUpActive())
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.updateAvailable;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.updateDialogGroup);
        currentDialogId = mHudDialogs.DialogId.updateAvailable;
    }

    /// <summary>
    /// Shows the special sale offer group, or queues an entry with the offerDialog id when a dialog
    /// is busy, the main menu is not active, or a power-up is running.
    /// </summary>
    public static void ShowSpecialSaleOfferDialog()
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu || cHud.isPowerUpActive())
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.offerDialog;
            qDialogs.Add(info);
            return;
        }

        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.specialSaleOffer);
        currentDialogId = mHudDialogs.DialogId.offerDialog;
    }

    /// <summary>
    /// Queued requests are stored with the offerDialog id, while a direct showing sets
    /// currentDialogId to bumperOfferDialog.
    /// </summary>
    public static void ShowBumberSaleOfferDialog()
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu || cHud.isPowerUpActive())
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.offerDialog;
            qDialogs.Add(info);
            return;
        }

        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.bumperSaleOffer);
        currentDialogId = mHudDialogs.DialogId.bumperOfferDialog;
    }

    /// <summary>
    /// Chooses the character sprite by event type. For event types other than Science and Concert,
    /// the sprite already on the character is kept.
    /// </summary>
    public static void ShowEventSaleOfferDialog()
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            Debug.Log("Not showing");
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.offerDialog;
            qDialogs.Add(info);
            return;
        }

        dialogBusy = true;
        if (cEventsManager.eventType == EventTypes.Science) {
            refs.eventOfferCharacter.spriteName = "Science175%extra";
        } else if (cEventsManager.eventType == EventTypes.Concert) {
            refs.eventOfferCharacter.spriteName = "concert175%extra";
        }
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.EventSaleOffer);
        currentDialogId = mHudDialogs.DialogId.EventOfferDialog;
    }

    /// <summary>
    /// Opens the instant karma panel without checking dialogBusy or the queue, and marks the karma
    /// tutorial step complete. The panel has its own blocker and tween and is not added to
    /// activeElements, so CloseInstantKarmaDialog hides it directly.
    /// </summary>
    public static void ShowInstantKarmaDialog()
    {
        NGUITools.SetActive(cHud.refs.tutorialArrowKarma, false);
        cTutorialData.MarkTutorialStepComplete(TutorialSteps.tStepKarmaPortion);
        dialogBusy = true;
        currentDialogId = mHudDialogs.DialogId.intantKarmaDialog;
        refs.instantKarmaCount.text = cMasterPrefs.Instance.InstantKarmaCount.ToString();
        refs.freeInstantKarmaCount.text = cMasterPrefs.Instance.InstantKarmaFreeTries.ToString();
        NGUITools.SetActive(refs.instantKarmaDialogGroup, true);
        TweenScale tween = refs.instantKarmaDialogGroup.GetComponent<TweenScale>();
        NGUITools.SetActive(refs.instantKarmaDlgBlocker, true);
        tween.enabled = true;
        tween.duration = 0.2f;
        tween.ResetToBeginning();
        // The carnival table only swaps button sprites. The voodoo table also sets the lock,
        // free-try and unlock badges and the super power backgrounds. Any other table skips both.
        switch (cMasterPrefs.Instance.TableId)
        {
            case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:
                ShowCarnivalTablePowers();
                break;
            case ConstantInfo.PRIZE_CABINET_VODOO_TABLE:
                ShowVodoTablePowers();
                SetPowerupInstantKarmaButton();
                break;
        }
        UpdateKarmaDlgBuyBtn();
    }

    /// <summary>
    /// Returns early when the references are not loaded yet. Otherwise a count of zero shows the
    /// buy button in place of the count label, and any other count shows the label.
    /// </summary>
    public static void UpdateKarmaDlgBuyBtn()
    {
        if (refs == null || refs.instantKarmaDlgCount == null) {
            return;
        }

        if (cMasterPrefs.Instance.InstantKarmaCount == 0) {
            NGUITools.SetActive(refs.instantKarmaDlgCount, false);
            NGUITools.SetActive(refs.instantKarmaBuyBtn, true);
        } else {
            NGUITools.SetActive(refs.instantKarmaBuyBtn, false);
            NGUITools.SetActive(refs.instantKarmaDlgCount, true);
        }
    }

    /// <summary>
    /// Shown on top of the karma panel; it is neither tracked in activeElements nor queued. The
    /// tween is searched for in the children. CloseKarmaPowerLockedDialog sets the id back to the
    /// karma panel.
    /// </summary>
    public static void ShowKarmaPowerLockedDialog()
    {
        NGUITools.SetActive(refs.instantKarmaPowerLockedDialogGroup, true);
        TweenScale tween = refs.instantKarmaPowerLockedDialogGroup.GetComponentInChildren<TweenScale>();
        tween.enabled = true;
        tween.duration = 0.2f;
        tween.ResetToBeginning();
        currentDialogId = mHudDialogs.DialogId.karmaPowerLocked;
    }

    public static void CloseKarmaPowerLockedDialog()
    {
        NGUITools.SetActive(refs.instantKarmaPowerLockedDialogGroup, false);
        currentDialogId = mHudDialogs.DialogId.intantKarmaDialog;
    }

    /// <summary>
    /// Revealed quest cards change the carnival buttons: card 4 unlocks the tornado, card 1
    /// upgrades the cannon, card 3 the dozer and card 2 the shield. Cards not yet revealed leave
    /// the cannon, dozer and shield buttons as they are.
    /// </summary>
    public static void ShowCarnivalTablePowers()
    {
        if (cQuestData.IsQuestCardRevealed(4))
        {
            DebugUtility.Debug.Log("tornadounLoacked");
            NGUITools.SetActiveSelf(refs.tornadoUnLockBtn, true);
            NGUITools.SetActiveSelf(refs.tornadoLockBtn, false);
        } else
        {
            NGUITools.SetActiveSelf(refs.tornadoUnLockBtn, false);
            NGUITools.SetActiveSelf(refs.tornadoLockBtn, true);
        }

            // Sets the image button's sprite for every state and the child sprite, resizes the
            // child to its sprite, then turns the button off and on again so its components are
            // re-enabled with the new names.
            if (cQuestData.IsQuestCardRevealed (1)) {
                UIImageButton pButton = refs.instantKarmaCannonBtn.GetComponent<UIImageButton> ();
                pButton.normalSprite = "super_coin_cannon_IK";
                pButton.hoverSprite = "super_coin_cannon_IK";
                pButton.pressedSprite = "super_coin_cannon_IK";
                refs.instantKarmaCannonBtn.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "super_coin_cannon_IK";
                refs.instantKarmaCannonBtn.transform.GetChild (0).GetComponent<UISprite> ().MakePixelPerfect ();
                NGUITools.SetActive (refs.instantKarmaCannonBtn, false);
                NGUITools.SetActive (refs.instantKarmaCannonBtn, true);
            }
            if (cQuestData.IsQuestCardRevealed (3)) {
                UIImageButton pButton = refs.instantKarmaDozerBtn.GetComponent<UIImageButton> ();
                pButton.normalSprite = "super_mega_dozer_instantkarma";
                pButton.hoverSprite = "super_mega_dozer_instantkarma";
                pButton.pressedSprite = "super_mega_dozer_instantkarma";
                refs.instantKarmaDozerBtn.transform.GetChild (0).GetComponent<UISprite> ().spriteName = "super_mega_dozer_instantkarma";
                refs.instantKarmaDozerBtn.transform.GetChild (0).GetComponent<UISprite> ().MakePixelPerfect ();
                NGUITools.SetActive (refs.instantKarmaDozerBtn, false);
                NGUITools.SetActive (refs.instantKarmaDozerBtn, true);
            }
            if (cQuestData.IsQuestCardRevealed(2)) {
                UIImageButton pButton = refs.instantKarmaShieldBtn.GetComponent<UIImageButton>();
                pButton.normalSprite = "super_coin_shield_IK";
                pButton.hoverSprite = "super_coin_shield_IK";
                pButton.pressedSprite = "super_coin_shield_IK";
                refs.instantKarmaShieldBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "super_coin_shield_IK";
                refs.instantKarmaShieldBtn.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                NGUITools.SetActive(refs.instantKarmaShieldBtn, false);
                NGUITools.SetActive(refs.instantKarmaShieldBtn, true);
            }
    }

    /// <summary>
    /// Sets voodoo power badges in two passes. The first pass marks each power as free-try or
    /// locked from the free-try flags. The second pass clears both badges for any power whose quest
    /// card is revealed. For example, with 2 free tries left, the mega dozer free try already used
    /// and Card21 revealed, the dozer is first locked and then unlocked.
    /// </summary>
    public static void ShowVodoTablePowers()
    {
        if (cMasterPrefs.Instance.InstantKarmaFreeTries > 0)
        {
            // A false flag means that power's free try has not been used yet, so its button shows
            // the free-try badge.
            if (!cMasterPrefs.Instance.InstantKarmaFreeTryMegaDozer) {
                UpdateBtnFreeTryState(refs.instantKarmaDozerBtn);
            } else {
                UpdateBtnLockedState(refs.instantKarmaDozerBtn);
            }
            if (!cMasterPrefs.Instance.InstantKarmaFreeTryGumBall) {
                UpdateBtnFreeTryState(refs.instantKarmaCannonBtn);
            } else {
                UpdateBtnLockedState(refs.instantKarmaCannonBtn);
            }
            if (!cMasterPrefs.Instance.InstantKarmaFreeTryCandyWalls) {
                UpdateBtnFreeTryState(refs.instantKarmaShieldBtn);
            } else {
                UpdateBtnLockedState(refs.instantKarmaShieldBtn);
            }
            if (!cMasterPrefs.Instance.InstantKarmaFreeTryCocaWind) {
                UpdateBtnFreeTryState(refs.instantTornadoBtn);
            } else {
                UpdateBtnLockedState(refs.instantTornadoBtn);
            }
        } else
        {
            UpdateBtnLockedState(refs.instantKarmaDozerBtn);
            UpdateBtnLockedState(refs.instantKarmaCannonBtn);
            UpdateBtnLockedState(refs.instantKarmaShieldBtn);
            UpdateBtnLockedState(refs.instantTornadoBtn);
            refs.instantKarmaFreeTries.SetActive(false);
        }

        // This pass runs last, so a revealed card overrides the free-try and locked badges set
        // above.
        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card11))
        {
             UpdateBtnUnlockedState(refs.instantKarmaCannonBtn);
        }
        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card21))
        {
            UpdateBtnUnlockedState(refs.instantKarmaDozerBtn);
        }
        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card31))
        {
            UpdateBtnUnlockedState(refs.instantKarmaShieldBtn);
        }
        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card71))
        {
            UpdateBtnUnlockedState(refs.instantTornadoBtn);
        }

    }

    /// <summary>
    /// Voodoo table only: cards 41, 51 and 61 swap the cannon, dozer and shield backgrounds to the
    /// super power sprites. The tornado button has no super sprite here.
    /// </summary>
    private static void SetPowerupInstantKarmaButton()
    {
        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
        {
            SetSuperPowerBtns(refs.instantKarmaCannonBtn, kSuperPharaohMagicSprite);
        }

        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51))
        {
            SetSuperPowerBtns(refs.instantKarmaDozerBtn, kSuperMegaDozerSprite);
        }

        if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61))
        {
            SetSuperPowerBtns(refs.instantKarmaShieldBtn, kSuperDozerWallSprite);
        }
    }

    /// <summary>
    /// Expects the button hierarchy BG/Background with a UISprite on Background. It sets the sprite
    /// and resizes it to fit.
    /// </summary>
    private static void SetSuperPowerBtns(GameObject btnRef, string spriteName)
    {
        Debug.Log("SetSuperPowerBtns");
        GameObject pBtnBG = btnRef.transform.FindChild("BG").gameObject;
        pBtnBG.transform.FindChild("Background").GetComponent<UISprite>().spriteName = spriteName;
        pBtnBG.transform.FindChild("Background").GetComponent<UISprite>().MakePixelPerfect();
    }

    /// <summary>
    /// These three helpers expect child objects named "Locked" and "FreeTry" under the button.
    /// </summary>
    private static void UpdateBtnUnlockedState(GameObject btnRef)
    {

        btnRef.transform.Find("Locked").gameObject.SetActive(false);
        btnRef.transform.Find("FreeTry").gameObject.SetActive(false);

    }

    /// <summary>
    /// Shows the free-try badge only while free tries remain, and always hides the lock.
    /// </summary>
    private static void UpdateBtnFreeTryState(GameObject btnRef)
    {
        if (cMasterPrefs.Instance.InstantKarmaFreeTries > 0)
        {
            btnRef.transform.Find("FreeTry").gameObject.SetActive(true);
        }
        btnRef.transform.Find("Locked").gameObject.SetActive(false);
    }

    private static void UpdateBtnLockedState(GameObject btnRef)
    {

        btnRef.transform.Find("Locked").gameObject.SetActive(true);
        btnRef.transform.Find("FreeTry").gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears dialogBusy before calling DeactivateDialog, so the permanent shop blockers are left
    /// untouched. DeactivateDialog can still restore the karma id or open a queued dialog. The HUD
    /// potion count is refreshed after the panel closes.
    /// </summary>
    public static void CloseInstantKarmaDialog()
    {
        dialogBusy = false;
        NGUITools.SetActive(refs.instantKarmaDlgBlocker, false);
        NGUITools.SetActive(refs.instantKarmaDialogGroup, false);
        cHud.UpdatePotionCount();
        DeactivateDialog();
    }

    /// <summary>
    /// Not queued and not tweened. The group is added to activeElements so DeactivateDialog hides
    /// it, and the needKarmaPotion id makes that close return to the instant karma panel.
    /// </summary>
    public static void showNeedPotionDialog()
    {
        dialogBusy = true;
        NGUITools.SetActive(refs.needPotionDlgGroup, true);
        activeElements.Add(refs.needPotionDlgGroup);
        currentDialogId = mHudDialogs.DialogId.needKarmaPotion;
    }

    public static void ShowLeaderboardNotAvailableDlg()
    {
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.leaderboardDlgGroup);
        currentDialogId = mHudDialogs.DialogId.leaderBoardNotAvailable;
    }

    /// <summary>
    /// Uses the free-shop blocker from the HUD references, while the two video dialogs below use
    /// the one on the permanent UI.
    /// </summary>
    public static void ShowInternetRequiredDlg()
    {
        dialogBusy = true;
        NGUITools.SetActive(refs.freeShopDlgBlocker, true);
        ActivateTween(refs.internetAvailableDlgGroup);
        currentDialogId = mHudDialogs.DialogId.internetRequired;
    }

    /// <summary>
    /// The video and reward messages share one permanent group and differ only in the id they
    /// record.
    /// </summary>
    public static void ShowVideoNotAvailableDlg()
    {
        dialogBusy = true;
        NGUITools.SetActive(permaRefs.freeShopDlgBlocker, true);
        ActivateTween(permaRefs.FreeShopAdsNotAvailableDlgGrp);
        currentDialogId = mHudDialogs.DialogId.videoNotAvailable;
    }

    public static void ShowRewardNotAvailableDlg()
    {
        dialogBusy = true;
        NGUITools.SetActive(permaRefs.freeShopDlgBlocker, true);
        ActivateTween(permaRefs.FreeShopAdsNotAvailableDlgGrp);
        currentDialogId = mHudDialogs.DialogId.rewardNotAvailable;
    }



    public static void EnableWaiter()
    {

        cLoadingView.Show();
    }



    /// <summary>
    /// In the quest scene, the jigsaw camera is set to receive events only from the "UIQuest"
    /// layer. For example, if that layer's index were 8, the mask would be 1 &lt;&lt; 8 = 256.
    /// </summary>
    public static void DisableWaiter()
    {
        if (Application.loadedLevelName == cUI.kQuestScene) {
            cQuest.refs.jigsawCam.eventReceiverMask = 1 << LayerMask.NameToLayer("UIQuest");
        }
        cLoadingView.Hide();
    }

    /// <summary>
    /// The purchase message methods share one permanent blocker and group. DisableAllText hides all
    /// four messages before the one for this case is shown, and the loading view is hidden.
    /// ClosePurchaseDialog closes the group.
    /// </summary>
    public static void ShowEnableIOSPaymentsDialog()
    {
        Debug.Log("Error, payments restricted");
        NGUITools.SetActive(permaRefs.shopDlgBlocker, true);
        NGUITools.SetActive(permaRefs.purchaseDlgGroup, true);
        DisableAllText();
        NGUITools.SetActive(permaRefs.purchaseTxtSettings, true);
        cLoadingView.Hide();
    }

    public static void ShowNetworkDialog()
    {
        Debug.Log("Error, no network");
        NGUITools.SetActive(permaRefs.shopDlgBlocker, true);
        NGUITools.SetActive(permaRefs.purchaseDlgGroup, true);
        DisableAllText();
        NGUITools.SetActive(permaRefs.purchaseTxtInternet, true);
        cLoadingView.Hide();
    }

    public static void ShowGoogleLoginError()
    {
        NGUITools.SetActive(permaRefs.shopDlgBlocker, true);
        NGUITools.SetActive(permaRefs.purchaseDlgGroup, true);
        DisableAllText();
        NGUITools.SetActive(permaRefs.purchaseTxtLoginGoogle, true);
        cLoadingView.Hide();
    }

    /// <summary>
    /// On Amazon only the loading view is hidden and no dialog is shown.
    /// </summary>
    public static void ShowErrorDialog()
    {
        Debug.Log("Dialog for Error, in app purchase");
        if (gSimulation.platform == gSimulation.Platform.Amazon) {
            cLoadingView.Hide();
        } else {
            NGUITools.SetActive(permaRefs.shopDlgBlocker, true);
            NGUITools.SetActive(permaRefs.purchaseDlgGroup, true);
            cLoadingView.Hide();
            DisableAllText();
            NGUITools.SetActive(permaRefs.purchaseTxtError, true);
        }
    }

    public static void ShowHallOfFameLoginDialog()
    {
        if (cTutorial.isTutorialMode)
            return;

        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.hallofFameLogin;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        ActivateTween(refs.hallOfFameLoginDlgGroup);
        currentDialogId = mHudDialogs.DialogId.hallofFameLogin;
    }

    /// <summary>
    /// Queued only when a dialog is busy; it does not check which UI is active. If the platform SDK
    /// handles exit, its exit runs instead of showing the group, but the blocker, busy flag and id
    /// are still set.
    /// </summary>
    public static void ShowExitGameDialog()
    {
        if (dialogBusy)
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.exitGame;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        if (!mmSDKDelegate.getInstance().isSupportExit())
        {
            ActivateTween(refs.exitGameDlgGroup);
        }
        else
        {
            mmSDKDelegate.getInstance().exit();
        }

        currentDialogId = mHudDialogs.DialogId.exitGame;
    }

    /// <summary>
    /// Returns silently outside the main menu or when the group is missing. It does not set
    /// dialogBusy. The loading animation replaces the OK button until ShowFBErrorDialog or
    /// CloseFBDlg changes the group.
    /// </summary>
    public static void ShowFBLoadingDialog()
    {
        if (cUI.activeId != cUI.UI.mainMenu || refs.fbLoadinglgGroup == null)
        {
            return;
        }
        refs.fbError.text = "Connecting to \n Facebook!";
        Debug.Log("showing fb loading...");
        ActivateTween(refs.fbLoadinglgGroup);
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        NGUITools.SetActiveSelf(refs.fbDlgOKBtn, false);
        NGUITools.SetActiveSelf(refs.fbDlgLoadingAnim, true);
        currentDialogId = mHudDialogs.DialogId.fbError;

    }

    /// <summary>
    /// Reuses the Facebook loading group, showing the OK button instead of the spinner. Queued
    /// requests keep only the message text.
    /// </summary>
    public static void ShowFBErrorDialog(string text,string titleText = "Error!")
    {
        if (dialogBusy || cUI.activeId != cUI.UI.mainMenu)
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.fbError;
            info.errorMessage = text;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        refs.fbError.text = text;
        refs.fbErrorTitle.text = titleText;
        ActivateTween(refs.fbLoadinglgGroup);
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        NGUITools.SetActiveSelf(refs.fbDlgOKBtn, true);
        NGUITools.SetActiveSelf(refs.fbDlgLoadingAnim, false);
        currentDialogId = mHudDialogs.DialogId.fbError;
    }

    /// <summary>
    /// Each reference is checked for null, so this is safe to call before Initialize. It leaves
    /// dialogBusy and currentDialogId unchanged.
    /// </summary>
    public static void CloseFBDlg()
    {
        if (refs != null && refs.dialogBlocker != null)
        {
            NGUITools.SetActiveSelf(refs.dialogBlocker, false);
        }
        if (refs != null && refs.fbLoadinglgGroup != null)
        {
            NGUITools.SetActiveSelf(refs.fbLoadinglgGroup, false);
        }
    }

    private static void DisableAllText()
    {
        NGUITools.SetActive(permaRefs.purchaseTxtLoginGoogle, false);
        NGUITools.SetActive(permaRefs.purchaseTxtError, false);
        NGUITools.SetActive(permaRefs.purchaseTxtInternet, false);
        NGUITools.SetActive(permaRefs.purchaseTxtSettings, false);
    }

    /// <summary>
    /// Rewinds and enables the group's tween before hiding the group, then restores the quest
    /// camera mask the same way DisableWaiter does.
    /// </summary>
    public static void ClosePurchaseDialog()
    {
        ResetTween(permaRefs.purchaseDlgGroup);
        NGUITools.SetActive(permaRefs.shopDlgBlocker, false);
        NGUITools.SetActive(permaRefs.purchaseDlgGroup, false);
        if (Application.loadedLevelName == cUI.kQuestScene) {
            cQuest.refs.jigsawCam.eventReceiverMask = 1 << LayerMask.NameToLayer("UIQuest");
        }
        cLoadingView.Hide();
    }

    /// <summary>
    /// Queued only when a dialog is busy. The reward group is chosen by event type, and other event
    /// types show only the blocker and the sound.
    /// </summary>
    public static void ShowEventRewardsCollectDialog()
    {
        if (dialogBusy)
        {
            mHudDialogs info = new mHudDialogs();
            info.id = mHudDialogs.DialogId.eventRewardsCollect;
            qDialogs.Add(info);
            return;
        }
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.dialogBlocker, true);
        cAudio.PlaySound(cAudio.Sound.wheelMega);
        if (cEventsManager.eventType == EventTypes.Science) {
            ActivateTween(refs.scienceEventRewardDialog);
        } else if (cEventsManager.eventType == EventTypes.Concert) {
            ActivateTween(refs.concertEventRewardDialog);
        }
        currentDialogId = mHudDialogs.DialogId.eventRewardsCollect;
    }

    /// <summary>
    /// Clears dialogBusy before calling CloseDialog, so DeactivateDialog skips the permanent
    /// blockers. After that the HUD blocker is hidden whatever the active UI is.
    /// </summary>
    public static void HideEventRewardsCollectDialog()
    {
        dialogBusy = false;
        CloseDialog();
        NGUITools.SetActiveSelf(refs.dialogBlocker, false);
        if (cEventsManager.eventType == EventTypes.Science) {
            NGUITools.SetActive(refs.scienceEventRewardDialog, false);
            NGUITools.SetActive(refs.concertEventRewardDialog, false);
        } else if (cEventsManager.eventType == EventTypes.Concert) {
            NGUITools.SetActive(refs.concertEventRewardDialog, false);
        }
    }

    /// <summary>
    /// Uses the karma blocker and does not check the queue. Because it goes through ActivateTween,
    /// the group is also tracked in activeElements.
    /// </summary>
    public static void ShowChangeUpcomingDialog()
    {
        NGUITools.SetActive(cHud.refs.tutorialArrow, false);
        dialogBusy = true;
        NGUITools.SetActiveSelf(refs.instantKarmaDlgBlocker, true);
        ActivateTween(refs.changeUpcomingPrizeDlg);
        refs.changeUpcomingPrizeDlg.GetComponent<cuUpcomingPrize>().Show();
        currentDialogId = mHudDialogs.DialogId.changeUpcomingPrize;
    }

    /// <summary>
    /// Resets the busy flag, the offer flag and the id directly, without replaying the queue.
    /// </summary>
    public static void HideChangeUpcomingDialog()
    {
        dialogBusy = false;
        isOfferDialogBeingShown = false;
        NGUITools.SetActive(refs.changeUpcomingPrizeDlg, false);
        NGUITools.SetActive(refs.instantKarmaDlgBlocker, false);
        currentDialogId = mHudDialogs.DialogId.none;
    }

    /// <summary>
    /// Turns on the close button's collider, shows the group behind the karma blocker and replays
    /// its tween. currentDialogId is not changed.
    /// </summary>
    public static void ShowSpecialOfferDialog()
    {
        dialogBusy = true;
        isOfferDialogBeingShown = true;
        NGUITools.SetActive(refs.specialOfferDlgGroup, true);
        refs.specialOfferDlgGroup.GetComponentInChildren<eSpecialOfferCloseClick>().gameObject.GetComponent<Collider>().enabled = true;
        TweenScale tween = refs.specialOfferDlgGroup.GetComponent<TweenScale>();
        NGUITools.SetActive(refs.instantKarmaDlgBlocker, true);
        tween.enabled = true;
        tween.duration = 0.2f;
        tween.ResetToBeginning();
    }

    public static void HideSpecialOfferDialog()
    {
        dialogBusy = false;
        isOfferDialogBeingShown = false;
        NGUITools.SetActive(refs.specialOfferDlgGroup, false);
        NGUITools.SetActive(refs.instantKarmaDlgBlocker, false);
    }

    /// <summary>
    /// Rewinds the scale tween and enables it again. The object must have a TweenScale component.
    /// </summary>
    private static void ResetTween(GameObject dlgItem)
    {
        TweenScale tween = dlgItem.GetComponent<TweenScale>();
        tween.ResetToBeginning();
        tween.enabled = true;
    }
}

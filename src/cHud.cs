/*
 * Static HUD controller for the main play screen. Initialize caches widgets from the scene's
 * UIMainHudReferences and InactiveReferences objects into static fields and seeds the coin, regen
 * timer, level and XP displays, while OnOpen refreshes the whole HUD each time it opens. Karma
 * data from cTableCurrentKarmas flows through SetKarma (icon and name) into UpdateKarmaFill, which
 * draws one of four fill sprites by the min/mid/max thresholds and plays one-shot effects guarded
 * by the karmaShine flags; ResetKarma empties the bar and rerolls the table's power-up type. The
 * prize dropper bar turns stored PrizeDropperCoins into a fraction of the level's PrizeDropRate,
 * and a full bar spawns a prize and starts over. Methods that touch cached fields such as
 * coinText, the karma fill sprites or limiters need Initialize to have run; coroutines are started
 * on refs because a static class cannot host them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class cHud {

  public static GameObject plateGlow;
  /// <summary>
  /// Regen countdown label, written in the "00:SS" form by Initialize and SetCounterText.
  /// </summary>
  public static UILabel coinText, regenText;
  public static GameObject starOff;
  public static GameObject counter_Glow;

  public static GameObject plusOne;
  public static GameObject plusOneMax;
  /// <summary>
  /// Cached ePlusOneUpdate components of plusOne and plusOneMax, so the regen animations can call
  /// FloatUp without a component lookup each time.
  /// </summary>
  public static ePlusOneUpdate plusOneUpdate;
  public static ePlusOneUpdate plusOneMaxUpdate;

  /// <summary>
  /// Five limiter icons filled from refs.limiter1 to refs.limiter5 in that order;
  /// UpdateLimiterIcons shows the first limiterCount of them.
  /// </summary>
  public static GameObject[] limiters = new GameObject[5];

  public static UISprite xpFill;
  public static UILabel levelText;

  public static GameObject karmaGlow;
  /// <summary>
  /// Source of prefabs that are added as children or instantiated (karma glow, karma shine, event
  /// particles) rather than shown in place.
  /// </summary>
  public static pInactiveReferences inactiveReferences;
  /// <summary>
  /// One fill sprite per karma band; UpdateKarmaFill zeroes all four and then sets only the sprite
  /// for the band the current fill falls in.
  /// </summary>
  public static UISprite karmaFill0;
  public static UISprite karmaFill1;
  public static UISprite karmaFill2;
  public static UISprite karmaFill3;
	public static GameObject karmaFill0Obj;
	public static GameObject karmaFill1Obj;
	public static GameObject karmaFill2Obj;
	public static GameObject karmaFill3Obj;
  public static GameObject karmaActiveButton;

	public static GameObject karmaBg;
  public static bool karmaShine0 = false;
  /// <summary>
  /// One-shot guards for the band effects: once a band's shine plays its flag stays true until
  /// ResetKarma clears karmaShine1 to karmaShine3, so staying in or returning to that band plays
  /// nothing new.
  /// </summary>
  public static bool karmaShine1 = false;
  public static bool karmaShine2 = false;
  public static bool karmaShine3 = false;

  public static pUIMainHudReferences refs;
  public static bool showSetCompleteDialog = false;

  public static bool ShouldShowFreeCoinsBtn = false;
  public static bool ShouldShowVideoBtn = false;

  /// <summary>
  /// Karma glow instance made by GlowKarmaBar; while it is non-null, later calls add nothing.
  /// Unity's overloaded null check also treats a destroyed object as null, which allows a new glow.
  /// </summary>
  private static GameObject glowPfx = null;
  /// <summary>
  /// True while the next-prize sprite replaces the gift box on the fill bar;
  /// ShowNextPrizeOnFillBar2D sets it and HideNextPrizeOnFillBar2D clears it.
  /// </summary>
  private static bool alreadyShowingNextPrize = false;
  /// <summary>
  /// Shared event particle instance with a count of open requests: each Show adds one, each Hide
  /// removes one, and the particles are hidden only when the count reaches zero.
  /// </summary>
  private static GameObject eventParticles = null;
  private static int retainCount = 0;

  public static void Initialize() {
    // GameObject.Find only returns active objects, so Initialize must run while the HUD reference
    // object is active in the scene or the GetComponent call fails.
    refs = GameObject.Find("UIMainHudReferences").GetComponent<pUIMainHudReferences>();
    coinText = refs.coinText;
    regenText = refs.regenText;
    plateGlow = refs.plateGlow;
    
    limiters[0] = refs.limiter1;
    limiters[1] = refs.limiter2;
    limiters[2] = refs.limiter3;
    limiters[3] = refs.limiter4;
    limiters[4] = refs.limiter5;

    counter_Glow = refs.counter_Glow;
    plusOne = refs.plusOne;
    plusOneMax = refs.plusOneMax;
    // ePlusOneUpdate is fetched once here; PlayRegenAnimation and PlayRegenAnimationMax rely on
    // these being non-null.
    plusOneUpdate = plusOne.GetComponent<ePlusOneUpdate>();
    plusOneMaxUpdate = plusOneMax.GetComponent<ePlusOneUpdate>();

    xpFill = refs.xpFill;
    levelText = refs.levelText;

    // Also found by name, so the same active-object rule applies to InactiveReferences.
    inactiveReferences = GameObject.Find("InactiveReferences").GetComponent<pInactiveReferences>();
    karmaGlow = inactiveReferences.pfx_karma_glow;

    karmaFill0Obj = refs.karmaFill0Obj;
    karmaFill1Obj = refs.karmaFill1Obj;
    karmaFill2Obj = refs.karmaFill2Obj;
    karmaFill3Obj = refs.karmaFill3Obj;

    // The sprites are taken from the cached objects, so karmaFill0Obj to karmaFill3Obj must each
    // carry a UISprite.
    karmaFill0 = karmaFill0Obj.GetComponent<UISprite>();
    karmaFill1 = karmaFill1Obj.GetComponent<UISprite>();
    karmaFill2 = karmaFill2Obj.GetComponent<UISprite>();
    karmaFill3 = karmaFill3Obj.GetComponent<UISprite>();
    karmaBg = refs.karmaBg;

    coinText.text = cMasterPrefs.Instance.Coins.ToString();
    // Pads single-digit seconds: a regenTimer of 7 first gives "00:7" and the next line overwrites
    // it with "00:07"; 42 stays "00:42".
    regenText.text = "00:" + gSimulation.regenTimer.ToString();
    if (gSimulation.regenTimer < 10) {
      regenText.text = "00:0" + gSimulation.regenTimer;
    }
    levelText.text = cMasterPrefs.Instance.Level.ToString();
	// cData.GetXPProgress supplies the fill fraction used directly as the bar's fillAmount;
	// UpdateXP repeats this step later.
	xpFill.fillAmount = cData.GetXPProgress();
  }

	public static void OnOpen () {
		// Only refs is recovered here; coinText, the karma fill sprites and other cached fields
		// are set only by Initialize, and the calls below still use them.
		if(refs == null) {
			refs = GameObject.Find("UIMainHudReferences").GetComponent<pUIMainHudReferences>();
		}
    // Everything in the default list is hidden first so the steps below can switch on just the
    // items that apply now.
    cUI.DeactivateList(refs.defaultDeactivationList);
    // Development buttons are only switched on here, never off; CheckDevelopmentBuild handles both
    // directions.
    if(gSimulation.isDevelopmentBuild) {
      NGUITools.SetActive(refs.devBtnEditor, true);
      NGUITools.SetActive(refs.devBtnSpawner, true);
    }
    cBlastOuts.ResetAll();
		// SetKarma ends with UpdateKarmaFill(false), which may already switch karmaNeon on; the
		// check below then sets karmaNeon from the current fill.
		SetKarma();
    DisableMenuBanners();
    setSaleState();
		if(!cSpawner.zombieWarningShown) {
			NGUITools.SetActiveSelf(refs.ZombieWarning, false);
		}
    // SetCoinText writes the label only on the main menu and also refreshes the bottom-right
    // buttons.
    SetCoinText(cMasterPrefs.Instance.Coins.ToString());
    // Compares the unclamped stored fill with maxKarma, whereas UpdateKarmaFill clamps the fill to
    // 100 before its own comparisons.
    if(cTableCurrentKarmas.GetKarmaFillForCurrentTable() >= gEconomy.generalSettings.maxKarma) {
      NGUITools.SetActiveSelf(refs.karmaNeon, true);
    }
    else {
      NGUITools.SetActiveSelf(refs.karmaNeon, false);
    }
		UpdateCoinScore();
    NGUITools.SetActive(refs.karmaPotionBtn, true);
    UpdatePotionCount();

    // Asks Unity to release assets no longer referenced; the call runs asynchronously.
    UnityEngine.Resources.UnloadUnusedAssets();
		// Can go on to GiftBarFilled and spawn a prize when the stored coins already fill the bar.
		UpdatePrizeDropperBar();
    // The flag is set to true right after this check, so the menu dialog opens on this call only
    // if something set it earlier, and on later calls unless other code clears it.
    if(gSimulation.isMenuRedirected) {
      cMainMenu.ShowMenuDialog();
    }
    gSimulation.isMenuRedirected = true;
    cLoadingView.Hide();
		UpdateBottomRightBtns();
		cAudio.UpdateMusic();
    
    // Tutorial Arrows UI
    NGUITools.SetActive(refs.tutorialArrow, false);
    if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepUpcomingPrizeChange) && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.tutorialArrow, true);
    }
    NGUITools.SetActive(refs.tutorialArrowMenu, false);
    if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepMainMenu) && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.tutorialArrowMenu, true);
    }
    NGUITools.SetActive(refs.tutorialArrowKarma, false);
    if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepKarmaPortion) && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.tutorialArrowKarma, true);
    }
    
    UpdateQuestBtnCounter();
    UpdateSpinTokenOnHud();
    
    // Continues the tutorial only at the SpinQuestDialogClose step while the current quest card is
    // 2.
    if (cTutorial.isTutorialMode && 
        cMasterPrefs.Instance.CurrentQuestCard == 2 && 
        cTutorial.tutorialStep == cTutorial.TutorialSteps.SpinQuestDialogClose) 
    {
      cTutorial.ContinueTutorial();
    }
	}
	
	/// <summary>
	/// Chooses which of the two top buttons to show: the event reward button, or, only when that
	/// one is hidden, the special offer button, so at most one of them is active.
	/// </summary>
	public static void UpdateBottomRightBtns()
	{
    bool topBtnShouldWork = true;
    // In tutorial mode or off the main menu the method returns before touching any button, so they
    // keep their previous state.
    if(cTutorial.isTutorialMode) return;
    if(cUI.activeId != cUI.UI.mainMenu) return;

    #region Event Rewards Btn
    if(cMasterPrefs.Instance.ShouldShowEventRewardBtn) {
      // When no event runs, the saved reward flag is cleared, so the button stays hidden on later
      // calls too.
      if(cEventsManager.eventType == EventTypes.None) {
        topBtnShouldWork = false;
        cMasterPrefs.Instance.ShouldShowEventRewardBtn = false;
      }
      else {
        topBtnShouldWork = true;
        // changing the sprite for the free Cupid btn
        UISprite eventRewardsBtnSprite = refs.freeCupidBtn.transform.GetChild(0).GetComponent<UISprite>();
        if(cEventsManager.eventType == EventTypes.Concert) {
          eventRewardsBtnSprite.spriteName = "ConcertEventBtn";
        }
        else if(cEventsManager.eventType == EventTypes.Science) {
          eventRewardsBtnSprite.spriteName = "ScienceEventBtn";
        }
        eventRewardsBtnSprite.MakePixelPerfect();
      }
    }
    else {
      topBtnShouldWork = false;
    }
    #endregion

    #region Event Sale
    bool specialOfferBtnEnabled = false;
    if(!topBtnShouldWork) {
      // The offer also needs a level above 1 and a sale that cEventsManager reports as valid.
      if(cMasterPrefs.Instance.Level > 1 && cEventsManager.IsEventSaleValid()) {
        specialOfferBtnEnabled = true; // need to change the button sprite
        if(cEventsManager.eventType == EventTypes.Concert) {
          refs.specialOfferBtnSprite.spriteName = "HudDealConcert";
        }
        else if(cEventsManager.eventType == EventTypes.Science) {
          refs.specialOfferBtnSprite.spriteName = "HudDealScience";
        }
        refs.specialOfferBtnSprite.MakePixelPerfect();
      }
      else {
        topBtnShouldWork = false;
        specialOfferBtnEnabled = false;
      } 
    }
    #endregion

    // Both sale offers refresh their own state on every call that gets past the early returns,
    // whatever buttons are chosen above.
    refs.bumberSaleOffer.UpdateSaleState();
    refs.specialSaleOffer.UpdateSaleState();
    refs.freeCupidBtn.SetActive(topBtnShouldWork);
    refs.specialOfferBtn.SetActive(specialOfferBtnEnabled);
  }

  public static void GlowCoinCounter() {
    // Only enables the TweenAlpha component; it neither resets the tween nor calls Play.
    TweenAlpha tfade = counter_Glow.GetComponent<TweenAlpha>();
    tfade.enabled = true;
  }
  
  public static void SetCounterText(int seconds) {
    // Same padding as in Initialize: 5 gives "00:05", 42 gives "00:42".
    if(seconds < 10) {
      regenText.text = "00:0" + seconds;
    }
    else {
      regenText.text = "00:" + seconds;
    }
  }

  public static void LevelUp(string text) {
    // The label reads the saved level, so that level must already be updated before this call.
    levelText.text = cMasterPrefs.Instance.Level.ToString();    
    // Carries the bar's current fraction over to the new level's PrizeDropRate: a half-full bar at
    // a new rate of 200 becomes 100 stored coins.
    AdjustPrizeCoins();
    // The coroutine runs on refs, so it stops if that object is deactivated or destroyed during
    // the 1.5 second wait.
    refs.StartCoroutine(ShowLevelUpDialogAfterDelay());

    cAnalyticsInterface.PlayAreaLevelUp();
  }
  
  /// <summary>
  /// Waits 1.5 seconds, shows the level-up dialog for the saved level, then shows any tutorial
  /// arrows still due; it never hides them.
  /// </summary>
  static IEnumerator ShowLevelUpDialogAfterDelay() {
    yield return new WaitForSeconds(1.5f);
    cHudDialogs.ShowLevelUpDialog(cMasterPrefs.Instance.Level);
    // Tutorial Arrows UI
    if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepUpcomingPrizeChange) && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.tutorialArrow, true);
    }
    if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepMainMenu) && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.tutorialArrowMenu, true);
    }
    if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepKarmaPortion) && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.tutorialArrowKarma, true);
    }
  } 
  
  public static void UpdateXP() {
	xpFill.fillAmount = cData.GetXPProgress();
  }
  
  public static void SetCoinText(string text) {
    if(cUI.activeId == cUI.UI.mainMenu) {
			coinText.text = text;
    }
		UpdateBottomRightBtns();
  }
  
  public static void PlayRegenAnimation() {
    // Checks that the HUD object itself is active, while PlayRegenAnimationMax checks that the
    // main menu is the active UI.
    if(cUI.refs.uiMainHud.activeSelf) {
      cAudio.PlaySound(cAudio.Sound.coinRegen);
      NGUITools.SetActive(plusOne, true);
      plusOneUpdate.FloatUp();
    }
  }

  public static void PlayRegenAnimationMax() {
    if(cUI.activeId == cUI.UI.mainMenu) {
      cAudio.PlaySound(cAudio.Sound.coinRegen);
      NGUITools.SetActive(plusOneMax, true);
      plusOneMaxUpdate.FloatUp();
    }
  }
  
  public static void UpdateLimiterIcons(int limiterCount) {
    for(int i = 0; i < limiters.Length; i++) {
      // Same as i < limiterCount: a count of 3 shows icons 0 to 2 and hides 3 and 4; zero or less
      // hides all, more than five shows all.
      if(i <= (limiterCount-1)) {
        NGUITools.SetActive(limiters[i], true);
      }
      else {
        NGUITools.SetActive(limiters[i], false);
      }
    }
  }
  
  public static void BuzzLimiter() {
    cAudio.PlaySound(cAudio.Sound.limiterBuzz);
  }
  
  public static void BuzzCoinShop() {
  }
	
	public static void GlowKarmaBar() {
		if(glowPfx == null) {
			// Adds the glow under the karma background at a fixed local offset and plays the karma
			// coin sound, both only when no glow exists.
			glowPfx = NGUITools.AddChild(karmaBg, inactiveReferences.pfx_karma_glow);
			glowPfx.transform.localPosition = new Vector3(0.01022f, 0.2162f, 0.0f);
			cAudio.PlaySound(cAudio.Sound.karmaCoin);                    
		}
	}
  
  /// <summary>
  /// Sets the power-up icon and name from the current table's karma type, then redraws the fill,
  /// which may replace the icon again with an active or deactive variant.
  /// </summary>
  public static void SetKarma() {
		int karmaType = cTableCurrentKarmas.GetKarmaTypeForCurrentTable();
    
    if(karmaType == KarmaType.Shield) {
      refs.type_img.spriteName = "shield";
      refs.typeName.text = "COIN SHIELD";
    }
    else if(karmaType == 4) {
      refs.type_img.spriteName = "canon";
      refs.typeName.text = "COIN CANNON";
    }
    else if(karmaType == KarmaType.Quake) {
      refs.type_img.spriteName = "quake";
      refs.typeName.text = "COIN QUAKE";
    }
    else if(karmaType == KarmaType.Tornado) {
      refs.type_img.spriteName = "tornado";
      refs.typeName.text = "TORNADO";
    }
    else if(karmaType == KarmaType.MegaDozer) {
      refs.type_img.spriteName = "mega_dozer";
      // The "Super" icon replaces the normal one once the matching quest card is revealed; the
      // same pattern applies to cards 61 and 41 below.
      if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51)){
        refs.type_img.spriteName = "SuperMegaDozer";
      }
      refs.typeName.text = "MEGA DOZER";
    }else if(karmaType == KarmaType.CandyWalls){
		// The name label is set only for the first five types; for this and the types below
		// typeName keeps its previous text.
		refs.type_img.spriteName = "Dozer_wall";
      if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61)){
        refs.type_img.spriteName = "SuperDozerWall";
      }
    }else if(karmaType == KarmaType.CoinQuake){
		refs.type_img.spriteName = "Coin_quake";
    }
	else if(karmaType == KarmaType.MonkeyMegaDozer){
		refs.type_img.spriteName = "mega_dozer";
	  if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51)) {
        refs.type_img.spriteName = "SuperMegaDozer";
      }
    }
	else if (karmaType == KarmaType.GumBalls ||
	  karmaType == 11) {
        refs.type_img.spriteName = "pharaoh_magic";
      if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41)){
           refs.type_img.spriteName = "SuperPharaohMagic";
      }
      PigmeUmbrella.Initilize();
    }else if(karmaType == KarmaType.Cocaine){
      refs.type_img.spriteName = "sand_storm";
    }
    // Types not matched above keep the icon already set, which is then resized to its sprite's
    // pixel size.
    refs.type_img.MakePixelPerfect();
    // Update Karma Fill
    UpdateKarmaFill(false);
  }
  
  public static void ResetKarma() {
		// The fill is zeroed first so the redraw at the end shows an empty bar with the karma
		// button disabled.
		cTableCurrentKarmas.SetKarmaFillForCurrentTable(0f);
    NGUITools.SetActive(refs.KarmaUsageTutorialArrow, false);
    
    List<int> unlockedTypes = new List<int>();
    // Ocean tables choose among the five ocean types except the carnival cabinet's current one, so
    // the reroll always changes the type; Tornado also needs quest card 4. At least three entries
    // remain, so the list is never empty.
    if(cTable.IsOceanTable()) {
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) != KarmaType.Shield) {
        unlockedTypes.Add(KarmaType.Shield);
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) != 4) {
        unlockedTypes.Add(4); // Cannon
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) != KarmaType.Quake) {
        unlockedTypes.Add(KarmaType.Quake);
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) != KarmaType.MegaDozer) {
        unlockedTypes.Add(KarmaType.MegaDozer);
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) != KarmaType.Tornado && cQuestData.IsQuestCardRevealed(4)) {
        unlockedTypes.Add(KarmaType.Tornado);
      }
      
      // The int overload of Random.Range excludes its upper bound, so each entry in the list is
      // picked with equal chance.
      int chooseKarma = unlockedTypes[Random.Range(0, unlockedTypes.Count)];
      int selectedKarma = cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE);
      if(chooseKarma == KarmaType.Shield) {
        selectedKarma = KarmaType.Shield;
      }
      else if(chooseKarma == 4) {
        selectedKarma = 4;
      }
      else if(chooseKarma == KarmaType.Quake) {
        selectedKarma = KarmaType.Quake;
      }
      else if(chooseKarma == KarmaType.MegaDozer) {
        selectedKarma = KarmaType.MegaDozer;
      }
      else {
        selectedKarma = KarmaType.Tornado;
      }
      cTableCurrentKarmas.SetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE, selectedKarma);
    }
    else if(cTable.IsJungleTable()) {
      // CoinQuake is always a candidate, even when it is already current, so the list is never
      // empty; the other types need their quest card and must differ from the voodoo cabinet's
      // current type. Example: current CandyWalls with only Card11 revealed gives {CoinQuake,
      // GumBalls}, each picked half the time.
      unlockedTypes.Add(KarmaType.CoinQuake);
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) != KarmaType.CandyWalls && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card31)) {
        unlockedTypes.Add(KarmaType.CandyWalls); // dozer_wall - 9
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) != KarmaType.MonkeyMegaDozer && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card21)) {
        unlockedTypes.Add(KarmaType.MonkeyMegaDozer); // mega_dozer - 8
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) != KarmaType.GumBalls && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card11)) {
        unlockedTypes.Add(KarmaType.GumBalls); // pig_umbrella - 7       
      }
      if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) != KarmaType.Cocaine && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card71)) {
        unlockedTypes.Add(KarmaType.Cocaine); // sand_storm - 10
      }
      int chooseKarma = unlockedTypes[Random.Range(0, unlockedTypes.Count)];
      int selectedKarma = KarmaType.Cocaine;
      if(chooseKarma == KarmaType.CandyWalls) {
        selectedKarma = KarmaType.CandyWalls;
      }
      else if(chooseKarma == KarmaType.MonkeyMegaDozer) {
        selectedKarma = KarmaType.MonkeyMegaDozer;
      }
      else if(chooseKarma == KarmaType.CoinQuake) {
        selectedKarma = KarmaType.CoinQuake;
      }
      else if(chooseKarma == KarmaType.GumBalls) {
        selectedKarma = KarmaType.GumBalls;
      }
      else {
        selectedKarma = KarmaType.Cocaine;
      }
      cTableCurrentKarmas.SetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE, selectedKarma);
    }
    
    //set to false
    karmaShine1 = false;
    karmaShine2 = false;
    karmaShine3 = false;
    NGUITools.SetActive(refs.karmaNeon, false);
    // SetKarma already redraws with effects off; the second, default-argument call runs with
    // effects on. With the fill at zero it reaches no band unless minKarma is zero or less, so it
    // plays the collect sound and the blink.
    SetKarma();
  UpdateKarmaFill();
  }
  
  public static void UpdateKarmaFill(bool useFx = true) {
		// The button starts disabled and is re-enabled below only when the fill reaches minKarma.
		DisableKarmaBtn();
    karmaFill0.fillAmount = 0f;
    karmaFill1.fillAmount = 0f;
    karmaFill2.fillAmount = 0f;
    karmaFill3.fillAmount = 0f;
		// Stored fill is capped at 100 before any threshold test.
		float karmaFillAmount = Mathf.Min(100f, cTableCurrentKarmas.GetKarmaFillForCurrentTable());
    
    // Enforce minimum karma for tutorial mode
    if(cTutorial.isTutorialMode && cTutorial.tutorialStep == cTutorial.TutorialSteps.SelectPowerUp) {
      karmaFillAmount = gEconomy.generalSettings.minKarma;
    }
    
    // Maps 0 to 100 onto 0 to 0.9 of a sprite: a fill of 50 gives 0.45. Only the sprite of the
    // band the fill lies in gets this value, assuming minKarma, midKarma and maxKarma rise in that
    // order.
    float karmaFillValue = karmaFillAmount / 100f * 0.9f;
    if(karmaFillAmount < gEconomy.generalSettings.minKarma) {
      karmaFill0.fillAmount = karmaFillValue;
    }
    else if(karmaFillAmount < gEconomy.generalSettings.midKarma) {
      karmaFill1.fillAmount = karmaFillValue;
    }
    else if(karmaFillAmount < gEconomy.generalSettings.maxKarma) {
      karmaFill2.fillAmount = karmaFillValue;
    }
    else {
      karmaFill3.fillAmount = karmaFillValue;
    }
    
		int karmaType = cTableCurrentKarmas.GetKarmaTypeForCurrentTable();
	// At or above minKarma the button is enabled and the active icon chosen; every type except the
	// cannon also has its flares disabled, and any type not listed, Quake included, gets the
	// "quake" icon.
	if(karmaFillAmount >= gEconomy.generalSettings.minKarma) {
      EnableKarmaBtn();
      if(karmaType == KarmaType.Shield) {
				cTableCannon.DisableAllFlares();
        refs.type_img.spriteName = "shield";
      }
      else if(karmaType == 4) {
        refs.type_img.spriteName = "canon";
      }
      else if(karmaType == KarmaType.MegaDozer) {
				cTableCannon.DisableAllFlares();
        refs.type_img.spriteName = "mega_dozer";
      }
	  else if(karmaType == KarmaType.Tornado) {
				cTableCannon.DisableAllFlares();
        refs.type_img.spriteName = "tornado";
      }else if(karmaType == KarmaType.CandyWalls){
			cTableCannon.DisableAllFlares();
			refs.type_img.spriteName = "Dozer_wall";
        if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61)) {
          refs.type_img.spriteName = "SuperDozerWall";
        }
      }else if(karmaType == KarmaType.CoinQuake){
			cTableCannon.DisableAllFlares();
			refs.type_img.spriteName = "Coin_quake";
      }else if(karmaType == KarmaType.MonkeyMegaDozer){
        	cTableCannon.DisableAllFlares();
			refs.type_img.spriteName = "mega_dozer";
        if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51)) {
          refs.type_img.spriteName = "SuperMegaDozer";
        }
      }else if(karmaType == KarmaType.GumBalls || karmaType == 11){
          	cTableCannon.DisableAllFlares();
          	refs.type_img.spriteName = "pharaoh_magic";
        if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41)) {
          refs.type_img.spriteName = "SuperPharaohMagic";
			}
      }else if(karmaType == KarmaType.Cocaine){
        	cTableCannon.DisableAllFlares();
        	refs.type_img.spriteName = "sand_storm";
      }else
      {
			cTableCannon.DisableAllFlares();
      refs.type_img.spriteName = "quake";
      }
    } else {
      // Below minKarma the first five types use "_deactive" sprites; the later types show the same
      // sprite as when active, and unknown types keep their icon.
      if(karmaType == KarmaType.Shield) {
        refs.type_img.spriteName = "shield_deactive";
      }
      else if(karmaType == 4) {
        refs.type_img.spriteName = "canon_deactive";
      }
      else if(karmaType == KarmaType.MegaDozer) {
        refs.type_img.spriteName = "mega_dozer_deactive";
      }
      else if(karmaType == KarmaType.Tornado) {
        refs.type_img.spriteName = "tornado_deactive";
      }
      else if(karmaType == KarmaType.Quake) {
        refs.type_img.spriteName = "quake_deactive";
      }else if(karmaType == KarmaType.CandyWalls){
		refs.type_img.spriteName = "Dozer_wall";
        if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61)) {
          refs.type_img.spriteName = "SuperDozerWall";
        }
      }else if(karmaType == KarmaType.CoinQuake){
		refs.type_img.spriteName = "Coin_quake";
      }else if(karmaType == KarmaType.MonkeyMegaDozer){
		refs.type_img.spriteName = "mega_dozer";
        if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51)) {
          refs.type_img.spriteName = "SuperMegaDozer";
        }
      }else if(karmaType == KarmaType.GumBalls || karmaType == 11){
        refs.type_img.spriteName = "pharaoh_magic";
        if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41)) {
          refs.type_img.spriteName = "SuperPharaohMagic";
	 }
      }else if(karmaType == KarmaType.Cocaine){
        refs.type_img.spriteName = "sand_storm";
      }
    }
    
    bool startFx = false;
    int band = 0;
    // Only one band's effect can start per call, checked from the top down. Example: a fill
    // jumping from 0 past maxKarma plays band 3 now; while it stays there, the next call plays
    // band 2 and the one after plays band 1.
    if(karmaFillAmount >= gEconomy.generalSettings.maxKarma && !karmaShine3) {
      startFx = true;
      karmaShine3 = true;
      band = 3;
      cAudio.PlaySound(cAudio.Sound.karmaUp);
      refs.karmaNeon.SetActive(true);
    }
    else if(karmaFillAmount >= gEconomy.generalSettings.midKarma && !karmaShine2) {
      startFx = true;
      karmaShine2 = true;
      band = 2;
    }
    else if(karmaFillAmount >= gEconomy.generalSettings.minKarma && !karmaShine1) {
      startFx = true;
      karmaShine1 = true;
      band = 1;
    }
    if(startFx) {
      // A new shine instance is added under the karma button each time a band effect starts.
      NGUITools.AddChild(refs.karmaBtn, inactiveReferences.pfx_karmaShine);
      // Only the cannon type (4) has flares. band gives the band just reached, 1 to 3.
      if(cTableCurrentKarmas.GetKarmaTypeForCurrentTable() == 4) {
        cTableCannon.UpdateFlares(band);
      }
    }
    
    // On jungle tables with a usable bar and a GumBalls or type 11 voodoo cabinet, ActivePigme is
    // called on every redraw.
    if(cTable.IsJungleTable() && karmaFillAmount >= gEconomy.generalSettings.minKarma) {
    	if(cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) == KarmaType.GumBalls
    		|| cTableCurrentKarmas.GetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE) == 11) {
				PigmeUmbrella.ActivePigme();
			}
    }
    // Band 0 means no new band this call, so the collect sound and the blink play on most redraws
    // with effects on; only the call that first reaches maxKarma skips them.
    if(band < 3 && useFx) {
      cAudio.PlaySound(cAudio.Sound.karmaCollect);
      refs.karmaBlink.StartAlpha();
    }
  }

  public static void ShowQuestTutorial() {
    // Shows the quest tutorial arrow after five seconds, using refs to host the coroutine.
    refs.StartCoroutine(ShowQuestTutorialAfterSec(5));
  }

  static IEnumerator ShowQuestTutorialAfterSec(float time) {
    yield return new WaitForSeconds(time);
    NGUITools.SetActive(refs.questTutorialArrow, true);
  }

  public static void DisableKarmaBtn() {
		// The disabled-state graphic and the karma button are swapped, so exactly one of the two
		// shows after this call.
		NGUITools.SetActive(refs.disabled_state, true);
    NGUITools.SetActive(refs.karmaBtn, false);
  }
  
  public static void EnableKarmaBtn(GameObject btn = null) {
    // Tutorial Arrows UI
    if(cTutorialData.ShouldShowKarmaUsedStep() && cTutorialData.isTutorialMode) {
      NGUITools.SetActive(refs.KarmaUsageTutorialArrow, true);
    }
    else {
      NGUITools.SetActive(refs.KarmaUsageTutorialArrow, false);
    }
    NGUITools.SetActive(refs.disabled_state, false);
    NGUITools.SetActive(refs.karmaBtn, true);
  }
	
	public static void UpdateCoinScore() {
		// The quest counter is refreshed with the score, but it does nothing off the main menu.
		refs.score.text = cMasterPrefs.Instance.CoinScore.ToString();
    UpdateQuestBtnCounter();
	}

    public static void UpdatePrizeDropperBarSantaCollect(int amount)
	{
        // The levels table is indexed directly by the saved level.
        int maxCoins = gEconomy.levels[cMasterPrefs.Instance.Level].PrizeDropRate;

        // amount is a percentage of the level's rate; integer maths multiplies first, then
        // truncates. Example: 50 at a rate of 200 stores 100 coins and the next line gives a fill
        // of 0.5. Neither the glow nor the full-bar check is run here.
        cMasterPrefs.Instance.PrizeDropperCoins = amount * maxCoins / 100;

        refs.prizeDropperFill.fillAmount = 1f / maxCoins * cMasterPrefs.Instance.PrizeDropperCoins;
	}

	public static void UpdatePrizeDropperBar() 
  {
		int maxCoins = gEconomy.levels[cMasterPrefs.Instance.Level].PrizeDropRate;
    
    // A default user starts with the bar at 80 percent, once: a rate of 150 stores 120 coins, and
    // the flag is cleared so this never repeats.
    if(cPlayerPrefs.IsDefaultUser) {
      cMasterPrefs.Instance.PrizeDropperCoins = 80 * maxCoins / 100;
      cPlayerPrefs.IsDefaultUser = false;
    }
    
		float fillAmount = 1f / maxCoins * cMasterPrefs.Instance.PrizeDropperCoins;

		refs.prizeDropperFill.fillAmount = fillAmount;
    // The glow shows from a fraction of 0.8 up, the same as the default user's starting fill.
    NGUITools.SetActive(refs.prizeBarGlow, fillAmount >= 0.8f);
    if(cMasterPrefs.Instance.GetHudPrizeVisible(cMasterPrefs.Instance.TableId)) {
      ShowNextPrizeOnFillBar2D();
    }
    else {
      HideNextPrizeOnFillBar2D();
    }
    // A full bar resets the coins, hides the prize preview and spawns a prize through
    // GiftBarFilled.
    if(fillAmount >= 1) {
      GiftBarFilled();
    }
  }
  
  public static void GiftBarFilled() {
    if(cTutorial.isTutorialMode) {
      cTutorial.isPrizeSpawned = true;
    }
    // Stored coins are reset before the preview is hidden and the bar is cleared; ResetPrizeBar
    // then spawns the prize.
    cData.ResetPrizeDroperCoins();
    HideNextPrizeOnFillBar2D();
    cMasterPrefs.Instance.SetHudPrizeVisible(cMasterPrefs.Instance.TableId, false);
    ResetPrizeBar();
  }

  public static void ShowGlowOnPrizeChange() {
    NGUITools.SetActive(refs.prizeBarGlow, true);
  }
  
  static void HideNextPrizeOnFillBar2D() {
    // The gift box and the next-prize sprite swap places, so only one of the two is visible.
    refs.giftBox.SetActive(true);
    refs.nextPrize2D.SetActive(false);
    alreadyShowingNextPrize = false; // reset the flag
  }
  
  public static void ShowNextPrizeOnFillBar2D() {
    refs.giftBox.SetActive(false);
    refs.nextPrize2D.SetActive(true);
    mNextPrize nextPrize = cNextBarPrize.GetNextPrize();
    // The sprite name comes from the next prize's id and color for the current table.
    string spriteName = cQuestCard.GetPrizeSpriteName(cMasterPrefs.Instance.TableId, nextPrize.prizeId, nextPrize.prizeColor);
    refs.nextPrize2D.GetComponent<UISprite>().spriteName = spriteName;
    refs.nextPrize2D.GetComponent<UISprite>().MakePixelPerfect();
    alreadyShowingNextPrize = true; // set the flag
  }
  
  static void SetLayerRecursively(GameObject go, int layerNumber) {
    // The true argument includes inactive children; the result also contains the root's own
    // Transform, so the root's layer changes too.
    foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) {
      trans.gameObject.layer = layerNumber;
    }
  }

  public static void ResetPrizeBar() {
    NGUITools.SetActive(refs.prizeBarGlow, false);
    refs.prizeDropperFill.fillAmount = 0f;
    // The bar is zeroed before the prize is spawned.
    cSpawner.SpawnPrize();
  }
  
  public static void AdjustPrizeCoins() {
    int maxCoins = gEconomy.levels[cMasterPrefs.Instance.Level].PrizeDropRate;
    // The cast truncates: a fill of 0.5 at a rate of 151 gives 75 coins, not 75.5.
    cMasterPrefs.Instance.PrizeDropperCoins = (int)(refs.prizeDropperFill.fillAmount * maxCoins);
  }
  
  static void setSaleState() {
    // Uses the device's local clock to test for Saturday or Sunday.
    if(System.DateTime.Now.DayOfWeek == System.DayOfWeek.Saturday || System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday) {
      DisableMenuBanners();
    }
  }
  
  static void DisableMenuBanners() {
  }
	
	public static void EnableTapHere() {
		// One-shot: the flag is set even on tables other than jungle ones, so the hint cannot show
		// later on a jungle table.
		if(gSimulation.taphereShown) {
			return;
		}
		gSimulation.taphereShown = true;
		if(cTable.IsJungleTable()) {
			// The tap hint shows only below level 3.
			NGUITools.SetActiveSelf(refs.tapHere, (cMasterPrefs.Instance.Level < 3));
		}
	}

  public static void EnableHands(){
    refs.tutorialTapAgain.SetActive(true);
  }
	
	public static void DisableTapHere() {
		if(cTable.IsJungleTable() && refs.tapHere != null) {
			NGUITools.SetActiveSelf(refs.tapHere, false);
		}
		// At the tutorial's TapHere step, hiding the hint also reports the coin drop to the
		// tutorial.
		if(cTutorial.isTutorialMode && cTutorial.tutorialStep == cTutorial.TutorialSteps.TapHere) {
			cTutorial.CoinDropped();
		}
	}
	
	public static void EnablePotionBtn() {
    NGUITools.SetActive(refs.karmaPotionBtn, true);
    // The count badge is hidden at zero potions and shown otherwise.
    if(cMasterPrefs.Instance.InstantKarmaCount == 0) {
      NGUITools.SetActive(refs.karmaPotionBtnCount, false);
    }else{
      NGUITools.SetActive(refs.karmaPotionBtnCount, true);
    }
    
	}
	
	public static void UpdatePotionCount() {
		// Returns quietly when the HUD has not been looked up, so it can be called before OnOpen.
		if(refs == null || refs.karmaPotionBtnCount == null) {
			return;
		}
		// Unlike EnablePotionBtn, this shows the badge even when the count is zero.
		NGUITools.SetActive(refs.karmaPotionBtnCount, true);
		refs.karmaPotionBtnCount.GetComponent<UILabel>().text = cMasterPrefs.Instance.InstantKarmaCount.ToString();
		refs.karmaPotionCount.text = cMasterPrefs.Instance.InstantKarmaCount.ToString();
    UpdatePotionBtnFreeTries();
	}

  public static void UpdatePotionBtnFreeTries(){
    // Free tries replace the count only while tries remain and the current quest card is below 11.
    if(cMasterPrefs.Instance.InstantKarmaFreeTries > 0 && cMasterPrefs.Instance.CurrentQuestCard < 11) {
      NGUITools.SetActive(refs.karmaPotionBtnCountParent, false);
      NGUITools.SetActive(refs.karmaPotionBtnFreeTries, true);
    }else{
      NGUITools.SetActive(refs.karmaPotionBtnCountParent, true);
      NGUITools.SetActive(refs.karmaPotionBtnFreeTries, false);
    }
  }
  
  public static bool isPowerUpActive() {
    // True when any one of the listed table power-ups is running.
    if(cTable.isPortalActive() || cTable.isQuakeOn() || cTable.isShieldActive() || cTable.isTornadoActive() || cTable.isMegaDozerActive() || cTable.isCannonActive() || cTable.isCoinQuakeEgyptOn() || cTable.isPigmyAmbushActive() || cTable.isMonkeyMegaDozerActive() || cTable.isSpiritCallActive() || cTable.isJungleFenceActive()) {
      DebugUtility.Debug.Log("True");
      return true;
    }
    return false;
  }

  public static void ShowEventParticlesInScene() {
    // The first request instantiates the prefab for the current event type; later requests reuse
    // and reactivate that instance. With no matching event type, nothing is made and the next call
    // starts over with a count of 1.
    if(eventParticles == null) {
      retainCount = 1;
      if(cEventsManager.eventType == EventTypes.Concert) {
        eventParticles = (GameObject)Object.Instantiate(inactiveReferences.concertEventParticals);
      }
      else if(cEventsManager.eventType == EventTypes.Science) {
        eventParticles = (GameObject)Object.Instantiate(inactiveReferences.scienceEventParticals);
      }
    }
    else {
      retainCount++;
      eventParticles.SetActive(true);
    }

    // based on the tables we can show the particles
    if(cTable.IsOceanTable()) {
      // Each request also marks the current table as showing the event reward.
      cTable.isOceanTableEventReward = true;
    }
    if(cTable.IsJungleTable()) {
      cTable.isJungleTableEventReward = true;
    }
  }

  public static void HideEventParticlesInScene() {
    // Example: Show, Show, Hide leaves the count at 1 and the particles visible; the second Hide
    // brings it to 0 and hides them.
    retainCount--;
    if(retainCount <= 0 && eventParticles != null) {
      retainCount = 0;
      eventParticles.SetActive(false);

      // based on the tables we can hide the particles
      if(cTable.IsOceanTable()) {
        cTable.isOceanTableEventReward = false;
      }
      if(cTable.IsJungleTable()) {
        cTable.isJungleTableEventReward = false;
      }
    }
  }

  public static void UpdateQuestBtnCounter() {
    // Does nothing off the main menu or before refs exists.
    if(cUI.activeId != cUI.UI.mainMenu || refs == null) {
      return;
    }
    // The counter shows the number of quest cells ready to unlock and is hidden at zero.
    int questCardsReadyToUnlockCount = cQuestData.GetReadyToUnlockQuestCellsOfCurrentQuest();
    if(questCardsReadyToUnlockCount > 0) {
      refs.questCounterParent.SetActive(true);
      refs.questCounterLabel.text = questCardsReadyToUnlockCount.ToString();
    }
    else {
      refs.questCounterParent.SetActive(false);
    }
  }

  public static void UpdateSpinTokenOnHud() {
    if(cUI.activeId != cUI.UI.mainMenu || refs == null) {
      return;
    }
    // The spin token marker shows whenever at least one token is held.
    if(cMasterPrefs.Instance.SpinTokens > 0) {
      refs.SpinTokenCounter.SetActive(true);
    }
    else {
      refs.SpinTokenCounter.SetActive(false);
    }
  }

  public static void CheckDevelopmentBuild(bool isDevelopmentBuild) {
    // Unlike OnOpen, this also hides the development buttons when the build is not a development
    // build.
    if(isDevelopmentBuild) {
      NGUITools.SetActive(refs.devBtnEditor, true);
      NGUITools.SetActive(refs.devBtnSpawner, true);
    }
    else {
      NGUITools.SetActive(refs.devBtnEditor, false);
      NGUITools.SetActive(refs.devBtnSpawner, false);
    }
  }

  public static void PlayHammerSound(bool play) {
    // With sound effects off it returns without changing anything, so a HammerSound object already
    // active stays active.
    if(!cMasterPrefs.Instance.AfxSoundOn) {
      return;
    }

    if(play) {
      NGUITools.SetActive(refs.HammerSound, true);
    }
    else {
      NGUITools.SetActive(refs.HammerSound, false);
    }
  }
}

/*
 * Drives the upgrade lab screen, which has three tabs (Chip, Karma, Special) of upgrade cells, all
 * through static state that lives across openings. OnOpen finds the scene's reference component
 * and builds the current tab through SetTab, the tab's SetXTab method and LoadSlots; OnClose drops
 * the references and restores the defaults. LoadSlots fills each cell from upgrade level, research
 * state and recipe counts, and TickSlots, run at most once a second by Tick, moves research bars
 * and completes research whose time has run out. StartResearch, DoSpeedUpUpgrade and
 * DoInstantUpgrade change upgrade state and reload the cells. The dialog helpers block camera
 * input until DialogClosed restores it.
 */
using System;
using System.Collections.Generic;
using DebugUtility;
using UnityEngine;
using Debug = DebugUtility.Debug;

public static class cCoinLab
{
	/// <summary>
	/// Scene widget references, found in OnOpen and set to null by OnClose; every tab, slot and
	/// dialog method reads them without a null check, except RefreshBucks and the checks inside
	/// GetSlotCellsForTab and IsLabSceneAndRefrencesSet.
	/// </summary>
	public static pUICoinLabReferences refs;
	/// <summary>
	/// Seconds of research left per upgrade id, rewritten on each tick only for the Chip tab and
	/// emptied on every OnOpen.
	/// </summary>
	public static Dictionary<int, double> secondsLeftInUpgrade = new Dictionary<int, double>();
	/// <summary>
	/// Vertical camera position waiting to be applied; UpdateCameraPosition writes it to the
	/// draggable camera and then resets it to 0, so each value is used once.
	/// </summary>
	public static float dragCameraOffset = 0.0f;
	
	/// <summary>
	/// Time.time of the last TickSlots run; starting at 0 means the first Tick after one second of
	/// play runs straight away.
	/// </summary>
	private static float coinTickStamp;
	
	/// <summary>
	/// Tab shown by the lab; OnClose resets it to Chip, so a new opening starts on Chip unless
	/// SetTabToOpen ran first.
	/// </summary>
	private static UpgradeType currentTab = UpgradeType.Chip;
	
	/// <summary>
	/// True when the lab is opened without a target cell; SetTabToOpen clears it so OnOpen keeps
	/// the offset it computed, and OnClose sets it back.
	/// </summary>
	public static bool isNormalNavigation = true;
	/// <summary>
	/// Set only after OnOpen has built the tab; TickSlots and GetSlotCellsForTab touch cell widgets
	/// only while it is true.
	/// </summary>
	public static bool uiInitialized = false;
	
	/// <summary>
	/// Dialog objects shown by Activate or ActivateWithTween, kept so HideDialog can turn all of
	/// them off at once.
	/// </summary>
	public static List<GameObject> activeDialogElements = new List<GameObject>();
	
	/// <summary>
	/// Never reset by OnClose, so the chip achievement check runs on the first opening of the lab
	/// only.
	/// </summary>
	private static bool achievementsCheckedPerSession = false;
			
	/// <summary>
	/// Must run before OnOpen: it picks the tab and turns the target cell into a camera offset of
	/// 248 units per cell, upward. Example: Chip id 5 is over 2, so it becomes 4 and the offset is
	/// -992. Karma id 7 gives cell 2 and -496. The Special tab leaves the offset alone because
	/// SetTab sets it to 0 anyway.
	/// </summary>
	public static void SetTabToOpen(UpgradeType tab,int id)
	{
		isNormalNavigation = false;
		currentTab = tab;	
		if(currentTab !=UpgradeType.Special)
		{
			Debug.Log (currentTab.ToString() + " :: " + id);
			if( currentTab == UpgradeType.Karma)
			{
				// Karma ids 5 to 14 map to cells 0 to 9.
				if(id == 5)
				{
					id = 0;					
				}
				else
				{
					id = id-5 ;
				}
			}
			// Chip ids above 2 move back one cell, so Chip ids 2 and 3 both give cell 2.
			if( currentTab == UpgradeType.Chip)
			{
				if( id > 2)
				{
					id--;
				}
			}
				
				dragCameraOffset =  0 - (248 * id);
		}
	}
	
	/// <summary>
	/// The order matters. The references must be found before SetTab, which is forced so the tab is
	/// built even when currentTab already matches it. uiInitialized turns on only after that, so a
	/// Tick during the build does not touch half-built cells.
	/// </summary>
	public static void OnOpen(GameObject sceneGroup)
	{
		secondsLeftInUpgrade.Clear();
		
		cCoinLab.refs = 
			sceneGroup.transform.Find("UICoinLabReferences").GetComponent<pUICoinLabReferences>();		
		
		// A normal opening of the Chip tab on the jungle table starts from the top; an opening
		// through SetTabToOpen keeps its computed offset.
		if(isNormalNavigation)
		{
			if( currentTab == UpgradeType.Chip && cTable.IsJungleTable() )
				dragCameraOffset = 0;
		}
		SetTab(currentTab, true);

		uiInitialized = true;

		cCoinLab.refs.scrollDetector.enabled = true;
		cUI.openingUI = false;

		Resources.UnloadUnusedAssets();
		
		
		if(!achievementsCheckedPerSession)
		{
			cLeaderboards.ValidateUpgradeChipsAchievement();
			achievementsCheckedPerSession = true;
		}
		
		// Runs after SetTab's LoadSlots so the quest-based karma names and sprites are not left
		// overwritten.
		setKarmaTextandLabels();
		cLoadingView.Hide();
	}
	
	/// <summary>
	/// Leaves achievementsCheckedPerSession and dragCameraOffset as they are; dialog objects are
	/// only dropped from the list, not deactivated.
	/// </summary>
	public static void OnClose()
	{
		cCoinLab.refs = null;
		uiInitialized = false;
		currentTab = UpgradeType.Chip;
		isNormalNavigation = true;
		activeDialogElements.Clear();
	}
	
	/// <summary>
	/// Swaps karma cells 7, 8 and 9 to their super sprite and name once quest cards 41, 51 and 61
	/// are revealed; ShowInfoDialog uses the same cards to choose the super info texts.
	/// </summary>
	private static void setKarmaTextandLabels()
	{
		if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
		{
			refs.karmaSprite_7.spriteName ="karma_super_magic_pharaoh";
			refs.karmaLabel_7.text ="Super Gums";
			refs.karmaLabel_7.MakePixelPerfect();	
		}
		
		if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51))
		{
			refs.karmaSprite_8.spriteName	="karma_super_mega_dozer";
			refs.karmaLabel_8.text 	="Super Dozer";
			refs.karmaLabel_8.MakePixelPerfect();	
		}
		
		if(cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61))
		{
			refs.karmaSprite_9.spriteName	= "karma_super_dozer_wall";
			refs.karmaLabel_9.text= "Super Walls";
			refs.karmaLabel_9.MakePixelPerfect();	
		}
	}
	
	/// <summary>
	/// Safe to call while the lab is closed, because it does nothing when refs is null.
	/// </summary>
	public static void RefreshBucks()
	{
		if(refs != null)
			refs.dollars.text = cMasterPrefs.Instance.Dollars.ToString();
	}
	
	/// <summary>
	/// Rebuilds every cell of the given tab. First HideDynamic clears the cell, then it shows
	/// stars, recipe ticks or counts, and the one button group that matches the level and research
	/// state. The dollar label is refreshed here too, so every reload after a purchase shows the
	/// new balance.
	/// </summary>
	public static void LoadSlots(UpgradeType type)
	{
		refs.dollars.text = cMasterPrefs.Instance.Dollars.ToString();		

		List<GameObject> slotSetList = null;
		switch (type)
		{
		    case UpgradeType.Chip:
		        UpdateCoinCellsBgNeon();
		        slotSetList = refs.coin_slot_set;		        
		        break;
		    case UpgradeType.Karma:
		        UpdateKarmaCellsBgNeon();
		        slotSetList = refs.karma_slot_set;
		        break;
		    default:
		        UpdateSpecialsCellsBgNeon();
		        slotSetList = refs.special_slot_set;
		        break;
		}

		// Upgrade ids are 1-based, and karmaId is a separate 0-based index used only to pick the
		// localized Karma cell names.
		int upgradeSlotId = 1;
		int karmaId = 0;
		foreach (GameObject slotObj in slotSetList)
		{
		    pSlotReferences slotRefs = slotObj.GetComponent<pSlotReferences>();

		    HideDynamic(slotRefs);
		
		    //some qualifyers
		    if (type == UpgradeType.Karma)
		    {
		        cLocalization.SetLabelKey(slotRefs.lblName, cData.GetNameStringForId(karmaId, UpgradeType.Karma));
		        karmaId++;
		    }
		    else if (type == UpgradeType.Special && upgradeSlotId == 3)
		    {
		        // Special has no upgrade 3, so the third Special cell shows id 4 and the fourth
		        // shows id 5.
		        upgradeSlotId++;
		    }
		
		    int currentLevel = cUpgradesData.GetUpgradeLevel(type, upgradeSlotId);
		    slotRefs.lblLevel.text = currentLevel.ToString();
		    // Turns on one star per level, so levelStars needs at least as many entries as the
		    // highest level, 10.
		    for (int i = 0; i < currentLevel; i++)
		    {
		        NGUITools.SetActive(slotRefs.levelStars[i], true);
		    }

		    // The recipe is the one for the next research from currentLevel. The colour argument
		    // 0, 1 or 2 matches the ingredient's position, and counts are always read from the
		    // jungle table's prize store.
		    mRecipe currentRecipe = cData.GetRecipeForUpgrade(type, upgradeSlotId, currentLevel);
		    int prize1Total = cPrizeData.GetCountForPrizeWithColor(ConstantInfo.PRIZE_CABINET_VODOO_TABLE, currentRecipe.prize1, 0);
		    int prize2Total = cPrizeData.GetCountForPrizeWithColor(ConstantInfo.PRIZE_CABINET_VODOO_TABLE, currentRecipe.prize2, 1);
		    int prize3Total = cPrizeData.GetCountForPrizeWithColor(ConstantInfo.PRIZE_CABINET_VODOO_TABLE, currentRecipe.prize3, 2);

		    int upgradeResearchState = cUpgradesData.GetUpgradeState(type, upgradeSlotId);
		
		    // An ingredient shows as a tick when the player holds enough, when the upgrade is
		    // maxed at level 10, or while it is researching (state 1). Otherwise it shows
		    // have/need text, for example "3/5".
		    if (prize1Total >= currentRecipe.prize1Count || currentLevel == 10 || upgradeResearchState == 1)
		    {
		        NGUITools.SetActive(slotRefs.checks[0], true);
		        NGUITools.SetActive(slotRefs.lblCount1.gameObject, false);
		    }
		    else
		    {
		        slotRefs.lblCount1.text = prize1Total + "/" + currentRecipe.prize1Count;
		        NGUITools.SetActive(slotRefs.lblCount1.gameObject, true);
		    }
		    if (prize2Total >= currentRecipe.prize2Count || currentLevel == 10 || upgradeResearchState == 1)
		    {
		        NGUITools.SetActive(slotRefs.checks[1], true);
		        NGUITools.SetActive(slotRefs.lblCount2.gameObject, false);
		    }
		    else
		    {
		        slotRefs.lblCount2.text = prize2Total + "/" + currentRecipe.prize2Count;
		        NGUITools.SetActive(slotRefs.lblCount2.gameObject, true);
		    }
		    if (prize3Total >= currentRecipe.prize3Count || currentLevel == 10 || upgradeResearchState == 1)
		    {
		        NGUITools.SetActive(slotRefs.checks[2], true);
		        NGUITools.SetActive(slotRefs.lblCount3.gameObject, false);
		    }
		    else
		    {
		        slotRefs.lblCount3.text = prize3Total + "/" + currentRecipe.prize3Count;
		        NGUITools.SetActive(slotRefs.lblCount3.gameObject, true);
		    }

		    // Level 10 shows only the maxed badge. State 0 (idle) shows the research and instant
		    // buttons, and state 1 (researching) shows the progress bar and speed-up. Costs come
		    // from researchSpeedups[currentLevel + 1]; for example level 3 uses entry 4.
		    if (currentLevel == 10)
		    {
		        NGUITools.SetActive(slotRefs.maxedOut, true);
		    }
		    else if (upgradeResearchState == 0)
		    {
		        NGUITools.SetActive(slotRefs.btnResearch, true);
		        NGUITools.SetActive(slotRefs.btnInstant, true);
		        NGUITools.SetActive(slotRefs.lblInstantCost.gameObject, true);
		        slotRefs.lblInstantCost.text = gEconomy.researchSpeedups[currentLevel + 1].instantCost.ToString();
		    }
		    else if (upgradeResearchState == 1)
		    {
		        NGUITools.SetActive(slotRefs.fillBar, true);
		        NGUITools.SetActive(slotRefs.fillBarCover, true);
		        NGUITools.SetActive(slotRefs.btnSpeedUp, true);
		        NGUITools.SetActive(slotRefs.lblTime.gameObject, true);

		        NGUITools.SetActive(slotRefs.btnSpeedUp, true);
		        NGUITools.SetActive(slotRefs.lblSpeedUpCost.gameObject, true);
		        slotRefs.lblSpeedUpCost.text = gEconomy.researchSpeedups[currentLevel + 1].dollars.ToString();
		    }
		
		    upgradeSlotId++;
		}	
		setKarmaTextandLabels();
	}
	
	#region Theme
	
	/// <summary>
	/// On the carnival table the buttons keep their current sprites. On the jungle table they get
	/// the "j." sprites, and on any other table the names are set to empty strings.
	/// </summary>
	private static void UpdateBtnTextures(pSlotReferences slotRefs)
	{		
		string researchBtnSprite = string.Empty;
		string instantBtnSprite = string.Empty;
		string speedUpBtnSprite = string.Empty;
		
		switch (cMasterPrefs.Instance.TableId)
		{
		case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE://Shine Table
			return;
			
		case ConstantInfo.PRIZE_CABINET_VODOO_TABLE://Jungle Table
			researchBtnSprite = "j.upgrade_btn";
			instantBtnSprite = "j.instant_upgrade_btn";
			speedUpBtnSprite = "j.speedup_btn";
			break;
		default:
			break;
		}
		
		UISprite sprite = slotRefs.btnResearch.GetComponentInChildren<UISprite>();
		if(sprite != null)
		{
			sprite.spriteName = researchBtnSprite;
			slotRefs.btnResearch.GetComponentInChildren<UISprite>().MakePixelPerfect();
		}
		
		sprite = slotRefs.btnInstant.GetComponentInChildren<UISprite>();
		if(sprite != null)
		{
			sprite.spriteName = instantBtnSprite;
			slotRefs.btnInstant.GetComponentInChildren<UISprite>().MakePixelPerfect();
		}
		
		sprite = slotRefs.btnSpeedUp.GetComponentInChildren<UISprite>();
		if(sprite != null)
		{
			sprite.spriteName = speedUpBtnSprite;
			slotRefs.btnSpeedUp.GetComponentInChildren<UISprite>().MakePixelPerfect();
		}
		
	}
	
	/// <summary>
	/// Works like UpdateBtnTextures but for the research bar: it sets the animation name prefix and
	/// the cover sprite, with the same handling of the carnival and other tables.
	/// </summary>
	private static void UpdateFillBarTextures(pSlotReferences slotRefs)
	{		
		string fillBarSpritePrefix = string.Empty;
		string fillBarCoverSprite = string.Empty;
		
		switch (cMasterPrefs.Instance.TableId)
		{
		case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE://Shine Table
			return;
			
		case ConstantInfo.PRIZE_CABINET_VODOO_TABLE://Jungle Table
			fillBarSpritePrefix = "j.anim_";
			fillBarCoverSprite = "j.upgrading_bar";
			break;
		default:
			break;
		}
		
		UISpriteAnimation fillBar = slotRefs.fillBar.GetComponent<UISpriteAnimation>();
		if(fillBar!=null)
		{
			fillBar.namePrefix = fillBarSpritePrefix;
		}
		
		UISprite cover_sprite = slotRefs.fillBarCover.GetComponent<UISprite>();
		if(cover_sprite!=null)
		{
			cover_sprite.spriteName = fillBarCoverSprite;
			cover_sprite.MakePixelPerfect();
		}
				
	}
	
	#endregion
	
	/// <summary>
	/// Can be called every frame; it runs TickSlots only when at least one second of Time.time has
	/// passed since the last run.
	/// </summary>
	public static void Tick()
	{
		float currentTime = Time.time;
			
		if(currentTime - coinTickStamp < 1f)
		{
			return;
		}
		
	    coinTickStamp = currentTime;
		
		TickSlots();
	}

	/// <summary>
	/// Updates every upgrade of the current tab, even while the lab is closed. For each upgrade in
	/// research, time left is its research time from researchSpeedups[level + 1] minus the seconds
	/// since GetResearchTime. Example: a 300 s research started 299.5 s ago leaves 0.5 s, which is
	/// under 1, so the level rises and the completion notice shows now.
	/// </summary>
	private static void TickSlots()
	{
	    var totalCellsForTab = GetTotalCellsForTab();
	    
	    var slotCellSet = GetSlotCellsForTab();

	    // Upgrade ids are 1-based and run up to the tab's highest id; the cell list index is
	    // derived per tab below.
	    for (int i = 1; i <= totalCellsForTab; i++)
	    {
	        mUpgradeState currentUpgradeState = cUpgradesData.GetUpgrade(currentTab, i);
	        int oldUpgradeLevel = currentUpgradeState.upgradelevel;
	        if (currentUpgradeState.slotState == 1) //Upgrade in progress
	        {
	            var currentTime = System.DateTime.Now;

	            var researchStartTime = currentUpgradeState.GetResearchTime();

	            var elapsedTime = currentTime.Subtract(researchStartTime);

	            var researchPeriod = gEconomy.researchSpeedups[oldUpgradeLevel + 1].researchTime;

	            var timeLeft = researchPeriod - elapsedTime.TotalSeconds;

	            int cellIndex = i - 1;

	            if (currentTab == UpgradeType.Chip)
	            {
	                // Only Chip upgrades record their remaining seconds in secondsLeftInUpgrade.
	                UpdateNotificationInfo(i, timeLeft);
	            }
	            else if (currentTab == UpgradeType.Special) //on Specials the slot 3 don't exist e.g
	            {
	                // Maps Special ids to cells around the missing id 3: id 4 goes to cell 2 and
	                // id 5 to cell 3, matching the skip in LoadSlots.
	                cellIndex = (i >= 4) ? i - 2 : i - 1;
	            }

	            if (cUI.activeId == cUI.UI.coinLab && uiInitialized)
	            {
	                pSlotReferences slotRefs = slotCellSet[cellIndex].GetComponent<pSlotReferences>();
	                UpdateResearchBar(slotRefs, elapsedTime, researchPeriod, timeLeft);
	            }

	            if (timeLeft < 1)
	            {
	                cUpgradesData.IncrementUpgradeLevel(currentTab, i);
	                oldUpgradeLevel++;
	                cLabNotification.ShowNotification(currentTab, i, oldUpgradeLevel, false, false, false, 1, 1);

	                // slotCellSet is null unless the lab is the open, built screen.
	                if (slotCellSet != null)
	                {
	                    NGUITools.SetActive(slotCellSet[cellIndex].GetComponent<pSlotReferences>().bgNeon, false);
	                }
	                // Reloading rebuilds every cell of the tab, so the finished upgrade leaves the
	                // progress view for its new level.
	                if (cUI.activeId == cUI.UI.coinLab && uiInitialized)
	                {
	                    LoadSlots(currentTab);
	                }
	            }
	        }
	    }
	}

    /// <summary>
    /// Returns null unless the lab is the active screen, has been initialized and has references;
    /// TickSlots relies on this to skip widget updates while closed.
    /// </summary>
    private static List<GameObject> GetSlotCellsForTab()
    {
        if (cUI.activeId == cUI.UI.coinLab && uiInitialized)
        {
            if (refs != null)
            {
                switch (currentTab)
                {
                        case UpgradeType.Chip:
                            return refs.coin_slot_set;
                    case UpgradeType.Karma:
                        return refs.karma_slot_set;
                    default:
                        return refs.special_slot_set;
                }
            }
        }
        return null;
    }

    private static int GetTotalCellsForTab()
    {
        switch (currentTab)
        {
            case UpgradeType.Chip:
                return 10;
            case UpgradeType.Karma:
                return 10 ;
        }

        // Special tab has four cells but its ids run to 5 (ids 1, 2, 4, 5; id 3 has no cell and
        // never researches); Chip and Karma have ten each.
        return 5;
    }

    /// <summary>
    /// Remove then Add overwrites the entry for this id.
    /// </summary>
    private static void UpdateNotificationInfo(int upgradeId, double timeLeft)
    {
        if (secondsLeftInUpgrade.ContainsKey(upgradeId))
        {
            secondsLeftInUpgrade.Remove(upgradeId);
        }
        secondsLeftInUpgrade.Add(upgradeId, timeLeft);
    }

    /// <summary>
    /// The fill is elapsed over total, capped at 1; a 600 s research at 150 s elapsed fills 0.25.
    /// The label shows the time-left span's hour, minute and second parts as two-digit numbers, so
    /// 450 s left reads "00:07:30".
    /// </summary>
    private static void UpdateResearchBar(pSlotReferences slotRefs, TimeSpan elapsedTime, float researchPeriod, double timeLeft)
	{
	    TimeSpan timeLeftSpan = TimeSpan.FromSeconds(timeLeft);
		slotRefs.fillBar.GetComponent<UISprite>().fillAmount = Mathf.Min(1, (float) elapsedTime.TotalSeconds/researchPeriod);
		
		string timeStr =  string.Format("{0,2:D2}",timeLeftSpan.Hours); 
		timeStr += ":" + string.Format("{0,2:D2}",timeLeftSpan.Minutes); 
		timeStr += ":" + string.Format("{0,2:D2}",timeLeftSpan.Seconds); 
		
		slotRefs.lblTime.text = timeStr;
	}

    /// <summary>
    /// Turns off every per-cell widget that LoadSlots may turn on, so a reload shows only what the
    /// new state allows. Names and locked-cell widgets are not touched.
    /// </summary>
    public static void HideDynamic(pSlotReferences slotRefs)
	{
		foreach (GameObject starObject in slotRefs.levelStars)
		{
			NGUITools.SetActive(starObject, false);
		}
		
		foreach(GameObject check in slotRefs.checks)
		{
			NGUITools.SetActiveSelf(check, false);
		}
		
		NGUITools.SetActive(slotRefs.fillBar, false);
		NGUITools.SetActive(slotRefs.fillBarCover, false);
		
		NGUITools.SetActive(slotRefs.btnResearch, false);
		NGUITools.SetActive(slotRefs.btnSpeedUp, false);
		
		NGUITools.SetActive(slotRefs.maxedOut, false);
		NGUITools.SetActive(slotRefs.lblTime.gameObject, false);
		
		
		NGUITools.SetActive(slotRefs.btnInstant, false);
		NGUITools.SetActive( slotRefs.lblInstantCost.gameObject, false);
		NGUITools.SetActive( slotRefs.lblSpeedUpCost.gameObject, false);
	}
	
	/// <summary>
	/// Does nothing when the tab is already shown, unless forceTab is set. The Special tab always
	/// starts at offset 0, and UpdateCameraPosition then uses up the offset.
	/// </summary>
	public static void SetTab(UpgradeType tab, bool forceTab = false)
	{		
		if (currentTab == tab && !forceTab)
		    return;

	    currentTab = tab;
        
        if(tab == UpgradeType.Chip)
            SetCoinTab();        
        else if(tab == UpgradeType.Karma)
            SetKarmaTab();        
        else
        {
            SetSpecialsTab();
            dragCameraOffset = 0f;
        }
        UpdateCameraPosition();
	}
		
	#region SetTabs

	/// <summary>
	/// Each SetXTab method turns on its own tab header and cells. UpdateBackground and
	/// HideOtherTabWidgets run first, so LoadSlots fills cells that are already visible.
	/// </summary>
	private static void SetCoinTab()
	{
		NGUITools.SetActive(refs.tab_coins, true);
		NGUITools.SetActive(refs.tab_karma, false);
		NGUITools.SetActive(refs.tab_special, false);
		foreach(GameObject GO in refs.coin_slot_set)
		{
			NGUITools.SetActive(GO, true);
		}
		
		UpdateBackground();
		HideOtherTabWidgets();
		LoadSlots(UpgradeType.Chip);
	}

    /// <summary>
    /// Lights the neon background of each Chip cell whose upgrade IsUpgradeReady reports, pairing
    /// the list's cells in order with ids 1, 2, 3 and so on.
    /// </summary>
    private static void UpdateCoinCellsBgNeon()
    {
        if (!IsLabSceneAndRefrencesSet()) return;

        int upgradeId = 1;

        foreach (GameObject GO in refs.coin_slot_set)
        {
            bool isReady = cUpgradesData.IsUpgradeReady(UpgradeType.Chip, upgradeId);
            NGUITools.SetActive(GO.GetComponent<pSlotReferences>().bgNeon, isReady);            
            upgradeId++;
        }
    }

    private static void SetKarmaTab()
	{		
		NGUITools.SetActive(refs.tab_coins, false);
		NGUITools.SetActive(refs.tab_karma, true);
		NGUITools.SetActive(refs.tab_special, false);
		//enable only correct quests cells
		int karmaId = 5;
		foreach(GameObject slot in refs.karma_slot_set)
		{
			NGUITools.SetActive(slot,true);
			switch (karmaId)
			{
			case 5:
				UpdateLockedCellUI(slot, true);
				break;
			case 6:
				UpdateLockedCellUI(slot, cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card11));
				break;
			case 7:
				UpdateLockedCellUI(slot, cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card21));
				break;
			case 8:
				UpdateLockedCellUI(slot, cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card31));
				break;
			case 9:
				UpdateLockedCellUI(slot, cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card71));
		        break;
			}
			karmaId++;
		}
		
		UpdateBackground();
		HideOtherTabWidgets();
		LoadSlots(UpgradeType.Karma);
	}

    /// <summary>
    /// A revealed cell shows its upgrade widgets; a hidden one shows only the quest button.
    /// </summary>
    private static void UpdateLockedCellUI(GameObject slot, bool isRevealed)
    {
        NGUITools.SetActive(slot.GetComponent<pSlotReferences>().unlockStates, isRevealed);
        NGUITools.SetActive(slot.GetComponent<pSlotReferences>().btnQuest, !isRevealed);
    }

    private static void UpdateKarmaCellsBgNeon()
    {
        if (!IsLabSceneAndRefrencesSet()) return;

        int upgradeId = 1;
        foreach (GameObject GO in refs.karma_slot_set)
        {
            bool isReady = cUpgradesData.IsUpgradeReady(UpgradeType.Karma, upgradeId);
            NGUITools.SetActive(GO.GetComponent<pSlotReferences>().bgNeon, isReady);
            upgradeId++;
        }
    }

    /// <summary>
    /// Shared by all three neon updaters, though it checks only the Karma cell list, not the tab's
    /// own list.
    /// </summary>
    private static bool IsLabSceneAndRefrencesSet()
    {
        return (cUI.activeId == cUI.UI.coinLab && refs != null) && (refs.karma_slot_set != null);
    }

    private static void SetSpecialsTab()
	{
		NGUITools.SetActive(refs.tab_coins, false);
		NGUITools.SetActive(refs.tab_karma, false);
		NGUITools.SetActive(refs.tab_special, true);
		foreach(GameObject GO in refs.special_slot_set)
		{
			NGUITools.SetActive(GO, true);				
		}
		
		UpdateBackground();
		HideOtherTabWidgets();
		LoadSlots(UpgradeType.Special);
	}

    /// <summary>
    /// Skips id 3 the same way LoadSlots does, so the four Special cells get ids 1, 2, 4 and 5.
    /// </summary>
    private static void UpdateSpecialsCellsBgNeon()
    {
        if (!IsLabSceneAndRefrencesSet()) return;

        int upgradeId = 1;
        foreach (GameObject GO in refs.special_slot_set)
        {
            //on specials theres no slot 3
            if (upgradeId == 3)
                upgradeId++;

            bool isReady = cUpgradesData.IsUpgradeReady(UpgradeType.Special, upgradeId);
            NGUITools.SetActive(GO.GetComponent<pSlotReferences>().bgNeon, isReady);
            upgradeId++;
        }
    }

    /// <summary>
    /// Sets the camera's clear colour and the left glow tint for each tab; every glow uses alpha
    /// 50/255.
    /// </summary>
    private static void UpdateBackground()
	{
		if(currentTab == UpgradeType.Chip)
		{
			refs.camBackground.GetComponent<Camera>().backgroundColor = new Color(24/255f,58/255f,111/255f);
			refs.bgGlowLeft.color = new Color(49/255f,106/255f,167/255f,50/255f);
		}
		else if(currentTab == UpgradeType.Karma)
		{
			refs.camBackground.GetComponent<Camera>().backgroundColor = new Color(121/255f,22/255f,125/255f);
			refs.bgGlowLeft.color = new Color(121/255f,22/255f,125/255f,50/255f);
		}
		else
		{
			refs.camBackground.GetComponent<Camera>().backgroundColor = new Color(19/255f,105/255f,87/255f);
			refs.bgGlowLeft.color = new Color(19/255f,105/255f,87/255f,50/255f);
		}
	}

    /// <summary>
    /// Turns off the cells of the two tabs that are not current, leaving the current tab's cells as
    /// its SetXTab method set them.
    /// </summary>
    private static void HideOtherTabWidgets()
	{
		if(currentTab == UpgradeType.Chip)
		{
			foreach(GameObject GO in refs.karma_slot_set)
			{
				NGUITools.SetActive(GO, false);
			}
			foreach(GameObject GO in refs.special_slot_set)
			{
				NGUITools.SetActive(GO, false);
			}
		}
		else if(currentTab == UpgradeType.Karma)
		{
			foreach(GameObject GO in refs.coin_slot_set)
			{
				NGUITools.SetActive(GO, false);
			}
			foreach(GameObject GO in refs.special_slot_set)
			{
				NGUITools.SetActive(GO, false);
			}
		}
		else
		{
			foreach(GameObject GO in refs.karma_slot_set)
			{
				NGUITools.SetActive(GO, false);
			}
			foreach(GameObject GO in refs.coin_slot_set)
			{
				NGUITools.SetActive(GO, false);
			}
		}
	}

    /// <summary>
    /// Removes any SpringPosition first, so an unfinished spring animation does not keep moving the
    /// camera away from the position set here.
    /// </summary>
    private static void UpdateCameraPosition()
	{
		SpringPosition spring = refs.draggable_camera.GetComponent<SpringPosition>();
		if(spring!=null)
		{
			UnityEngine.Object.Destroy(spring);
		}
		
		refs.draggable_camera.GetComponent<Camera>().transform.localPosition = new Vector3(0,dragCameraOffset ,0);		
		dragCameraOffset = 0f;
	}
	#endregion
	
	#region Upgrades Methods
	
	/// <summary>
	/// Checks and uses up the recipe for the next level, marks research as started, then reloads
	/// the cells. It calls TickSlots at once so the new bar and timer show without waiting for the
	/// next Tick.
	/// </summary>
	public static void StartResearch(int upgradeId)
	{
		int upgradeLevel = cUpgradesData.GetUpgradeLevel(currentTab, upgradeId);
		mRecipe recipe = cData.GetRecipeForUpgrade(currentTab,upgradeId,upgradeLevel);
	
		bool checkJungleRecipe = false;
		
		if(!PlayerHasItems(recipe,checkJungleRecipe))
		{
			ShowNeedRecipeDialog();
			return; 
		}
		
		
		//consume items
		cPrizeData.ConsumePrizeWithRecipe(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,recipe);
		
		// Id-to-cell index: Chip and Karma use id - 1, and Special moves ids 4 and 5 down to cells
		// 2 and 3.
		int cellIndex = upgradeId -1;
		
		cUpgradesData.StartUpgradeResearch(currentTab,upgradeId);

        if (currentTab == UpgradeType.Chip)
		{
			NGUITools.SetActive(refs.coin_slot_set[cellIndex].GetComponent<pSlotReferences>().bgNeon, false);
		}
		else if (currentTab == UpgradeType.Karma)
		{
			NGUITools.SetActive(refs.karma_slot_set[cellIndex].GetComponent<pSlotReferences>().bgNeon, false);
		}
		else
		{
			cellIndex = (cellIndex >= 3)? cellIndex - 1 : cellIndex;
			NGUITools.SetActive(refs.special_slot_set[cellIndex].GetComponent<pSlotReferences>().bgNeon, false);		
		}
		
		LoadSlots(currentTab);		
		TickSlots();
		
		// The notice shows the level being researched, one above the current level.
		cLabNotification.ShowNotification(currentTab,upgradeId, upgradeLevel+1, true, false ,false,1,1);
	}
	
	/// <summary>
	/// Needs every one of the three ingredients in the required count, read from the jungle table's
	/// prize store; checkJungleRecipe is not read.
	/// </summary>
	public static bool PlayerHasItems(mRecipe recipe, bool checkJungleRecipe = false)
	{
		bool reachPrize1 =  (cPrizeData.GetCountForPrizeWithColor(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,recipe.prize1,0) >= recipe.prize1Count);
		bool reachPrize2 =	(cPrizeData.GetCountForPrizeWithColor(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,recipe.prize2,1) >= recipe.prize2Count);
		bool reachPrize3 =	(cPrizeData.GetCountForPrizeWithColor(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,recipe.prize3,2) >= recipe.prize3Count);
		
		return (reachPrize1 && reachPrize2 && reachPrize3);
	}
	
	public static void ShowNeedDollarsDialog()
	{
		foreach (GameObject dlgItem in refs.dlgNeedDollarsRegular)
		{
			Activate(dlgItem);
		}
		
		foreach (GameObject dlgItem in refs.dlgNeedDollarsTweenables)
		{
			ActivateWithTween(dlgItem);
		}
		
		DisableMasks();
	}

	public static void ShowNeedRecipeDialog()
	{
		foreach (GameObject dlgItem in refs.dlgNeedRecipeRegular)
		{			
			Activate(dlgItem);
		}

		foreach (GameObject dlgItem in refs.dlgNeedRecipeTweenables)
		{			
			ActivateWithTween(dlgItem);
		}
		
		DisableMasks();
	}

	/// <summary>
	/// A mask of 0 stops the scroll and background cameras from taking input while a dialog is
	/// open; HideDialog restores it.
	/// </summary>
	private static void DisableMasks()
	{
		refs.camScroller.eventReceiverMask = (LayerMask)0;
		refs.camBackground.eventReceiverMask = (LayerMask)0;
	}

    public static void DoSpeedUpUpgrade(int upgradeId)
    {
        DoUpgrade(true, upgradeId, currentTab);
    }

    public static void DoInstantUpgrade(int upgradeId)
    {
        DoUpgrade(false, upgradeId, currentTab);
    }

    /// <summary>
    /// Speed-up charges the next level's dollars price and instant charges its instantCost; both
    /// then add one level right away. Maxed upgrades (level 10 or more) return before any analytics
    /// call. When the price is above the balance, only the need-dollars dialog shows, after the try
    /// event has been logged.
    /// </summary>
    private static void DoUpgrade(bool isSpeedUp, int upgradeId, UpgradeType upgradeType)
    {
        int upgradeLevel = cUpgradesData.GetUpgradeLevel(upgradeType, upgradeId);
        if (upgradeLevel >= 10)
            return;

        int instantCost = 0;
        if (isSpeedUp)
        {
            instantCost = gEconomy.researchSpeedups[upgradeLevel + 1].dollars;
            cAnalyticsInterface.BucksConsSpeedTry(currentTab.ToString() + upgradeId, instantCost);
        }
        else
        {
            instantCost = gEconomy.researchSpeedups[upgradeLevel + 1].instantCost;
            cAnalyticsInterface.BucksConsTry(upgradeType.ToString() + upgradeId, instantCost);
        }

        if (instantCost > cMasterPrefs.Instance.Dollars)
        {
            ShowNeedDollarsDialog();
            return;
        }

        //Update player state
        cMasterPrefs.Instance.Dollars -= instantCost;

        //update upgrade state
        cUpgradesData.IncrementUpgradeLevel(currentTab, upgradeId);
        int newUpgradeLevel = cUpgradesData.GetUpgradeLevel(currentTab, upgradeId);

        //show feedback animation
        cLabNotification.ShowNotification(currentTab, upgradeId, newUpgradeLevel, false, true, false, 1, 1);


        //reload slot info
        LoadSlots(currentTab);

        if (isSpeedUp)
        {
            cAnalyticsInterface.BucksConsSpeedSuccess(currentTab.ToString() + upgradeId, instantCost);
        }
        else
        {
            cAnalyticsInterface.BucksConsSuccess(upgradeType.ToString() + upgradeId, instantCost);
        }
	}
	
	#endregion
	#region Registered Events

	public static void DialogClosed()
	{
		HideDialog();
	}
	
	#endregion	
	#region InternalHelpers
	
	/// <summary>
	/// Restores each camera's input mask to its culling mask, which undoes DisableMasks.
	/// </summary>
	private static void HideDialog()
	{
		foreach (GameObject dlgItem in activeDialogElements)
		{			
			NGUITools.SetActive(dlgItem, false );
		}
		
		refs.camScroller.eventReceiverMask = refs.camScroller.GetComponent<Camera>().cullingMask;
		refs.camBackground.eventReceiverMask = refs.camBackground.GetComponent<Camera>().cullingMask;
		
		activeDialogElements.Clear();
	}
	private static void Activate(GameObject dlgItem)
	{
		NGUITools.SetActive(dlgItem, true );
		activeDialogElements.Add(dlgItem);
	}
	/// <summary>
	/// Each dialog object passed here needs a TweenScale; the scale tween restarts from the
	/// beginning and lasts 0.2 s.
	/// </summary>
	private static  void ActivateWithTween (GameObject dlgItem)
	{
		NGUITools.SetActive(dlgItem, true );
		TweenScale tScale = dlgItem.GetComponent<TweenScale>();
		tScale.enabled = true;
		tScale.duration = 0.2f;
		tScale.ResetToBeginning();
		activeDialogElements.Add(dlgItem);
	}
	#endregion
	
	#region Info Panel
	
	/// <summary>
	/// Indexes 0 to 23 each pick a localized key or fixed English text. Indexes 19, 21 and 22
	/// choose the super text once cards 61, 51 and 41 are revealed. Any other index only logs and
	/// leaves the previous text.
	/// </summary>
	public static void ShowInfoDialog(int buttonIndex)
	{
		UILabel infoLabel = refs.infoText.GetComponent<UILabel>();
		GameObject background = refs.infoDlgBg;
		
		switch (buttonIndex) 
		{
		case 0:
            cLocalization.SetLabelKey(infoLabel, "KEY_GOLD_BAR_CHIP_INFO");
			break;
		case 1:
            cLocalization.SetLabelKey(infoLabel, "KEY_XP_CHIP_INFO");            
			break;
		case 2:
            cLocalization.SetLabelKey(infoLabel, "KEY_KARMA_CHIP_INFO");            
			break;
		case 3:
            cLocalization.SetLabelKey(infoLabel, "KEY_BLITZ_CHIP_INFO");            
			break;
		case 4:
            cLocalization.SetLabelKey(infoLabel, "KEY_COMET_CHIP_INFO");            
			break;
		case 5:
            cLocalization.SetLabelKey(infoLabel, "KEY_PORTAL_CHIP_INFO");            
			break;
		case 6:
            cLocalization.SetLabelKey(infoLabel, "KEY_PRIZE_CHIP_INFO");            
			break;
		case 7:
            cLocalization.SetLabelKey(infoLabel, "KEY_BUCK_CHIP_INFO");
            break;
		case 8:
            cLocalization.SetLabelKey(infoLabel, "KEY_JOKER_CHIP_INFO");
			break;

		case 9:
		    infoLabel.text = "The Coin Shield summons shields onto the table that prevent coins from falling off the sides. " +
		                "Upgrading this power increases the time that the shield stays on the table.";
		    break;
		    
		case 10:
		    infoLabel.text = "The Coin Quake shakes the table and helps you bank coins. Upgrading this power increases the " +
                        "duration of the quake and banks more coins.";
		    break;

		case 11:
		    infoLabel.text = "The Mega Dozer pushes the dozer out to a greater distance." +
		                "Upgrading this power increases the distance that the dozer is pushed out.";
		    break;

		case 12:
		    infoLabel.text = "The Coin Cannon shoots cannon balls that help bank coins. Upgrading this power increases the " +
                        "number of cannon balls that shoot out.";
		    break;

		case 13:
		    infoLabel.text = "The Tornado calls forth a powerful swirling wind that helps bank coins. Upgrading this power " +
                        "increases the size of the tornado and banks more coins.";
		    break;

		case 14:
            cLocalization.SetLabelKey(infoLabel, "KEY_OFFLINE_REGEN_INFO");
			break;
		case 15:
            cLocalization.SetLabelKey(infoLabel, "KEY_MAX_REGEN_INFO");
			break;
		case 16:
		    infoLabel.text = "Prize Luck decides how often prizes appear on the table. Upgrading this ability increases the " +
                        "chance for prizes to spawn on the table.";
		    break;
		case 17:
            cLocalization.SetLabelKey(infoLabel, "KEY_CHIPS_LUCK_INFO");
			break;
		case 18:
            cLocalization.SetLabelKey(infoLabel, "KEY_XP_CHIP_INFO");
			break;
		case 19:
		    if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61))
		    {
                cLocalization.SetLabelKey(infoLabel, "KEY_SUPER_LOLLY_WALL_INFO");
		    }
		    else
		    {
                cLocalization.SetLabelKey(infoLabel, "KEY_LOLLY_WALL_INFO");                
		    }
		    break;
		case 20:
            cLocalization.SetLabelKey(infoLabel, "KEY_CANDY_HAMMER_INFO");            
			break;
		case 21:
		    if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51))
		    {
                cLocalization.SetLabelKey(infoLabel, "KEY_SUPER_MEGA_DOZER_INFO");
		    }
		    else
		    {
                cLocalization.SetLabelKey(infoLabel, "KEY_MEGA_DOZER_INFO");                
		    }
		    break;
		case 22:
		    if (cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
		    {
                cLocalization.SetLabelKey(infoLabel, "KEY_SUPER_GUM_BALLS_INFO");
		    }
		    else
		    {
                cLocalization.SetLabelKey(infoLabel, "KEY_GUM_BALLS_INFO");
		    }
		    break;
		case 23:
            cLocalization.SetLabelKey(infoLabel, "KEY_COCA_WIND_INFO");            
			break;
		default:
			Debug.Log("Invalid Lab Slot (inc)");
			break;
		}
		
		infoLabel.maxLineCount = 7;
		infoLabel.lineWidth = 420;
		
		NGUITools.SetActive(refs.infoDialog, true );
		
		TweenAlpha backgroundTA = background.GetComponent<TweenAlpha>();
		TweenAlpha textTA = refs.infoText.GetComponent<TweenAlpha>();
		
		backgroundTA.from = 0f;
		textTA.from = 0f;
		
		backgroundTA.to = 0.7f;
		textTA.to = 1f;
		
		backgroundTA.duration = 0.25f;
		textTA.duration = 0.25f;
		
		// Clearing the finish callback keeps a callback set elsewhere on this tween from firing
		// when this fade ends.
		backgroundTA.eventReceiver = null;
		backgroundTA.callWhenFinished = string.Empty;
		
		// Both fades restart from 0: the background goes to 0.7 alpha and the text to full alpha
		// over 0.25 s.
		backgroundTA.ResetToBeginning();
		backgroundTA.Play(true);

		textTA.ResetToBeginning();
		textTA.Play(true);
	}	
	#endregion	
}

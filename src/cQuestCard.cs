/*
 * Runs the quest card screen as one static controller. OnOpen attaches a newly created card object
 * to the quest panel, places it by its cell count and calls InitializeCells, which fills each cell
 * from the economy table and the player's progress and then marks it locked or completed. To
 * reveal a cell, callers set cellRevealedObj and its 1-based cellRevealedId and call RevealCell.
 * RevealCell records the unlock, takes the cell's cost unless isCellPurchased is set, and starts a
 * flip tween; WaitAndCompleteCell plays the second half and rebuilds all cells. When the last
 * locked cell goes, RevealCard starts fireworks, sets the table's karma type and refreshes castles
 * and the prize pool. All state lives in static fields, so each OnOpen replaces the references
 * left by the previous card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DebugUtility;

public static class cQuestCard {
    #region CellDescriptions
    /// <summary>
    /// Description text for each cell type handled in InitializeCells: bucks for type 2, gold bars
    /// for 1, coins for 7, prizes for 3, slot wins for 9, wheel spins for 10, upgrades for 4, 5 and
    /// 6, potions for 11 and diamonds for 8.
    /// </summary>
    private const string kCollectBucks = "收集钞票";
    private const string kCollectGoldBar = "收集金条";
    private const string kCollectCoin = "收集金币";
    private const string kCollectPrize = "收集奖品";
    private const string kWinSlot = "赢取水果机";
    private const string kWinWheel = "旋转转盘";
    private const string kUpgrade = "升级";
    private const string kPotion = "使用药水";
    private const string kCollectDiamond = "收集钻石";
    #endregion

    #region Sprites
    /// <summary>
    /// Sprite names set on a cell's CompeltedImage. LockedCell uses the locked one, but only for
    /// cards whose tier is past the current quest card. CompletedCell uses the completed one.
    /// </summary>
    private const string kLockedCellSprite = "解锁";
    private const string kCompletedCellSprite = "完成";
    #endregion

    private const string buyString = "BUY";

    /// <summary>
    /// Cell objects of the open card, taken from its references in OnOpen. InitializeCells indexes
    /// this list by cell position, so it needs at least as many entries as the tier's questCells.
    /// </summary>
    private static List<GameObject> cellsList;

    public static GameObject questCard;
    /// <summary>
    /// Number of locked cells seen by the last InitializeCells pass; it is counted before each
    /// cell's null check. GetUnrevealedCellsCount returns this value.
    /// </summary>
    private static int remainingCellsCount;
    public static pQuestCardReferences refs;
    public static pQuestReferences questRefs;
    public static pQuestDialogReferences dlgRefs;
    public static pQuestCardBottomBarReferences barRefs;
    /// <summary>
    /// The cell being revealed and its position counted from 1. Both must be set before RevealCell
    /// is called, which subtracts one to index cQuestData and the economy cell list.
    /// </summary>
    public static GameObject cellRevealedObj;
    public static int cellRevealedId;
    /// <summary>
    /// Prize sprite names indexed as [prizeId - 1, color]: ten prizes by three colors for the
    /// carnival cabinet. prizeCollectionJungle has the same shape. prizeId must be 1 to 10 and
    /// color 0 to 2, or the lookup throws IndexOutOfRangeException.
    /// </summary>
    static string[ , ] prizeCollection = new string[ , ] {{"prize_1_0","prize_1_1","prize_1_2"},
                                                {"prize_2_0","prize_2_1","prize_2_2"},
                                                {"prize_3_0","prize_3_1","prize_3_2"},
                                                {"prize_4_0","prize_4_1","prize_4_2"},
                                                {"prize_5_0","prize_5_1","prize_5_2"},
                                                {"prize_6_0","prize_6_1","prize_6_2"},
                                                {"prize_7_0","prize_7_1","prize_7_2"},
                                                {"prize_8_0","prize_8_1","prize_8_2"},
                                                {"prize_9_0","prize_9_1","prize_9_2"},
                                                {"prize_10_0","prize_10_1","prize_10_2"}
                                               };

    static string[ , ] prizeCollectionJungle = new string[ , ] {{"prize_jungle_1_0","prize_jungle_1_1","prize_jungle_1_2"},
                                                {"prize_jungle_2_0","prize_jungle_2_1","prize_jungle_2_2"},
                                                {"prize_jungle_3_0","prize_jungle_3_1","prize_jungle_3_2"},
                                                {"prize_jungle_4_0","prize_jungle_4_1","prize_jungle_4_2"},
                                                {"prize_jungle_5_0","prize_jungle_5_1","prize_jungle_5_2"},
                                                {"prize_jungle_6_0","prize_jungle_6_1","prize_jungle_6_2"},
                                                {"prize_jungle_7_0","prize_jungle_7_1","prize_jungle_7_2"},
                                                {"prize_jungle_8_0","prize_jungle_8_1","prize_jungle_8_2"},
                                                {"prize_jungle_9_0","prize_jungle_9_1","prize_jungle_9_2"},
                                                {"prize_jungle_10_0","prize_jungle_10_1","prize_jungle_10_2"}
                                               };

    /// <summary>
    /// Icons for coin upgrade cells, indexed by prizeId - 1, so prizeId must be 1 to 10.
    /// </summary>
    static string[] coinChips = new string[] {"img_icon_coin_1","img_icon_coin_2","img_icon_coin_3","img_icon_coin_4","img_icon_coin_5",
                                   "img_icon_coin_6","img_icon_coin_7","img_icon_coin_8","img_icon_coin_9","img_icon_coin_10"
    };

    /// <summary>
    /// Thirteen karma icons indexed by id - 1. The last three are what GetKarmaUpgradeSpriteName
    /// switches ids 7, 8 and 9 to once certain cards are revealed.
    /// </summary>
    static string[] karmaChips = new string[] {"img_icon_karma_1","img_icon_karma_2","img_icon_karma_3","img_icon_karma_4","tornado","img_icon_karma_6","img_icon_karma_7",
                                    "img_icon_karma_8","img_icon_karma_9","img_icon_karma_10","img_icon_karma_11","img_icon_karma_12","img_icon_karma_13"
    };

    /// <summary>
    /// Icons for special upgrade cells, indexed by prizeId - 1, so prizeId must be 1 to 4.
    /// </summary>
    static string[] specialChips = new string[] {"img_icon_special_1","img_icon_special_2","img_icon_special_3","img_icon_special_4"};
  
    /// <summary>
    /// When true, RevealCell does not subtract gold bars, dollars, prizes or diamonds for the cell.
    /// RevealCell clears it after every reveal, so it must be set again for each purchased cell.
    /// </summary>
    public static bool isCellPurchased = false;
    /// <summary>
    /// Prize cabinet id for prize cells. InitializeCells rewrites it on every prize cell and uses
    /// it there for counts and the enough-prize check.
    /// </summary>
    public static int cardsTableId = 0;
    /// <summary>
    /// True from the start of the flip in PlayCompleteCellAnimation until WaitAndCompleteCell
    /// finishes. While it is true, CloseCardGoBackToQuest ignores the device back button.
    /// </summary>
    private static bool cellRevealAnimPlaying = false;

    public static int CoinsRequiredForCellComplete = 0;

    /// <summary>
    /// Prepares a freshly created card for display. The quest and dialog references are found by
    /// object name, so scene objects named quest_references and quest_dialogs_references must
    /// exist, or GetComponent is called on null.
    /// </summary>
    public static void OnOpen(GameObject cardGameObject, GameObject bottomBar, int questTier) {
        questCard = cardGameObject;
        questRefs = GameObject.Find("quest_references").GetComponent<pQuestReferences>();
        dlgRefs = GameObject.Find("quest_dialogs_references").GetComponent<pQuestDialogReferences>();

        refs = questCard.GetComponentInChildren<pQuestCardReferences>();

		cAudio.PlaySound(cAudio.Sound.islandOpen);

        // Tutorial arrows are set before the cells are built. On quest card 2 in tutorial mode,
        // the spin dialog is also shown.
        SetTutorialForQuest();
        if (cMasterPrefs.Instance.CurrentQuestCard == 2 && cTutorial.isTutorialMode)
        {
            cTutorial.ShowSpinQuestDialog();
        }

        cellsList = refs.cellsList;
        // The remaining-cell counter is reset here and again in InitializeCells, which counts the
        // locked cells.
        remainingCellsCount = 0;

        questRefs.questCardUI.SetActive(true);

        // Setting transform.parent keeps the world transform and so changes the local scale. That
        // is why the local scale is reset to one after reparenting.
        questCard.transform.parent = questRefs.questCardPanel.transform;
        questCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// Cards with fewer cells sit lower on the panel: up to 3 cells at y -300, 4 to 6 at -200,
		// 7 to 9 at -175, and more at -100. For example, a tier with 5 cells takes the second
		// branch and sits at -200.
		int cellsCount = gEconomy.questCardsList [questTier].questCells;
		if (cellsCount <= 3) {
			questCard.transform.localPosition = new Vector3 (0, -300f, 0);
		}else if(cellsCount>3 && cellsCount<=6)
		{
			questCard.transform.localPosition = new Vector3 (0, -200f, 0);

		}else if(cellsCount>6 && cellsCount<=9)
		{
			questCard.transform.localPosition = new Vector3 (0, -175f, 0);
		}else
		{
			questCard.transform.localPosition = new Vector3 (0, -100f, 0);
	
		}
        // Cells are built after positioning. The reveal effect starts hidden for each opened card,
        // and PlayCompleteCellAnimation turns it on.
        InitializeCells(questTier);
        dlgRefs.cellRevealEffect.SetActive(false);
	}

    /// <summary>
    /// Chooses which tutorial arrow to show. On quest card 1 in tutorial mode, step 1 shows while
    /// no cell is unlocked and step 2 once any cell is. Otherwise both arrows are hidden.
    /// RevealCell calls this again right after the first cell of card 1 is unlocked, which switches
    /// the arrow to step 2.
    /// </summary>
    private static void SetTutorialForQuest()
    {
        if (cMasterPrefs.Instance.CurrentQuestCard == 1 && cTutorial.isTutorialMode)
        {
            if (cQuestData.GetUnlockedQuestCellsCount(cMasterPrefs.Instance.CurrentQuestCard) == 0)
            {
                ShowTutorialArrowQuestStep1();
            } else
            {
                HideTutorialArrowQuestStep1();
                ShowTutorialArrowQuestStep2();
            }
        } else
        {
            HideTutorialArrowQuestStep1();
            HideTutorialArrowQuestStep2();
        }
    }

    private static void ShowTutorialArrowQuestStep1()
    {
        refs.TutorialArrowQuestStep1.SetActive(true);
    }

    private static void HideTutorialArrowQuestStep1()
    {
        refs.TutorialArrowQuestStep1.SetActive(false);
    }


    private static void ShowTutorialArrowQuestStep2()
    {
        refs.TutorialArrowQuestStep2.SetActive(true);
    }

    private static void HideTutorialArrowQuestStep2()
    {
        refs.TutorialArrowQuestStep2.SetActive(false);
    }

    /// <summary>
    /// The coroutine runs on the card references' component, because a static class cannot start
    /// coroutines itself. After two seconds it shows the first quest reward dialog and closes the
    /// card.
    /// </summary>
    public static void ClaimRewardQuest1()
    {
        refs.StartCoroutine(WaitAndCloseReward());
    }

    private static IEnumerator WaitAndCloseReward()
    {
        yield return new WaitForSeconds(2f);

        cTutorial.ShowFirstQuestRewardDialog();

        CloseQuestCard();
    }

    /// <summary>
    /// Closes the card with the back-button flag false, so the reveal animation never blocks it.
    /// Then it runs any pending quest events: a newly unlocked card first, then completion of the
    /// previous card. Each flag is cleared before its handler runs, so each handler fires once per
    /// flag set.
    /// </summary>
    private static void CloseQuestCard()
    {
        CloseCardGoBackToQuest(false);
        if (cQuest.isNewCardUnlocked)
        {
            cQuest.isNewCardUnlocked = false;
            cQuest.unlockNewQuestCard();
        }
        if (cQuest.isNewCompleted)
        {
            cQuest.isNewCompleted = false;
            cQuest.completedPrvsQuestCard();
        }
    }

    private static void ShowTableHeaderFooter(GameObject card){

		string spriteName = string.Empty;
		if(gSimulation.currentTier==1 ||gSimulation.currentTier==2 ||gSimulation.currentTier==3 ||gSimulation.currentTier==4)
		{
			spriteName = "back_button";
			questRefs.questCardCarnivalHF.SetActive(true);
			questRefs.questCardVodoHF.SetActive(false);
		}else
		{
			spriteName = "back_button_jungle";
			card.transform.localPosition = new Vector3(0f,13f,0f);
			questRefs.questCardVodoHF.SetActive(true);
			questRefs.questCardCarnivalHF.SetActive(false);
		}

		questRefs.backBtnCard.GetComponentsInChildren<UISprite>()[1].spriteName = spriteName;
	}

	/// <summary>
	/// Destroys the card object and stops fireworks, then hides the card UI and marks the quest
	/// screen as the active UI. The static questCard reference stays assigned, but Unity compares a
	/// destroyed object equal to null once the destroy takes effect. After that, the null checks in
	/// AnimateReward and SetQuestCardRewardBottomFeed skip the call.
	/// </summary>
	public static void OnClose() {
        Object.Destroy(questCard);
        cFireworks.StopFireworks();

        questRefs.questCardUI.SetActive(false);
        cUI.activeId = cUI.UI.quest;
    }

    
	// Initialize all cells with the provided quest tier id
    public static void InitializeCells(int questTier) {
        // The locked count is rebuilt from zero on every call, including each rebuild from
        // WaitAndCompleteCell.
        remainingCellsCount = 0;

		mQuestCard cardData = gEconomy.questCardsList[questTier];

        // Walks the tier's cells in order. For each cell it hides the tick and prize image, fills
        // the icon, description and cost by cell type, and then applies the locked or completed
        // look. Locked cells that track an amount show "have/need": 40 dollars against a quantity
        // of 100 shows "40/100". Completed cells show only the quantity.
        for (int i = 0; i < cardData.questCells; i++) {
            bool cellLocked = cQuestData.IsQuestCellLocked(questTier, i);
            if (cellLocked) remainingCellsCount++;

            GameObject cellGameObject = cellsList[i];

            // A missing cell object ends the whole pass. Later cells are left as they were, and
            // the count covers only the cells reached.
            if (cellGameObject == null) {
                DebugUtility.Debug.LogError("Returning Due to null");
                return;
            }

            mQuestCell cellData = cardData.cellsList [i];
            pQuestCellReferences cellRefs = cellGameObject.GetComponent<pQuestCellReferences>();

            cellRefs.costLabel.text = cellData.quantity.ToString();
            NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, false);
            NGUITools.SetActiveSelf(cellRefs.prizeImage.gameObject, false);

			// Branches key on cellData.type. A type outside 1 to 11 gets no icon or description,
			// but it still gets the locked or completed look below.
			if (cellData.type == 2) {
                NGUITools.SetActive(cellRefs.buckImage.gameObject, true);
                cellRefs.cell_Descripton.text = kCollectBucks;
                cellRefs.costLabel.gameObject.SetActive(true);
                if (cellLocked)
                {
                    cellRefs.costLabel.text = cMasterPrefs.Instance.Dollars.ToString() + "/" + cellData.quantity.ToString();
                } else
                {
                    cellRefs.costLabel.text = cellData.quantity.ToString();
                }


				// The tick only shows that the balance covers the quantity; it does not unlock
				// anything. It is also set on unlocked cells, but CompletedCell hides it again at
				// the end of the loop.
				if (cMasterPrefs.Instance.Dollars >= cellData.quantity) 
				{
					NGUITools.SetActiveSelf (cellRefs.greenTick.gameObject, true);
				}


			} else if (cellData.type == 1) {
                NGUITools.SetActive(cellRefs.goldBarImage.gameObject, true);
                cellRefs.cell_Descripton.text = kCollectGoldBar;
                if (cellLocked)
                {
                    cellRefs.costLabel.text = cMasterPrefs.Instance.GoldBars.ToString() + "/" + cellData.quantity.ToString();
                } else
                {
                    cellRefs.costLabel.text = cellData.quantity.ToString();
                }
                cellRefs.costLabel.gameObject.SetActive(true);


				if (cMasterPrefs.Instance.GoldBars >= cellData.quantity) 
				{
					NGUITools.SetActiveSelf (cellRefs.greenTick.gameObject, true);
				}


            } else if (cellData.type == 3) { // Prize_cell

                NGUITools.SetActiveSelf(cellRefs.prizeImage.gameObject, true);
                cellRefs.cell_Descripton.text = kCollectPrize;
				// A tier of zero or more uses the jungle sprite table and the vodoo cabinet id; a
				// negative tier uses the carnival ones.
				if(questTier>=0)
				{
					cellRefs.prizeImage.spriteName = prizeCollectionJungle[cellData.prizeId - 1, cellData.prizeColor];
                    cardsTableId = ConstantInfo.PRIZE_CABINET_VODOO_TABLE;
                } else
				{
					cellRefs.prizeImage.spriteName = prizeCollection[cellData.prizeId - 1, cellData.prizeColor];
                    cardsTableId = ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE;
                }
                cellRefs.prizeImage.MakePixelPerfect();

                if (cellLocked)
                {
                    // Progress counts the player's prizes of this id and color in the chosen
                    // cabinet.
                    cellRefs.costLabel.text = (cPrizeData.GetCountForPrizeWithColor(cardsTableId, cellData.prizeId, cellData.prizeColor).ToString() + "/" + cellData.quantity.ToString());
                } else
                {
                    cellRefs.costLabel.text = cellData.quantity.ToString();
                }
                cellRefs.costLabel.gameObject.SetActive(true);


				// The tick depends on the cabinet holding at least quantity of this prize in this
				// color.
				if (cPrizeData.HasEnoughPrize(cardsTableId, cellData.prizeId, cellData.prizeColor, cellData.quantity)) {
                    cellRefs.costLabel.gameObject.SetActive(true);
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
				}
			}
            else if (cellData.type == 4)    //Upgrade Coin
            {
                // Upgrade cells show stars instead of a cost label. Here quantity is the target
                // upgrade level, and the tick appears once the chip's current level reaches it.
                cellRefs.cell_Descripton.text = kUpgrade;
                NGUITools.SetActiveSelf(cellRefs.chipImage.gameObject, true);
                cellRefs.chipImage.spriteName = coinChips[cellData.prizeId - 1];
                cellRefs.chipImage.gameObject.transform.localScale = new Vector3(73f, 73f, 1);
                cellRefs.chipImage.MakePixelPerfect();
                NGUITools.SetActiveSelf(cellRefs.costLabel.gameObject, false);
                UpdateStars(cellData.quantity, cellRefs, cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, cellData.prizeId));
                
                if (cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, cellData.prizeId) >= cellData.quantity)
                {
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
                }
            }
            else if (cellData.type == 5)    //Upgrade Karma
            {
                cellRefs.cell_Descripton.text = kUpgrade;
                NGUITools.SetActiveSelf(cellRefs.chipImage.gameObject, true);
                // Karma icons go through GetKarmaUpgradeSpriteName, so some ids show a different
                // icon once certain cards are revealed.
                cellRefs.chipImage.spriteName = GetKarmaUpgradeSpriteName(cellData.prizeId);
                cellRefs.chipImage.gameObject.transform.localScale = new Vector3(73f, 73f, 1);
                cellRefs.chipImage.MakePixelPerfect();
                NGUITools.SetActiveSelf(cellRefs.costLabel.gameObject, false);
                UpdateStars(cellData.quantity, cellRefs, cUpgradesData.GetUpgradeLevel(UpgradeType.Karma, cellData.prizeId));
                if (cUpgradesData.GetUpgradeLevel(UpgradeType.Karma, cellData.prizeId) >= cellData.quantity)
                {
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
                }
            }
            else if (cellData.type == 6)    //Upgrade Special
            {
                cellRefs.cell_Descripton.text = kUpgrade;
                NGUITools.SetActiveSelf(cellRefs.chipImage.gameObject, true);
                cellRefs.chipImage.spriteName = specialChips[cellData.prizeId - 1];
                cellRefs.chipImage.gameObject.transform.localScale = new Vector3(73f, 73f, 1);
                cellRefs.chipImage.MakePixelPerfect();
                NGUITools.SetActiveSelf(cellRefs.costLabel.gameObject, false);
                UpdateStars(cellData.quantity, cellRefs, cUpgradesData.GetUpgradeLevel(UpgradeType.Special, cellData.prizeId));
                if (cUpgradesData.GetUpgradeLevel(UpgradeType.Special, cellData.prizeId) >= cellData.quantity)
                {
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
                }
            }
            else if (cellData.type == 8) // Diamond Cell
            {
                // Diamond cells here and coin score cells (type 7) follow the dollar pattern:
                // "have/need" while locked, and a tick once the balance reaches quantity.
                cellRefs.cell_Descripton.text = kCollectDiamond;
                NGUITools.SetActive(cellRefs.Diamondimage.gameObject, true);
                cellRefs.Diamondimage.spriteName = "diamond_icon";
                cellRefs.costLabel.gameObject.SetActive(true);
                if (cellLocked)
                {
                    cellRefs.costLabel.text = cMasterPrefs.Instance.Diamonds.ToString() + "/" + cellData.quantity.ToString();
                }
                else
                {
                    cellRefs.costLabel.text = cellData.quantity.ToString();
                }

                if (cMasterPrefs.Instance.Diamonds >= cellData.quantity)
                {
                    cellRefs.costLabel.gameObject.SetActive(true);
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
                }
            }
            else if (cellData.type == 7) // COIN Score Cell
            {
                cellRefs.cell_Descripton.text = kCollectCoin;
                NGUITools.SetActive(cellRefs.coinImage.gameObject, true);
                cellRefs.costLabel.gameObject.SetActive(true);
                if (cellLocked)
                {
                    cellRefs.costLabel.text = cMasterPrefs.Instance.CoinScore.ToString() + "/" + cellData.quantity.ToString();
                }
                else
                {
                    cellRefs.costLabel.text = cellData.quantity.ToString();
                }

                if (cMasterPrefs.Instance.CoinScore >= cellData.quantity)
                {
                    cellRefs.costLabel.gameObject.SetActive(true);
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
                }
            }
            else if (cellData.type == 9) // Slot Win Cell
            {
                // Slot, wheel and potion cells compare use counts kept in player prefs with the
                // quantity. For example, 2 slot wins against a quantity of 5 shows "2/5".
                cellRefs.cell_Descripton.text = kWinSlot;
                NGUITools.SetActive(cellRefs.SpecialImage.gameObject, true);
                cellRefs.SpecialImage.spriteName = ("Slot");
                if (cellLocked)
                {
                    cellRefs.costLabel.text = cMasterPrefs.Instance.SlotWinUsedCount.ToString() + "/" + cellData.quantity.ToString();
                }
                else
                {
                    cellRefs.costLabel.text = cellData.quantity.ToString();
                }
                cellRefs.costLabel.gameObject.SetActive(true);

                if (cMasterPrefs.Instance.SlotWinUsedCount >= cellData.quantity)
                {
                    cellRefs.costLabel.gameObject.SetActive(true);
                    NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
                }
                cellRefs.SpecialImage.MakePixelPerfect();
            }
            else if (cellData.type == 10) // Wheel spin win cell
            {
                cellRefs.cell_Descripton.text = kWinWheel;
                NGUITools.SetActive(cellRefs.SpecialImage.gameObject, true);
            cellRefs.SpecialImage.spriteName = ("Spin_Wheel");
            if (cellLocked)
            {
                cellRefs.costLabel.text = cMasterPrefs.Instance.SpinWheelUsedCount.ToString() + "/" + cellData.quantity.ToString();
            }
            else
            {
                cellRefs.costLabel.text = cellData.quantity.ToString();
            }
            cellRefs.costLabel.gameObject.SetActive(true);

            if (cMasterPrefs.Instance.SpinWheelUsedCount >= cellData.quantity)
            {
                cellRefs.costLabel.gameObject.SetActive(true);
                NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
            }
            cellRefs.SpecialImage.MakePixelPerfect();
        }
        else if (cellData.type == 11) // Spin instant Karma Cell
        {
            cellRefs.cell_Descripton.text = kPotion;
            NGUITools.SetActive(cellRefs.SpecialImage.gameObject, true);
            cellRefs.SpecialImage.spriteName = ("Potion");
            if (cellLocked)
            {
                cellRefs.costLabel.text = cMasterPrefs.Instance.InstantKarmaUsedCount.ToString() + "/" + cellData.quantity.ToString();
            }
            else
            {
                cellRefs.costLabel.text = cellData.quantity.ToString();
            }
            cellRefs.costLabel.gameObject.SetActive(true);

            if (cMasterPrefs.Instance.InstantKarmaUsedCount >= cellData.quantity)
            {
                cellRefs.costLabel.gameObject.SetActive(true);
                NGUITools.SetActiveSelf(cellRefs.greenTick.gameObject, true);
            }
            cellRefs.SpecialImage.MakePixelPerfect();
        }

        // Lock state sets the final look and whether the cell takes taps. Locked cells keep their
        // collider enabled; completed cells get the completed sprite and lose the collider.
        if (cellLocked)
            {
                LockedCell(cellGameObject, questTier);
            } else
            {
                CompletedCell(cellGameObject);
            }
        }
    }

    /// <summary>
    /// Maps a karma upgrade id to its icon. Ids 7, 8 and 9 change to 11, 12 and 13 once Card41,
    /// Card51 and Card61 are revealed. For example, id 8 with Card51 revealed returns
    /// karmaChips[11]; any other id reads karmaChips[id - 1].
    /// </summary>
    private static string GetKarmaUpgradeSpriteName(int KarmaID)
    {
        if (KarmaID == 7 && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card41))
        {
            KarmaID = 11;
        } else if (KarmaID == 8 && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card51))
        {
            KarmaID = 12;
        }else if (KarmaID == 9 && cQuestData.IsQuestCardRevealed((int)cQuestData.Cards.Card61))
        {
            KarmaID = 13; 
        }
        return karmaChips[KarmaID - 1];
    }

    /// <summary>
    /// Keeps a locked cell tappable. The tick is hidden and the locked sprite shown only when the
    /// tier is past the current quest card; otherwise the tick state from InitializeCells stays.
    /// </summary>
    private static void LockedCell(GameObject Cell, int questTier) {
        pQuestCellReferences cellRefs = Cell.GetComponent<pQuestCellReferences>();

        // If the card is not completed yet
        if (questTier > cMasterPrefs.Instance.CurrentQuestCard) {
            NGUITools.SetActive(cellRefs.greenTick.gameObject, false);
            NGUITools.SetActive(cellRefs.CompeltedImage.gameObject, true);
            cellRefs.CompeltedImage.spriteName = kLockedCellSprite;
            cellRefs.CompeltedImage.MakePixelPerfect();
        }
        Cell.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Disables the collider so the cell stops taking taps, hides the tick and shows the completed
    /// sprite. WaitAndCompleteCell also calls this right after the flip back starts.
    /// </summary>
    private static void CompletedCell(GameObject Cell)
    {
        Cell.GetComponent<BoxCollider>().enabled = false;
        pQuestCellReferences cellRefs = Cell.GetComponent<pQuestCellReferences>();
        NGUITools.SetActive(cellRefs.greenTick.gameObject, false);
        NGUITools.SetActive(cellRefs.CompeltedImage.gameObject, true);
        cellRefs.CompeltedImage.spriteName = kCompletedCellSprite;
        cellRefs.CompeltedImage.MakePixelPerfect();
    }

    /// <summary>
    /// Shows the star group for the target level and turns silver the stars not yet earned.
    /// quantity picks both StarObjects[quantity - 1] and the sprite array star1 to star8, so it
    /// must be 1 to 8. Example: quantity 5 at level 2 runs i from 1 to 3, turning the stars at
    /// indices 2, 3 and 4 silver. At level 0, every star in the group turns silver.
    /// </summary>
    private static void UpdateStars(int quantity,pQuestCellReferences cellRefs,int UpgradeLevel)
    {
        for (int i = 0; i < cellRefs.StarObjects.Length; i++)
        {
            NGUITools.SetActive(cellRefs.StarObjects[i], false);
        }

        NGUITools.SetActive(cellRefs.StarObjects[quantity - 1], true);
        if (UpgradeLevel < quantity)
        {
            UISprite[] starSprites = null;
            if (quantity == 1)
            {
                starSprites = cellRefs.star1;
            }
            else if(quantity == 2)
            {
                starSprites = cellRefs.star2;
            }
            else if (quantity == 3)
            {
                starSprites = cellRefs.star3;
            }
            else if (quantity == 4)
            {
                starSprites = cellRefs.star4;
            }
            else if (quantity == 5)
            {
                starSprites = cellRefs.star5;
            }
            else if (quantity == 6)
            {
                starSprites = cellRefs.star6;
            }
            else if (quantity == 7)
            {
                starSprites = cellRefs.star7;
            }
            else if (quantity == 8)
            {
                starSprites = cellRefs.star8;
            }
            for (int i = UpgradeLevel - 1; i < quantity - 1; i++)
            {
                starSprites[i + 1].spriteName = "silver_star_big";
            }
        }
    }

    /// <summary>
    /// Same [prizeId - 1, colorId] lookup used for prize cells. The carnival table id selects
    /// prizeCollection; any other id selects the jungle table.
    /// </summary>
    public static string GetPrizeSpriteName(int tableId, int prizeId, int colorId) {
        if (tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE) {
            return prizeCollection[prizeId-1, colorId];
        } else {
            return prizeCollectionJungle [prizeId - 1, colorId];
        }

	}


	public static void RefreshLabels()
    {

    }

    /// <summary>
    /// After 0.3 seconds, shows the quest UI only if the card UI is inactive, and hides it
    /// otherwise. As a coroutine, it must be started on a MonoBehaviour.
    /// </summary>
    public static IEnumerator WaitAndDisableQuestUI()
    {
        yield return new WaitForSeconds(0.3f);

        NGUITools.SetActive(questRefs.questUI, !questRefs.questCardUI.activeSelf);
    }
    
    /// <summary>
    /// Value from the last InitializeCells pass. RevealCell does not change it; it updates when
    /// WaitAndCompleteCell rebuilds the cells one second later.
    /// </summary>
    public static int GetUnrevealedCellsCount()
    {
        return remainingCellsCount;
    }

    /// <summary>
    /// Starts the first half of the reveal flip. The cell tweens for one second from its current
    /// transform to zero scale, turned 180 degrees about X and Y. The reveal effect is placed on
    /// the cell during the tween.
    /// </summary>
    private static void PlayCompleteCellAnimation()
    {
        if (cellRevealedObj == null)
        {
            return;
        }
        pQuestCellReferences cellRefs = cellRevealedObj.GetComponent<pQuestCellReferences>();
        cellRevealedObj.GetComponent<BoxCollider>().enabled = false;
        mQuestCell cellData = gEconomy.questCardsList[gSimulation.currentTier].cellsList[cellRevealedId - 1];
		cAnalyticsInterface.QuestCellunlocked (cellRevealedId);

        // Two empty objects under the cell's parent serve as the tween endpoints.
        // WaitAndCompleteCell gets both and plays the tween back from end to start.
        GameObject start = new GameObject();
        start.transform.parent = cellRevealedObj.transform.parent;
        start.transform.localPosition = cellRevealedObj.transform.localPosition;
        start.transform.localScale = cellRevealedObj.transform.localScale;
        start.transform.localRotation = cellRevealedObj.transform.localRotation;

        GameObject end = new GameObject();
        end.transform.parent = cellRevealedObj.transform.parent;
        TweenTransform tween = cellRevealedObj.AddComponent<TweenTransform>();
        end.transform.localScale = new Vector3(0f, 0f, 0f);
        end.transform.localPosition = cellRevealedObj.transform.localPosition;
        end.transform.localRotation = Quaternion.Euler(180f, 180f, 0f);

        
        tween.from = start.transform;
        tween.to = end.transform;
        tween.duration = 1f;
        tween.style = UITweener.Style.Once;
        tween.Play(true);
        // The flag is set before the coroutine starts, so the back button stays blocked for both
        // halves of the flip.
        cellRevealAnimPlaying = true;
        dlgRefs.cellRevealEffect.transform.localPosition = cellRevealedObj.transform.localPosition;
        dlgRefs.cellRevealEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        dlgRefs.cellRevealEffect.SetActive(true);

        cQuest.refs.StartCoroutine(WaitAndCompleteCell(cellRevealedObj, start, end));
    }

    /// <summary>
    /// Completes the cell named by cellRevealedObj and cellRevealedId. It records the unlock,
    /// starts the flip, takes the cost and updates achievements. If no locked cell remains, it also
    /// runs RevealCard. tableId is read only for prize cells, to choose the cabinet the prizes come
    /// from.
    /// </summary>
    public static void RevealCell(int tableId)
    {
        // The unlock is saved before the null check below, so it is recorded even when no cell
        // object is set.
        cQuestData.UnlockQuestCell(gSimulation.currentTier, cellRevealedId - 1);

        // Right after the first cell of card 1 is unlocked, the tutorial arrow moves to step 2.
        if (cMasterPrefs.Instance.CurrentQuestCard == 1 && cQuestData.GetUnlockedQuestCellsCount(cMasterPrefs.Instance.CurrentQuestCard) == 1)
        {
            SetTutorialForQuest();
        }

        if (cellRevealedObj == null)
        {
            return;
        }

        pQuestCellReferences cellRefs = cellRevealedObj.GetComponent<pQuestCellReferences>();
        cellRevealedObj.GetComponent<BoxCollider>().enabled = false;
        mQuestCell cellData = gEconomy.questCardsList[gSimulation.currentTier].cellsList[cellRevealedId - 1];

        PlayCompleteCellAnimation();

        // BUCKS OR GOLD BARS COLLECTED         CONSUME THEM  
        if (cellData.type == 1 && !isCellPurchased)
        {
                cMasterPrefs.Instance.GoldBars -= cellData.quantity;
        }
        else if (cellData.type == 2 && !isCellPurchased)
        {
                cMasterPrefs.Instance.Dollars -= cellData.quantity;
        }
        else if (cellData.type == 3 && !isCellPurchased) // PRIZE CONSUME IT  
        {
            // Prizes are taken from the cabinet passed in as tableId, not from the cardsTableId
            // set during InitializeCells.
            cPrizeData.ConsumePrizeWithAmount(tableId, cellData.prizeId, cellData.prizeColor, cellData.quantity);
		} else if (cellData.type == 4) // UPGRADE CHIP
        {

            int upgradeLevel = cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, cellData.prizeId);
            mRecipe chipRecipe = cData.GetRecipeForCoinUpgrade(cellData.prizeId, upgradeLevel);
            int count = 1;
            if (cellData.quantity == 3)
            {
                count = 3;
            }
        }
        else if (cellData.type == 5)    // Karma upgrade
        {
            DebugUtility.Debug.Log("karma upgrade cell revealed......");
            int upgradeLevel = cUpgradesData.GetUpgradeLevel(UpgradeType.Karma, cellData.prizeId);
            mRecipe chipRecipe = cData.GetRecipeForKarmaUpgrade(cellData.prizeId, upgradeLevel);
            int count = 1;
            if (cellData.quantity == 3)
            {
                count = 3;
            }
        } else if (cellData.type == 6)  // Special upgrade
        {
            DebugUtility.Debug.Log("Special upgrade cell revealed......");
            int upgradeLevel = cUpgradesData.GetUpgradeLevel(UpgradeType.Special, cellData.prizeId);
            mRecipe chipRecipe = cData.GetRecipeForSpecialUpgrade(cellData.prizeId, upgradeLevel);
            int count = 1;
            if (cellData.quantity == 3)
            {
                count = 3;
            }
        } else if (cellData.type == 8 && !isCellPurchased) // Diamond Condition
        {
            cMasterPrefs.Instance.Diamonds -= cellData.quantity;
        }

        RefreshLabels();

        cLeaderboards.ValidateQuestCellsAchievement();

        // This runs after the unlock is recorded, so revealing the final cell finds the card
        // complete.
        if (cQuestData.IsQuestCardRevealed(gSimulation.currentTier)) {
            cAnalyticsInterface.QuestCardCompleted();
			cLeaderboards.ValidateQuestCardsAchievement ();
			RevealCard ();
		}

        cAudio.PlaySound(cAudio.Sound.cellReveal);
		isCellPurchased = false;

		// Prize cells change prize counts, so the vodoo cabinet pool is rebuilt. RevealCard also
		// rebuilds it when the card completes.
		if (cellData.type == 3) 
		{
			UpdatePrizesPool ();
		}
        // Refreshes the reward bottom feed after every reveal, whether or not the card completed.
        SetQuestCardRewardBottomFeed();
    }

	private static void UpdatePrizesPool()
	{
		cPool.InitializeNeededPool (ConstantInfo.PRIZE_CABINET_VODOO_TABLE);
	}

    /// <summary>
    /// Second half of the flip, run after the first one-second tween. It reuses the cell's tween to
    /// return from end to start and marks the cell completed. It then rebuilds every cell so
    /// counters and ticks match the new balances, hides the effect and clears the animation flag.
    /// Nothing runs if the cell no longer exists.
    /// </summary>
    public static IEnumerator WaitAndCompleteCell(GameObject cell, GameObject start, GameObject end)
    {
        yield return new WaitForSeconds(1f);

        if (cell != null)
        {
            TweenTransform tween = cell.GetComponent<TweenTransform>();
            tween.from = end.transform;
            tween.to = start.transform;
            tween.duration = 1f;
            tween.style = UITweener.Style.Once;
            tween.Play(true);
            CompletedCell(cell);

            InitializeCells(gSimulation.currentTier);
            dlgRefs.cellRevealEffect.SetActive(false);

            cellRevealAnimPlaying = false;

            // eventReceiverMask is a layer bit mask, so 1 << layer index limits the quest camera's
            // events to the single UIQuest layer.
            cQuest.refs.jigsawCam.eventReceiverMask = 1 << LayerMask.NameToLayer("UIQuest");

        }

    }

    /// <summary>
    /// Returns to the quest screen. A device back press is ignored while the reveal flip plays;
    /// other callers always close. The card UI is hidden and the card destroyed before the quest
    /// screen opens and its tutorial arrow hides.
    /// </summary>
    public static void CloseCardGoBackToQuest(bool isDeviceBackBtnEvnt)
    {
        if (isDeviceBackBtnEvnt && cellRevealAnimPlaying)
        {
            return;
        }
        questRefs.questCardUI.SetActive(false);
        OnClose();
        cQuest.OnOpen();
        cQuest.HideTutorialArrow();
    }

	/// <summary>
	/// Celebrates a completed card. The mini fireworks move around an eight-point closed path, a
	/// rectangle from (-0.38, -0.37) to (0.37, 0.57) in local units, once every 5 seconds at a
	/// linear pace. The main fireworks then start in quest mode, and the method sets the table's
	/// karma type and refreshes castles and the prize pool.
	/// </summary>
	public static void RevealCard()
    {
        questRefs.miniFireWorks.transform.localPosition = new Vector3(-0.38f, -0.37f, 0f);
		Hashtable args = new Hashtable();
		Vector3[] pathToMove = new Vector3[8];
		pathToMove [0] = new Vector3(-0.38f, 0f, 0f);
		pathToMove [1] = new Vector3(-0.38f, 0.57f, 0f);
		pathToMove [2] = new Vector3(0f, 0.57f, 0f);
		pathToMove [3] = new Vector3(0.37f, 0.57f, 0f);
		pathToMove [4] = new Vector3(0.37f, 0f, 0f);
		pathToMove [5] = new Vector3(0.37f, -0.37f, 0f);
		pathToMove [6] = new Vector3(0f, -0.37f, 0f);
		pathToMove [7] = new Vector3(-0.38f,-0.37f, 0f);
		args.Add("time", 5.0f);
		args.Add("easetype", iTween.EaseType.linear);
		args.Add("looptype", iTween.LoopType.loop);
        NGUITools.SetActive(questRefs.miniFireWorks, true);

        args.Add("path", pathToMove);

		iTween.MoveTo (questRefs.miniFireWorks, args);

		cFireworks.isQuestFireWork = true;
        cFireworks.StartFireworks();
		SetDescrption ();
		SetKarmaType ();
        cLeaderboards.ValidateQuestCardsAchievement();
		cAudio.PlaySound(cAudio.Sound.questUnlock);
        // The mini fireworks are hidden after 11.5 seconds, which is about 2.3 laps of the 5
        // second path.
        cQuest.refs.StartCoroutine(WaitAndDisableMinifireworks());

        cQuest.RefreshForUnlockedCastles();
        UpdatePrizesPool();
    }

    public static IEnumerator WaitAndDisableMinifireworks()
    {
        yield return new WaitForSeconds(11.5f);
        NGUITools.SetActive(questRefs.miniFireWorks, false);
    }

    private static void SetDescrption()
	{
	}

	/// <summary>
	/// Sets the karma type for the table whose card was completed. Ocean tables map tiers 1, 2, 3
	/// and 4 to karma 4, 1, 3 and 5 (other tiers to 4) and write it under the carnival cabinet id.
	/// Jungle tables map tiers 11, 21, 31 and 71 to 7, 8, 9 and 10 (others to 6) and write it under
	/// the vodoo id. For example, tier 21 on a jungle table sets karma 8. Any other table leaves
	/// the karma unchanged.
	/// </summary>
	private static void SetKarmaType()
	{
		int karmaId = 0;
		if (cTable.IsOceanTable()) {
			karmaId = 4;
			if (gSimulation.currentTier == 2) {
				karmaId = 1;
			} else if (gSimulation.currentTier == 1) {
				karmaId = 4;
			} else if (gSimulation.currentTier == 3) {
				karmaId = 3;
			} else if (gSimulation.currentTier == 4) {
				karmaId = 5;
			}
			cTableCurrentKarmas.SetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE,karmaId);
		} else if (cTable.IsJungleTable()) {
			karmaId = 6;
			if (gSimulation.currentTier == 31) {
				karmaId = 9;
			} else if (gSimulation.currentTier == 11) {
				karmaId = 7;
			} else if (gSimulation.currentTier == 21) {
				karmaId = 8;
			} else if (gSimulation.currentTier == 71) {
				karmaId = 10;
			}
			cTableCurrentKarmas.SetKarmaTypeForTable(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,karmaId);
		}
	}

    /// <summary>
    /// True if any locked cell among indices 0 to 11 of the current tier is a dollar cell (type 2).
    /// The bound is fixed at 12, whatever the tier's questCells is, and the cell data is read only
    /// for locked indices.
    /// </summary>
    public static bool BucksRequired()
    {
        for (int i = 0; i < 12; i++)
        {
            if (cQuestData.IsQuestCellLocked(gSimulation.currentTier, i))
            {
                mQuestCell cellData = gEconomy.questCardsList[gSimulation.currentTier].cellsList[i];
                if (cellData.type == 2)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Forwards to the cQuestCardBuilder on the open card. Does nothing once the card has been
    /// destroyed.
    /// </summary>
    public static void AnimateReward()
    {
        if(questCard != null)
        {
            questCard.GetComponent<cQuestCardBuilder>().AnimateReward();
        }
    }

    /// <summary>
    /// Points the card's reward bottom feed at the current quest card number. Does nothing when no
    /// card is open.
    /// </summary>
    private static void SetQuestCardRewardBottomFeed()
    {
        if (questCard != null)
        {
            questCard.GetComponent<cQuestCardBuilder>().SetRewardGroupBottomFeed(cMasterPrefs.Instance.CurrentQuestCard);
        }
    }
}

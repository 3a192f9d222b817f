using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part of the start: builds the scene objects that the game finds by name or loads by name, adds the game's
/// components to them, sets the few per-object values a scene file would hold, and hands control to the game's own start
/// class (gSimulation). Tests start the game through the same call.
/// </summary>
public static class Scene
{
	// The dialogs' full-screen blockers over the table: while one is up a tap reaches no table.
	public static GameObject[] DialogBlockers;

	public static void Start(string prefsFile)
	{
		Engine.Reset(prefsFile);

		GameObject permanent = new GameObject("permanentUI");
		AppstateHelper appState = Engine.Add<AppstateHelper>(permanent);
		pLabNotifications banner = Engine.Add<pLabNotifications>(appState.uiLabNotification);
		// The upgrade banner's widgets slide with its tween, the offer banner's with the offer tween.
		foreach (GameObject[] widgets in new[] { new[] { banner.bgStarted, banner.bgCompleted, banner.title.gameObject, banner.level.gameObject },
			banner.iconCoins, banner.iconKarma, banner.iconSpeical })
			foreach (GameObject widget in widgets)
				widget.transform.parent = banner.tween.transform;
		foreach (GameObject widget in new[] { banner.offer_slide, banner.coinsOffer, banner.coinsCount.gameObject, banner.bucksOffer, banner.bucksbonus,
			banner.bucksCount.gameObject, banner.SpinTokenOffer, banner.spinTokenBonus, banner.tokenCount.gameObject })
			widget.transform.parent = banner.tweenOfferNotification.transform;
		appState.LoadingUI.SetActive(false);

		pUIReferences uiRefs = Engine.Add<pUIReferences>(new GameObject("UIReferences"));
		pUIMainHudReferences hud = Engine.Add<pUIMainHudReferences>(Child(uiRefs.uiMainHud, "UIMainHudReferences"));
		Engine.Add<ePlusOneUpdate>(hud.plusOne);
		Engine.Add<ePlusOneUpdate>(hud.plusOneMax);
		// Shown only when the game asks for them.
		Hide(hud.plusOne, hud.plusOneMax, hud.tapHere, hud.tutorialTapAgain, hud.questTutorialArrow, hud.KarmaUsageTutorialArrow,
			hud.devBtnEditor, hud.devBtnSpawner, hud.HammerSound);
		Engine.Add<TapHereAnim>(hud.tapHere);
		BuildCoinLab(uiRefs.uiCoinLab, hud.gameObject);
		BuildWheel(uiRefs.uiGrandWheel, hud.gameObject);
		Engine.Add<ePrizeCabinetClick>(Child(hud.gameObject, "prizeCabinetBtn"));
		// The quest button carries the count of cells ready to reveal.
		GameObject questBtn = Child(hud.gameObject, "questBtn");
		Engine.Add<eQuestClicked>(questBtn);
		hud.questCounterParent.transform.parent = questBtn.transform;
		hud.questCounterLabel.transform.parent = hud.questCounterParent.transform;
		Engine.Add<eWatchVideoClick>(Child(uiRefs.uiShop.gameObject, "watchVideo"));

		pUIHudDialogReferences dialogs = Engine.Add<pUIHudDialogReferences>(new GameObject("UIHudDialogReferences"));
		GameObject menu = Child(dialogs.gameObject, "MainMenuDialog");
		Engine.Add<pMenuRefs>(menu);
		Engine.Add<eMainMenuCloseClick>(Child(menu, "menuClose"));
		menu.SetActive(false);
		Engine.Add<eSpecialOfferCloseClick>(Child(dialogs.specialOfferDlgGroup, "specialOfferClose"));
		foreach (GameObject part in new[] { dialogs.lblLevel.gameObject, dialogs.offlineRegen.gameObject, dialogs.regenMax.gameObject,
			dialogs.reward1Potion, dialogs.reward1Token, dialogs.reward1Coin, dialogs.reward1Chip.gameObject,
			dialogs.reward2Potion, dialogs.reward2Token, dialogs.reward2Coin, dialogs.reward2Chip.gameObject })
			part.transform.parent = dialogs.dlgLevelUpGroup.transform;
		Engine.Add<eLevelUpCloseClick>(Child(dialogs.dlgLevelUpGroup, "levelUpClose"));
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.dlgNeedCoinsGroup, "needCoinsClose"));
		Engine.Add<eCoinShopClick>(Child(dialogs.dlgNeedCoinsGroup, "needCoinsShop"));
		// The Facebook dialogs' widgets sit in their groups (the loading and the error state share one).
		dialogs.fbRetriveLevel.transform.parent = dialogs.fbRetriveDlgGroup.transform;
		foreach (GameObject part in new[] { dialogs.fbError.gameObject, dialogs.fbErrorTitle.gameObject, dialogs.fbDlgOKBtn, dialogs.fbDlgLoadingAnim })
			part.transform.parent = dialogs.fbLoadinglgGroup.transform;
		// The dialog groups and blockers (the fields named ...Group, ...Grp, ...Dlg, ...Dialog, ...Blocker, ...Offer) start
		// closed; cHudDialogs opens them. What they show (labels, reward icons, buttons) is left as it is.
		foreach (System.Reflection.FieldInfo field in typeof(pUIHudDialogReferences).GetFields())
			if (field.FieldType == typeof(GameObject) && new[] { "Group", "Grp", "Dlg", "Dialog", "Blocker", "Offer" }.Any(field.Name.EndsWith))
				((GameObject)field.GetValue(dialogs)).SetActive(false);
		DialogBlockers = new[] { dialogs.dialogBlocker, dialogs.freeShopDlgBlocker, dialogs.instantKarmaDlgBlocker, appState.shopDlgBlocker,
			appState.freeShopDlgBlocker };
		BuildInstantKarma(hud, dialogs);
		BuildUpcomingPrize(hud, dialogs);
		BuildShop(uiRefs.uiShop, hud.gameObject, appState);
		BuildHudDialogButtons(hud.gameObject, dialogs);
		BuildEvents(hud, dialogs);

		BuildPowerProps(Engine.Add<pInactiveReferences>(new GameObject("InactiveReferences")));
		Engine.Add<pFireworksReferences>(new GameObject("FireworksReferences"));
		Engine.Add<pAudioReferences>(new GameObject("AudioReferences")).PigmySpinningSound.SetActive(false);
		Engine.Add<pSpawnerReferences>(new GameObject("SpawnerReferences"));

		// The table: taps reach cInput through NGUI's fall-through; the drop zone is a box on layer 10.
		cInput input = Engine.Add<cInput>(new GameObject("MainGameCamera"));
		input.inputCamera.transform.position = new Vector3(0, 10, 0);
		GameObject dropZone = new GameObject("dropZone");
		dropZone.tag = "dropZone";
		dropZone.layer = 10;
		BoxCollider zone = dropZone.AddComponent<BoxCollider>();
		zone.center = new Vector3(0, 0, 2);
		zone.size = new Vector3(4, 1, 2);

		Engine.RegisterScene("SceneQuest", BuildQuestScene);
		Engine.RegisterScene("ScenePrizeCabinet", BuildPrizeCabinetScene);
		BuildQuestCardPrefab();

		Engine.Add<cXTester>(new GameObject("XTester"));
		Engine.Add<gSimulation>(new GameObject("Main"));
	}

	// Info text per lab slot (cCoinLab.ShowInfoDialog), in the order of the tab's cells.
	static readonly int[] coinInfo = { 0, 1, 18, 2, 3, 4, 5, 6, 7, 8 };
	static readonly int[] karmaInfo = { 9, 10, 11, 12, 13, 20, 22, 21, 19, 23 };
	static readonly int[] specialInfo = { 14, 15, 16, 17 };

	static void BuildCoinLab(GameObject uiCoinLab, GameObject hud)
	{
		Engine.Add<eCoinLabClick>(Child(hud, "coinLabBtn"));
		pUICoinLabReferences lab = Engine.Add<pUICoinLabReferences>(Child(uiCoinLab, "UICoinLabReferences"));
		Engine.Add<eCoinLabCloseClick>(Child(lab.gameObject, "closeBtn"));
		Engine.Add<eCoinLabTabClick>(Child(lab.gameObject, "tabCoinsBtn")).tab = UpgradeType.Chip;
		Engine.Add<eCoinLabTabClick>(Child(lab.gameObject, "tabKarmaBtn")).tab = UpgradeType.Karma;
		Engine.Add<eCoinLabTabClick>(Child(lab.gameObject, "tabSpecialBtn")).tab = UpgradeType.Special;
		// The slots sit under the scrolling camera, which serves their taps.
		foreach (GameObject slot in lab.coin_slot_set.Concat(lab.karma_slot_set).Concat(lab.special_slot_set))
			slot.transform.parent = lab.camScroller.transform;
		BuildLabSlots(lab.coin_slot_set, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, coinInfo);
		BuildLabSlots(lab.karma_slot_set, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, karmaInfo);
		BuildLabSlots(lab.special_slot_set, new[] { 1, 2, 4, 5 }, specialInfo);
		foreach (GameObject[] dialog in new[] { lab.dlgNeedDollarsTweenables, lab.dlgNeedRecipeTweenables })
			Engine.Add<eCoinLabDialogCloseClick>(Child(dialog[0], "closeBtn"));
		foreach (GameObject[] dialog in new[] { lab.dlgNeedDollarsRegular, lab.dlgNeedDollarsTweenables, lab.dlgNeedRecipeRegular, lab.dlgNeedRecipeTweenables })
			dialog[0].SetActive(false);
		// The scroll camera is a plain object with its camera: it has no spring until a drag gives it one.
		Object.DestroyImmediate(lab.draggable_camera);
		lab.draggable_camera = Child(lab.gameObject, "draggable_camera");
		lab.draggable_camera.AddComponent<Camera>();
		lab.infoDlgBg.transform.parent = lab.infoDialog.transform;
		lab.infoText.transform.parent = lab.infoDialog.transform;
		lab.infoDialog.SetActive(false);
	}

	// A cell's recipe and research widgets sit under unlockStates, so a karma cell locked by the quest shows its quest button instead.
	static void BuildLabSlots(System.Collections.Generic.List<GameObject> slots, int[] ids, int[] info)
	{
		for (int i = 0; i < slots.Count; i++)
		{
			pSlotReferences slot = Engine.Add<pSlotReferences>(slots[i]);
			eCoinLabSlotClick.Type[] types = { eCoinLabSlotClick.Type.Research, eCoinLabSlotClick.Type.Instant, eCoinLabSlotClick.Type.SpeedUp };
			GameObject[] buttons = { slot.btnResearch, slot.btnInstant, slot.btnSpeedUp };
			for (int b = 0; b < buttons.Length; b++)
			{
				eCoinLabSlotClick click = Engine.Add<eCoinLabSlotClick>(buttons[b]);
				click.type = types[b];
				click.upgradeId = ids[i];
			}
			GameObject[] unlocked = { slot.btnResearch, slot.btnInstant, slot.btnSpeedUp, slot.lblInstantCost.gameObject, slot.lblSpeedUpCost.gameObject,
				slot.fillBar, slot.fillBarCover, slot.lblTime.gameObject, slot.lblCount1.gameObject, slot.lblCount2.gameObject, slot.lblCount3.gameObject,
				slot.checks[0], slot.checks[1], slot.checks[2] };
			foreach (GameObject widget in unlocked)
				widget.transform.parent = slot.unlockStates.transform;
			Engine.Add<eCoinLabInfoClick>(Child(slots[i], "btnInfo")).buttonIndex = info[i];
			slot.btnQuest.SetActive(false);
		}
	}

	static void BuildQuestScene()
	{
		GameObject root = new GameObject("SceneQuest");
		pQuestReferences quest = Engine.Add<pQuestReferences>(Child(root, "quest_references"));
		for (int i = 0; i < quest.questIslands.Length; i++)
		{
			quest.questIslands[i].QuestID = i + 1;
			quest.questIslands[i].transform.parent = quest.PagesParent[i / 10].transform;
			// The completed art shows only once RefreshQuestState finds the island completed.
			quest.questIslands[i].completedSprite.gameObject.SetActive(false);
		}
		quest.countQuestReadylbl.transform.parent = quest.CounterQuestReady.transform;
		// The card's screen: the panel the card is put on, its headers and its back button; hidden until a card opens.
		foreach (GameObject part in new[] { quest.questCardPanel, quest.questCardCarnivalHF, quest.questCardVodoHF, quest.backBtnCard })
			part.transform.parent = quest.questCardUI.transform;
		Engine.Add<eQuestCardCloseClick>(quest.backBtnCard);
		quest.questCardUI.SetActive(false);

		pQuestDialogReferences dialogs = Engine.Add<pQuestDialogReferences>(Child(root, "quest_dialogs_references"));
		// A locked cell's dialog: OK to the shop (tag bucksDialog) or the bank (tag keysDialog), or a button to where the
		// goal is met; close brings the card back. The map's own dialogs close with OK.
		dialogs.bucksDialog.tag = "bucksDialog";
		dialogs.goldBarDialog.tag = "bucksDialog";
		dialogs.prizesDialog.tag = "keysDialog";
		dialogs.upgradesDialog.tag = "keysDialog";
		Engine.Add<eQuestDialogOkClick>(Child(dialogs.bucksDialog, "okBtn")).shopCameraSnap = ShopCameraSnapTabs.snapBucks;
		Engine.Add<eQuestDialogOkClick>(Child(dialogs.goldBarDialog, "okBtn")).shopCameraSnap = ShopCameraSnapTabs.snapGoldBar;
		foreach (GameObject dialog in new[] { dialogs.prizesDialog, dialogs.upgradesDialog, dialogs.lockedIslandDialog, dialogs.jungleLockedDialog,
			dialogs.jungleUnlockedDialog, dialogs.questTutorialDialog })
			Engine.Add<eQuestDialogOkClick>(Child(dialog, "okBtn"));
		Engine.Add<eDialogPrizeClick>(Child(dialogs.prizesDialog, "goBtn")).type = eDialogPrizeClick.PrizeType.prize;
		Engine.Add<eDialogPrizeClick>(Child(dialogs.upgradesDialog, "goBtn")).type = eDialogPrizeClick.PrizeType.chip;
		Engine.Add<eDialogPrizeClick>(Child(dialogs.CoinDialog, "goBtn")).type = eDialogPrizeClick.PrizeType.CoinScore;
		Engine.Add<eDialogPrizeClick>(Child(dialogs.slotDialog, "goBtn")).type = eDialogPrizeClick.PrizeType.SpinSlot;
		Engine.Add<eDialogPrizeClick>(Child(dialogs.spinWheelDialog, "goBtn")).type = eDialogPrizeClick.PrizeType.SpinWheel;
		Engine.Add<eDialogPrizeClick>(Child(dialogs.potionDialog, "goBtn")).type = eDialogPrizeClick.PrizeType.Potion;
		GameObject[] cellDialogs = { dialogs.bucksDialog, dialogs.goldBarDialog, dialogs.prizesDialog, dialogs.upgradesDialog, dialogs.CoinDialog,
			dialogs.slotDialog, dialogs.spinWheelDialog, dialogs.potionDialog };
		foreach (GameObject dialog in cellDialogs)
			Engine.Add<eQuestDialogCloseClick>(Child(dialog, "closeBtn"));
		Hide(cellDialogs);
		Hide(dialogs.blocker, dialogs.cellRevealEffect, dialogs.lockedIslandDialog, dialogs.jungleLockedDialog,
			dialogs.jungleUnlockedDialog, dialogs.questTutorialDialog);

		GameObject scroller = Child(root, "scroller");
		scroller.AddComponent<BoxCollider>();
		Engine.Add<cQuestScroller>(scroller);
		Engine.Add<eQuestCloseClick>(quest.backBtnQuest);
		root.AddComponent<eQuestSceneLoad>();
	}

	static void BuildPrizeCabinetScene()
	{
		GameObject root = new GameObject("ScenePrizeCabinet");
		pUIPrizeCabinetReferences cabinet = Engine.Add<pUIPrizeCabinetReferences>(Child(root, "UIPrizeCabinetReferences"));
		Engine.Add<ePCCloseClicked>(cabinet.closeBtn);
		// The close button's art: its second sprite shows the table's back button.
		Child(cabinet.closeBtn, "bg").AddComponent<UISprite>();
		Child(cabinet.closeBtn, "icon").AddComponent<UISprite>();
		BuildSellButtons(cabinet.slots, ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE);
		BuildSellButtons(cabinet.Vodooslots, ConstantInfo.PRIZE_CABINET_VODOO_TABLE);
		Engine.Add<eDialogClick>(Child(cabinet.sellDialog, "yesBtn")).type = eDialogClick.Type.Yes;
		Engine.Add<eDialogClick>(Child(cabinet.sellDialog, "noBtn")).type = eDialogClick.Type.No;
		Hide(cabinet.dialogBlocker, cabinet.sellDialog, cabinet.floatingCoins, cabinet.floatingBucks);
		// The two tables lie side by side on a strip; the arrows slide it (and its backgrounds) to one table or the other.
		GameObject strip = Child(cabinet.gameObject, "horizontalScroll");
		GameObject stripBgs = Child(cabinet.gameObject, "horizontalScrollBgs");
		strip.AddComponent<TweenPosition>().enabled = false;
		stripBgs.AddComponent<TweenPosition>().enabled = false;
		GameObject left = Child(cabinet.gameObject, "leftArrow");
		GameObject right = Child(cabinet.gameObject, "rightArrow");
		foreach (GameObject arrow in new[] { left, right })
		{
			arrow.AddComponent<BoxCollider>();
			arrow.AddComponent<UIImageButton>();
			Child(arrow, "bg").AddComponent<UISprite>();
			ePrizeCabinateScroll scroll = arrow.AddComponent<ePrizeCabinateScroll>();
			scroll.Direction = arrow == left ? ScrollDirectiion.Left : ScrollDirectiion.Right;
			scroll.horizontalScroll = strip;
			scroll.horizontalScrollBgs = stripBgs;
			scroll.dragCamera = cabinet.dragCamera;
			scroll.leftButton = left;
			scroll.rightButton = right;
		}
		root.AddComponent<ePCSceneLoad>();
	}

	// Each slot sells its prize (slot i holds prize i + 1) in yellow, blue and red; a button's first child is its sprite.
	static void BuildSellButtons(pUIPrizeCabinetSlotReferences[] slots, int tableId)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject[] buttons = { slots[i].btnSellYellow, slots[i].btnSellBlue, slots[i].btnSellRed };
			for (int color = 0; color < buttons.Length; color++)
			{
				Child(buttons[color], "bg").AddComponent<UISprite>();
				buttons[color].AddComponent<BoxCollider>();
				eSellPrizeBtn sell = Engine.Add<eSellPrizeBtn>(buttons[color]);
				sell.prizeId = i + 1;
				sell.colorId = color;
				sell.tableId = tableId;
			}
		}
	}

	static void BuildWheel(GameObject uiGrandWheel, GameObject hud)
	{
		Engine.Add<eWheelClick>(Child(hud, "wheelBtn"));
		GameObject wheel = Child(uiGrandWheel, "UIGrandWheelReferences");
		pUIGrandWheelReferences refs = Engine.Add<pUIGrandWheelReferences>(wheel);
		Engine.Add<pWheelSettings>(wheel);
		Engine.Add<eWheelButtonClick>(refs.btnSpin.gameObject).type = eWheelButtonClick.Type.Spin;
		Engine.Add<eWheelButtonClick>(refs.btnBuyTokens).type = eWheelButtonClick.Type.BuyTokens;
		Engine.Add<eWheelButtonClick>(refs.dlg_tokens_ok).type = eWheelButtonClick.Type.TokensDialogClose;
		Engine.Add<eWheelButtonClick>(refs.dlg_btn_cancel).type = eWheelButtonClick.Type.TokensDialogClose;
		Engine.Add<eWheelButtonClick>(Child(refs.diamondDialog, "closeBtn")).type = eWheelButtonClick.Type.DiamondDialogClose;
		Engine.Add<eWheelButtonClick>(refs.btnClose).type = eWheelButtonClick.Type.Close;
		// The close button's art and its collider are one button, which cWheel reads under both names.
		Object.DestroyImmediate(refs.CloseBtn);
		refs.CloseBtn = refs.btnClose;
		// The diamond dialog holds its text, the prize dialog's picture its sprite.
		refs.you_Win_description.transform.parent = refs.diamondDialog.transform;
		refs.diamondCount.transform.parent = refs.diamondDialog.transform;
		refs.prizeSprite.transform.parent = refs.Prize2D.transform;
		// The dialogs and the star trail's widgets are hidden whenever the wheel opens (cWheel.OnOpen).
		refs.defaultDeactivationList.AddRange(new[] { refs.dlg_shade, refs.dlg_bg, refs.dlg_tokens_ok, refs.dlg_tokens_ok_sprite,
			refs.dlg_btn_cancel, refs.dlg_caption_tokens, refs.dlg_icon_token_left, refs.dlg_icon_token_right, refs.dlg_won_caption,
			refs.dlg_lbl_item_title, refs.prizeBox, refs.Prize2D, refs.diamondDialog,
			refs.starAnimator.lblQuantity.gameObject, refs.starAnimator.prizeSprite.gameObject });
	}

	static void BuildQuestCardPrefab()
	{
		GameObject card = Engine.NewPrefab("QuestCard");
		cQuestCardBuilder builder = Engine.Add<cQuestCardBuilder>(card);
		builder.claimRewardBtn.gameObject.AddComponent<BoxCollider>();
		// The completed stamp takes the claim button's place, beside it.
		builder.claimRewardBtn.CompletedStamp.transform.parent = card.transform;
		pQuestCardReferences cardRefs = Engine.Add<pQuestCardReferences>(Child(card, "refs"));
		// The tutorial's arrows show only when SetTutorialForQuest asks for them.
		Hide(cardRefs.TutorialArrowQuestStep1, cardRefs.TutorialArrowQuestStep2);
		for (int i = 0; i < cardRefs.cellsList.Count; i++)
		{
			GameObject cell = cardRefs.cellsList[i];
			pQuestCellReferences cellRefs = Engine.Add<pQuestCellReferences>(cell);
			cell.AddComponent<BoxCollider>();
			Engine.Add<eQuestCellClick>(cell).cellId = i + 1;
			// Only the picture of the cell's goal shows (cQuestCard.InitializeCells); an upgrade cell shows the group of its level's stars.
			foreach (UISprite image in new[] { cellRefs.greenTick, cellRefs.CompeltedImage, cellRefs.buckImage, cellRefs.goldBarImage, cellRefs.coinImage,
				cellRefs.prizeImage, cellRefs.chipImage, cellRefs.Diamondimage, cellRefs.SpecialImage })
				image.gameObject.SetActive(false);
			UISprite[][] stars = { cellRefs.star1, cellRefs.star2, cellRefs.star3, cellRefs.star4, cellRefs.star5, cellRefs.star6, cellRefs.star7, cellRefs.star8 };
			for (int n = 0; n < stars.Length; n++)
			{
				foreach (UISprite star in stars[n])
					star.transform.parent = cellRefs.StarObjects[n].transform;
				cellRefs.StarObjects[n].SetActive(false);
			}
		}
	}

	// The lit karma meter's button uses its power; the potion button opens the instant karma dialog. A power button
	// (children BG/Background, Locked, FreeTry) starts one power on each table; the ocean tornado has an unlocked and a
	// locked button.
	static void BuildInstantKarma(pUIMainHudReferences hud, pUIHudDialogReferences dialogs)
	{
		Engine.Add<eInstantKarmaClick>(hud.karmaBtn).type = eInstantKarmaClick.Type.Use;
		Engine.Add<eInstantKarmaClick>(hud.karmaPotionBtn).type = eInstantKarmaClick.Type.Open;
		GameObject group = dialogs.instantKarmaDialogGroup;
		GameObject[] powers = { dialogs.instantKarmaCannonBtn, dialogs.instantKarmaDozerBtn, dialogs.instantKarmaShieldBtn, dialogs.instantTornadoBtn };
		foreach (GameObject widget in powers.Concat(new[] { dialogs.tornadoLockBtn, dialogs.tornadoUnLockBtn, dialogs.instantKarmaDlgCount,
			dialogs.instantKarmaBuyBtn, dialogs.instantKarmaFreeTries }))
			widget.transform.parent = group.transform;
		dialogs.instantKarmaCount.transform.parent = dialogs.instantKarmaDlgCount.transform;
		dialogs.freeInstantKarmaCount.transform.parent = dialogs.instantKarmaFreeTries.transform;
		foreach (GameObject power in powers)
		{
			GameObject bg = Child(power, "BG");
			bg.AddComponent<UISprite>();
			Child(bg, "Background").AddComponent<UISprite>();
			Child(power, "Locked").SetActive(false);
			Child(power, "FreeTry").SetActive(false);
		}
		PowerButton(dialogs.instantKarmaCannonBtn, ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE, cInstantKarma.InsantKarmaType.Cannon);
		PowerButton(dialogs.instantKarmaCannonBtn, ConstantInfo.PRIZE_CABINET_VODOO_TABLE, cInstantKarma.InsantKarmaType.GumBalls);
		PowerButton(dialogs.instantKarmaDozerBtn, ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE, cInstantKarma.InsantKarmaType.MegaDozer);
		PowerButton(dialogs.instantKarmaDozerBtn, ConstantInfo.PRIZE_CABINET_VODOO_TABLE, cInstantKarma.InsantKarmaType.MonkeyMegaDozer);
		PowerButton(dialogs.instantKarmaShieldBtn, ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE, cInstantKarma.InsantKarmaType.Shield);
		PowerButton(dialogs.instantKarmaShieldBtn, ConstantInfo.PRIZE_CABINET_VODOO_TABLE, cInstantKarma.InsantKarmaType.CandyWalls);
		PowerButton(dialogs.instantTornadoBtn, ConstantInfo.PRIZE_CABINET_VODOO_TABLE, cInstantKarma.InsantKarmaType.Cocaine);
		PowerButton(dialogs.tornadoUnLockBtn, ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE, cInstantKarma.InsantKarmaType.Tornado);
		PowerButton(Child(group, "instantCoinQuakeBtn"), ConstantInfo.PRIZE_CABINET_VODOO_TABLE, cInstantKarma.InsantKarmaType.CoinQuake);
		Engine.Add<eInstantKarmaClick>(dialogs.tornadoLockBtn).type = eInstantKarmaClick.Type.Locked;
		dialogs.tornadoLockBtn.SetActive(false);
		dialogs.tornadoUnLockBtn.SetActive(false);
		Engine.Add<eInstantKarmaClick>(Child(group, "closeBtn")).type = eInstantKarmaClick.Type.Close;
		Engine.Add<eInstantKarmaClick>(Child(dialogs.instantKarmaPowerLockedDialogGroup, "closeBtn")).type = eInstantKarmaClick.Type.LockedClose;
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.needPotionDlgGroup, "closeBtn"));
	}

	static void PowerButton(GameObject button, int tableId, cInstantKarma.InsantKarmaType karmaType)
	{
		eInstantKarmaClick click = Engine.Add<eInstantKarmaClick>(button);
		click.type = eInstantKarmaClick.Type.Power;
		click.tableId = tableId;
		click.karmaType = karmaType;
	}

	// The next-prize bar's button opens the upcoming prize dialog; its widgets sit under the parents the dialog shows and hides.
	static void BuildUpcomingPrize(pUIMainHudReferences hud, pUIHudDialogReferences dialogs)
	{
		Engine.Add<eUpcomingPrizeClick>(Child(hud.gameObject, "upcomingPrizeBtn")).type = eUpcomingPrizeClick.Type.Open;
		cuUpcomingPrize dialog = Engine.Add<cuUpcomingPrize>(dialogs.changeUpcomingPrizeDlg);
		Engine.Add<cUpcomingPrizeAnim>(dialog.topNonQuestPrizeSprite.gameObject);
		dialog.topNonQuestPrizeSprite.transform.parent = dialog.topNonQuestPrizeWidParent.transform;
		dialog.topNonQuestPrizeBuyBtn.transform.parent = dialog.topNonQuestPrizeWidParent.transform;
		dialog.topQuestPrizeSprite.transform.parent = dialog.topQuestPrizeWidParent.transform;
		dialog.buyBtnGoldBarE.transform.parent = dialog.normalBtn.transform;
		dialog.buyBtnGoldBarD.transform.parent = dialog.normalBtn.transform;
		foreach (Component widget in new Component[] { dialog.needMoreDlgItemSprite, dialog.needMoreDlgTitleLabel, dialog.requiredLabel })
			widget.transform.parent = dialog.notEnoughDlg.transform;
		Object.Destroy(dialog.boxPrefab);
		dialog.boxPrefab = Engine.NewPrefab("UpcomingPrizeBox");
		dialog.boxPrefab.AddComponent<Animation>();
		// A buy plays the prize's tween into the box, which then opens and hides (AnimateBox).
		TweenPosition prizeTween = dialog.prize.AddComponent<TweenPosition>();
		prizeTween.eventReceiver = dialog.gameObject;
		prizeTween.callWhenFinished = "AnimateBox";
		prizeTween.enabled = false;
		Engine.Add<eUpcomingPrizeClick>(dialog.topNonQuestPrizeBuyBtn).type = eUpcomingPrizeClick.Type.ChangeBucks;
		Engine.Add<eUpcomingPrizeClick>(dialog.buyBtnGoldBarE).type = eUpcomingPrizeClick.Type.ChangeToQuestPrize;
		Engine.Add<eUpcomingPrizeClick>(dialog.FreeBtn).type = eUpcomingPrizeClick.Type.ChangeToFreeQuestPrize;
		Engine.Add<eUpcomingPrizeClick>(Child(dialog.notEnoughDlg, "buyMoreBtn")).type = eUpcomingPrizeClick.Type.BuyMore;
		Engine.Add<eUpcomingPrizeClick>(Child(dialog.notEnoughDlg, "closeBtn")).type = eUpcomingPrizeClick.Type.NeedMoreClose;
		Engine.Add<eUpcomingPrizeClick>(Child(dialog.gameObject, "closeBtn")).type = eUpcomingPrizeClick.Type.Close;
		dialog.notEnoughDlg.SetActive(false);
	}

	// What the powers throw: the monkey's coconut and the pigmies' umbrellas (spinning) are cleared a few seconds after they fly.
	static void BuildPowerProps(pInactiveReferences inactive)
	{
		Object.Destroy(inactive.cannonMissile);
		inactive.cannonMissile = Engine.NewPrefab("cannonMissile");
		inactive.cannonMissile.AddComponent<Rigidbody>();
		inactive.cannonMissile.AddComponent<eCannonHit>();
		for (int i = 0; i < inactive.umbrellas.Length; i++)
		{
			Object.Destroy(inactive.umbrellas[i]);
			inactive.umbrellas[i] = Engine.NewPrefab("umbrella" + i);
			inactive.umbrellas[i].AddComponent<SphereCollider>();
			inactive.umbrellas[i].AddComponent<Rigidbody>();
			inactive.umbrellas[i].AddComponent<ScaleUmbrella>();
			inactive.umbrellas[i].AddComponent<eCannonHit>();
		}
		// The pigmies' dummy balls show only while the pigmies are armed.
		Hide(inactive.leftDummyBalls.Concat(inactive.rightDummyBalls).ToArray());
	}

	// The shop opens from the HUD and closes with its close button; the free shop's second video pays bucks. The shop's
	// blockers and dialogs start closed.
	static void BuildShop(pUIShopReferences shop, GameObject hud, AppstateHelper appState)
	{
		Engine.Add<eShopClick>(Child(hud, "shopBtn"));
		Engine.Add<eShopCloseClick>(Child(shop.gameObject, "shopClose"));
		Engine.Add<eWatchVideoClick>(Child(shop.gameObject, "watchVideoBucks")).offerType = TvOfferType.bucks;
		Engine.Add<eHudDialogCloseClick>(Child(appState.FreeShopAdsNotAvailableDlgGrp, "adsNotAvailableClose"));
		foreach (GameObject text in new[] { appState.purchaseTxtError, appState.purchaseTxtInternet, appState.purchaseTxtLoginGoogle,
			appState.purchaseTxtSettings })
			text.transform.parent = appState.purchaseDlgGroup.transform;
		Engine.Add<ePurchaseDialogCloseClick>(Child(appState.purchaseDlgGroup, "purchaseClose"));
		// The notification banner shows only while it tells of something; a video's bonus shows only when drawn.
		pLabNotifications banner = appState.uiLabNotification.GetComponent<pLabNotifications>();
		Hide(appState.shopDlgBlocker, appState.freeShopDlgBlocker, appState.FreeShopAdsNotAvailableDlgGrp,
			appState.purchaseDlgGroup, banner.bonusBucksDialogue, banner.bonusSpinTokenDialogue, appState.uiLabNotification);
	}

	// Welcome back, zombie and exit game: their widgets sit in their groups, each has a close button; the device's back
	// key (backKey on the HUD) asks to exit, the exit dialog's Yes quits.
	static void BuildHudDialogButtons(GameObject hud, pUIHudDialogReferences dialogs)
	{
		foreach (GameObject part in new[] { dialogs.currentCoins.gameObject, dialogs.goldbarsWelcomeBack.gameObject,
			dialogs.bucksWelcomeBack.gameObject, dialogs.regenLimit.gameObject, dialogs.earnedCoins.gameObject,
			dialogs.xpToNextLevel.gameObject, dialogs.level.gameObject, dialogs.spin_reward, dialogs.spin_no_reward })
			part.transform.parent = dialogs.welcomeDialogGroup.transform;
		dialogs.spinCountLbl.transform.parent = dialogs.spin_reward.transform;
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.welcomeDialogGroup, "welcomeBackClose"));
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.dlgZombieGroup, "zombieClose"));
		Engine.Add<eExitGameClick>(Child(hud, "backKey")).type = eExitGameClick.Type.Open;
		Engine.Add<eExitGameClick>(Child(dialogs.exitGameDlgGroup, "exitGameYes")).type = eExitGameClick.Type.Yes;
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.exitGameDlgGroup, "exitGameNo"));
	}

	// The HUD's event buttons start hidden (cHud.UpdateBottomRightBtns shows them); the reward button opens the event's
	// reward bank, the sale button the event sale.
	static void BuildEvents(pUIMainHudReferences hud, pUIHudDialogReferences dialogs)
	{
		Engine.Add<eEventRewardClick>(hud.freeCupidBtn);
		Child(hud.freeCupidBtn, "icon").AddComponent<UISprite>();
		Engine.Add<eEventSaleClick>(hud.specialOfferBtn);
		hud.specialOfferBtnSprite.transform.parent = hud.specialOfferBtn.transform;
		Hide(hud.freeCupidBtn, hud.specialOfferBtn, hud.bumberSaleOffer.gameObject, hud.specialSaleOffer.gameObject);
		dialogs.eventOfferCharacter.transform.parent = dialogs.EventSaleOffer.transform;
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.EventSaleOffer, "eventSaleClose"));
		hud.bumberSaleOffer.gameObject.AddComponent<eEventSaleClick>().type = eEventSaleClick.Type.Bumper;
		hud.specialSaleOffer.gameObject.AddComponent<eEventSaleClick>().type = eEventSaleClick.Type.Special;
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.bumperSaleOffer, "bumperSaleClose"));
		Engine.Add<eHudDialogCloseClick>(Child(dialogs.specialSaleOffer, "specialSaleClose"));
		BuildEventRewardBank(dialogs.scienceEventRewardDialog);
		BuildEventRewardBank(dialogs.concertEventRewardDialog);
	}

	static void BuildEventRewardBank(GameObject dialog)
	{
		cEventRewardBankDlg bank = Engine.Add<cEventRewardBankDlg>(dialog);
		dialog.AddComponent<eEventRewardBankOpen>();
		GameObject[] buttons = { Child(bank.rewardSelectUI, "coinsBtn"), Child(bank.rewardSelectUI, "goldBarsBtn"), bank.okBtn };
		eEventRewardBankClick.Type[] types = { eEventRewardBankClick.Type.Coins, eEventRewardBankClick.Type.GoldBars, eEventRewardBankClick.Type.Ok };
		for (int i = 0; i < buttons.Length; i++)
		{
			eEventRewardBankClick click = buttons[i].AddComponent<eEventRewardBankClick>();
			click.type = types[i];
			click.dialog = bank;
		}
	}

	static void Hide(params GameObject[] objects)
	{
		foreach (GameObject hidden in objects)
			hidden.SetActive(false);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}

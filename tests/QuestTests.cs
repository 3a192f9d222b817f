using Xunit;

/// <summary>The quest map and the quest cards.</summary>
public class QuestTests
{
	// A player past the tutorial on quest card 3 (cells: a yellow prize 4, a blue prize 6, 195 coins collected), the two
	// prize cells already revealed.
	static Play StartOnCard3(int coinScore)
	{
		return new Play().StartSaved("\"MPK_CURRENT_QUEST_CARD\":3,\"MPK_CURRENT_QUEST_CARD_STATE\":3,\"MPK_COIN_SCORE\":" + coinScore);
	}

	[Fact]
	public void QuestButtonOpensTheMapWithTheIslandsStatesAndCloseReturnsToTheHud()
	{
		using (Play play = StartOnCard3(195))
		{
			play.Run("click questBtn", "wait 0.1");
			string page = play.Run("dump PagesParent0");
			Assert.Contains("questIslands1\n    QuestNumber [label \"2\"]\n    completedSprite", page);
			Assert.Contains("questIslands2\n    QuestNumber [label \"3\"]\n    backgroundSprite", page);
			Assert.Contains("questIslands3\n    QuestLocked", page);
			Assert.Contains("FishObject", page);
			Assert.Contains("countQuestReadylbl [label \"1\"]", play.Run("dump CounterQuestReady"));
			Assert.False(UnityEngine.Engine.FindAny("UIMainHudReferences").activeInHierarchy);

			// A locked island and a drag open no card; a tap on a reached island does.
			play.Run("click questIslands3", "drag questIslands2 0 80");
			Assert.False(UnityEngine.Engine.FindAny("questCardUI").activeSelf);
			play.Run("click questIslands1");
			Assert.True(UnityEngine.Engine.FindAny("questCardUI").activeSelf);

			play.Run("click backBtnCard", "click backBtnQuest", "wait 0.1");
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));
			Assert.True(UnityEngine.Engine.FindAny("UIMainHudReferences").activeInHierarchy);
		}
	}

	[Fact]
	public void ACellMetByPlayRevealsAndTheClaimedCardUnlocksTheNextIsland()
	{
		using (Play play = StartOnCard3(194))
		{
			play.Run("tap 0 200", "wait 3", "click questBtn", "wait 0.1", "click questIslands2", "wait 0.1");
			string cell = play.Run("dump cellsList2");
			Assert.Contains("costLabel [label \"195/195\"]", cell);
			Assert.Contains("greenTick", cell);
			Assert.False(UnityEngine.Engine.FindAny("claimRewardBtn").activeSelf);
			Assert.Equal(1, cQuestCard.GetUnrevealedCellsCount());

			play.Run("click cellsList2", "wait 1.5");
			Assert.Contains("CompeltedImage [sprite 完成]", play.Run("dump cellsList2"));
			Assert.Equal(7, cMasterPrefs.Instance.currentQuestCardState);
			Assert.Equal(0, cQuestCard.GetUnrevealedCellsCount());

			play.Run("click claimRewardBtn", "wait 0.6");
			Assert.Equal(4, cMasterPrefs.Instance.CurrentQuestCard);
			Assert.Equal(0, cMasterPrefs.Instance.currentQuestCardState);
			Assert.True(UnityEngine.Engine.FindAny("CompletedStamp").activeInHierarchy);

			play.Run("click backBtnCard", "wait 1.5");
			string page = play.Run("dump PagesParent0");
			Assert.Contains("questIslands2\n    QuestNumber [label \"3\"]\n    completedSprite", page);
			Assert.Contains("questIslands3\n    QuestNumber [label \"4\"]", page);
			Assert.NotNull(UnityEngine.Engine.FindAny("questIslands3").GetComponent<TweenScale>());

			play.Run("click backBtnQuest", "wait 0.1");
			Assert.True(UnityEngine.Engine.FindAny("UIMainHudReferences").activeInHierarchy);
		}
	}

	[Fact]
	public void ALockedCellOpensItsDialogAndEachButtonLeadsOn()
	{
		using (Play play = new Play())
		{
			// Card 4: a yellow prize 5, 6 bucks, a wheel spin, a blue prize 7.
			play.StartSaved("\"MPK_CURRENT_QUEST_CARD\":4,\"MPK_DOLLARS_COUNT\":2");
			play.Run("click questBtn", "wait 0.1", "click questIslands3", "click cellsList0");
			string dialogs = play.Run("dump quest_dialogs_references");
			Assert.Contains("blocker", dialogs);
			Assert.Contains("prizesDialog", dialogs);
			Assert.False(UnityEngine.Engine.FindAny("questCardUI").activeSelf);

			// Close brings the card back; OK (keys) closes the dialog on the map; the other button goes to the prize cabinet,
			// whose close comes back to the card.
			play.Run("click prizesDialog/closeBtn");
			Assert.DoesNotContain("prizesDialog", play.Run("dump quest_dialogs_references"));
			Assert.True(UnityEngine.Engine.FindAny("questCardUI").activeSelf);
			play.Run("click cellsList0", "click prizesDialog/okBtn");
			Assert.DoesNotContain("blocker", play.Run("dump quest_dialogs_references"));
			Assert.False(UnityEngine.Engine.FindAny("questCardUI").activeSelf);
			play.Run("click questIslands3", "click cellsList0", "click prizesDialog/goBtn", "wait 0.1");
			Assert.Equal(cUI.UI.prizeCabinet, cUI.activeId);
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));
			play.Run("click ScenePrizeCabinet/UIPrizeCabinetReferences/closeBtn", "wait 0.1");
			Assert.Equal(cUI.UI.questCard, cUI.activeId);
			Assert.True(UnityEngine.Engine.FindAny("questCardUI").activeSelf);

			// Too few bucks: the bucks dialog's OK goes to the shop.
			play.Run("click cellsList1", "click bucksDialog/okBtn", "wait 0.1");
			Assert.Equal(cUI.UI.shop, cUI.activeId);
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));
		}
	}

	[Fact]
	public void TheCoinDialogsKeyPurchaseIsRefusedAndItsDialogCloses()
	{
		using (Play play = new Play())
		{
			// Card 2's second cell asks for coins; the billing stand-in never sells the bronze key.
			play.StartSaved("\"MPK_CURRENT_QUEST_CARD\":2,\"MPK_IS_TUTORIAL_COMPLETED\":\"true\"");
			play.Run("click questBtn", "wait 0.1", "click questIslands1", "click cellsList1");
			Assert.Contains("purchaseTxtError", play.Run("click CoinDialog/goBtn", "dump purchaseDlgGroup"));
			Assert.DoesNotContain("purchaseDlgGroup", play.Run("click purchaseClose", "dump permanentUI"));
		}
	}

	[Fact]
	public void TheTutorialGatesTheQuestForANewPlayer()
	{
		using (Play play = new Play().Start())
		{
			play.Run("click questBtn", "wait 0.1");
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));

			// After the table's power is used, the map opens and scrolls to the end and back before island 1 may be opened.
			cTutorial.PowerUpUsed();
			cPrizeData.AddPrize(1, 1, 0);
			play.Run("click questBtn", "wait 0.1", "click questIslands0");
			Assert.False(UnityEngine.Engine.FindAny("questCardUI").activeSelf);
			Assert.False(UnityEngine.Engine.FindAny("scroller").GetComponent<UnityEngine.BoxCollider>().enabled);
			play.Run("wait 4.1", "click questIslands0");
			Assert.True(UnityEngine.Engine.FindAny("TutorialArrowQuestStep1").activeInHierarchy);

			// Neither the card nor the map closes until card 1 is claimed; then the quest dialog shows and the map may close.
			play.Run("click backBtnCard", "click backBtnQuest", "click cellsList0", "wait 1.5", "click claimRewardBtn");
			Assert.True(UnityEngine.Engine.FindAny("questCardUI").activeSelf);
			Assert.Equal(2, cMasterPrefs.Instance.CurrentQuestCard);
			play.Run("wait 2.1");
			Assert.False(UnityEngine.Engine.FindAny("questCardUI").activeSelf);
			Assert.Equal(cTutorial.TutorialSteps.QuestDialog, cTutorial.tutorialStep);
			play.Run("click questTutorialDialog/okBtn", "click backBtnQuest", "wait 0.1");
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));

			// The quest button leads to card 2, whose dialog asks for a spin: the wheel cell's dialog goes to the wheel and back.
			play.Run("click questBtn", "wait 0.1", "click questIslands1", "click questTutorialDialog/okBtn", "click cellsList0",
				"click spinWheelDialog/goBtn", "click btnSpin", "wait 4.6", "click btnClose", "wait 0.1",
				"click questTutorialDialog/okBtn", "click cellsList0", "wait 1.5");
			Assert.Contains("CompeltedImage", play.Run("dump cellsList0"));
			// The map closes to the HUD for the coins and the prize; the quest button leads back, and the claim ends the tutorial.
			play.Run("click backBtnQuest", "wait 0.1");
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));
			cMasterPrefs.Instance.CoinScore = 100;
			cPrizeData.AddPrize(1, 2, 1);
			play.Run("click questBtn", "wait 0.1", "click questIslands1", "click questTutorialDialog/okBtn", "click cellsList1", "wait 1.5",
				"click cellsList2", "wait 1.5", "click claimRewardBtn", "wait 0.6");
			Assert.True(cMasterPrefs.Instance.IsTutorialCompleted);
			play.Run("click backBtnCard", "click backBtnQuest", "wait 0.1");
			Assert.Null(UnityEngine.Engine.FindAny("SceneQuest"));
		}
	}
}

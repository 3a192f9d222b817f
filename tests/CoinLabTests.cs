/*
 * Plays the coin lab through the Play harness: each test starts a fresh game, issues scripted
 * clicks, waits and dumps by object name, and checks the dumped labels together with the data
 * behind them in cUpgradesData, cPrizeData, cMasterPrefs and cLabNotification. GivePrizes stocks
 * the prizes that research recipes are paid from; without it a research click opens the
 * need-recipe dialog instead. Time moves either through the harness's wait command or by pushing
 * an upgrade's researchStartTime back, so the next tick treats that research as finished.
 */
using UnityEngine;
using Xunit;

/// <summary>The coin lab and its notifications.</summary>
public class CoinLabTests
{
	// One of every prize, in every colour, on the table the lab takes its recipes from.
	static void GivePrizes()
	{
		// Ten prize ids in three colours make 30 prizes; after chip 1's three-prize recipe the
		// first test expects 27 to remain.
		for (int prizeId = 1; prizeId <= 10; prizeId++)
			for (int color = 0; color <= 2; color++)
				cPrizeData.AddPrize(1, prizeId, color);
	}

	[Fact]
	public void ResearchStartsSpeedsUpFinishesAndTheLabCloses()
	{
		using (Play play = new Play().Start())
		{
			GivePrizes();
			// Three bucks cover the 2-buck speed-up below, leaving 1, but not the 5-buck instant
			// upgrade.
			cMasterPrefs.Instance.Dollars = 3;
			string slot = play.Run("click coinLabBtn", "dump coin_slot_set0");
			Assert.Contains("lblLevel [label \"0\"]", slot);
			Assert.Contains("lblInstantCost [label \"5\"]", slot);

			// Chip 1's first recipe: prize 1 in yellow, prize 4 in blue, prize 7 in red.
			play.Run("click coin_slot_set0/unlockStates/btnResearch");
			// State 1 marks the research as running; the level stays 0 until the research finishes
			// or is sped up.
			Assert.Equal(1, cUpgradesData.GetUpgradeState(UpgradeType.Chip, 1));
			Assert.Equal(0, cPrizeData.GetCountForPrizeWithColor(1, 1, 0) + cPrizeData.GetCountForPrizeWithColor(1, 4, 1) + cPrizeData.GetCountForPrizeWithColor(1, 7, 2));
			// One prize per recipe entry is spent: 30 - 3 = 27.
			Assert.Equal(27, cPrizeData.GetAllPrizesCount(0));
			slot = play.Run("dump coin_slot_set0");
			Assert.Contains("lblSpeedUpCost [label \"2\"]", slot);
			// The pattern accepts 50 to 59 seconds left, so the check holds however much time
			// passed since the click.
			Assert.Matches("lblTime \\[label \"00:00:5\\d\"\\]", slot);
			string banner = play.Run("dump uiLabNotification");
			Assert.Contains("bgStarted", banner);
			Assert.Contains("title [label \"KEY_NOTIFICATION_BONUS\"]", banner);

			// The speed-up spends 2 of the 3 bucks and finishes the research at once, giving level
			// 1 and its first star.
			play.Run("click coin_slot_set0/unlockStates/btnSpeedUp");
			Assert.Equal(1, cMasterPrefs.Instance.Dollars);
			slot = play.Run("dump coin_slot_set0");
			Assert.Contains("lblLevel [label \"1\"]", slot);
			Assert.Contains("levelStars0", slot);

			// Chip 2's research started a minute ago finishes on the next tick; its banner waits behind the others.
			play.Run("click coin_slot_set1/unlockStates/btnResearch");
			// Moving the start back a minute makes the next one-second wait find the research
			// done, without waiting out its full time.
			cUpgradesData.GetUpgrade(UpgradeType.Chip, 2).researchStartTime -= 60;
			slot = play.Run("wait 1", "dump coin_slot_set1");
			Assert.Equal(1, cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, 2));
			Assert.Contains("lblLevel [label \"1\"]", slot);
			Assert.Contains("btnResearch", slot);
			// The queue is read directly, so this count changes if any banner is added to or
			// dropped from it; the 15-second wait below must end with a completed banner on show.
			Assert.Equal(3, cLabNotification.queue.Count);
			banner = play.Run("wait 15", "dump uiLabNotification");
			Assert.Contains("bgCompleted", banner);
			Assert.Contains("title [label \"KEY_NOTIFICATION_XP\"]", banner);

			Assert.Contains("infoText [label \"KEY_XP_CHIP_INFO\"]", play.Run("click coin_slot_set1/btnInfo", "dump infoDialog"));
			// Switching to the Karma tab shows its cells and removes the Chip tab's slot 0 from
			// the dump.
			string lab = play.Run("click tabKarmaBtn", "dump UICoinLabReferences");
			Assert.Contains("lblName [label \"KEY_COIN_SHIELD\"]", lab);
			Assert.DoesNotContain("coin_slot_set0", lab);

			// Closing returns to the main menu and removes the lab from UIReferences.
			play.Run("click UICoinLabReferences/closeBtn");
			Assert.Equal(cUI.UI.mainMenu, cUI.activeId);
			Assert.DoesNotContain("UICoinLabReferences", play.Run("dump UIReferences"));
		}
	}

	[Fact]
	public void MissingPrizesOrBucksOpenTheirDialogAndSpendNothing()
	{
		using (Play play = new Play().Start())
		{
			// With four bucks and no prizes, the recipe is missing and the 5-buck instant upgrade
			// is out of reach, so every attempt below ends in a dialog and changes nothing.
			cMasterPrefs.Instance.Dollars = 4;
			string lab = play.Run("click coinLabBtn", "click coin_slot_set0/unlockStates/btnResearch", "dump UICoinLabReferences");
			Assert.Contains("dlgNeedRecipeTweenables0", lab);
			Assert.Equal(0, cUpgradesData.GetUpgradeState(UpgradeType.Chip, 1));
			Assert.False(cLabNotification.notificationBusy);
			// Behind the dialog the slots' camera takes no events.
			Assert.Contains("event mask is 0", play.Run("click coin_slot_set0/unlockStates/btnInstant"));
			// Closing the need-recipe dialog removes it from the lab's dump.
			Assert.DoesNotContain("dlgNeedRecipe", play.Run("click dlgNeedRecipeTweenables0/closeBtn", "dump UICoinLabReferences"));

			// The instant upgrade costs 5 bucks; the speed-up of a running research 2.
			Assert.Contains("dlgNeedDollarsTweenables0", play.Run("click coin_slot_set0/unlockStates/btnInstant", "dump UICoinLabReferences"));
			// The refused instant upgrade leaves the level at 0 and the bucks at 4.
			Assert.Equal(0, cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, 1));
			Assert.Equal(4, cMasterPrefs.Instance.Dollars);
			play.Run("click dlgNeedDollarsTweenables0/closeBtn");

			GivePrizes();
			// With prizes the research starts, but 1 buck is short of the 2-buck speed-up, so the
			// state is 1, the level 0 and the bucks still 1.
			cMasterPrefs.Instance.Dollars = 1;
			lab = play.Run("click coin_slot_set0/unlockStates/btnResearch", "click coin_slot_set0/unlockStates/btnSpeedUp", "dump UICoinLabReferences");
			Assert.Contains("dlgNeedDollarsTweenables0", lab);
			Assert.Equal(1, cMasterPrefs.Instance.Dollars);
			Assert.Equal(1, cUpgradesData.GetUpgradeState(UpgradeType.Chip, 1));
			Assert.Equal(0, cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, 1));
		}
	}

	[Fact]
	public void TheLastSpecialCellFinishesAndItsBannerNamesIt()
	{
		using (Play play = new Play().Start())
		{
			GivePrizes();
			// The fourth Special cell holds upgrade id 5 (there is no id 3).
			play.Run("click coinLabBtn", "click tabSpecialBtn", "click special_slot_set3/unlockStates/btnResearch", "wait 5");
			// Five seconds after the click the research is still running.
			Assert.Equal(1, cUpgradesData.GetUpgradeState(UpgradeType.Special, 5));
			// As in the first test, moving the start back a minute makes the next tick finish the
			// research.
			cUpgradesData.GetUpgrade(UpgradeType.Special, 5).researchStartTime -= 60;
			string banner = play.Run("wait 1", "dump uiLabNotification");
			Assert.Equal(1, cUpgradesData.GetUpgradeLevel(UpgradeType.Special, 5));
			Assert.Contains("bgCompleted", banner);
			Assert.Contains("title [label \"KEY_NOTIFICATION_CHIP_LUCK\"]", banner);
			// The banner carries the cell's icon, matched by its name in the scene exactly as
			// spelled.
			Assert.Contains("iconSpeical3", banner);
		}
	}

	[Fact]
	public void AQuestChipDialogOpensTheLabOnItsTabAndClosesToTheCard()
	{
		using (Play play = new Play().Start())
		{
			// A bare object named chipDialogBtn carries the dialog component, so the click below
			// reaches it by that name.
			eDialogPrizeClick chip = Engine.Add<eDialogPrizeClick>(new GameObject("chipDialogBtn"));
			chip.type = eDialogPrizeClick.PrizeType.chip;
			// The dialog points at Karma upgrade 7, so the lab opens on the Karma tab, as the
			// checks below confirm.
			chip.SetUpgradesSnapInfo(UpgradeType.Karma, 7);
			string lab = play.Run("click chipDialogBtn", "dump UICoinLabReferences");
			Assert.Equal(cUI.UI.coinLab, cUI.activeId);
			Assert.Contains("tab_karma", lab);
			Assert.Contains("karma_slot_set0", lab);

			// Closing goes back through the quest map to the quest card the dialog was on.
			play.Run("click UICoinLabReferences/closeBtn", "wait 0.1");
			// The active UI is read only after the 0.1-second wait, by which time the return
			// through the quest map has run.
			Assert.Equal(cUI.UI.questCard, cUI.activeId);
		}
	}
}

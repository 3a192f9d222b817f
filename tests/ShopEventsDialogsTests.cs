/*
 * Covers the free shop's video rewards, the event reward bank and sale offers, the queue of HUD
 * dialogs, and achievements handled on the leaderboard tick. StartReturningPlayer begins from
 * saved prefs written as a JSON fragment, past the tutorial at quest card 3 and level 3, and each
 * test appends its own keys to it. UnixNow turns a number of seconds ago into the timestamp the
 * last-played key holds. Outside conditions are switched through process state: the
 * ADS_VIDEO_AVAILABLE environment variable, Application.internetReachability, and fields of
 * cEventsManager and cHudDialogs set directly.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The free shop and video rewards, events, queued HUD dialogs, achievements.</summary>
public class ShopEventsDialogsTests
{
	// A player past the tutorial (which holds back the welcome back dialog and the HUD's event buttons), with these prefs.
	static Play StartReturningPlayer(string prefs)
	{
		// Callers append further keys, each starting with a comma, or pass an empty string.
		return new Play().StartSaved("\"MPK_IS_TUTORIAL_COMPLETED\":\"true\",\"MPK_CURRENT_QUEST_CARD\":3,\"MPK_LEVEL_COUNT\":3" + prefs);
	}

	static int UnixNow(double secondsAgo)
	{
		// The local time minus the given seconds, in the Unix seconds the prefs store; 2 * 86400
		// gives two days ago.
		return cUtils.ConvertFromTimeToUnix(DateTime.Now.AddSeconds(-secondsAgo));
	}

	[Fact]
	public void FreeShopVideoPaysItsRewardOrTellsThereIsNone()
	{
		// The variable is read first and restored in finally, so the unavailable-ads case below
		// does not carry over to other tests in the process; a null value removes it again.
		string setting = Environment.GetEnvironmentVariable("ADS_VIDEO_AVAILABLE");
		try
		{
			using (Play play = new Play().Start())
			{
				int coins = cMasterPrefs.Instance.Coins;
				Assert.Contains("lblCoins [label \"" + coins + "\"]", play.Run("click shopBtn", "dump UIReferences/uiShop"));

				// A dump with no name covers the whole scene, so both the shop's coin label and
				// the reward's coinsCount are found in it.
				string shown = play.Run("click watchVideo", "dump");
				Assert.Equal(coins + cFreeShop.kVideoSeenCoinsReward, cMasterPrefs.Instance.Coins);
				Assert.Contains("lblCoins [label \"" + cMasterPrefs.Instance.Coins + "\"]", shown);
				Assert.Contains("coinsCount [label \"" + cFreeShop.kVideoSeenCoinsReward + "\"]", shown);

				int bucks = cMasterPrefs.Instance.Dollars;
				play.Run("click watchVideoBucks");
				Assert.Equal(bucks + cFreeShop.kVideoSeenBucksReward, cMasterPrefs.Instance.Dollars);

				// A value of 0 makes no video available: watchVideo then opens the
				// ads-not-available dialog and pays nothing.
				Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", "0");
				coins = cMasterPrefs.Instance.Coins;
				Assert.Contains("adsNotAvailableClose", play.Run("click watchVideo", "dump permanentUI"));
				Assert.Equal(coins, cMasterPrefs.Instance.Coins);
				Assert.DoesNotContain("FreeShopAdsNotAvailableDlgGrp", play.Run("click adsNotAvailableClose", "dump permanentUI"));
				// Back on the HUD, the coin label shows the unchanged count.
				Assert.Contains("coinText [label \"" + coins + "\"]", play.Run("click shopClose", "dump UIReferences"));
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("ADS_VIDEO_AVAILABLE", setting);
		}
	}

	[Fact]
	public void AFailedRewardPaysNothingAndSaysSo()
	{
		using (Play play = new Play().Start())
		{
			play.Run("click shopBtn");
			int coins = cMasterPrefs.Instance.Coins;
			// The ad SDK's answer when the reward of a watched video could not be given.
			GameObject.Find(mmAdsManager.ListenerName).SendMessage("RewardFailed");
			// The failed reward opens the same ads-not-available dialog as a missing video, as the
			// current dialog id and the unchanged coins confirm.
			Assert.Contains("adsNotAvailableClose", play.Run("dump permanentUI"));
			Assert.Equal(mHudDialogs.DialogId.rewardNotAvailable, cHudDialogs.currentDialogId);
			Assert.Equal(coins, cMasterPrefs.Instance.Coins);
		}
	}

	[Fact]
	public void TodayHasNoEventAndTheEventRewardBankPaysItsDraw()
	{
		using (Play play = StartReturningPlayer(",\"MPK_SHOULD_SHOW_EVENT_BTN\":\"true\""))
		{
			// The events' windows are the code's own dates (2015); today lies outside them all.
			Assert.Equal(EventTypes.None, cEventsManager.eventType);
			string hud = play.Run("dump UIMainHudReferences");
			Assert.DoesNotContain("freeCupidBtn", hud);
			Assert.DoesNotContain("specialOfferBtn", hud);
			Assert.False(cMasterPrefs.Instance.ShouldShowEventRewardBtn);

			// Inside the science event, after an event prize: the HUD's next refresh (a drop) shows the reward button.
			cEventsManager.eventType = EventTypes.Science;
			// Both flags are set by hand, so the HUD only shows the button once something
			// refreshes it.
			cMasterPrefs.Instance.ShouldShowEventRewardBtn = true;
			Assert.Contains("icon [sprite ScienceEventBtn]", play.Run("tap 0 200", "dump UIMainHudReferences"));

			string bank = play.Run("click freeCupidBtn", "dump UIHudDialogReferences");
			Assert.Contains("scienceEventRewardDialog", bank);
			Assert.Contains("goldBarsBtn", bank);
			// Before a draw only the choices show, with no ok button.
			Assert.DoesNotContain("okBtn", bank);

			int goldBars = cMasterPrefs.Instance.GoldBars;
			string drawn = play.Run("click scienceEventRewardDialog/rewardSelectUI/goldBarsBtn", "dump UIHudDialogReferences");
			// The draw is measured as the change in the gold bars; it must be 10 or 20, and the
			// dialog shows the goldBarReward object for that amount.
			int won = cMasterPrefs.Instance.GoldBars - goldBars;
			Assert.True(won == 10 || won == 20);
			Assert.Contains("goldBarReward" + won, drawn);
			// After the draw the other choice, coins, is gone.
			Assert.DoesNotContain("coinsBtn", drawn);

			Assert.DoesNotContain("scienceEventRewardDialog", play.Run("click scienceEventRewardDialog/okBtn", "dump UIHudDialogReferences"));
			// The ok button frees the dialog queue, and the reward button has left the HUD.
			Assert.False(cHudDialogs.dialogBusy);
			Assert.DoesNotContain("freeCupidBtn", play.Run("dump UIMainHudReferences"));

			// During an event sale the HUD's two sale offers (shown by UpdateSaleState) open their dialogs, which close again.
			foreach (string offer in new[] { "bumberSaleOffer", "UIMainHudReferences/specialSaleOffer" })
				Engine.FindAny(offer).SetActive(true);
			// The offer object's name is spelled bumber and the dialog's bumper; both are matched
			// as they stand.
			Assert.Contains("bumperSaleOffer", play.Run("click bumberSaleOffer", "dump UIHudDialogReferences"));
			Assert.DoesNotContain("bumperSaleOffer", play.Run("click bumperSaleClose", "dump UIHudDialogReferences"));
			Assert.Contains("specialSaleOffer", play.Run("click UIMainHudReferences/specialSaleOffer", "dump UIHudDialogReferences"));
			Assert.DoesNotContain("specialSaleOffer", play.Run("click specialSaleClose", "dump UIHudDialogReferences"));
			Assert.False(cHudDialogs.dialogBusy);
		}
	}

	[Fact]
	public void WelcomeBackAndExitGameOpenInTurnAndYesEndsTheGame()
	{
		// Ten coins, no spin tokens and a last play two days ago.
		using (Play play = StartReturningPlayer(",\"MPK_COINS_COUNT\":10,\"MPK_SPIN_TOKEN_COUNT\":0,\"MPK_LAST_TIME_PLAYED_TIME_STAMP\":" + UnixNow(2 * 86400)))
		{
			// Two days away at level 3: the coins regenerated up to the regen cap, and a spin token for the new day.
			int cap = gEconomy.levels[3].regenMax;
			Assert.Equal(cap, cMasterPrefs.Instance.Coins);
			Assert.Equal(1, cMasterPrefs.Instance.SpinTokens);
			string welcome = play.Run("dump UIHudDialogReferences");
			// The earned coins are the regenerated amount: the cap minus the 10 saved coins.
			Assert.Contains("earnedCoins [label \"" + (cap - 10) + "\"]", welcome);
			Assert.Contains("spinCountLbl [label \" X 1\"]", welcome);

			// Asked for while the welcome back dialog is open, the exit dialog waits for it to close.
			Assert.DoesNotContain("exitGameDlgGroup", play.Run("click backKey", "dump UIHudDialogReferences"));
			// Closing the welcome back dialog lets the waiting exit dialog open.
			string exit = play.Run("click welcomeBackClose", "dump UIHudDialogReferences");
			Assert.DoesNotContain("welcomeDialogGroup", exit);
			Assert.Contains("exitGameDlgGroup", exit);
			string closed = play.Run("click exitGameNo", "dump UIHudDialogReferences");
			Assert.DoesNotContain("exitGameDlgGroup", closed);
			// Once no dialog is open, the dialog blocker is gone too.
			Assert.DoesNotContain("dialogBlocker", closed);

			// The output of the two clicks reports the quit, and Engine.HasQuit records it.
			Assert.Contains("quit", play.Run("click backKey", "click exitGameYes"));
			Assert.True(Engine.HasQuit);
		}
	}

	[Fact]
	public void DialogsWaitForTheHudAndTheQueueKeepsItsOrder()
	{
		using (Play play = StartReturningPlayer(",\"MPK_LAST_TIME_PLAYED_TIME_STAMP\":" + UnixNow(0)))
		{
			// Back at once: no welcome back dialog.
			Assert.False(cHudDialogs.dialogBusy);

			// Asked for while the shop is up, the level-up and zombie dialogs wait for the HUD; a cancelled type is dropped.
			play.Run("click shopBtn");
			// Level-up 3, then zombie, then level-up 4 are queued while the shop is up, and none
			// of them shows.
			cHudDialogs.ShowLevelUpDialog(3);
			cHudDialogs.ShowZombieDialog();
			cHudDialogs.ShowLevelUpDialog(4);
			Assert.DoesNotContain("dlgZombieGroup", play.Run("dump UIHudDialogReferences"));
			// Cancelling the level-up type drops both queued level-ups, so only the zombie dialog
			// opens when the shop closes.
			cHudDialogs.CancelDialogType(mHudDialogs.DialogId.levelUp);
			Assert.Contains("dlgZombieGroup", play.Run("click shopClose", "dump UIHudDialogReferences"));
			string closed = play.Run("click zombieClose", "dump UIHudDialogReferences");
			Assert.DoesNotContain("dlgZombieGroup", closed);
			Assert.DoesNotContain("dlgLevelUpGroup", closed);
			// After the zombie dialog nothing follows: the queue is empty and no dialog is
			// current.
			Assert.Equal(mHudDialogs.DialogId.none, cHudDialogs.currentDialogId);
		}
	}

	[Fact]
	public void ACoinScoreGoalUnlocksItsAchievementAndTheTickProcessesIt()
	{
		// A coin score of 249 is one short of 250; one drop and its return reach 250, the
		// PennyPinching goal.
		using (Play play = StartReturningPlayer(",\"MPK_COINS_COUNT\":100,\"MPK_COIN_SCORE\":249"))
		{
			play.Run("tap 0 200", "wait 5");
			Assert.Equal(250, cMasterPrefs.Instance.CoinScore);
			// Right after the drop the stored status still reads Locked; only the leaderboard tick
			// moves it to Processed.
			Assert.Equal((int)gSimulation.achivementStatus.Locked, cMasterPrefs.Instance.GetAchievement((int)gSimulation.Achivements.PennyPinching));

			play.Run("wait " + gSimulation.leaderboardTick);
			Assert.Equal((int)gSimulation.achivementStatus.Processed, cMasterPrefs.Instance.GetAchievement((int)gSimulation.Achivements.PennyPinching));
			// The next goal, PennyPincher, stays Locked.
			Assert.Equal((int)gSimulation.achivementStatus.Locked, cMasterPrefs.Instance.GetAchievement((int)gSimulation.Achivements.PennyPincher));
			Assert.False(cLeaderboards.submitAchievementInProgress);
			// A quit and restart keep the Processed status, so it is saved.
			play.Run("quit");
			play.Start();
			Assert.Equal((int)gSimulation.achivementStatus.Processed, cMasterPrefs.Instance.GetAchievement((int)gSimulation.Achivements.PennyPinching));
		}
	}

	[Fact]
	public void WithNoConnectionTheTickSubmitsNothing()
	{
		using (Play play = StartReturningPlayer(""))
		{
			// SellSell is marked Unlocked directly, so only the tick decides whether it is
			// submitted.
			cMasterPrefs.Instance.SetAchievement((int)gSimulation.Achivements.SellSell, (int)gSimulation.achivementStatus.Unlocked);
			Application.internetReachability = NetworkReachability.NotReachable;
			// With no network, a full tick plus one second leaves the status at Unlocked.
			play.Run("wait " + (gSimulation.leaderboardTick + 1));
			Assert.Equal((int)gSimulation.achivementStatus.Unlocked, cMasterPrefs.Instance.GetAchievement((int)gSimulation.Achivements.SellSell));

			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			// Once reachable, the next tick processes it.
			play.Run("wait " + (gSimulation.leaderboardTick + 1));
			Assert.Equal((int)gSimulation.achivementStatus.Processed, cMasterPrefs.Instance.GetAchievement((int)gSimulation.Achivements.SellSell));
		}
	}
}

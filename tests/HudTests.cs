/*
 * Plays the main table from a new player's start, reading the HUD dump for coins, limiter, regen
 * and XP after taps and waits, and checking the limiter buzz, the need-coins dialog, the level-up
 * dialog with its rewards, and the tutorial's steps. A tap at 0 200 drops one coin, and the wait
 * command advances game time so dropped coins reach the pouch and counters run down. Tests write
 * cMasterPrefs values between commands, such as an empty wallet or XP one short of a level, to
 * reach a state without playing up to it.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The start and the HUD, dropping coins (with the tutorial's first steps), level up.</summary>
public class HudTests
{
	// What a reward of the level-up dialog adds to.
	static int Held(mlevelupReward reward)
	{
		// Token, coin and potion rewards read their prefs; every other type counts as a chip and
		// reads that chip's upgrade level, so one function can sample any reward before and after.
		switch (reward.rewardType)
		{
			case mlevelupReward.RewardType.token: return cMasterPrefs.Instance.SpinTokens;
			case mlevelupReward.RewardType.coins25: return cMasterPrefs.Instance.Coins;
			case mlevelupReward.RewardType.potion: return cMasterPrefs.Instance.InstantKarmaCount;
			default: return cUpgradesData.GetUpgradeLevel(UpgradeType.Chip, reward.chipId);
		}
	}

	[Fact]
	public void NewPlayerDropsCoinsRegensEmptiesTheWalletLevelsUpAndComesBack()
	{
		using (Play play = new Play().Start())
		{
			string hud = play.Run("dump UIReferences");
			Assert.Contains("coinText [label \"50\"]", hud);
			Assert.Contains("limiter5", hud);
			Assert.Contains("tapHere", hud);
			Assert.DoesNotContain("dlgNeedCoinsGroup", play.Run("dump UIHudDialogReferences"));

			// Three drops: 50 - 3 = 47 coins, the limiter falls from 5 to 2, and the first tap
			// replaces the tap-here hand with tutorialTapAgain.
			hud = play.Run("tap 0 200", "tap 0 200", "tap 0 200", "dump UIMainHudReferences");
			Assert.Contains("coinText [label \"47\"]", hud);
			Assert.Contains("limiter2", hud);
			Assert.DoesNotContain("limiter3", hud);
			Assert.DoesNotContain("tapHere", hud);
			Assert.Contains("tutorialTapAgain", hud);

			// The coins reach the pouch: each gives back a coin and one XP; the limiter refills.
			hud = play.Run("wait 4", "dump UIMainHudReferences");
			// After 4 seconds the three coins are back (47 + 3 = 50), the limiter is full, three
			// XP show as a 0.15 fill, and the regen counter reads 26, four seconds into a
			// 30-second period.
			Assert.Contains("coinText [label \"50\"]", hud);
			Assert.Contains("limiter5", hud);
			Assert.Contains("xpFill [sprite  fill 0.15]", hud);
			Assert.Contains("regenText [label \"00:26\"]", hud);

			// The regen counter runs out below the cap: one coin and its +1.
			cMasterPrefs.Instance.Coins = 40;
			// Forty is below the cap, so the remaining 26 seconds add one coin (41) and restart
			// the counter at 30.
			hud = play.Run("wait 26", "dump UIMainHudReferences");
			Assert.Contains("coinText [label \"41\"]", hud);
			Assert.Contains("regenText [label \"00:30\"]", hud);
			// The newline after plusOne keeps this check from matching plusOneMax.
			Assert.Contains("plusOne" + Environment.NewLine, hud);

			cMasterPrefs.Instance.Coins = 0;
			// With no coins and a full limiter, the next tap opens the need-coins dialog.
			Assert.Contains("dlgNeedCoinsGroup", play.Run("tap 0 200", "dump UIHudDialogReferences"));
			// While the dialog's blocker is up a tap reaches no table.
			cMasterPrefs.Instance.Coins = 5;
			// The tap is refused by the blocker, so the five coins stay untouched.
			Assert.Contains("refused: dialogBlocker", play.Run("tap 0 200"));
			Assert.Equal(5, cMasterPrefs.Instance.Coins);
			Assert.DoesNotContain("dlgNeedCoinsGroup", play.Run("click needCoinsClose", "dump UIHudDialogReferences"));

			// Ten coins and 19 XP: one drop returns a coin and an XP, which reaches level 2 within
			// the 3-second wait.
			cMasterPrefs.Instance.Coins = 10;
			cMasterPrefs.Instance.XP = 19;
			play.Run("tap 0 200", "wait 3");
			Assert.Contains("levelText [label \"2\"]", play.Run("dump UIMainHudReferences"));
			// The level-up dialog is not up yet; another 1.5 seconds bring it.
			Assert.DoesNotContain("dlgLevelUpGroup", play.Run("dump UIHudDialogReferences"));
			string dialog = play.Run("wait 1.5", "dump dlgLevelUpGroup");
			Assert.Contains("lblLevel [label \"2\"]", dialog);
			Assert.Contains("offlineRegen [label \"01:58\"]", dialog);
			Assert.Contains("regenMax [label \"52\"]", dialog);
			// The icon name is built from the second reward's chipId, so the check holds whichever
			// chip the table gives.
			Assert.Contains("reward2Chip [sprite img_icon_coin_" + gSimulation.levelupRewards[1].chipId + "]", dialog);

			// The array is copied before the close so the types compared afterwards are the ones
			// shown, whatever happens to the game's array.
			mlevelupReward[] rewards = (mlevelupReward[])gSimulation.levelupRewards.Clone();
			int[] before = Array.ConvertAll(rewards, Held);
			Assert.DoesNotContain("dlgLevelUpGroup", play.Run("click levelUpClose", "dump UIHudDialogReferences"));
			// Only the first two rewards are checked: a coins25 reward adds 25, any other type
			// adds 1.
			for (int i = 0; i < 2; i++)
				Assert.Equal(before[i] + (rewards[i].rewardType == mlevelupReward.RewardType.coins25 ? 25 : 1), Held(rewards[i]));
			// The chip level after collecting must be the same after the quit and restart below,
			// so the reward is saved.
			int chipLevel = Held(rewards[1]);

			play.Run("quit");
			play.Start();
			Assert.Contains("levelText [label \"2\"]", play.Run("dump UIMainHudReferences"));
			Assert.Equal(chipLevel, Held(rewards[1]));
		}
	}

	[Fact]
	public void AtTheRegenCapOnlyTheMaxFloatPlays()
	{
		using (Play play = new Play().Start())
		{
			// With the starting 50 coins at the cap, a full 30-second period adds no coin and
			// plays only the max float.
			string hud = play.Run("wait 30", "dump UIMainHudReferences");
			Assert.Contains("coinText [label \"50\"]", hud);
			Assert.Contains("plusOneMax", hud);
			Assert.DoesNotContain("plusOne" + Environment.NewLine, hud);
		}
	}

	[Fact]
	public void AnEmptyLimiterBuzzesAndAnEmptyWalletAsksForCoinsOnlyWithAFullLimiter()
	{
		using (Play play = new Play().Start())
		{
			// Clearing the list first lets the check see only the sounds these taps cause.
			cAudio.playedSounds.Clear();
			// Five taps empty the limiter silently; the sixth is refused with a buzz and spends
			// nothing, leaving 50 - 5 = 45.
			play.Run("tap 0 200", "tap 0 200", "tap 0 200", "tap 0 200", "tap 0 200");
			Assert.Empty(cAudio.playedSounds);
			play.Run("tap 0 200");
			Assert.Equal(45, cMasterPrefs.Instance.Coins);
			Assert.Equal(new[] { cAudio.Sound.limiterBuzz }, cAudio.playedSounds);

			cMasterPrefs.Instance.Coins = 0;
			play.Run("wait 0.6", "tap 0 200");
			// A tap with no coins 0.6 seconds into the refill finds the limiter at 1, not full, so
			// no dialog opens.
			Assert.Equal(1, gSimulation.limiterCount);
			Assert.DoesNotContain("dlgNeedCoinsGroup", play.Run("dump UIHudDialogReferences"));
			play.Run("wait 4");
			// Coins are zeroed again because the 4-second wait lets the earlier drops return to
			// the pouch.
			cMasterPrefs.Instance.Coins = 0;
			Assert.Contains("dlgNeedCoinsGroup", play.Run("tap 0 200", "dump UIHudDialogReferences"));
			// With the limiter refilled to 5 the empty wallet now opens the dialog.
			Assert.Equal(5, gSimulation.limiterCount);
			// Its buy button closes it and opens the shop.
			Assert.DoesNotContain("dlgNeedCoinsGroup", play.Run("click needCoinsShop", "dump UIHudDialogReferences"));
			Assert.Equal(cUI.UI.shop, cUI.activeId);
		}
	}

	[Fact]
	public void ALevelUpDuringAnOpenDialogWaitsForItsClose()
	{
		using (Play play = new Play().Start())
		{
			// Nineteen XP make the first drop's return a level-up; the wallet is then emptied so
			// the second tap opens the need-coins dialog before the level-up arrives during the
			// 4-second wait.
			cMasterPrefs.Instance.XP = 19;
			play.Run("tap 0 200");
			cMasterPrefs.Instance.Coins = 0;
			play.Run("wait 0.6", "tap 0 200", "wait 4");
			Assert.Equal(2, cMasterPrefs.Instance.Level);
			string dialogs = play.Run("dump UIHudDialogReferences");
			Assert.Contains("dlgNeedCoinsGroup", dialogs);
			Assert.DoesNotContain("dlgLevelUpGroup", dialogs);
			// Closing the need-coins dialog lets the held level-up dialog open, showing level 2.
			dialogs = play.Run("click needCoinsClose", "dump UIHudDialogReferences");
			Assert.DoesNotContain("dlgNeedCoinsGroup", dialogs);
			Assert.Contains("lblLevel [label \"2\"]", dialogs);
		}
	}

	[Fact]
	public void TheTutorialHandsWaitForThePrizeAndACompletedTutorialShowsNone()
	{
		using (Play play = new Play().Start())
		{
			play.Run("tap 0 200", "tap 0 200");
			// Two taps reach the TapHereAgain step.
			Assert.Equal(cTutorial.TutorialSteps.TapHereAgain, cTutorial.tutorialStep);
			Assert.Contains("tutorialTapAgain", play.Run("dump UIMainHudReferences"));
			// Two more coins in the pouch fill the prize bar (80% full for a new player): its prize drops.
			play.Run("tap 0 200", "tap 0 200", "wait 4");
			Assert.True(cTutorial.isPrizeSpawned);
			// The first drop after the prize moves the tutorial on to SelectPowerUp and hides the
			// tap-again hand.
			string hud = play.Run("tap 0 200", "dump UIMainHudReferences");
			Assert.Equal(cTutorial.TutorialSteps.SelectPowerUp, cTutorial.tutorialStep);
			Assert.DoesNotContain("tutorialTapAgain", hud);
		}
		using (Play play = new Play())
		{
			// A second game starts from saved prefs with the tutorial done: a tap spends one of
			// the seeded coins and shows no hand.
			play.StartSaved("\"MPK_IS_TUTORIAL_COMPLETED\":\"true\"");
			string hud = play.Run("tap 0 200", "dump UIMainHudReferences");
			Assert.Contains("coinText [label \"" + (gPlayer.data.coins - 1) + "\"]", hud);
			Assert.DoesNotContain("tutorialTapAgain", hud);
		}
	}
}

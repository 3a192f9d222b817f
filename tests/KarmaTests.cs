using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Karma and instant karma, and the upcoming prize.</summary>
public class KarmaTests
{
	static string[] Taps(int count)
	{
		return Enumerable.Range(0, count).SelectMany(i => new[] { "tap 0 200", "wait 0.5" }).ToArray();
	}

	static void SetNextPrize(int prizeId, int color)
	{
		mNextPrize prize = new mNextPrize();
		prize.prizeId = prizeId;
		prize.prizeColor = color;
		cMasterPrefs.Instance.SetNextPrize(cMasterPrefs.Instance.TableId, prize);
	}

	[Fact]
	public void TheLitMeterUsesItsPowerAndAPotionPowerSpendsAFreeTryOrAPotion()
	{
		using (Play play = new Play().Start())
		{
			// A new player drops coins until the next-prize bar drops its prize; the tutorial then lights the karma button.
			play.Run(Taps(11));
			Assert.Contains("type_img [sprite Coin_quake]", play.Run("dump UIMainHudReferences"));

			// Its tap starts the coin quake for nothing and empties the meter, which ends the tutorial step.
			string hud = play.Run("click karmaBtn", "dump UIMainHudReferences");
			Assert.True(cTable.isCoinQuakeEgyptOn());
			Assert.Equal(0f, cTableCurrentKarmas.GetKarmaFillForCurrentTable());
			Assert.DoesNotContain("karmaBtn", hud);
			Assert.Equal(cTutorial.TutorialSteps.SelectQuest, cTutorial.tutorialStep);
			Assert.Equal(4, cMasterPrefs.Instance.InstantKarmaFreeTries);
			Assert.Equal(0, cMasterPrefs.Instance.InstantKarmaCount);

			// While the coin quake runs a lit meter's tap does nothing.
			cTableCurrentKarmas.SetKarmaFillForCurrentTable(100f);
			cHud.UpdateKarmaFill(false);
			play.Run("click karmaBtn", "wait 5");
			Assert.Equal(100f, cTableCurrentKarmas.GetKarmaFillForCurrentTable());
			Assert.False(cTable.isCoinQuakeEgyptOn());

			string dialog = play.Run("click karmaPotionBtn", "dump instantKarmaDialogGroup");
			Assert.Contains("freeInstantKarmaCount [label \"4\"]", dialog);
			Assert.Contains("instantKarmaBuyBtn", dialog);
			Assert.Contains("  instantKarmaCannonBtn\n    BG [sprite ]\n      Background [sprite ]\n    FreeTry\n", dialog);

			// The coin quake is unlocked, so it needs a potion, and there is none.
			Assert.Contains("needPotionDlgGroup", play.Run("click instantCoinQuakeBtn", "dump UIHudDialogReferences"));
			play.Run("click needPotionDlgGroup/closeBtn");
			Assert.Equal(4, cMasterPrefs.Instance.InstantKarmaFreeTries);

			// The gum balls are locked: a free try starts the pigmy ambush, and the meter empties.
			play.Run("click instantKarmaCannonBtn");
			Assert.Equal(3, cMasterPrefs.Instance.InstantKarmaFreeTries);
			Assert.True(cTable.isPigmyAmbushActive());
			Assert.Equal(0f, cTableCurrentKarmas.GetKarmaFillForCurrentTable());
			string screen = play.Run("wait 1", "dump");
			Assert.DoesNotContain("instantKarmaDialogGroup", screen);
			Assert.DoesNotContain("MainMenuDialog", screen);
			Assert.Contains("umbrella0(Clone)", screen);

			// A potion buys the coin quake from the potion button; it runs its time and ends.
			cMasterPrefs.Instance.InstantKarmaCount = 1;
			play.Run("click karmaPotionBtn", "click instantCoinQuakeBtn");
			Assert.Equal(0, cMasterPrefs.Instance.InstantKarmaCount);
			Assert.True(cTable.isCoinQuakeEgyptOn());
			Assert.Contains("karmaPotionBtnCount [label \"0\"]", play.Run("dump UIMainHudReferences"));
			play.Run("wait 10");
			Assert.False(cTable.isCoinQuakeEgyptOn());
			Assert.False(cTable.isPigmyAmbushActive());

			// The gum balls' one free try is used: the still locked power now opens the locked dialog and spends nothing.
			Assert.Contains("instantKarmaPowerLockedDialogGroup", play.Run("click karmaPotionBtn", "click instantKarmaCannonBtn", "dump UIHudDialogReferences"));
			Assert.Equal(3, cMasterPrefs.Instance.InstantKarmaFreeTries);
		}
	}

	[Fact]
	public void KarmaCoinsFillTheMeterToItsNeon()
	{
		using (Play play = new Play().Start())
		{
			cMasterPrefs.Instance.IsTutorialCompleted = true;
			cTableCurrentKarmas.SetKarmaFillForCurrentTable(95f);
			play.Run("wait 0.1");
			Assert.DoesNotContain("karmaNeon", play.Run("dump UIMainHudReferences"));

			// Every fifth coin in the pouch is a karma coin worth 5: the meter is full, glows and lights its neon.
			string hud = play.Run(Taps(5).Concat(new[] { "wait 4", "dump UIMainHudReferences" }).ToArray());
			Assert.Equal(100f, cTableCurrentKarmas.GetKarmaFillForCurrentTable());
			Assert.Contains("karmaFill3Obj [sprite  fill 0.9]", hud);
			Assert.Contains("karmaBg\n    pfx_karma_glow(Clone)", hud);
			Assert.Contains("karmaNeon", hud);
			Assert.Contains("karmaBtn", hud);
		}
	}

	[Fact]
	public void ALockedPowerWithoutItsFreeTryOrARunningPowerSpendsNothing()
	{
		using (Play play = new Play().Start())
		{
			cMasterPrefs.Instance.InstantKarmaFreeTryGumBall = true;
			cMasterPrefs.Instance.InstantKarmaCount = 2;
			string dialogs = play.Run("click karmaPotionBtn", "click instantKarmaCannonBtn", "dump UIHudDialogReferences");
			Assert.Contains("instantKarmaPowerLockedDialogGroup", dialogs);
			Assert.Equal(2, cMasterPrefs.Instance.InstantKarmaCount);
			Assert.Equal(4, cMasterPrefs.Instance.InstantKarmaFreeTries);
			Assert.False(cTable.isPigmyAmbushActive());
			dialogs = play.Run("click instantKarmaPowerLockedDialogGroup/closeBtn", "dump UIHudDialogReferences");
			Assert.DoesNotContain("instantKarmaPowerLockedDialogGroup", dialogs);
			Assert.Equal(mHudDialogs.DialogId.intantKarmaDialog, cHudDialogs.currentDialogId);

			// The coin quake costs a potion once; while it runs, choosing it again spends nothing and the dialog stays.
			play.Run("click instantCoinQuakeBtn", "click karmaPotionBtn", "click instantCoinQuakeBtn");
			Assert.Equal(1, cMasterPrefs.Instance.InstantKarmaCount);
			Assert.Equal(4, cMasterPrefs.Instance.InstantKarmaFreeTries);
			Assert.Contains("instantKarmaDialogGroup", play.Run("dump UIHudDialogReferences"));

			play.Run("click instantKarmaDialogGroup/closeBtn");
			Assert.False(cHudDialogs.dialogBusy);
			Assert.DoesNotContain("instantKarmaDialogGroup", play.Run("dump UIHudDialogReferences"));
		}
	}

	[Fact]
	public void ThePowersRunTheirPropsOnTheTableAndEndWithTheirTime()
	{
		using (Play play = new Play().Start())
		{
			// Candy walls slide in from both sides, researched one level up; the monkey walks up and throws coconuts; the spirit
			// call pushes harder.
			cUpgradesData.IncrementUpgradeLevel(UpgradeType.Karma, KarmaType.CandyWalls);
			play.Run("click karmaPotionBtn", "click instantKarmaShieldBtn", "click karmaPotionBtn", "click instantKarmaDozerBtn",
				"click karmaPotionBtn", "click instantTornadoBtn", "wait 2");
			Assert.Equal(1, cMasterPrefs.Instance.InstantKarmaFreeTries);
			Assert.Equal(-2.5f, Engine.FindAny("JungleFence/wallLeft").transform.position.x, 1);
			Assert.Equal(2.5f, Engine.FindAny("JungleFence/wallRight").transform.position.x, 1);
			Assert.True(Engine.FindAny("AngryMonkey").transform.position.z >= 5f);
			Assert.Contains("cannonMissile(Clone)", play.Run("dump"));
			Assert.Equal(3f, cTable.GetPushFactor());

			// Each lasts what its lab level gives: the monkey 10 seconds, the spirit call 8, the walls at level 1 12.
			string table = play.Run("wait 9", "dump");
			Assert.DoesNotContain("AngryMonkey", table);
			Assert.Contains("JungleFence", table);
			table = play.Run("wait 2", "dump");
			Assert.DoesNotContain("JungleFence", table);
			Assert.DoesNotContain("cannonMissile(Clone)", table);
			Assert.Equal(1f, cTable.GetPushFactor());
		}
	}

	[Fact]
	public void TheMonkeyThrowsItsPowerValueOfCoconutsThenWalksBack()
	{
		using (Play play = new Play().Start())
		{
			MonkeyCoconutAnimation.powerValue = 1;
			try
			{
				// One throw at the monkey's first pose, then it turns back without a second throw and walks home.
				play.Run("click karmaPotionBtn", "click instantKarmaDozerBtn", "wait 3");
				Assert.True(Engine.FindAny("AngryMonkey").transform.position.z < 5f);
			}
			finally
			{
				MonkeyCoconutAnimation.powerValue = 10;
			}
		}
	}

	[Fact]
	public void TheFullBarDropsAPrizeAndTheDialogChangesTheNextOneForBucks()
	{
		using (Play play = new Play().Start())
		{
			// A new player's bar starts at 80%: four coins in the pouch fill it, a prize drops and the bar starts again.
			play.Run(Taps(5));
			string hud = play.Run("wait 2.5", "dump UIMainHudReferences");
			Assert.Contains("prizeDropperFill [sprite  fill 0.05]", hud);
			Assert.Contains("prize_1_0", play.Run("dump jungleTable"));

			// The tutorial's next prize is the one quest card 1 needs; a prize it does not need can be changed for 3 bucks.
			SetNextPrize(2, 1);
			string dialog = play.Run("click upcomingPrizeBtn", "dump changeUpcomingPrizeDlg");
			Assert.Contains("usersBucks [label \"10\"]", dialog);
			Assert.Contains("topNonQuestPrizeSprite [sprite prize_jungle_2_1]", dialog);
			play.Run("click topNonQuestPrizeBuyBtn");
			Assert.Equal(7, cMasterPrefs.Instance.Dollars);
			Assert.Contains("collider disabled", play.Run("click topNonQuestPrizeBuyBtn"));
			play.Run("wait 7");
			mNextPrize next = cNextBarPrize.GetNextPrize();
			string sprite = "[sprite prize_jungle_" + next.prizeId + "_" + next.prizeColor + "]";
			Assert.False(next.prizeId == 2 && next.prizeColor == 1);
			Assert.Contains(sprite, play.Run("dump changeUpcomingPrizeDlg"));

			// Closing returns to the HUD, whose bar now shows the chosen prize.
			hud = play.Run("click changeUpcomingPrizeDlg/closeBtn", "dump UIMainHudReferences");
			Assert.Contains("nextPrize2D " + sprite, hud);
			Assert.False(cHudDialogs.dialogBusy);
			Assert.DoesNotContain("changeUpcomingPrizeDlg", play.Run("dump UIHudDialogReferences"));

			// Without enough bucks nothing changes; the not-enough dialog says what is missing and leads to the shop.
			cMasterPrefs.Instance.Dollars = 2;
			SetNextPrize(2, 1);
			string notEnough = play.Run("click upcomingPrizeBtn", "click topNonQuestPrizeBuyBtn", "dump notEnoughDlg");
			Assert.Contains("needMoreDlgTitleLabel [label \"NOT ENOUGH PARTY BUCKS\"]", notEnough);
			Assert.Contains("requiredLabel [label \"1\"]", notEnough);
			Assert.Equal(2, cMasterPrefs.Instance.Dollars);
			Assert.Equal(2, cNextBarPrize.GetNextPrize().prizeId);
			play.Run("click buyMoreBtn");
			Assert.Equal(cUI.UI.shop, cUI.activeId);
		}
	}

	[Fact]
	public void TheNeededPrizeIsFreeInTheTutorialThenCostsBucks()
	{
		using (Play play = new Play().Start())
		{
			// In the tutorial the free button makes the needed prize next and fills the bar, so closing drops it.
			SetNextPrize(2, 1);
			play.Run("click upcomingPrizeBtn", "click FreeBtn");
			Assert.Equal(1, cNextBarPrize.GetNextPrize().prizeId);
			Assert.Equal(10, cMasterPrefs.Instance.Dollars);
			play.Run("click changeUpcomingPrizeDlg/closeBtn");
			Assert.Contains("prize_1_0", play.Run("dump jungleTable"));

			// Afterwards the needed prize costs 10 bucks on quest card 1; with 9 the not-enough dialog asks for 1 more.
			SetNextPrize(2, 1);
			cMasterPrefs.Instance.Dollars = 9;
			string dialog = play.Run("click upcomingPrizeBtn", "click buyBtnGoldBarE", "dump changeUpcomingPrizeDlg");
			Assert.Contains("reqGoldBar [label \"10\"]", dialog);
			Assert.Contains("requiredLabel [label \"1\"]", dialog);
			Assert.Equal(2, cNextBarPrize.GetNextPrize().prizeId);
			cMasterPrefs.Instance.Dollars = 10;
			play.Run("click notEnoughDlg/closeBtn", "click buyBtnGoldBarE");
			Assert.Equal(0, cMasterPrefs.Instance.Dollars);
			Assert.Equal(1, cNextBarPrize.GetNextPrize().prizeId);

			// The prize flies into the box, which opens and hides; the dialog then shows the bucks left and the new prize.
			dialog = play.Run("wait 1.5", "dump changeUpcomingPrizeDlg");
			Assert.Contains("usersBucks [label \"0\"]", dialog);
			Assert.Contains("topQuestPrizeSprite [sprite prize_jungle_1_0]", dialog);
			Assert.DoesNotContain("prizeBox", dialog);
		}
	}
}

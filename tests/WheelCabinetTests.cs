/*
 * Drives a running game through a Play session: Start launches it, and each Run takes scripted
 * steps (click, wait, dump of a UI object) and returns text for the asserts to match. The using
 * block disposes the session after each test. The first test follows a new player's tutorial spin
 * of the grand wheel. The second checks where the wheel stops. The third opens the prize cabinet
 * to page between its tables and sell prizes. Asserts compare dumped labels with direct reads of
 * the game's static state.
 */
using UnityEngine;
using Xunit;

/// <summary>The grand wheel and the prize cabinet.</summary>
public class WheelCabinetTests
{
	/// <summary>
	/// Prefix joined to child names so steps reach controls under the cabinet's reference object.
	/// </summary>
	const string Cabinet = "ScenePrizeCabinet/UIPrizeCabinetReferences/";

	[Fact]
	public void NewPlayerSpinsTheWheelUntilNoTokenIsLeft()
	{
		using (Play play = new Play().Start())
		{
			// The wheel table is serialized before the spin so the later assert can find any
			// change by comparing strings.
			string slotsBefore = Newtonsoft.Json.JsonConvert.SerializeObject(gEconomy.standardWheelSlots);
			int coins = cMasterPrefs.Instance.Coins;
			Assert.Equal(1, cMasterPrefs.Instance.SpinTokens);

			// A new player's one token buys a spin that pays 50 coins; the 3.6-second wait comes
			// before the star animator shows that amount.
			play.Run("click wheelBtn", "click btnSpin", "wait 3.6");
			Assert.Contains("lblQuantity [label \"50\"]", play.Run("dump starAnimator"));
			string wheel = play.Run("wait 1", "dump UIGrandWheelReferences");
			Assert.Contains("lblSpinTokens [label \"0\"]", wheel);
			Assert.Contains("lblCoins [label \"" + (coins + 50) + "\"]", wheel);
			// The tutorial's fixed win is the spin's own: the wheel's table is as it was.
			Assert.Equal(slotsBefore, Newtonsoft.Json.JsonConvert.SerializeObject(gEconomy.standardWheelSlots));
			// A spin before the first tap leaves the tutorial where the taps go on from.
			Assert.Equal(cTutorial.TutorialSteps.TapHere, cTutorial.tutorialStep);

			// With no token left, each tap on btnSpin opens the token dialog. Cancel and ok are
			// each checked to close it.
			Assert.Contains("dlg_caption_tokens", play.Run("click btnSpin", "dump UIGrandWheelReferences"));
			Assert.DoesNotContain("dlg_caption_tokens", play.Run("click dlg_btn_cancel", "dump UIGrandWheelReferences"));
			Assert.Contains("dlg_caption_tokens", play.Run("click btnSpin", "dump UIGrandWheelReferences"));
			Assert.DoesNotContain("dlg_caption_tokens", play.Run("click dlg_tokens_ok", "dump UIGrandWheelReferences"));

			string hud = play.Run("click btnClose", "dump UIMainHudReferences");
			Assert.Equal(cUI.UI.mainMenu, cUI.activeId);
			Assert.Contains("coinText [label \"" + (coins + 50) + "\"]", hud);
			// Back on the HUD the main menu shows again, and its close button hides it.
			Assert.Contains("MainMenuDialog", play.Run("dump UIHudDialogReferences"));
			Assert.DoesNotContain("MainMenuDialog", play.Run("click menuClose", "dump UIHudDialogReferences"));
		}
	}

	[Fact]
	public void TheWheelStopsInTheDrawnWedgeAndIgnoresTapsWhileItTurns()
	{
		using (Play play = new Play().Start())
		{
			// Finishing the tutorial and granting four tokens lets the loop make four spins.
			cMasterPrefs.Instance.IsTutorialCompleted = true;
			cMasterPrefs.Instance.SpinTokens = 4;
			play.Run("click wheelBtn");
			for (int spin = 1; spin <= 4; spin++)
			{
				// The second tap lands while the wheel turns; the count must still fall by exactly
				// one per pass.
				play.Run("click btnSpin", "click btnSpin");
				Assert.Equal(4 - spin, cMasterPrefs.Instance.SpinTokens);
				mWheelSlot slot = cWheel.winningSlot;
				// Winner and stop angle are read before the 4.6-second wait lets the wheel settle.
				float planned = cWheel.spinStopAngle;
				play.Run("wait 4.6");
				// cWheel aims 7 degrees inside each edge of the wedge, which starts 8 degrees on.
				float z = cWheel.refs.imgWheelSpinner.transform.eulerAngles.z;
				// C# % keeps the sign of the dividend: z 5 and planned 358 give |-353| = 353, and
				// Min(353, 7) = 7, which passes.
				float offBy = Mathf.Abs((z - planned) % 360f);
				Assert.True(Mathf.Min(offBy, 360f - offBy) <= 7f, "stopped " + z + " for " + planned);
				// The double modulo keeps the offset in 0..360: start 40, end 70 and z 50 give
				// into 2, within the 30-degree width.
				float into = ((z - slot.startAngle - 8f) % 360f + 360f) % 360f;
				Assert.True(into <= slot.endAngle - slot.startAngle, "stopped " + z + " outside " + slot.startAngle + ".." + slot.endAngle);
			}
			// The wheel ticks about every 30 degrees of the 4 spins' turn of about 765 degrees each.
			Assert.True(System.Text.RegularExpressions.Regex.Matches(play.Log, "sound: slotTing").Count >= 4 * 20);
		}
	}

	[Fact]
	public void CabinetShowsBothTablesScrollsAndSellsPrizes()
	{
		using (Play play = new Play().Start())
		{
			// Quest card 1 asks for jungle prize 1 in yellow: that one is important.
			cPrizeData.AddPrize(1, 1, 0);
			// Arguments run table, prize, colour: table 1 is jungle, 0 ocean; colour 0 yellow, 1
			// blue, 2 red.
			cPrizeData.AddPrize(1, 2, 1);
			cPrizeData.AddPrize(0, 3, 2);
			int coins = cMasterPrefs.Instance.Coins;
			int bucks = cMasterPrefs.Instance.Dollars;

			string open = play.Run("click prizeCabinetBtn", "wait 0.1", "dump " + Cabinet + "slots2", "dump " + Cabinet + "Vodooslots1", "dump " + Cabinet + "rightArrow");
			Assert.Contains("countRed [label \"x 1\"]", open);
			Assert.Contains("coinsLabel [label \"70\"]", open);   // ocean prize 3
			Assert.Contains("coinsLabel [label \"65\"]", open);   // jungle prize 2
			Assert.Contains("bg [sprite aero_inactive]", open);   // on the jungle table, the right arrow leads nowhere
			// No yellow prize of that ocean slot was added, so the sale is refused.
			Assert.Contains("refused", play.Run("click " + Cabinet + "slots0/btnSellYellow"));

			// Which table shows is read from the close button's icon after each arrow tap.
			Assert.Contains("icon [sprite back_button]", play.Run("click " + Cabinet + "leftArrow", "wait 0.4", "dump " + Cabinet + "closeBtn"));
			Assert.Contains("icon [sprite back_button_jungle]", play.Run("click " + Cabinet + "rightArrow", "wait 0.4", "dump " + Cabinet + "closeBtn"));

			// Selling the one blue jungle prize 2 pays its 65 coins plus 2 dollars, and a second
			// sale at zero is refused.
			string sold = play.Run("click " + Cabinet + "Vodooslots1/btnSellBlue", "wait 0.5", "dump " + Cabinet + "Vodooslots1/countBlue", "dump " + Cabinet + "coinsLabel");
			Assert.Contains("countBlue [label \"x 0\"]", sold);
			Assert.Contains("coinsLabel [label \"" + (coins + 65) + "\"]", sold);
			Assert.Equal(bucks + 2, cMasterPrefs.Instance.Dollars);
			Assert.Contains("refused", play.Run("click " + Cabinet + "Vodooslots1/btnSellBlue"));

			Assert.Contains("yesBtn", play.Run("click " + Cabinet + "Vodooslots0/btnSellYellow", "dump " + Cabinet + "sellDialog"));
			// The quest prize asks first; No keeps the count at 1, and Yes then sells it for 40.
			string kept = play.Run("click " + Cabinet + "sellDialog/noBtn", "dump " + Cabinet);
			Assert.DoesNotContain("sellDialog", kept);
			Assert.Equal(1, cPrizeData.GetCountForPrizeWithColor(1, 1, 0));
			play.Run("click " + Cabinet + "Vodooslots0/btnSellYellow", "click " + Cabinet + "sellDialog/yesBtn", "wait 0.5");
			Assert.Equal(0, cPrizeData.GetCountForPrizeWithColor(1, 1, 0));
			Assert.Equal(coins + 65 + 40, cMasterPrefs.Instance.Coins);

			// The HUD shows both sales together: 65 + 40 = 105.
			string hud = play.Run("click " + Cabinet + "closeBtn", "dump UIMainHudReferences/coinText");
			Assert.Equal(cUI.UI.mainMenu, cUI.activeId);
			Assert.Contains("coinText [label \"" + (coins + 105) + "\"]", hud);
			Assert.Null(GameObject.Find("ScenePrizeCabinet"));
		}
	}
}

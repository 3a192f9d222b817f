/*
 * Checks what carries over a restart: saved prefs, the coins and prize lying on the table, the
 * first-run seeding from gPlayer.data, the prefs' JSON exchange with the server and its error
 * strings, and the log cXTester writes from its test asset. Play.Start begins a game, a quit
 * followed by Start restarts it from the same saved state, and StartSaved begins from the given
 * prefs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>The start and saved progress, the server's JSON and cXTester.</summary>
public class StartTests
{
	[Fact]
	public void SavedStateSurvivesARestart()
	{
		using (Play play = new Play().Start())
		{
			Assert.Contains("coinText [label \"" + gPlayer.data.coins + "\"]", play.Run("dump"));
			cMasterPrefs.Instance.Coins = 777;
			cMasterPrefs.Instance.Level = 3;
			// Two coins and the bar's prize lie on the table at the quit.
			play.Run("tap 0 250", "tap 50 260");
			// Each tap dropped a coin, so the 777 coins are saved as 775 at the quit.
			cSpawner.SpawnPrize();
			play.Run("quit");

			play.Start();
			Assert.Equal(775, cMasterPrefs.Instance.Coins);
			string dump = play.Run("dump UIReferences");
			Assert.Contains("coinText [label \"775\"]", dump);
			Assert.Contains("levelText [label \"3\"]", dump);

			// They come back where they lay, and the pusher brings them to the pouch.
			Assert.Contains("jungleTable\n  coin\n  coin\n  prize_1_0\n", play.Run("dump jungleTable"));
			// The dump lists the table's children in order with two-space indents; after 5 seconds
			// both coins are back (775 + 2 = 777) and the prize counts as prize 1 in colour 0.
			play.Run("wait 5");
			Assert.Equal(777, cMasterPrefs.Instance.Coins);
			Assert.Equal(1, cPrizeData.GetCountForPrizeWithColor(1, 1, 0));
		}
	}

	[Fact]
	public void StartShowsTheHudFromTheSavedState()
	{
		using (Play play = new Play())
		{
			// Level 4 with 30 XP on table 1, with a saved karma fill of 50 for that table.
			play.StartSaved("\"MPK_COINS_COUNT\":321,\"MPK_LEVEL_COUNT\":4,\"MPK_XP_COUNT\":30,\"MPK_TABLE_ID\":1," +
				"\"MPK_TABLES_SELECTED_KARMA_FILLS\":\"[0.0,50.0]\"");
			string dump = play.Run("dump UIMainHudReferences");
			Assert.Contains("coinText [label \"321\"]", dump);
			Assert.Contains("levelText [label \"4\"]", dump);
			// The fill is 30 over level 4's xpToNextLevel, written with at most two decimals in
			// the invariant culture, as the dump writes it.
			Assert.Contains("xpFill [sprite  fill " + (30f / gEconomy.levels[4].xpToNextLevel).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "]", dump);
			Assert.Contains("karmaFill1Obj [sprite  fill 0.45]", dump);
			Assert.Contains("regenText [label \"00:30\"]", dump);
		}
	}

	[Fact]
	public void FirstRunSeedsOnceAndMarksTheConversion()
	{
		using (Play play = new Play().Start())
		{
			// A first run copies gPlayer.data's seed values into the prefs and marks them
			// converted, so the restart below keeps the changed bucks instead of seeding again.
			Assert.True(cMasterPrefs.Instance.HaveOldPrefsConvertedToMaster());
			Assert.Equal(gPlayer.data.coins, cMasterPrefs.Instance.Coins);
			Assert.Equal(gPlayer.data.level, cMasterPrefs.Instance.Level);
			cMasterPrefs.Instance.Dollars = 3;
			play.Run("quit");
			play.Start();
			Assert.Equal(3, cMasterPrefs.Instance.Dollars);
		}
	}

	[Fact]
	public void ServerJsonRoundTripsAndBadDataIsReported()
	{
		using (Play play = new Play().Start())
		{
			cMasterPrefs prefs = cMasterPrefs.Instance;
			prefs.Coins = 123;
			prefs.SpinTokens = 4;
			string state = prefs.GetStateJsonForServer();

			prefs.Coins = 1;
			prefs.SpinTokens = 0;
			// An empty string means success; loading the saved JSON puts back the 123 coins and 4
			// tokens.
			Assert.Equal(string.Empty, prefs.SetStateFromServerJson(state));
			Assert.Equal(123, prefs.Coins);
			Assert.Equal(4, prefs.SpinTokens);

			Dictionary<string, object> other = JsonConvert.DeserializeObject<Dictionary<string, object>>(state);
			other["MPK_USER_FB_ID"] = "someone else";
			other["MPK_COINS_COUNT"] = 5;
			// A different facebook id is refused with this message, and the coins stay at 123
			// rather than taking the 5 in that state.
			Assert.Equal("local and server facebook Ids mismatch.", prefs.SetStateFromServerJson(JsonConvert.SerializeObject(other)));
			Assert.Equal(123, prefs.Coins);

			// A state without diamonds resets them in the game as in the saved prefs.
			prefs.Diamonds = 7;
			// The state is reloaded with the diamonds key removed; both the game value and the
			// saved pref become 0, and the -5 default shows the key was written.
			Dictionary<string, object> noDiamonds = JsonConvert.DeserializeObject<Dictionary<string, object>>(state);
			noDiamonds.Remove("MPK_DIAMONDS_COUNT");
			Assert.Equal(string.Empty, prefs.SetStateFromServerJson(JsonConvert.SerializeObject(noDiamonds)));
			Assert.Equal(0, prefs.Diamonds);
			Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("MPK_DIAMONDS_COUNT", -5));

			// An empty object fails with an exception message.
			Assert.StartsWith("Exception:", prefs.SetStateFromServerJson("{}"));

			// Clearing the reports first lets the check see only this call's report.
			GameServer.badDataReports.Clear();
			// A JSON null parses to no dictionary, so this message is returned and a bad-data
			// report is filed.
			Assert.Equal("Dictionary is null after parsing server json", prefs.SetStateFromServerJson("null"));
			Assert.Contains(GameServer.badDataReports, r => r.errorCode == "ErrorServerLoadStateNull");
		}
	}

	[Fact]
	public void XTesterLogsEachLineOfItsTestAsset()
	{
		using (Play play = new Play().Start())
		{
			// A short wait lets a frame pass before the log is read.
			play.Run("wait 0.1");
			// Every line of Resources/testasset.txt beside the test binaries must appear in the
			// log after an arrow, and the log must not report missing data.
			string[] lines = System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "testasset.txt"));
			foreach (string line in lines)
				Assert.Contains("-->" + line, play.Log);
			Assert.DoesNotContain("Data not found", play.Log);
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's start, on the main scene object. Its Awake brings up the saved progress and every
/// manager and opens the HUD; its Update drives the per-frame work: leaderboards, lab research,
/// fireworks, the grand wheel, the table, the coin regen and the drop limiter. Progress is written
/// to disk when the game is paused or quit.
/// </summary>
public class gSimulation : MonoBehaviour {

	/// <summary>
	/// Achievement ids 0 to 39, as cLeaderboards scans them and cMasterPrefs stores their status.
	/// </summary>
	public enum Achivements {
		PennyPinching,
		PennyPincher,
		PennyPuncher,
		MoreCoins,
		MerryMan,
		MincingMerryMan,
		StrippingMerry,
		MysteriousHighSpender,
		CelticCoinMaster,
		CelticCoinDegenerate,
		BellsAndWhistles,
		PrizePigPen,
		CollectorMan,
		CollectorWoman,
		PrizeLimit,
		DiggingUpCash,
		DiggingDeeper,
		Fortunes,
		Fortune,
		MightyFortune,
		MysteriousFortune,
		DoubleDigits,
		PrettyAndWitty,
		MerryMarvelous,
		LivingLegend,
		GrandMagnificientCaptain,
		OldGent,
		UpgradeFunctionality,
		UpgradeFirstExpert,
		UpgradeSecondExpert,
		UpgradeThirdExpert,
		UpgradeMasterBuilder,
		SellSell,
		FiveStars,
		Facebooker,
		Wheeler,
		Spinner,
		DiamondChip,
		InstantKarma,
		KarmaBanked
	}

	public enum achivementStatus {
		Locked,
		Unlocked,
		Processed
	}

	public enum Platform {
		GooglePlay,
		Amazon
	}

	public static Platform platform = Platform.GooglePlay;
	public static bool isDevelopmentBuild = false;

	#region TABLE
	// The drop area on the table in world units (cInput clamps taps to it). Coins travel toward
	// the player (-z) into the pouch.
	public static float dropMinX = -2f;
	public static float dropMaxX = 2f;
	public static float dropMinZ = 1f;
	public static float dropMaxZ = 3f;
	// A tap up to this far past dropMaxZ is pulled back onto the edge.
	public static float dropZAllowedOffset = 0.5f;
	// Height of a coin dropped on the plate, and the lift above other drop zones.
	public static float dropY = 1.5f;
	public static float dropThumbOffsetY = 0.2f;
	// Drops land this much nearer the player than the tap, so the finger does not hide them.
	public static float dropThumbOffset = 0.3f;

	// A collected prize rises and turns by these amounts each physics step.
	public static float prizeFloatSpeed = 0.05f;
	public static float prizeRotSpeed = 5f;

	// Items lying on each table; cMasterPrefs saves them.
	public static List<mTableInstance> tableItems_Ocean = new List<mTableInstance>();
	public static List<mTableInstance> tableItems_Jungle = new List<mTableInstance>();
	public static bool collectPortalCoins = false;
	public static bool taphereShown = false;
	public static bool isZombiedlgShownOnTap = false;
	#endregion

	#region REGEN_AND_LIMITER
	// One coin comes back every regenTime seconds while the player holds fewer than
	// cData.GetRegenMax() coins.
	public const int regenTime = 30;
	public static int regenTimer = regenTime;
	private static float regenStamp = 0f;

	// Up to limiterMax coins can be dropped in a row; one drop comes back every limiterRefillTime
	// seconds.
	public const int limiterMax = 5;
	public const float limiterRefillTime = 0.5f;
	public static int limiterCount = limiterMax;
	private static float limiterStamp = 0f;
	#endregion

	// Seconds between two leaderboard and achievement passes.
	public static float leaderboardTick = 10f;
	public static bool isScoreSubmittedOnce = false;

	// The two rewards the level-up dialog drew.
	public static mlevelupReward[] levelupRewards = new mlevelupReward[2];

	#region QUEST_AND_MENU
	public static int currentTier = 1;
	public static int previousTier = 1;
	public static int currentQuestIsland = 0;
	public static bool isMenuOpened = false;
	public static bool isMenuRedirected = false;
	public static bool isRedirectedToQuest = false;
	#endregion

	public static int incentiveCoins = 0;
	public static int dailySpinTokenAwardCount = 0;

	// The object the ad SDK sends its answers to.
	private const string kAdsListenerName = "mmAdsManager";

	void Awake() {
		ResetState();

		// Saved progress lives on its own object that survives level loads. A first run seeds it.
		GameObject prefsObject = new GameObject("MasterPrefs");
		prefsObject.AddComponent<cMasterPrefs>();
		cPlayerPrefs.IsDefaultUser = false;
		if (!cMasterPrefs.Instance.HaveOldPrefsConvertedToMaster()) {
			cMasterPrefs.Instance.ConvertOldPrefsToToMaster();
			cPlayerPrefs.IsDefaultUser = true;
		}

		GameObject adsListener = new GameObject(kAdsListenerName);
		adsListener.AddComponent<iGEventManagerScript>();
		DontDestroyOnLoad(adsListener);

		cLoadingView.Init();
		cLoadingView.Show();

		currentTier = cMasterPrefs.Instance.CurrentQuestCard;
		previousTier = currentTier;

		cUI.Initialize();
		cHud.Initialize();
		cHudDialogs.Initialize();
		cLabNotification.Initialize();
		cFireworks.Initialize();
		cLeaderboards.Initialize();
		cEventsManager.InitializeEvents();
		cSpawner.Initialize();
		cSpawner.SetEventPrefab();
		cTable.Initialize();

		// Queued now, it opens with the HUD.
		WelcomeBack();

		// Opening the HUD hides the loading view.
		cUI.SetUI(cUI.UI.mainMenu);
		cHud.SetCounterText(regenTimer);
		cHud.UpdateLimiterIcons(limiterCount);
		// The tap-here hand for a new player; the first drop hides it.
		cHud.EnableTapHere();
	}

	/// <summary>
	/// Static state starts over with each start of the main scene.
	/// </summary>
	private static void ResetState() {
		regenTimer = regenTime;
		regenStamp = Time.time;
		limiterCount = limiterMax;
		limiterStamp = Time.time;
		levelupRewards = new mlevelupReward[2];
		tableItems_Ocean = new List<mTableInstance>();
		tableItems_Jungle = new List<mTableInstance>();
		collectPortalCoins = false;
		taphereShown = false;
		isZombiedlgShownOnTap = false;
		isScoreSubmittedOnce = false;
		currentQuestIsland = 0;
		isMenuOpened = false;
		isMenuRedirected = false;
		isRedirectedToQuest = false;
		incentiveCoins = 0;
		dailySpinTokenAwardCount = 0;
	}

	/// <summary>
	/// A player coming back gets the coins that regenerated while the game was closed (one each
	/// cData.GetOfflineRegenRate() seconds since the last play, up to the regen cap) and a spin
	/// token on a new day; the welcome back dialog shows them. Less than one regen period on the
	/// same day brings no dialog. The last-played stamp then starts again from now.
	/// </summary>
	private static void WelcomeBack() {
		System.DateTime now = System.DateTime.Now;
		System.DateTime lastPlayed = cMasterPrefs.Instance.NextAwardTimeStamp;
		cMasterPrefs.Instance.NextAwardTimeStamp = now;
		int regenedCoins = (int)((now - lastPlayed).TotalSeconds / cData.GetOfflineRegenRate());
		int spinTokens = (now.Date > lastPlayed.Date) ? 1 : 0;
		if (regenedCoins <= 0 && spinTokens == 0) {
			return;
		}

		int earnedCoins = Mathf.Clamp(regenedCoins, 0, Mathf.Max(0, cData.GetRegenMax() - cMasterPrefs.Instance.Coins));
		cData.AddCoins(earnedCoins);
		cData.AddSpinTokens(spinTokens);

		mWelcomeBackDialogInfo info = new mWelcomeBackDialogInfo();
		info.currentCoins = cMasterPrefs.Instance.Coins;
		info.earnedCoins = earnedCoins;
		info.level = cMasterPrefs.Instance.Level;
		info.regenLimit = cData.GetRegenMax();
		info.spinTokensToAward = spinTokens;
		info.xpToNextLevel = gEconomy.levels[cMasterPrefs.Instance.Level].xpToNextLevel - cMasterPrefs.Instance.XP;
		cHudDialogs.ShowWelcomeBackDialog(info);
	}

	void Update() {
		// Each leaderboard pass first checks the achievements of the player's progress.
		if (Time.time - cLeaderboards.tickStamp > leaderboardTick) {
			ValidateProgressAchievements();
		}
		cLeaderboards.Tick();
		cCoinLab.Tick();
		cFireworks.TickFireWorks();
		cWheel.SpinWheel();
		cSpawner.Tick();
		cTable.Tick();
		TickRegen();
		TickLimiter();
	}

	/// <summary>
	/// Coins collected, prizes owned, the level and diamonds won: their achievements are marked
	/// unlocked (and submitted) once reached. The other achievements are checked where their action
	/// happens (a spin, a sale, a lab upgrade, a quest card, an instant karma).
	/// </summary>
	private static void ValidateProgressAchievements() {
		cLeaderboards.ValidateCoinsAchievement();
		cLeaderboards.ValidatePrizeAchievement();
		cLeaderboards.ValidateLevelUpAchievement();
		cLeaderboards.ValidateWinADiamondAchievement();
	}

	/// <summary>
	/// Counts the regen timer down once a second. At 0 a coin comes back, unless the player is
	/// already at the regen cap, where only the "max" float plays; the timer then starts again.
	/// </summary>
	private static void TickRegen() {
		if (Time.time - regenStamp < 1f) {
			return;
		}
		regenStamp += 1f;
		regenTimer--;
		if (regenTimer <= 0) {
			regenTimer = regenTime;
			if (cMasterPrefs.Instance.Coins < cData.GetRegenMax()) {
				cData.AddCoins(1);
				cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());
				cHud.PlayRegenAnimation();
			}
			else {
				cHud.PlayRegenAnimationMax();
			}
		}
		cHud.SetCounterText(regenTimer);
	}

	/// <summary>
	/// A used drop comes back limiterRefillTime seconds after the last one came back, or after the
	/// drop that emptied a full limiter.
	/// </summary>
	private static void TickLimiter() {
		if (limiterCount >= limiterMax) {
			limiterStamp = Time.time;
			return;
		}
		if (Time.time - limiterStamp >= limiterRefillTime) {
			limiterStamp = Time.time;
			limiterCount++;
			cHud.UpdateLimiterIcons(limiterCount);
		}
	}

	void OnApplicationPause(bool paused) {
		if (paused) {
			SaveProgress();
		}
		else {
			cEventsManager.UpdateEventTableOnResume();
		}
	}

	void OnApplicationQuit() {
		SaveProgress();
	}

	private static void SaveProgress() {
		cMasterPrefs.Instance.NextAwardTimeStamp = System.DateTime.Now;
		cMasterPrefs.Instance.CopyTableItemsToPrefsData();
		cMasterPrefs.Instance.WriteToDisk();
	}
}

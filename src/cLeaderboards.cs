/*
 * Tracks achievements through a status per id stored in cMasterPrefs. The Validate methods compare
 * counters against thresholds, mark reached achievements Unlocked and try to submit them.
 * Submission goes one id at a time through GameServices.UnlockAchievement, guarded by
 * submitAchievementInProgress. The success callback marks the id Processed and scans ids 0 to 39
 * for the next Unlocked one. Tick repeats that scan every leaderboardTick seconds, so ids left
 * Unlocked by a failure or by being offline are picked up later. Initialize must run first to hook
 * the callbacks and set tickStamp.
 */
using UnityEngine;
using Debug = DebugUtility.Debug;

public static class cLeaderboards {
	
	/// <summary>
	/// Set by SubmitAchievement and cleared only by the two GameServices callbacks. While it is
	/// true, no other submission starts.
	/// </summary>
	public static bool submitAchievementInProgress = false;
	
	/// <summary>
	/// Time.time of the last periodic scan, in seconds.
	/// </summary>
	public static float tickStamp = 0;
	
	public static void Initialize (){
		
		// Assignment replaces any handlers already set on GameServices.
		GameServices.unlockAchievementSucceeded = unlockAchievementSucceededEvent;
		GameServices.unlockAchievementFailed = unlockAchievementFailedEvent;
		
		tickStamp = Time.time;
	}
	
	public static void Authenticate()
	{
	}	
	
	public static void ShowLeaderboard()
	{
	}	
	
	public static void ShowAchievements()
	{
	}
	
	public static void ReportCoinScore()
	{
		int totalCoinsEarned = cMasterPrefs.Instance.CoinScore;
		if(totalCoinsEarned <= 0)
			return;
	}
	
	public static void UnlockAchievement(int id)
	{
		GameServices.UnlockAchievement(id);
	}
	
	public static void unlockAchievementSucceededEvent( int id )
	{
		// A negative id is not marked, but the flag is still cleared and the scan still runs.
		if(id >= 0)
			MarkProcessed(id);
		
		submitAchievementInProgress = false;
		CheckForAchievements();
	}
	
	public static void unlockAchievementFailedEvent()
	{
		// The id keeps its Unlocked status, so a later scan from Tick or a success callback
		// submits it again.
		submitAchievementInProgress = false;
	}	
	
	public static void Tick()
	{
		float updatedTickStamp = Time.time;
		
		// The test is strictly greater. With a leaderboardTick of 30 and tickStamp 10, a call at
		// 41 scans and moves tickStamp to 41, while a call at 40 does nothing.
		if ( updatedTickStamp - tickStamp > gSimulation.leaderboardTick )
		{
			tickStamp = updatedTickStamp;
			ProcessLeaderboardAndAchivments();
		}
	}

	private static void ProcessLeaderboardAndAchivments () {
		{
			// The coin score is reported only while isScoreSubmittedOnce is false, and the flag is
			// set straight after.
			if ( !gSimulation.isScoreSubmittedOnce )
			{
				ReportCoinScore();
				gSimulation.isScoreSubmittedOnce = true;
			}
			
			
			CheckForAchievements();
			
		}
	}
	
	//check if achievement is not submitted
	public static void CheckForAchievements()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable || submitAchievementInProgress){
			Debug.Log("not internet or an other achievement is inprogress........."+submitAchievementInProgress);
			return;
		}
		// Ids 0 to 39 are scanned and the first unlocked one is submitted; its success callback
		// scans again for the next.
		for( int i = 0; i < 40; i++ )
		{
			if( IsUnLocked( i ) )
			{
				SubmitAchievement( i );
				return;
			}				
		}
	}
	
	private static void SubmitAchievement( int id )
	{
		// The flag is set before the call, so that a callback firing during UnlockAchievement
		// clears it afterwards rather than being overwritten.
		submitAchievementInProgress = true;
		UnlockAchievement( id );
	}
	//check if single achievement is not submitted
	public static void CheckForSingleAchievement( int achievementId )
	{
		// Offline or behind a pending submission it stays unlocked for the next scan.
		if( IsUnLocked( achievementId ) && Application.internetReachability != NetworkReachability.NotReachable && !submitAchievementInProgress )
		{
			SubmitAchievement( achievementId );
		}
	}
	
	public static void ValidateCoinsAchievement()
	{
		// Each tier is checked on its own, so one call can unlock several. A CoinScore of 6000
		// marks the first four tiers Unlocked. Only PennyPinching is submitted now, because it
		// sets the in-progress flag; the other three wait for its success callback's scan.
		if( IsNotProcessed ( (int)gSimulation.Achivements.PennyPinching ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 250 )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.PennyPinching  );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.PennyPincher) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 500 )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.PennyPincher  );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.PennyPuncher) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 1000 )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.PennyPuncher  );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.MoreCoins ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 5000 )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MoreCoins  );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.MerryMan ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 10000)
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MerryMan  );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.MincingMerryMan  ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 50000)
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MincingMerryMan );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.StrippingMerry ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 100000)
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.StrippingMerry );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.MysteriousHighSpender ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 250000)
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MysteriousHighSpender );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.CelticCoinMaster ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 500000)
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.CelticCoinMaster );
		}
		if( IsNotProcessed ( (int)gSimulation.Achivements.CelticCoinDegenerate  ) )
		{
			if( cMasterPrefs.Instance.CoinScore >= 1000000)
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.CelticCoinDegenerate  );
		}

	}

	// 16
	public static void ValidatePrizeAchievement()
	{
		// Thresholds are 1, 10, 100, 500 and 1000 prizes of star rarity. A count of 120 reaches
		// the first three.
		if(cPrizeData.GetAllPrizesCount((int)cOldSlot.Rarity.star) >= 1){
			if( IsNotProcessed ( (int)gSimulation.Achivements.BellsAndWhistles ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.BellsAndWhistles );
		}
		
		if(cPrizeData.GetAllPrizesCount((int)cOldSlot.Rarity.star) >= 10)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.PrizePigPen ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.PrizePigPen );
		}
		
		if(cPrizeData.GetAllPrizesCount((int)cOldSlot.Rarity.star) >= 100)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.CollectorMan ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.CollectorMan );
		}
		
		if(cPrizeData.GetAllPrizesCount((int)cOldSlot.Rarity.star) >= 500)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.CollectorWoman ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.CollectorWoman );
		}
		
		if(cPrizeData.GetAllPrizesCount((int)cOldSlot.Rarity.star) >= 1000)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.PrizeLimit ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.PrizeLimit );
		}
	}

	public static void ValidateQuestCellsAchievement()
	{
		int row1Count = cQuestData.GetUnlockedQuestCellsCount(11);
	}

	// 21
	public static void ValidateQuestCardsAchievement()
	{
		// Thresholds are 1, 5, 10, 25, 50 and 70 unlocked quest cards.
		int unlockedQuestCardCount = cQuestData.GetUnlockedQuestCount();

		if(unlockedQuestCardCount >= 1)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.DiggingUpCash  ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.DiggingUpCash   );
		}
		
		if(unlockedQuestCardCount >= 5)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.DiggingDeeper ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.DiggingDeeper );
		}
		
		if(unlockedQuestCardCount >= 10)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.Fortunes ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.Fortunes );
		}
		
		if(unlockedQuestCardCount >= 25)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.Fortune ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.Fortune );
		}
		
		if(unlockedQuestCardCount >= 50)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.MightyFortune ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MightyFortune );
		}
		
		if(unlockedQuestCardCount >= 70)
		{
			if( IsNotProcessed ( (int)gSimulation.Achivements.MysteriousFortune ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MysteriousFortune );
		}
	}
	
	// 10
	public static void ValidateLevelUpAchievement()
	{
		// Thresholds are levels 10, 25, 50, 100, 250 and 500. A player at level 60 reaches the
		// first three in one call.
		if( cMasterPrefs.Instance.Level >= 10 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.DoubleDigits ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.DoubleDigits  );
		}
		if( cMasterPrefs.Instance.Level >= 25 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.PrettyAndWitty) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.PrettyAndWitty  );
		}
		if( cMasterPrefs.Instance.Level >= 50 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.MerryMarvelous) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.MerryMarvelous  );
		}
		if( cMasterPrefs.Instance.Level >= 100 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.LivingLegend) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.LivingLegend);
		}
		if( cMasterPrefs.Instance.Level >= 250 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.GrandMagnificientCaptain) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.GrandMagnificientCaptain );
		}
		if( cMasterPrefs.Instance.Level >= 500 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.OldGent) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.OldGent  );
		}

	}
	
	// 27
	public static void ValidateUpgradeChipsAchievement()
	{
		int totalMaxedOutUpgrades = GetTotalMaxedOutUpgrades();
		
		// UpgradeFunctionality needs only one of the nine chips past level 1 (see
		// IsPlatinumComplete).
		if( IsPlatinumComplete() )
			if( IsNotProcessed ( (int)gSimulation.Achivements.UpgradeFunctionality ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.UpgradeFunctionality );
		
		// Thresholds are 1, 3, 5 and 9 chips at exactly level 10. For example, Gold and Silver at
		// 10 give 2, which reaches only UpgradeFirstExpert.
		if( totalMaxedOutUpgrades >= 1 )
			if( IsNotProcessed ( (int)gSimulation.Achivements.UpgradeFirstExpert   ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.UpgradeFirstExpert   );
		
		if( totalMaxedOutUpgrades >= 3 )
			if( IsNotProcessed ( (int)gSimulation.Achivements.UpgradeSecondExpert ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.UpgradeSecondExpert );
		
		if( totalMaxedOutUpgrades >= 5 )
			if( IsNotProcessed ( (int)gSimulation.Achivements.UpgradeThirdExpert) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.UpgradeThirdExpert);
		
		if( totalMaxedOutUpgrades >= 9 )
			if( IsNotProcessed ( (int)gSimulation.Achivements.UpgradeMasterBuilder ) )
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.UpgradeMasterBuilder );
	}
	
	#region helper for Upgrade chips
	/// <summary>
	/// Returns true as soon as any one of the nine listed chip upgrades is above baseLevel; it does
	/// not require all of them.
	/// </summary>
	private static bool IsPlatinumComplete()
	{
		int baseLevel = 1;
		
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradePlatinum ) > baseLevel )
			return true;		
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeNickel) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeCopper) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeSilver) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeGold ) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradePaper ) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradePlastic ) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeChristmas ) > baseLevel )
			return true;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeBenny ) > baseLevel )
			return true;
		
		return false;
	}

	/// <summary>
	/// A chip counts only when its level equals 10, so a level above 10 would not be counted. The
	/// result ranges from 0 to 9.
	/// </summary>
	private static int GetTotalMaxedOutUpgrades()
	{
		int totalMaxedOut = 0;
		
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradePlatinum ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeNickel ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeCopper ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeSilver ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeGold ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradePaper ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradePlastic ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeChristmas ) == 10 )
			totalMaxedOut ++;
		if( cUpgradesData.GetUpgradeLevel( UpgradeType.Chip, (int)cUpgradesMenuUI.Upgrades.UpgradeBenny ) == 10 )
			totalMaxedOut ++;
		
		
		return totalMaxedOut;
	}	
	#endregion
	
	// 32
	public static void ValidateSellPrizeAchievement()
	{
		// There is no counter here; the first call unlocks it.
		if( IsNotProcessed ( (int)gSimulation.Achivements.SellSell ) ){
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.SellSell );
		}
	}
	
	// 38
	public static void ValidateRateUsAchievement()
	{
		if( IsNotProcessed ( (int)gSimulation.Achivements.FiveStars ) )
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.FiveStars );
	}
	
	// 39
	public static void ValidateFacebookAchievement()
	{
		if( IsNotProcessed ( (int)gSimulation.Achivements.Facebooker ) )
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.Facebooker );
	}
	
	// 33
	public static void ValidateSpinWheelAchievement()
	{
		if( IsNotProcessed ( (int)gSimulation.Achivements.Wheeler ) )
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.Wheeler );
	}
	
	//34
	public static void ValidateSlotAchievement()
	{
		if( IsNotProcessed ( (int)gSimulation.Achivements.Spinner ) )
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.Spinner );
	}
	
	// 35
	public static void ValidateWinADiamondAchievement()
	{
		// Reached once Diamonds is at least 1.
		if( cMasterPrefs.Instance.Diamonds >= 1 )
		{
			if( IsNotProcessed ((int)gSimulation.Achivements.DiamondChip ))
				MarkUnlockedAndSubmit( (int)gSimulation.Achivements.DiamondChip );
		}
	}
	
	// 36
	public static void ValidateInstantKarmaAchievement()
	{
		if( IsNotProcessed ((int)gSimulation.Achivements.InstantKarma) )
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.InstantKarma );
	}
	
	// 37
	public static void ValidateInstantKarmaBankedAchievement()
	{
		if( IsNotProcessed ((int)gSimulation.Achivements.KarmaBanked) )
			MarkUnlockedAndSubmit( (int)gSimulation.Achivements.KarmaBanked );
	}
	
	#region smal fin helpers
	
	/// <summary>
	/// The id is marked Unlocked first, so that if the immediate submit is skipped (offline or
	/// busy), the scan in CheckForAchievements still finds it.
	/// </summary>
	private static void MarkUnlockedAndSubmit( int achvId )
	{
		cMasterPrefs.Instance.SetAchievement ( achvId, (int)gSimulation.achivementStatus.Unlocked	);
		
		CheckForSingleAchievement( achvId );
	}
	
	/// <summary>
	/// Processed is the final status; nothing in this class moves an id out of it.
	/// </summary>
	private static void MarkProcessed( int achvId )
	{
		cMasterPrefs.Instance.SetAchievement ( achvId, (int)gSimulation.achivementStatus.Processed	);
	}
	
	private static bool IsUnLocked( int achvId )
	{
		int currentAchievementStatus = cMasterPrefs.Instance.GetAchievement ( achvId );
		
		if ( currentAchievementStatus == -1 )
			return false;
		
		return currentAchievementStatus == (int)gSimulation.achivementStatus.Unlocked;
	}
	
	private static bool IsLocked( int achvId )
	{
		int currentAchievementStatus = cMasterPrefs.Instance.GetAchievement ( achvId );
		
		if ( currentAchievementStatus == -1 )
			return false;
		
		return currentAchievementStatus == (int)gSimulation.achivementStatus.Locked;		
	}
	
	private static bool IsProcessed( int achvId )
	{
		int currentAchievementStatus = cMasterPrefs.Instance.GetAchievement ( achvId );
		
		if ( currentAchievementStatus == -1 )
			return true;
		
		return currentAchievementStatus == (int)gSimulation.achivementStatus.Processed;		
	}
	
	private static bool IsNotProcessed( int achvId )
	{
		return !IsProcessed ( achvId );
	}	
	#endregion smal fin helpers
}

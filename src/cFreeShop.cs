/*
 * Static hooks for the free-currency page of the shop and its rewarded-video flow. OnOpen records
 * analytics and refreshes the shop labels and banner. ShowVideo hands playback to mmAdsManager,
 * and the other methods are callbacks for each video outcome. GiveRewardOnVideoSuccess reads the
 * offer type chosen in eWatchVideoClick, then shows a notification and logs analytics for the coin
 * or bucks amount.
 */
using System;
using UnityEngine;
using EventManager = iGEventManagerScript;

public static class cFreeShop {

	#region FREE CASH TYPES
	public enum RewardType
	{
		bucks,
		token,
		coin
	}
	#endregion

	#region REWARD CONSTANTS
	const int coinRewards = 10;
	const int otherRewards = 1;

	public const int kVideoSeenCoinsReward = 15;
	public const int kVideoSeenBucksReward = 2;
	public const int kVideoSeenSpinTokenReward = 1;
	
	#endregion
	
	#region VARIABLES
	static string flurryAdSpace = String.Empty;
	static bool flurryVideoAvailable = false;
	static bool adColonyVideoAvailable = false;
    static RewardType rewardType;
	
	public static bool interstitialAdsRecieved = false;
	#endregion
	
	#region AD HELPER
	static cAdMobWp8Helper adMobHelper;
	#endregion

	public static void OnOpen(){
        cAnalyticsInterface.BankFree();

		cShop.RefreshLabels();
		// Passes true when no bundle is enabled.
		cShop.SetFreeShopDefaultBanner (!cShop.isBundleEnabled);
	}

	public static void ShowVideo()
	{
		mmAdsManager.getInstance().ShowVideoAds();
	}

	#region VIDEO CALLBACKS
	public static void GiveRewardOnVideoSuccess()
	{
		// Reward the user here
		if(eWatchVideoClick.offer_type == TvOfferType.coins)
		{
            cLabNotification.showOfferNotification(kVideoSeenCoinsReward, cLabNotification.OfferType.coins);
            cAnalyticsInterface.BankFreeEarned("Video Rewards", "Coins", kVideoSeenCoinsReward);
		}
		
		if(eWatchVideoClick.offer_type == TvOfferType.bucks)
		{
			cLabNotification.showOfferNotification(kVideoSeenBucksReward, cLabNotification.OfferType.getBucks);
            cAnalyticsInterface.BankFreeEarned("Video Rewards", "Bucks", kVideoSeenBucksReward);
		}
	}
	
	public static void NoVideoAvailable()
	{
		cHudDialogs.ShowVideoNotAvailableDlg();
	}
	
	public static void NoInternetAccess()
	{
	}
	
	public static void RewardFailed()
	{
		cHudDialogs.ShowRewardNotAvailableDlg();
	}
	#endregion
}

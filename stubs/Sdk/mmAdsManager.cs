// Plain stand-in of the ad SDK (video and interstitial ads). A video plays at once when asked, and the answer goes,
// as a native plug-in's would, by SendMessage to the listening game object named ListenerName:
// "GiveRewardOnVideoSuccess" after a watched video, "NoVideoAvailable" when there is none.
// Whether a video is there: environment variable ADS_VIDEO_AVAILABLE ("0" = no video; on by default).
// No interstitial is ever loaded.
using System;
using UnityEngine;

public class mmAdsManager
{
	public const string ListenerName = "mmAdsManager";
	static readonly mmAdsManager instance = new mmAdsManager();

	public static mmAdsManager getInstance() { return instance; }

	public void ShowVideoAds()
	{
		bool available = Environment.GetEnvironmentVariable("ADS_VIDEO_AVAILABLE") != "0";
		GameObject listener = GameObject.Find(ListenerName);
		if (listener == null) { Debug.LogWarning("mmAdsManager: no listener object " + ListenerName); return; }
		listener.SendMessage(available ? "GiveRewardOnVideoSuccess" : "NoVideoAvailable", SendMessageOptions.DontRequireReceiver);
	}

	public bool IsQuestSpotAvaliable() { return false; }

	public void ShowInterstitialAds() { }
}

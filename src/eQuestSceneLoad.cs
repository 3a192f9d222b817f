/*
 * On Awake, opens the quest screen and shows an interstitial ad when the quest ad spot is
 * available.
 */
using UnityEngine;

public class eQuestSceneLoad : MonoBehaviour 
{
	void Awake () 
	{
		cQuest.OnOpen ();
		if(mmAdsManager.getInstance().IsQuestSpotAvaliable())
		{
			mmAdsManager.getInstance().ShowInterstitialAds();
			}
		}
}

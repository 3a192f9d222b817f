using UnityEngine;

/// <summary>
/// A free shop button that plays a video for a reward. offer_type keeps the reward of the video
/// last asked for, which cFreeShop pays once the ad SDK reports the video watched.
/// </summary>
public class eWatchVideoClick : MonoBehaviour {

	public static TvOfferType offer_type = TvOfferType.coins;

	public TvOfferType offerType = TvOfferType.coins;

	void OnClick() {
		offer_type = offerType;
		cFreeShop.ShowVideo();
	}
}

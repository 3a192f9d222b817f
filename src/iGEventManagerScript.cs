using UnityEngine;

/// <summary>
/// Receives the ad SDK's answers (sent by name to this object, as native plug-ins do) and hands
/// them to the free shop.
/// </summary>
public class iGEventManagerScript : MonoBehaviour {

	void GiveRewardOnVideoSuccess() {
		cFreeShop.GiveRewardOnVideoSuccess();
	}

	void NoVideoAvailable() {
		cFreeShop.NoVideoAvailable();
	}

	void RewardFailed() {
		cFreeShop.RewardFailed();
	}
}

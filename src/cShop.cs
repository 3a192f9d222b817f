using UnityEngine;

/// <summary>
/// The shop screen: the player's currencies and the free shop's video offers. Purchases go
/// through the store, which answers unpaid here, so a purchase ends in the purchase error dialog.
/// </summary>
public static class cShop {

	// A bundle offer takes the free shop's banner slot.
	public static bool isBundleEnabled = false;
	// The tab the shop opens on; it starts from none again when the shop closes.
	public static ShopCameraSnapTabs cameraSnap = ShopCameraSnapTabs.none;
	public static pUIShopReferences refs;

	public static void OnOpen(pUIShopReferences shopRefs) {
		refs = shopRefs;
		cFreeShop.OnOpen();
		cLoadingView.Hide();
	}

	public static void OnClose() {
		refs = null;
		cameraSnap = ShopCameraSnapTabs.none;
	}

	public static void RefreshLabels() {
		refs.lblCoins.text = cMasterPrefs.Instance.Coins.ToString();
		refs.lblBucks.text = cMasterPrefs.Instance.Dollars.ToString();
		refs.lblGoldBars.text = cMasterPrefs.Instance.GoldBars.ToString();
		refs.lblSpinTokens.text = cMasterPrefs.Instance.SpinTokens.ToString();
	}

	public static void SetCameraSnap(ShopCameraSnapTabs tab) {
		cameraSnap = tab;
	}

	public static void SetFreeShopDefaultBanner(bool show) {
		NGUITools.SetActive(refs.freeShopDefaultBanner, show);
	}

	public static void BuyBronzeKey() {
		Debug.Log("purchase: bronze key");
		cHudDialogs.ShowErrorDialog();
	}
}

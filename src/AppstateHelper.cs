using UnityEngine;

/// <summary>
/// The UI that stays over every screen, on the scene object named permanentUI: the loading view,
/// the lab notification banner, the shop blockers and the purchase and free shop dialogs.
/// </summary>
public class AppstateHelper : MonoBehaviour {

	public GameObject LoadingUI;
	// Carries the pLabNotifications of the banner.
	public GameObject uiLabNotification;

	public GameObject shopDlgBlocker;
	public GameObject freeShopDlgBlocker;
	public GameObject FreeShopAdsNotAvailableDlgGrp;

	// The purchase dialog shows one of its texts.
	public GameObject purchaseDlgGroup;
	public GameObject purchaseTxtError;
	public GameObject purchaseTxtInternet;
	public GameObject purchaseTxtLoginGoogle;
	public GameObject purchaseTxtSettings;
}

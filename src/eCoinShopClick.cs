using UnityEngine;

/// <summary>
/// The need-coins dialog's buy button: closes the dialog and opens the shop.
/// </summary>
public class eCoinShopClick : MonoBehaviour {
	void OnClick() {
		cHudDialogs.RedirectToCoinShop();
	}
}

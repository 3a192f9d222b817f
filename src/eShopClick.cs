using UnityEngine;

/// <summary>
/// The HUD's shop button: opens the shop with its free shop.
/// </summary>
public class eShopClick : MonoBehaviour {

	void OnClick() {
		cUI.SetUI(cUI.UI.shop);
	}
}

using UnityEngine;

/// <summary>
/// The shop's close button: back to the HUD (or to the quest map when the shop was opened from a
/// quest card).
/// </summary>
public class eShopCloseClick : MonoBehaviour {

	void OnClick() {
		cUI.SetUI(cUI.UI.mainMenu);
	}
}

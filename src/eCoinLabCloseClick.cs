using UnityEngine;

/// <summary>
/// The coin lab's close button: back to the HUD (or to the quest map when the lab was opened from
/// a quest card).
/// </summary>
public class eCoinLabCloseClick : MonoBehaviour {

	void OnClick() {
		cUI.SetUI(cUI.UI.mainMenu);
	}
}

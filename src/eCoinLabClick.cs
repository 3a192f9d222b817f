using UnityEngine;

/// <summary>
/// The HUD's coin lab button: opens the lab.
/// </summary>
public class eCoinLabClick : MonoBehaviour {

	void OnClick() {
		cUI.SetUI(cUI.UI.coinLab);
	}
}

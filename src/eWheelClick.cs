using UnityEngine;

/// <summary>
/// The HUD's grand wheel button: opens the wheel.
/// </summary>
public class eWheelClick : MonoBehaviour {

	void OnClick() {
		cUI.SetUI(cUI.UI.grandWheel);
	}
}

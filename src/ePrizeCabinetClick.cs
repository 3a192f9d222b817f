using UnityEngine;

/// <summary>
/// The HUD's prize cabinet button: opens the cabinet.
/// </summary>
public class ePrizeCabinetClick : MonoBehaviour {

	void OnClick() {
		cUI.SetUI(cUI.UI.prizeCabinet);
	}
}

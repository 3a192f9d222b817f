using UnityEngine;

/// <summary>
/// The main menu dialog's close button: hides the menu that cMainMenu shows on the way back to the HUD.
/// </summary>
public class eMainMenuCloseClick : MonoBehaviour {
	void OnClick() {
		NGUITools.SetActive(cHudDialogs.MenuRefs.gameObject, false);
	}
}

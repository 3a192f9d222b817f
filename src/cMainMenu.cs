using UnityEngine;

/// <summary>
/// The main menu dialog (the pMenuRefs object among the HUD dialogs). It shows again when the
/// player comes back to the HUD from a screen the menu opened.
/// </summary>
public static class cMainMenu {

	public static void Initialize(pUIHudDialogReferences dialogRefs) {
		cHudDialogs.MenuRefs = dialogRefs.GetComponentInChildren<pMenuRefs>(true);
	}

	public static void ShowMenuDialog() {
		NGUITools.SetActive(cHudDialogs.MenuRefs.gameObject, true);
	}
}

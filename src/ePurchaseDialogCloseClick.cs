using UnityEngine;

/// <summary>
/// The purchase dialog's close button (the dialog that tells why a purchase did not go through).
/// </summary>
public class ePurchaseDialogCloseClick : MonoBehaviour {
	void OnClick() {
		cHudDialogs.ClosePurchaseDialog();
	}
}

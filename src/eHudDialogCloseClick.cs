using UnityEngine;

/// <summary>
/// A HUD dialog's close button (the need-coins dialog's, for one): closes the open dialog, and
/// the next queued one opens.
/// </summary>
public class eHudDialogCloseClick : MonoBehaviour {

	void OnClick() {
		cHudDialogs.CloseDialog();
	}
}

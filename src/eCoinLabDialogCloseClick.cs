using UnityEngine;

/// <summary>
/// The close button of the coin lab's need-recipe and need-dollars dialogs.
/// </summary>
public class eCoinLabDialogCloseClick : MonoBehaviour {

	void OnClick() {
		cCoinLab.DialogClosed();
	}
}

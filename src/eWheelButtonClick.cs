using UnityEngine;

/// <summary>
/// A button of the grand wheel screen: spin, buy tokens, the buy-tokens dialog's buttons, the
/// diamond dialog's close, and the screen's close (back to the HUD, or to the quest map when the
/// wheel was opened from a quest card).
/// </summary>
public class eWheelButtonClick : MonoBehaviour {

	public enum Type {
		Spin,
		BuyTokens,
		TokensDialogClose,
		DiamondDialogClose,
		Close
	}

	public Type type;

	void OnClick() {
		switch (type) {
		case Type.Spin:
			// spinOn holds the spin button while the wheel turns or the buy-tokens dialog is up.
			if (!cWheel.spinOn) {
				cWheel.DoSpin();
			}
			break;
		case Type.BuyTokens:
			cWheel.ShowBuyMoreTokensDialog();
			break;
		case Type.TokensDialogClose:
			cWheel.MoreTokensDialogClosed();
			break;
		case Type.DiamondDialogClose:
			cWheel.HideDiamondDialog();
			break;
		case Type.Close:
			cUI.SetUI(cUI.UI.mainMenu);
			break;
		}
	}
}

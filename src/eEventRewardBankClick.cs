using UnityEngine;

/// <summary>
/// A button of the event reward bank (cEventRewardBankDlg): pick coins, pick gold bars, or OK
/// after the reward is shown.
/// </summary>
public class eEventRewardBankClick : MonoBehaviour {

	public enum Type {
		Coins,
		GoldBars,
		Ok
	}

	public Type type;
	public cEventRewardBankDlg dialog;

	void OnClick() {
		switch (type) {
		case Type.Coins:
			dialog.SendMessage("CoinsClicked");
			break;
		case Type.GoldBars:
			dialog.SendMessage("GoldBarsClicked");
			break;
		case Type.Ok:
			dialog.SendMessage("OkClicked");
			break;
		}
	}
}

using UnityEngine;

/// <summary>
/// A button of the upcoming prize: the HUD's next-prize bar opens the dialog; the dialog's buttons
/// call its handlers on cuUpcomingPrize by name.
/// </summary>
public class eUpcomingPrizeClick : MonoBehaviour {

	public enum Type {
		Open,
		ChangeBucks,
		ChangeToQuestPrize,
		ChangeToFreeQuestPrize,
		BuyMore,
		NeedMoreClose,
		Close
	}

	public Type type;

	void OnClick() {
		GameObject dialog = cHudDialogs.refs.changeUpcomingPrizeDlg;
		switch (type) {
		case Type.Open:
			cHudDialogs.ShowChangeUpcomingDialog();
			break;
		case Type.ChangeBucks:
			dialog.SendMessage("ChangeBucksClicked");
			break;
		case Type.ChangeToQuestPrize:
			dialog.SendMessage("ChangeToQuestPrizeClicked");
			break;
		case Type.ChangeToFreeQuestPrize:
			dialog.SendMessage("ChangeToFreeQuestPrizeClicked");
			break;
		case Type.BuyMore:
			dialog.SendMessage("BuyMoreClicked");
			break;
		case Type.NeedMoreClose:
			dialog.SendMessage("NeedMoreCloseClicked");
			break;
		case Type.Close:
			dialog.SendMessage("CloseClicked");
			break;
		}
	}
}

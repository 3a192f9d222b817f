using UnityEngine;

/// <summary>
/// The HUD's sale buttons: the event sale button opens the event sale offer, the two sale offers
/// their own dialogs.
/// </summary>
public class eEventSaleClick : MonoBehaviour {

	public enum Type {
		Event,
		Bumper,
		Special
	}

	public Type type;

	void OnClick() {
		switch (type) {
		case Type.Event:
			cHudDialogs.ShowEventSaleOfferDialog();
			break;
		case Type.Bumper:
			cHudDialogs.ShowBumberSaleOfferDialog();
			break;
		case Type.Special:
			cHudDialogs.ShowSpecialSaleOfferDialog();
			break;
		}
	}
}

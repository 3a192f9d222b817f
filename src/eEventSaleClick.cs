using UnityEngine;

/// <summary>
/// The HUD's event sale button: opens the event sale offer.
/// </summary>
public class eEventSaleClick : MonoBehaviour {

	void OnClick() {
		cHudDialogs.ShowEventSaleOfferDialog();
	}
}

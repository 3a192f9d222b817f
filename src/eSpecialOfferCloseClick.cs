using UnityEngine;

/// <summary>
/// Closes the special offer dialog. Its collider stays off until the dialog opens again, so a
/// second tap does nothing.
/// </summary>
public class eSpecialOfferCloseClick : MonoBehaviour {

	void OnClick() {
		GetComponent<Collider>().enabled = false;
		cHudDialogs.HideSpecialOfferDialog();
	}
}

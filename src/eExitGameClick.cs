using UnityEngine;

/// <summary>
/// The device's back key on the HUD (Open) asks whether to leave the game; the exit dialog's Yes
/// quits. Its No is a plain dialog close (eHudDialogCloseClick).
/// </summary>
public class eExitGameClick : MonoBehaviour {

	public enum Type {
		Open,
		Yes
	}

	public Type type;

	void OnClick() {
		if (type == Type.Open) {
			cHudDialogs.ShowExitGameDialog();
		} else {
			Application.Quit();
		}
	}
}

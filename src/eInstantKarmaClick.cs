using UnityEngine;

/// <summary>
/// A button of instant karma: the HUD's lit karma meter uses its power, the potion button opens the dialog; a power
/// button uses its power (karmaType) while its table (tableId) is the current one, and a locked
/// one shows the locked dialog; the close buttons of the dialog and of its locked dialog.
/// </summary>
public class eInstantKarmaClick : MonoBehaviour {

	public enum Type {
		Open,
		Use,
		Power,
		Locked,
		Close,
		LockedClose
	}

	public Type type;
	public int tableId;
	public cInstantKarma.InsantKarmaType karmaType;

	void OnClick() {
		switch (type) {
		case Type.Open:
			cInstantKarma.ShowInstantKarmaDialog();
			break;
		case Type.Use:
			cInstantKarma.UseTableKarma();
			break;
		case Type.Power:
			if (cMasterPrefs.Instance.TableId == tableId) {
				// The dialog was opened from the HUD, so the HUD's refresh after the power does not bring back the main menu.
				gSimulation.isMenuRedirected = false;
				cInstantKarma.GetInstantKarma((int)karmaType);
			}
			break;
		case Type.Locked:
			cHudDialogs.ShowKarmaPowerLockedDialog();
			break;
		case Type.Close:
			cHudDialogs.CloseInstantKarmaDialog();
			break;
		case Type.LockedClose:
			cHudDialogs.CloseKarmaPowerLockedDialog();
			break;
		}
	}
}

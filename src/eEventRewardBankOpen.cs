using UnityEngine;

/// <summary>
/// On the event reward bank's dialog: each time the dialog opens it starts from the choice
/// between coins and gold bars (cEventRewardBankDlg.InitializeDlg).
/// </summary>
public class eEventRewardBankOpen : MonoBehaviour {

	void OnEnable() {
		GetComponent<cEventRewardBankDlg>().InitializeDlg();
	}
}

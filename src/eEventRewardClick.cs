using UnityEngine;

/// <summary>
/// The HUD's event reward button, shown once an event prize has been collected: opens the event
/// reward bank. Using it takes the button away until the next event prize.
/// </summary>
public class eEventRewardClick : MonoBehaviour {

	void OnClick() {
		cMasterPrefs.Instance.ShouldShowEventRewardBtn = false;
		cHudDialogs.ShowEventRewardsCollectDialog();
		cHud.UpdateBottomRightBtns();
	}
}

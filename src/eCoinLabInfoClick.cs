using UnityEngine;

/// <summary>
/// A coin lab slot's info button; buttonIndex picks the text (see cCoinLab.ShowInfoDialog).
/// </summary>
public class eCoinLabInfoClick : MonoBehaviour {

	public int buttonIndex;

	void OnClick() {
		cCoinLab.ShowInfoDialog(buttonIndex);
	}
}

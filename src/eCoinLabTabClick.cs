using UnityEngine;

/// <summary>
/// A coin lab tab button (chips, karma or specials).
/// </summary>
public class eCoinLabTabClick : MonoBehaviour {

	public UpgradeType tab;

	void OnClick() {
		cCoinLab.SetTab(tab);
	}
}

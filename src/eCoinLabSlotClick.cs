using UnityEngine;

/// <summary>
/// A button of a coin lab slot: research, instant upgrade or speed-up of the slot's upgrade on the
/// open tab.
/// </summary>
public class eCoinLabSlotClick : MonoBehaviour {

	public enum Type {
		Research,
		Instant,
		SpeedUp
	}

	public Type type;
	public int upgradeId;

	void OnClick() {
		if (type == Type.Research) {
			cCoinLab.StartResearch(upgradeId);
		} else if (type == Type.Instant) {
			cCoinLab.DoInstantUpgrade(upgradeId);
		} else {
			cCoinLab.DoSpeedUpUpgrade(upgradeId);
		}
	}
}

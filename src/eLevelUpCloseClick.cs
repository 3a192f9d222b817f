using UnityEngine;

/// <summary>
/// The level-up dialog's close button: grants the two rewards the dialog drew
/// (gSimulation.levelupRewards), then closes it. A chip reward is one level of that coin lab chip.
/// </summary>
public class eLevelUpCloseClick : MonoBehaviour {

	void OnClick() {
		foreach (mlevelupReward reward in gSimulation.levelupRewards) {
			if (reward.rewardType == mlevelupReward.RewardType.token) {
				cData.AddSpinTokens(1);
			}
			else if (reward.rewardType == mlevelupReward.RewardType.coins25) {
				cData.AddCoins(25);
			}
			else if (reward.rewardType == mlevelupReward.RewardType.potion) {
				cMasterPrefs.Instance.InstantKarmaCount++;
			}
			else if (reward.rewardType == mlevelupReward.RewardType.chips) {
				cUpgradesData.IncrementUpgradeLevel(UpgradeType.Chip, reward.chipId);
			}
		}
		cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());
		cHud.UpdatePotionCount();
		cHud.UpdateSpinTokenOnHud();
		// Closing may open a queued level-up dialog, which draws new rewards.
		cHudDialogs.OnClose();
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the QuestCard prefab: sets the card up for one quest card of gEconomy.questCardsList and
/// shows its reward at the bottom: the claim button once every cell is unlocked, the completed
/// stamp once the reward is claimed.
/// </summary>
public class cQuestCardBuilder : MonoBehaviour {

	public eClaimRewardClick claimRewardBtn;
	public GameObject rewardGroup;

	public int questId;

	/// <summary>
	/// Shows as many cells as the card has, and its reward; cQuestCard fills the cells in.
	/// </summary>
	public void SetQuestCard(int id) {
		questId = id;
		List<GameObject> cells = GetComponentInChildren<pQuestCardReferences>(true).cellsList;
		int cellCount = gEconomy.questCardsList[id].questCells;
		for (int i = 0; i < cells.Count; i++) {
			NGUITools.SetActive(cells[i], i < cellCount);
		}
		SetRewardGroupBottomFeed(cMasterPrefs.Instance.CurrentQuestCard);
	}

	/// <summary>
	/// Cards before the current one have been claimed.
	/// </summary>
	public void SetRewardGroupBottomFeed(int currentQuestCard) {
		if (questId < currentQuestCard) {
			NGUITools.SetActive(rewardGroup, false);
			claimRewardBtn.HideRewardBtn();
			return;
		}
		NGUITools.SetActive(rewardGroup, true);
		NGUITools.SetActive(claimRewardBtn.CompletedStamp, false);
		bool claimable = questId == currentQuestCard && cQuestData.IsQuestCardRevealed(questId);
		NGUITools.SetActive(claimRewardBtn.gameObject, claimable);
		claimRewardBtn.GetComponent<BoxCollider>().enabled = claimable;
	}

	public void AnimateReward() {
		TweenScale tween = rewardGroup.GetComponent<TweenScale>();
		tween.enabled = true;
		tween.ResetToBeginning();
		tween.Play(true);
	}
}

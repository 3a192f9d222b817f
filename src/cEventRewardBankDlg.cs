/*
 * A two-step reward dialog where the player picks coins or gold bars and then receives a random
 * amount of that currency. InitializeDlg shows the choice panel and hides the title, all four
 * amount objects and the OK button. CoinsClicked or GoldBarsClicked store the choice and call
 * GiveReward, which swaps the choice panel for the title, the matching amount and the OK button.
 * OkClicked hides the dialog and closes it through cHudDialogs.
 */
using UnityEngine;

public class cEventRewardBankDlg : MonoBehaviour 
{
	enum SelectedRewardType
	{
		None,
		Coins,
		GoldBars
	}

	public GameObject okBtn;

	public GameObject rewardSelectUI;
	public GameObject rewardTitle;
	public GameObject coinReward25;
	public GameObject coinReward50;
	public GameObject goldBarReward10;
	public GameObject goldBarReward20;

	/// <summary>
	/// Reset to None by InitializeDlg and set by the two click handlers right before GiveReward
	/// reads it.
	/// </summary>
	SelectedRewardType rewardType;
	
	public void InitializeDlg ()
	{
		rewardType = SelectedRewardType.None;
		gameObject.SetActive (true);
		rewardSelectUI.SetActive (true);
		rewardTitle.SetActive (false);
		coinReward25.SetActive (false);
		coinReward50.SetActive (false);
		goldBarReward10.SetActive (false);
		goldBarReward20.SetActive (false);
		okBtn.SetActive (false);
	}

	void CoinsClicked()
	{
		rewardType = SelectedRewardType.Coins;
		GiveReward ();
	}

	void GoldBarsClicked()
	{
		rewardType = SelectedRewardType.GoldBars;
		GiveReward ();
	}

	void GiveReward()
	{
		rewardSelectUI.SetActive (false);
		rewardTitle.SetActive (true);
		okBtn.SetActive (true);
		// Random.Range with int arguments excludes the upper bound, so rewardRoll is 1 or 2, giving
		// an even split between the small and large amount.
		int rewardRoll = Random.Range(1, 3);
		if(rewardType == SelectedRewardType.Coins)
		{
			if(rewardRoll == 1)
			{
				coinReward25.SetActive(true);
				cData.AddCoins(25);
				// The coin label is rebuilt from cMasterPrefs after the add, so it shows the new
				// total; the gold bar branches refresh no HUD text.
				cHud.SetCoinText (cMasterPrefs.Instance.Coins.ToString ());
			}
			else if(rewardRoll >= 2)
			{
				coinReward50.SetActive(true);
				cData.AddCoins(50);
				cHud.SetCoinText (cMasterPrefs.Instance.Coins.ToString ());
			}
		}
		else
		{
			if(rewardRoll == 1)
			{
				goldBarReward10.SetActive(true);
				cData.AddGoldbars(10);
			}
			else if(rewardRoll >= 2)
			{
				goldBarReward20.SetActive(true);
				cData.AddGoldbars(20);
			}
		}
	}

	void OkClicked()
	{
		gameObject.SetActive (false);
		cHudDialogs.CloseDialog ();
	}
}

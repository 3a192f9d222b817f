/*
 * Drives the claim-reward button on a quest card. A click turns off the button's collider, plays a
 * sound, restarts its scale tween and half a second later hides it and shows CompletedStamp. It
 * then recomputes card state for the current quest. In tutorial mode on quest card 1 it also
 * claims the first quest's reward through cQuestCard.
 */
using UnityEngine;
using System.Collections;

public class eClaimRewardClick : MonoBehaviour
{
	public GameObject CompletedStamp;
	public void OnClick()
	{
		gameObject.GetComponent<BoxCollider>().enabled = false;
		cAudio.PlaySound(cAudio.Sound.questUnlock);
		ResetRewardClaimBtnOnQuestComplete();	

		// The card number is read before CalculateCardStateForCurrentQuest runs, so the tutorial
		// check below uses the value from click time.
		int currentQuestCard = cMasterPrefs.Instance.CurrentQuestCard;

		cQuestData.CalculateCardStateForCurrentQuest();

		if(currentQuestCard == 1 && cTutorial.isTutorialMode == true)
		{
			ClaimRewardQuest1();
		}
    }

	void ClaimRewardQuest1()
	{
		cQuestCard.ClaimRewardQuest1();
	}
	
	public void ResetRewardClaimBtnOnQuestComplete()
	{
		TweenScale scaleTween = gameObject.GetComponent<TweenScale>();		
		//Setting Tween Scale
		scaleTween.enabled = true;
		scaleTween.ResetToBeginning();
		
	   StartCoroutine(WaitnHideRewardBtn());
	}	

	IEnumerator WaitnHideRewardBtn()
	{
		yield return new WaitForSeconds(0.5f);

		gameObject.SetActive(false);  	
		CompletedStamp.SetActive(true);
	}
	public void HideRewardBtn()
	{
		gameObject.SetActive(false);  
		CompletedStamp.SetActive(true);
		CompletedStamp.GetComponent<TweenScale>().enabled =false;
	}    
}

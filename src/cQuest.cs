/*
 * Runs the quest map scene. OnOpen finds the audio, scene and dialog reference objects by name and
 * caches them, then settles tutorial state, music, a once-per-session achievement check, the fish
 * marker, the ready-cell counter and an optional redirect into the current card. Unlocks and
 * completions run in two stages: SetQuestCardLocked and RefresCellUnLockedLabel record a quest id
 * in newCardQuestId or newCompletedQuestId, and unlockNewQuestCard or completedPrvsQuestCard
 * schedule work by method name on refs through Invoke. Quest cards are 1-based and grouped in
 * pages of ten, with each card's island at index card minus one. Dialog helpers show a dialog
 * together with the shared blocker and a scale tween.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using DebugUtility;
using Debug = DebugUtility.Debug;

public static class cQuest
{
	public static pQuestReferences refs;

	/// <summary>
	/// Static latch, so the camera is switched off at most once per run; OnClose does not reset it.
	/// </summary>
	private static bool mainCamDisabled;
	
	/// <summary>
	/// Read by InvokedUnlockNewQuestCard after a delay, so SetQuestCardLocked has to set it before
	/// that fires.
	/// </summary>
	public static int newCardQuestId = 1;
	public static int newCompletedQuestId = 1;
	
	private static pAudioReferences audioReferences;
	
	public static pQuestDialogReferences dlgRefs;
	
	/// <summary>
	/// Never reset here, so the quest card achievement check runs on the first OnOpen only.
	/// </summary>
	private static bool achievementsCheckedPerSession;
	
	public static bool isQuestCompleted = false;
	
	public static bool isNewCardUnlocked = false;
	public static bool isNewCompleted = false;
	/// <summary>
	/// False only when the first open lands on card 1 in tutorial mode; every other path through
	/// OnOpen sets it true.
	/// </summary>
	public static bool isTutorialModeAnimationComplete = false;
	
	/// <summary>
	/// Called when the quest scene becomes visible.
	/// </summary>
	public static void OnOpen()
	{
		audioReferences = GameObject.Find("AudioReferences").GetComponent<pAudioReferences>();
		refs = GameObject.Find("quest_references").GetComponent<pQuestReferences>();
		dlgRefs = GameObject.Find("quest_dialogs_references").GetComponent<pQuestDialogReferences>();
		
		// Only the first ever open can start the tutorial, since the flag is cleared below; on
		// card 1 it also disables the scroller collider until EnableScroll.
		if(cMasterPrefs.Instance.IsOpeningQuestFirstTime)
		{
			if(cMasterPrefs.Instance.CurrentQuestCard == 1 && cTutorial.isTutorialMode)
			{
				cTutorial.QuestSelected();
				(cQuestScroller.Instance.gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = false;
				isTutorialModeAnimationComplete = false;
			}
			else
			{
				isTutorialModeAnimationComplete = true;
			}
			cMasterPrefs.Instance.IsOpeningQuestFirstTime = false;
		}
		else
		{
			isTutorialModeAnimationComplete = true;
		}
		cAudio.UpdateMusicOnQuestScene(true);
		
		NGUITools.SetActiveSelf(refs.miniFireWorks, false);
		Resources.UnloadUnusedAssets();
		
		if(!achievementsCheckedPerSession)
		{
			cLeaderboards.ValidateQuestCardsAchievement();
			
			achievementsCheckedPerSession = true;
		}
		
		setFishPosition();
		
		// Cards 1, 11, 21… begin a page, and the jinger marker is hidden on them.
		if(cMasterPrefs.Instance.CurrentQuestCard % 10 == 1)
		{
			refs.jingerCurrentQuest.SetActive(false);
		}
		else
		{
			refs.jingerCurrentQuest.SetActive(true);
		}
		
		cLoadingView.Hide();
		HideTutorialArrow();
		
		// Opening the card clears the redirect flag, so a later OnOpen does not reopen it.
		if(gSimulation.isRedirectedToQuest)
			OpenCard();
		
		SetReadyCellCounter();
		
		
		refs.scrollerBlocker.SetActive(false);
		
	}
    
	public static void EnableScroll()
	{
		(cQuestScroller.Instance.gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
	}
	
	public static void SetTutorialArrow()
	{
		if(cMasterPrefs.Instance.CurrentQuestCard == 1)
		{
			NGUITools.SetActive(refs.questTutorialArrow, true);
		}
		else if(cMasterPrefs.Instance.CurrentQuestCard == 2 && cTutorial.isTutorialMode)
		{
			NGUITools.SetActive(refs.questTutorialArrow2, true);	
		}
		else
		{
			HideTutorialArrow();
		}
	}
	
	public static void AnimateQuestMapFromStartToEnd()
	{
		cQuestScroller.Instance.ScrollCameraToEndForTutorial();
	}
	
	public static void AnimateQuestMapFromEndToStart()
	{
		cQuestScroller.Instance.ScrollCameraToStartForTutorial();
	}
	
	private static void SetReadyCellCounter()
	{		
		mQuestCard cardModel = new mQuestCard();
		
		Debug.Log(cMasterPrefs.Instance.CurrentQuestCard);
		
		try
		{
			// If the lookup throws, the catch leaves the freshly constructed mQuestCard, so the
			// colour test below compares against its default questCells.
			cardModel = gEconomy.questCardsList[cMasterPrefs.Instance.CurrentQuestCard];
		}
		catch
		{
			Debug.Log("EXCEPTION HANDELED Quest level 71.");
		}
		
		int cellCount = cQuestData.GetReadyToUnlockQuestCellsOfCurrentQuest();
		
		Debug.Log(cellCount);
		
		// Page-first cards after card 1 hide the counter. Otherwise ((card-1)/10)%2 is odd on
		// cards 11–20, 31–40 and 51–60, which mirror it with x scale -1; card 25 gives 24/10 = 2,
		// even, so scale 1.
		if(cMasterPrefs.Instance.CurrentQuestCard % 10 == 1 && cMasterPrefs.Instance.CurrentQuestCard != 1)
		{
			refs.CounterQuestReady.SetActive(false);
		}
		else if(cellCount > 0 && ((cMasterPrefs.Instance.CurrentQuestCard-1)/10)%2 != 0)
		{
			refs.countQuestReadylbl.text = cellCount.ToString();
			refs.CounterQuestReady.SetActive(true);
			refs.CounterQuestReady.transform.localScale = new Vector3(-1,1,1);
		}
		else if(cellCount > 0)
		{
			refs.countQuestReadylbl.text = cellCount.ToString();
			refs.CounterQuestReady.transform.localScale = new Vector3(1,1,1);
			refs.CounterQuestReady.SetActive(true);
		}
		else
		{
			refs.CounterQuestReady.SetActive(false);
		}
		
		//Set color Green if all cell ready else red
		
		if(cellCount >= cardModel.questCells && cellCount > 0)
		{
			refs.countQuestReadylbl.color = Color.white;
			
			if(refs.CounterQuestReady.GetComponentInChildren<UISprite>())
			{
				refs.CounterQuestReady.GetComponentInChildren<UISprite>().color = Color.green;
			}
		}
		else if(cellCount > 0)
		{
			refs.countQuestReadylbl.color = Color.red;
			refs.CounterQuestReady.GetComponentInChildren<UISprite>().color = Color.white;
		}
	}
	
	public static void HideTutorialArrow()
	{
		NGUITools.SetActive(refs.questTutorialArrow, false);
		NGUITools.SetActive(refs.questTutorialArrow2, false);
		NGUITools.SetActive(refs.questCardTutorialArrow, false);
	}
	
	/// <summary>
	/// scrollerBlocker stays on until InvokedUnlockNewQuestCard turns it off; the bite sound fires
	/// at 0.2 s, the unlock at 1.2 s.
	/// </summary>
	public static void unlockNewQuestCard()
	{
		//Unlock new quest card
		refs.scrollerBlocker.SetActive(true);
		refs.Invoke("CallUnlockNewQuestCard",1.2f); 
		
		//PLay Bite sound on invoke
		refs.Invoke("CallPlayBiteSound",0.2f);
	}
	
	public static void InvokedUnlockNewQuestCard()
	{
		//Unlock the new card
		if(newCardQuestId > 0  && newCardQuestId < 70)
		{
			cAudio.PlaySound(cAudio.Sound.candyWrapperSound);
			SetQuestCardLockedSprite(newCardQuestId);
			
			refs.questIslands[newCardQuestId-1].RefreshQuestState();
			refs.questIslands[newCardQuestId].RefreshQuestState();
		}
		
		refs.scrollerBlocker.SetActive(false);
	}
	
	public static void completedPrvsQuestCard()
	{
		//Completed the prevs quest card
		refs.Invoke("CallCompletePrvsQuestCard",0.2f);
	}
	
	public static void InvokedCompletedPrvsQuestCard()
	{
		//Completed preveoius quest card.
		if(newCompletedQuestId > 0 && newCompletedQuestId <= 70)
		{
			refs.questIslands[newCompletedQuestId-1].RefreshQuestState();
		}
	}
	
	public static void PlayBiteSound()
	{
		cAudio.PlaySound(cAudio.Sound.candyBiteSound);
	}
	
	public static void UpdateArrows()
	{
		//Update arrows for the new questcard.
		NGUITools.SetActive(refs.questTutorialArrow, false);
		NGUITools.SetActive(refs.questCardTutorialArrow, false);
	}
	
	private static void UpdateClickArrows()
	{
	}
	
	private static void UpdateTweenPosition()
	{
	}
	
	
	private static void UpdateBackBtnTexture()
	{
		string backButtonSprite = string.Empty;
		
		// The carnival table returns early and leaves the sprite unchanged; an id matching neither
		// case sets an empty sprite name.
		switch(cMasterPrefs.Instance.TableId)
		{
		case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:
			
			return;
			
		case ConstantInfo.PRIZE_CABINET_VODOO_TABLE:
			
			backButtonSprite = "back_button_jungle";
			break;
		}
		
		refs.backBtnQuest.GetComponentsInChildren<UISprite>()[0].spriteName = backButtonSprite;
	}
			
	private static void CheckAndUlockJungleTable()
	{
		bool jungleTableNewlyUnlocked = false;
		
		if(IsJungleTableUnlocked() && cMasterPrefs.Instance.TableId != ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			jungleTableNewlyUnlocked = true;
		}
	}
	
	public static bool IsJungleTableUnlocked()
	{
		// Reports the jungle table as unlocked unconditionally.
		return true;
	}
	
	public static void RefreshForUnlockedCastles()
	{
	}
	
	
		
	public static void ShowJungleTableUnlockDlg()
	{
		NGUITools.SetActive(dlgRefs.blocker, true);
		NGUITools.SetActive(dlgRefs.jungleUnlockedDialog, true);
		ActivateTween(dlgRefs.jungleUnlockedDialog);
	}
	
	public static IEnumerator DeactivateMainCamera()
	{
		yield return new WaitForSeconds(0.1f);
		
		// GameObject.Find skips inactive objects, so without this latch a second call would look
		// up nothing.
		if(!mainCamDisabled)
		{
			GameObject.Find("MainGameCamera").SetActive(false);
			mainCamDisabled = true;
		}
	}
	
	public static void OnClose()
	{
		Debug.Log("ON CLose");
		cAudio.UpdateMusicOnQuestScene(false);
		Input.multiTouchEnabled = true;
	}
	
	public static void OpenCard()
	{
		gSimulation.isRedirectedToQuest = false;
		eQuestIslandClick.LoadCard(eQuestIslandClick.QUESTCARDPREFAB,cMasterPrefs.Instance.CurrentQuestCard);
	}
	public static void OpenCard(int questID)
	{
		gSimulation.isRedirectedToQuest = false;
		eQuestIslandClick.LoadCard(eQuestIslandClick.QUESTCARDPREFAB, questID);
	}
	
	
	/// <summary>
	/// Shows the island locked dialog.
	/// </summary>
	public static void showISlandLockedDialog()
	{
		NGUITools.SetActive(dlgRefs.blocker, true);
		NGUITools.SetActive(dlgRefs.lockedIslandDialog, true);
		ActivateTween(dlgRefs.lockedIslandDialog);
	}
	
	public static void showJungleCastleLockDialog()
	{
		NGUITools.SetActive(dlgRefs.blocker, true);
		NGUITools.SetActive(dlgRefs.jungleLockedDialog, true);
		ActivateTween(dlgRefs.jungleLockedDialog);
	}
	
	/// <summary>
	/// A dialog without a TweenScale just appears; with one, the tween is forced to 0.2 s and
	/// played forward.
	/// </summary>
	private static void ActivateTween(GameObject target)
	{
		TweenScale scale = target.GetComponent<TweenScale>();
		
		if(scale != null)
		{
			scale.enabled = true;
			scale.duration = 0.2f;
			scale.Play(true);
		}
	}
	
	/// <summary>
	/// Expects the button to be a direct child of the dialog root, so hiding the parent closes the
	/// whole dialog before the blocker goes.
	/// </summary>
	public static void CloseQuestDialog(GameObject closingButton)
	{
		closingButton.transform.parent.gameObject.SetActive(false);
		dlgRefs.blocker.SetActive(false);
	}
	
	
	/// <summary>
	/// newCardQuestId is stored even when out of range; only ids 1–69 flag the unlock and start the
	/// reward animation.
	/// </summary>
	public static void SetQuestCardLocked(int questID)
	{
		newCardQuestId = questID;
		
		if(questID > 0  && questID < 70)
		{
			isNewCardUnlocked = true;
			cQuestCard.AnimateReward();
		}
	}
	
	public static void RefresCellUnLockedLabel(int questID)
	{
		if(questID > 0 && questID <= 70)
		{
			newCompletedQuestId = questID;
			isNewCompleted = true;
		}
	}
	
	public static void SetQuestCardLockedSprite(int questID)
	{
		// Only page starts 0, 10, … 60 pass; 20 refreshes islands 20–29, which are cards 21–30.
		// Called with newCardQuestId, so other ids do nothing there.
		if(questID >=0 && questID < 70 && questID %10 == 0)
		{
			for(int card = questID; card<questID+10 ;card++)
			{
				refs.questIslands[card].RefreshQuestState();
			}
		}
	}
	
	private static IEnumerator WaitAndSetFishPosition()
	{
		yield return new WaitForSeconds(1f/100);
		setFishPosition();
	}
	
	public static void setFishPosition()
	{
		int currentCardId = cMasterPrefs.Instance.CurrentQuestCard;
		
		if(currentCardId > 70)
		{
			refs.FishObject.SetActive(false);
			return;
		}

		// Hidden first, so it stays hidden when the card has no island or page.
		refs.FishObject.SetActive(false);

		if (currentCardId >= 1 && currentCardId - 1 < refs.questIslands.Length)
		{
			int pageCard = currentCardId;
			
			bool isLastCardOfPage = false;
			if(pageCard%10 == 0)
			{
				isLastCardOfPage = true;
			}
			
			// Page index equals (card-1)/10: card 20 gives 20/10 = 2, minus one for a page end, so
			// page 1; card 21 gives page 2.
			pageCard = pageCard/10;
			
			if(isLastCardOfPage)
			{
				pageCard--;
			}
			
			if (pageCard >= 0 && pageCard <= 6)
		    {
		 		GameObject parent = refs.PagesParent[pageCard];
		        GameObject tile = refs.questIslands[currentCardId - 1].gameObject;
				Vector3 newPosition = Vector3.one;
		
				float scale = 0.0f;
				// A later page's first card puts the fish 85 left and 20 below its island; tenth
				// cards sit 30 below, all others 28.
				if (currentCardId % 10 == 1 && currentCardId > 1)
				{
					newPosition = new Vector3(tile.transform.localPosition.x - 85, tile.transform.localPosition.y - 20, 1);
				}
				else
				{
					newPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y - 28, 1);
					if (currentCardId % 10 == 0)
					{
						newPosition = new Vector3(tile.transform.localPosition.x, tile.transform.localPosition.y - 30, 1);
					}
				}

				// Scale shrinks by 0.025 per position within the page: card 15 gives 5 × 0.025 =
				// 0.125, so scale 0.875; positions 0 and 1 stay at 1.
				if (currentCardId % 10 > 1)
				{
					float cardInPage = (float)currentCardId % 10;
					scale = cardInPage * 0.025f;
				}
		
				refs.FishObject.transform.parent = parent.transform;
				refs.FishObject.transform.localPosition = newPosition;
				refs.FishObject.transform.localScale = new Vector3(1 - scale,1 - scale,1);
				refs.FishObject.SetActive(true);

		        refs.scheduleFishAnimation();
		    }
		}
	}
	
	public static void SetCrownPosition()
	{
	}
	
	public static void ShowTutorialDialog()
	{
		NGUITools.SetActive(dlgRefs.blocker, true);
		NGUITools.SetActive(dlgRefs.questTutorialDialog, true);
		ActivateTween(dlgRefs.questTutorialDialog);
	}
}

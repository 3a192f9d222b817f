/*
 * One island button on the quest map, showing quest QuestID's state against the player's
 * CurrentQuestCard. RefreshQuestState runs at Start: earlier islands show their number, the
 * current one gets a repeating scale pulse and later ones show a lock. Ids ending in 1, other than
 * 1, hide both number and lock. OnClick ignores the click while the drag flag is set, checks
 * ShouldLoadCard, sets the tier and loads the card prefab through the static LoadCard. OnDrag sets
 * the drag flag and OnPress clears it on release.
 */
using UnityEngine;

public class eQuestIslandClick : MonoBehaviour 
{
	/// <summary>
	/// Class Quest Island Click
	/// CodeFlow : OnTouch()->LoadCard("QuestCard")
	/// </summary>
	public int QuestID;
	public UILabel QuestNumber;
	public UISprite QuestLocked;
	public UISprite backgroundSprite;
	public UISprite completedSprite;
	/// <summary>
	/// Set by OnDrag and cleared when OnPress reports release; OnClick returns at once while it is
	/// true.
	/// </summary>
	bool shouldIgnoreTouch =false;
	bool isScaleValueSet;

	public const string QUESTCARDPREFAB = "QuestCard";

	void OnDrag(Vector2 delta)
	{
		shouldIgnoreTouch = true;
	}

	void OnPress(bool isPressed) 
	{ 
		if(isPressed == false)
		{
			shouldIgnoreTouch = false;
		}
	}
	void Start()
	{
		RefreshQuestState();
	}

	public void RefreshQuestState()
	{
		mQuestCard questCard = gEconomy.questCardsList[QuestID];

		// Removes every TweenScale on the island first, so a repeated refresh never stacks a
		// second pulse on the current island.
		TweenScale[] scaleTweens = gameObject.GetComponents<TweenScale>();
		
		if(scaleTweens != null) {
			for(int i=0; i < scaleTweens.Length; i++) {
				Destroy(scaleTweens[i]);
			}
		}
		
		//Reseting Button Scale Tween
		UIButtonScale buttonScale = this.gameObject.GetComponent<UIButtonScale>();

		// Three cases against CurrentQuestCard. For example, with CurrentQuestCard 5, island 3
		// shows as completed, island 5 pulses and island 7 shows the lock.
		if (QuestID < cMasterPrefs.Instance.CurrentQuestCard) 
		{
			QuestLocked.gameObject.SetActive(false);
			QuestNumber.gameObject.SetActive(true);
			QuestNumber.text = QuestID.ToString();
			// Completed islands 11, 21, 31 and so on show the background sprite instead of the
			// completed sprite.
			if(QuestID % 10 == 1 && QuestID > 10)
			{
				backgroundSprite.gameObject.SetActive(true);
				completedSprite.gameObject.SetActive(false);
			}
			else
			{
				backgroundSprite.gameObject.SetActive(false);
				completedSprite.gameObject.SetActive(true);
			}
		} 
		//Playing Scalebounce tween on current quest card if we dont comeback from questcard to prev
		else if(QuestID == cMasterPrefs.Instance.CurrentQuestCard)
		{
			QuestLocked.gameObject.SetActive(false);
			QuestNumber.gameObject.SetActive(true);
			QuestNumber.text = QuestID.ToString();
			TweenScale scaleTween = gameObject.AddComponent<TweenScale>();
			
			//Setting values for Tween Scale
			scaleTween.from = gameObject.transform.localScale; //return to initial localscale
			// The pulse grows x and y by 0.05 and ping-pongs every 0.45 s, so a scale of 1 swings
			// between 1 and 1.05. z is fixed at 1.
			scaleTween.to = new Vector3(gameObject.transform.localScale.x + 0.05f,gameObject.transform.localScale.y + 0.05f,1f);
			scaleTween.duration = 0.45f;
			scaleTween.style =  UITweener.Style.PingPong;
			scaleTween.Play(true);
		}
		else
		{
			QuestLocked.gameObject.SetActive(true);
			QuestNumber.gameObject.SetActive(false);
			QuestNumber.text = QuestID.ToString();
		}

		// Runs after the three cases, so for ids 11, 21, and so on it hides both number and lock
		// whatever the progress.
		if ((QuestID % 10 == 1) && QuestID !=1 

           ) 
        {
            QuestNumber.gameObject.SetActive(false);
            QuestLocked.gameObject.SetActive(false);
        }

        // Above id 70 it hides the crown and removes the scale tween from the last entry in
        // questIslands.
        if(QuestID > 70)
		{
			cQuest.refs.CrownObject.SetActive(false);

			destroyLastQuestScale();
		}
    }

  

	public void destroyLastQuestScale()
	{

		// Acts on the last island in cQuest.refs.questIslands, not on this one.
		GameObject lastIsland = cQuest.refs.questIslands[(cQuest.refs.questIslands.Length)-1].gameObject;

		if(this.gameObject!=null)
		{
			TweenScale scaleTween =  lastIsland.GetComponent<TweenScale>();

			if(scaleTween!=null)
			{
				Destroy(scaleTween);
			}

		}
	}
	public void CompleteQuest()
	{
		// Writes a progress count into the label. Completed islands show questCells/questCells,
		// the current island shows unlocked cells from cQuestData, and locked islands show 0. For
		// example, 12 cells with 4 unlocked gives "4/12".
		mQuestCard questCard = gEconomy.questCardsList[QuestID];
		
		if (QuestID < cMasterPrefs.Instance.CurrentQuestCard) 
		{
			QuestLocked.gameObject.SetActive(false);
			QuestNumber.text = questCard.questCells + "/" +questCard.questCells;
		} 
		else if(QuestID == cMasterPrefs.Instance.CurrentQuestCard)
		{
			QuestLocked.gameObject.SetActive(false);
			QuestNumber.text = cQuestData.GetUnlockedQuestCellsCount(QuestID) + "/" + questCard.questCells;
		}
		else
		{
			QuestLocked.gameObject.SetActive(true);
			QuestNumber.text = 0 + "/" + questCard.questCells;
		}
    }
    // Loads the quest card.
	public void OnClick()
	{
		if(shouldIgnoreTouch)
		{
			return;
		}

		if( ShouldLoadCard() == false )
		{
			return;
		}
		
		// Set quest card as currently active
		if (cMasterPrefs.Instance.CurrentQuestCard >= QuestID) 
		{
			// eDialogPrizeClick later indexes gEconomy.questCardsList by this tier to find the
			// revealed cell's key.
			gSimulation.currentTier = QuestID;
			LoadCard (QUESTCARDPREFAB, QuestID);

            cQuest.HideTutorialArrow();
        }
    }

	/// <summary>
	/// Skipped for the current island so its pulse survives. Otherwise it replaces all scale tweens
	/// with one 0.1 s grow of 0.05.
	/// </summary>
	void playClickTween (GameObject target)
	{
		if (QuestID == cMasterPrefs.Instance.CurrentQuestCard)
		return;
		TweenScale[] scaleTweens = target.GetComponents<TweenScale>();
		
		if(scaleTweens != null) 
		{
			for(int i=0; i < scaleTweens.Length; i++) 
			{
				Destroy(scaleTweens[i]);
			}
		}		
		//Setting Tween Scale
		TweenScale scaleTween = target.AddComponent<TweenScale>();
		scaleTween.duration = 0.1f;
		scaleTween.from = target.transform.localScale;  //return to initial localscale
        scaleTween.to = new Vector3(target.transform.localScale.x+0.05f, target.transform.localScale.y + 0.05f, 1f);
		scaleTween.style =  UITweener.Style.Once ;
		scaleTween.method = UITweener.Method.EaseInOut;
		scaleTween.Play(true);
	}
	
    /// <summary>
    /// Shrinks by 0.05 over 0.1 s, starting from the scale at call time, so after a finished grow
    /// it returns to the starting size.
    /// </summary>
    void playBackScale (UITweener target)
    {
		TweenScale[] scaleTweens = target.gameObject.GetComponents<TweenScale>();
		
		if(scaleTweens != null) 
		{
			for(int i=0; i < scaleTweens.Length; i++) 
			{
				Destroy(scaleTweens[i]);
			}
		}		
		//Setting Tween Scale
		TweenScale scaleTween = target.gameObject.AddComponent<TweenScale>();
		scaleTween.duration = 0.1f;
		scaleTween.from = target.transform.localScale;  //return to initial localscale
        scaleTween.to = new Vector3(target.transform.localScale.x-0.05f, target.transform.localScale.y - 0.05f, 1f);
		scaleTween.style =  UITweener.Style.Once ;
		scaleTween.method = UITweener.Method.EaseInOut;
		scaleTween.Play(true);        
    }

	// Usable Method for Route to MAin Menu
	// newTableId denotes new TableId to be stored in master prefs as next table will be another table is required 
	private void OpenMainMenu(int  newTableId)
	{	
		// The collider is disabled to stop further clicks. The table id is stored, the quest
		// island index is zeroed and the tier is restored from previousTier, all before the quest
		// closes and the main menu shows.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		// Reset custome redirection settings
		gSimulation.isMenuRedirected = false;
		
		// Set Table
		cMasterPrefs.Instance.TableId = newTableId;

		//TO set quest camera to the last island . As we set main menu 
		gSimulation.currentQuestIsland = 0;

        // Alter to previous tier/level (before Boarding House logic)
        gSimulation.currentTier = gSimulation.previousTier;

        cQuest.OnClose();
        cUI.SetUI(cUI.UI.mainMenu);
    }

	private bool ShouldLoadCard()
	{
		// Outside the tutorial, any island up to the current one loads. In the tutorial only the
		// current island loads, and only after isTutorialModeAnimationComplete. For example, with
		// current 3 and the tutorial on, island 2 is refused and island 3 loads once the animation
		// is done.
		if((cMasterPrefs.Instance.CurrentQuestCard >= QuestID   	&& 
		    !cTutorial.isTutorialMode)                              ||

		   (cMasterPrefs.Instance.CurrentQuestCard == QuestID 		&& 
		    cTutorial.isTutorialMode                        		&&
		    cQuest.isTutorialModeAnimationComplete ))
		{
			return true;
		}

		return false;
	}

	public static void LoadCard(string cardPrefab, int questId)
	{
		// activeId is set first. The prefab is then loaded from Resources by name, given its quest
		// id by cQuestCardBuilder and passed to cQuestCard.OnOpen with no go-back name.
		cUI.activeId = cUI.UI.questCard;

		GameObject questCard = Instantiate(Resources.Load(cardPrefab)) as GameObject;
		questCard.GetComponent<cQuestCardBuilder>().SetQuestCard( questId );
		cQuestCard.OnOpen ( questCard, /* goBackName */null, questId);
	}
	
	
}

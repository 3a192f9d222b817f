/*
 * Drives the dialog for changing which prize the player gets next. Show resets the widgets, swaps
 * in the free tutorial button while that tutorial step is pending, and picks the buy layout or the
 * nothing-left layout from prize availability and GetPrice. Party bucks pay either for a random
 * reroll (ChangeBucksClicked) or for switching to the needed quest prize
 * (ChangeToQuestPrizeClicked, or its free tutorial twin); both update cNextBarPrize, the HUD fill
 * bar and the top widgets. When bucks run short, ShowNotEnoughDlg records which shop tab
 * BuyMoreClicked should open.
 */
using UnityEngine;
using System.Collections;

public class cuUpcomingPrize : MonoBehaviour
{
	[Space(10)]
	[Tooltip("	Shows user's current gold bars gold bars")]
	public UILabel usersGoldBars;
	[Tooltip("	Shows user's current dollars amount in Party Bucks")]
	public UILabel usersBucks;

	[Space(5)]
	//Get Quest Prize already Widget
	[Tooltip("	 Offers to choose a new quest prize if qualified in Party Bucks")]
	public GameObject getQuestPrizeDescription;

	[Space(5)]
	//Prize Available Widget
	[Tooltip("Parent gameobject of the quest prize")]
	public GameObject topQuestPrizeWidParent;
	[Tooltip("Parent gameobject of the non-quest prize")]
	public GameObject topNonQuestPrizeWidParent;
	[Tooltip("Button that allows user to change upcoming prize")]
	public GameObject topNonQuestPrizeBuyBtn;
	[Tooltip("Top upcoming prize when user currently doesnt need that prize")]
	public UISprite topQuestPrizeSprite;
	[Tooltip("Top non quest prize that the user will get if he purchases this prize")]
	public UISprite topNonQuestPrizeSprite;

	[Space(5)] //Not Enough Dialog
	[Tooltip("Item Sprite in dlg")]
	public UISprite needMoreDlgItemSprite;
	[Tooltip("Title Label in dlg")]
	public UILabel needMoreDlgTitleLabel;
	private string NOT_ENOUGH_GOLDBARS = "NOT ENOUGH GOLD BARS";
	private string NOT_ENOUGH_BUCKS = "NOT ENOUGH PARTY BUCKS";

	[Space(5)]
	// Buy Widgets Bottom
	[Tooltip("Displays the quest prize in which the player has interest")]
	public GameObject nextQuestPrizeBottom;
	[Tooltip("Player is not enough quest prize")]
	public UILabel reqGoldBar;
	[Tooltip("Enabled version of the buy button")]
	public GameObject buyBtnGoldBarE;
	[Tooltip("Disabled version of the buy button")]
	public GameObject buyBtnGoldBarD;

	[Space(10)]
	[Tooltip("Parent gameobject for the dropped box")]
	public GameObject prizeBox;
	[Tooltip("Prize to acquire")]
	public GameObject prize;
	[Tooltip("Gameobject of the Quest Icon")]
	public GameObject QuestIcon;
	[Tooltip("Arrow that appears between the quest prize and the purchased prize")]
	public GameObject Arrow;
	[Tooltip("Button that appears on tutorial")]
	public GameObject FreeBtn;
	[Tooltip("Button that appears normally")]
	public GameObject normalBtn;
	[Tooltip("Prefab to use for the dropped box gameobject")]
	public GameObject boxPrefab;
	[Tooltip("Parent dialog for when the player doesnt have enough coins")]
	public GameObject notEnoughDlg;
	[Tooltip("Label that contains the amount of coins the player needs")]
	public UILabel requiredLabel;
	[Tooltip("Label when the has all of the quest prizes")]
	public GameObject noMoreLeftLabelBottom;
	[Tooltip("Gift box with already the prize in it")]
	public GameObject giftBox;
	/// <summary>
	/// Box instantiated by ShowPurchasedEnabledWidgets; CloseClicked destroys it if it still
	/// exists.
	/// </summary>
	private GameObject questBox;//Box to obtain when bought
	/// <summary>
	/// Set by ShowNotEnoughDlg and read by BuyMoreClicked to choose the shop tab; stays none until
	/// a shortfall has been shown.
	/// </summary>
	private ShopCameraSnapTabs shopTabToOpen = ShopCameraSnapTabs.none;

	public void Show()
	{
		UpdateUI ();
		//Tutorial
		if(cTutorialData.ShouldShowTutorial(TutorialSteps.tStepUpcomingPrizeChange))
		{
			NGUITools.SetActive (normalBtn, false);
			NGUITools.SetActive (FreeBtn, true);
		}
		else
		{
			NGUITools.SetActive (normalBtn, true);
			NGUITools.SetActive (FreeBtn, false);
		}


		NGUITools.SetActive (nextQuestPrizeBottom, false);
		// The prize goes back to its start position on each Show, since
		// ShowPurchasedDisabledWidgets and the buy tween move it.
		prize.transform.localPosition =  new Vector3 (-149f, 90, 0);

		if (cPool.IsNeededPrizeAvailable ())
		{
			// Prices under 10 also get the disabled layout; GetPrice returns 10 or more for every
			// card id from -8 upward.
			int price = GetPrice ();
			if (price < 10) {
				ShowPurchasedDisabledWidgets ();
			} else {
				ShowPurchasedEnabledWidgets (price);
			}
		}
		else
		{
			ShowPurchasedDisabledWidgets ();
		}
		UpdateTopUIWidgets (false);

		cAnalyticsInterface.PlayAreaNextPrizeOpen();
	}

	void ChangeBottomBuyBtnsToDisabled()
	{
		NGUITools.SetActive (buyBtnGoldBarE, false);
		NGUITools.SetActive (buyBtnGoldBarD, true);
	}

	/// <summary>
	/// With animation, the top sprite spins through cUpcomingPrizeAnim and both buy colliders stay
	/// off until it sends "PrizeChangeAnimCB" by name; without it, the sprite is set at once and
	/// PrizeChangeAnimCB is called directly. Renaming that method breaks the animated path.
	/// </summary>
	public void UpdateTopUIWidgets(bool withAnimation)
	{
		usersGoldBars.text = cMasterPrefs.Instance.GoldBars.ToString();
		usersBucks.text = cMasterPrefs.Instance.Dollars.ToString();
		if(withAnimation)
		{
			topNonQuestPrizeSprite.gameObject.GetComponent<cUpcomingPrizeAnim>().PlayAnim(GetNextPrizeSprite(), this.gameObject, "PrizeChangeAnimCB");
			topNonQuestPrizeSprite.MakePixelPerfect();
			topNonQuestPrizeBuyBtn.GetComponent<Collider>().enabled = false;
			buyBtnGoldBarE.GetComponent<Collider>().enabled = false;
		}
		else
		{
			topNonQuestPrizeSprite.spriteName = GetNextPrizeSprite();
			topNonQuestPrizeSprite.MakePixelPerfect();
			topNonQuestPrizeBuyBtn.GetComponent<Collider>().enabled = true;
			PrizeChangeAnimCB();
		}
	}

	/// <summary>
	/// If the new next prize is already a quest prize, the quest widget replaces the non-quest one
	/// and the bottom buy button switches to its disabled version. In both cases the colliders
	/// turned off during the animation are re-enabled here.
	/// </summary>
	void PrizeChangeAnimCB()
	{
		mNextPrize nextPrize = cNextBarPrize.GetNextPrize ();
		bool isPrizeQuestPrize = cPrizeData.IsImportantPrize(cMasterPrefs.Instance.TableId,nextPrize.prizeId, nextPrize.prizeColor);
		if (isPrizeQuestPrize)
		{
			topQuestPrizeWidParent.SetActive(true);
			topNonQuestPrizeWidParent.SetActive(false);
			topQuestPrizeSprite.spriteName =  GetNextPrizeSprite();
			topQuestPrizeSprite.MakePixelPerfect();
			ChangeBottomBuyBtnsToDisabled ();

		}
		else
		{
			topQuestPrizeWidParent.SetActive(false);
			topNonQuestPrizeWidParent.SetActive(true);
		}
		topNonQuestPrizeBuyBtn.GetComponent<Collider>().enabled = true;
		buyBtnGoldBarE.GetComponent<Collider>().enabled = true;

		//change fill bar next prize sprite
		cHud.ShowNextPrizeOnFillBar2D ();
	}

	/// <summary>
	/// Each call instantiates a new box from boxPrefab under prizeBox; CloseClicked and HideBox
	/// destroy it.
	/// </summary>
	void ShowPurchasedEnabledWidgets(int price)
	{
		reqGoldBar.text = price.ToString ();
		NGUITools.SetActive (reqGoldBar.gameObject, true);
		NGUITools.SetActive (buyBtnGoldBarE, true);
		NGUITools.SetActive (buyBtnGoldBarD, false);
		noMoreLeftLabelBottom.SetActive (false);
		QuestIcon.SetActive (true);
		Arrow.SetActive (true);
		prize.SetActive (true);
		giftBox.SetActive (true);
		NGUITools.SetActive (prizeBox, true);

		questBox = GameObject.Instantiate (boxPrefab) as GameObject;
		questBox.AddComponent<ePrizeAnimate> ();
		questBox.transform.parent = prizeBox.transform;
		questBox.transform.localScale = new Vector3 (850f, 850, 850);
		questBox.transform.localPosition = new Vector3 (0f, -57, -8f);
	}

	/// <summary>
	/// Moves the quest icon and the prize to x = 0, keeping their y, once the arrow and gift box
	/// are hidden.
	/// </summary>
	void ShowPurchasedDisabledWidgets()
	{
		NGUITools.SetActive (buyBtnGoldBarE, false);
		NGUITools.SetActive (buyBtnGoldBarD, false);
		noMoreLeftLabelBottom.SetActive (true);
		QuestIcon.SetActive (false);
		QuestIcon.transform.localPosition = new Vector3 (0f, QuestIcon.transform.localPosition.y, 0);
		Arrow.SetActive (false);
		giftBox.SetActive (false);
		prize.SetActive (false);
		NGUITools.SetActive (reqGoldBar.gameObject, false);

		prize.transform.localPosition = new Vector3 (0, prize.transform.localPosition.y, 0);
	}

	void UpdateUI()
	{
		mNextPrize nextPrize = cNextBarPrize.GetNextPrize ();
		string spriteName = cQuestCard.GetPrizeSpriteName(cMasterPrefs.Instance.TableId, nextPrize.prizeId, nextPrize.prizeColor);
		nextQuestPrizeBottom.GetComponent<UISprite> ().spriteName = spriteName;
	}

	/// <summary>
	/// Sets cUI.sender to outOfCoins before switching to the shop, which
	/// cAnalyticsInterface.BankOpen reads as the sender, and sets redirectOnCloseUI to the main
	/// menu.
	/// </summary>
	void BuyMoreClicked()
	{
		gSimulation.isMenuRedirected = false;
		cShop.SetCameraSnap(shopTabToOpen);
		cUI.redirectOnCloseUI = cUI.UI.mainMenu;
		cUI.sender = cUI.UI.outOfCoins;
		gSimulation.isMenuOpened = false;
		cUI.SetUI (cUI.UI.shop);
		cAudio.PlaySound (cAudio.Sound.dropBox);
	}

	string GetNextPrizeSprite()
	{
		mNextPrize nextPrize = cNextBarPrize.GetNextPrize ();
		return cQuestCard.GetPrizeSpriteName(cMasterPrefs.Instance.TableId, nextPrize.prizeId, nextPrize.prizeColor);
	}

	/// <summary>
	/// True when dollars cover the price, including an exact match: 10 dollars buy a price of 10.
	/// </summary>
	bool CanUserBuy(int price)
	{
		return cMasterPrefs.Instance.Dollars >= price;
	}

	//Get New Quest Prize Already
	void ChangeBucksClicked()
	{
		// A reroll always costs 3 party bucks.
		int price = 3;
		if (cMasterPrefs.Instance.Dollars >= price)
		{
			cMasterPrefs.Instance.Dollars -= price;
			cNextBarPrize.ChangeNextToRandomOnBuy();
			UpdateTopUIWidgets(true);
		}
		else
		{
			// The shortfall shown is price minus balance, so a balance of 1 shows 2.
			int missingBucks = price-cMasterPrefs.Instance.Dollars;
			ShowNotEnoughDlg(false, missingBucks);
		}
	}

	//Buy already
	void ChangeToQuestPrizeClicked()
	{
		// Funds are checked before availability; if no needed prize is left, the player is not
		// charged and only the bottom sprite is refreshed.
		int price = GetPrice ();
		if (CanUserBuy (price))
		{
			if (cPool.IsNeededPrizeAvailable ())
			{
				cNextBarPrize.ChangeNextToNeeded ();

				//change fill bar next prize sprite
				cHud.ShowNextPrizeOnFillBar2D ();

				cMasterPrefs.Instance.Dollars -= price;
				NGUITools.SetActive (QuestIcon, false);
				NGUITools.SetActive (Arrow, false);

				NGUITools.SetActive (nextQuestPrizeBottom, false);
				NGUITools.SetActive (buyBtnGoldBarE, false);
				NGUITools.SetActive (buyBtnGoldBarD, true);
				// The prize slides by its TweenPosition, restarted from the beginning with a 0.3
				// second duration.
				TweenPosition prizeTween = prize.GetComponent<TweenPosition> ();
				prizeTween.enabled = true;
				prizeTween.duration = 0.3f;
				prizeTween.ResetToBeginning ();
				cAnalyticsInterface.PlayAreaNextPrizeBuy (price);
				cHud.ShowGlowOnPrizeChange ();
				topNonQuestPrizeBuyBtn.GetComponent<Collider> ().enabled = false;
			}
			else
			{
				UpdateUI();
			}
		}
		else
		{
			int missingBucks = price-cMasterPrefs.Instance.Dollars;
			ShowNotEnoughDlg(false,missingBucks);
		}
	}

	//Buy already
	void ChangeToFreeQuestPrizeClicked()
	{

		NGUITools.SetActive (FreeBtn, false);
		NGUITools.SetActive(normalBtn, true);
		// Once the step is marked complete, later Show calls pick the normal button; this path
		// charges nothing, so it needs no funds check.
		cTutorialData.MarkTutorialStepComplete (TutorialSteps.tStepUpcomingPrizeChange);
		if (cPool.IsNeededPrizeAvailable ())
		{
			cNextBarPrize.ChangeNextToNeeded ();

			//change fill bar next prize sprite
			cHud.ShowNextPrizeOnFillBar2D ();

			NGUITools.SetActive (QuestIcon, false);
			NGUITools.SetActive (Arrow, false);

			NGUITools.SetActive (nextQuestPrizeBottom, false);
			NGUITools.SetActive (buyBtnGoldBarE, false);
			NGUITools.SetActive (buyBtnGoldBarD, true);
			TweenPosition prizeTween = prize.GetComponent<TweenPosition> ();
			prizeTween.enabled = true;
			prizeTween.duration = 0.3f;
			prizeTween.ResetToBeginning ();
			cHud.ShowGlowOnPrizeChange ();
			topNonQuestPrizeBuyBtn.GetComponent<Collider> ().enabled = false;
		}
		else
		{
			UpdateUI();
		}
		// Runs whether or not a needed prize was available and resets the dropper coins to the
		// current level's drop rate; gEconomy.levels is indexed by level, so the level must be a
		// valid index.
		cMasterPrefs.Instance.PrizeDropperCoins = gEconomy.levels[cMasterPrefs.Instance.Level].PrizeDropRate;
	}

	//when the player doesnt have enough amount of the payment currency
	void ShowNotEnoughDlg(bool isGoldBarDlg, int missingAmount)
	{
		// Besides filling in the dialog, this sets shopTabToOpen so that BuyMoreClicked opens the
		// matching shop tab.
		if(isGoldBarDlg)
		{
			shopTabToOpen = ShopCameraSnapTabs.snapGoldBar;
			needMoreDlgTitleLabel.text = NOT_ENOUGH_GOLDBARS;
			needMoreDlgItemSprite.spriteName= "goldbars";
		}
		else
		{
			shopTabToOpen = ShopCameraSnapTabs.snapBucks;
			needMoreDlgTitleLabel.text = NOT_ENOUGH_BUCKS;
			needMoreDlgItemSprite.spriteName= "bucks";
		}
		requiredLabel.text = missingAmount.ToString ();
		notEnoughDlg.SetActive (true);
	}

	int GetPrice()
	{
		// Card ids fall into groups of ten: ids 1 to 10 give tier 1 and price 10, ids 11 to 20
		// give tier 2 and price 15, and id 21 gives tier 3 and price 20.
		int priceTier = cQuestData.GetCurrentQuestCardInProgressId (cMasterPrefs.Instance.TableId)-1;
		priceTier /= 10;
		priceTier++;

		return 5 + (5*priceTier);
	}

	/// <summary>
	/// Plays the animation on prizeBox's first child, where ShowPurchasedEnabledWidgets places its
	/// box; HideBox then removes that child after 0.8 seconds and restores the bottom widgets.
	/// </summary>
	public void AnimateBox()
	{
		Debug.Log ("animateBox");
		prizeBox.transform.GetChild (0).GetComponent<Animation> ().Play ();
		StartCoroutine ("HideBox");
	}

	IEnumerator HideBox()
	{
		//wait for the box to be dissmissed
		yield return new WaitForSeconds(.8f);
		NGUITools.SetActive (prizeBox, false);
		Destroy (prizeBox.transform.GetChild (0).gameObject);
		NGUITools.SetActive (nextQuestPrizeBottom, true);
		UpdateUI ();
		UpdateTopUIWidgets (false);
	}

	void NeedMoreCloseClicked()
	{
		notEnoughDlg.SetActive (false);
	}

	/// <summary>
	/// Stopping the animation cancels its pending ChangeToRandom and AnimComplete calls, so no
	/// callback reaches this dialog after it closes; the HUD fill bar and dropper bar are then
	/// refreshed.
	/// </summary>
	void CloseClicked()
	{
		if(questBox)
		{
			Destroy(questBox);
		}
		cUpcomingPrizeAnim anim = topNonQuestPrizeSprite.gameObject.GetComponent<cUpcomingPrizeAnim>();
		if(anim != null)
		{
			anim.StopAnim();
		}
		cHud.ShowNextPrizeOnFillBar2D ();
		cHudDialogs.HideChangeUpcomingDialog();
		cHud.UpdatePrizeDropperBar();
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Manages the Spin Wheel
/// VARIABLES
///
/// pWheelSettings- contains constants that control how the wheel works
///
/// mWheelSlot- contains information about an individual segment of the Wheel
/// gEconomy- contains the mWheelSlots that make up the standard Spin Wheel
/// 
/// UTILITY
/// OnOpen- deactivates popup items and sets initial values of labels
/// OnClose - clears reference variables in case wheel is opened later with different settings
/// StartSpin- called by DoSpin, turns off GUI buttons during spin and sets the starting rotation of the wheel
/// SpinWheel - advances the wheel every frame while it is spinning
/// 
/// DoSpin()- picks the winning mWheelSlot, then calculates the Stop Angle for the wheel so that the winning mWheelSlot stops in a random place inside its segment
/// spinTransform - a reference to the Transform component of the wheel (the spinning circle with segments)
/// spinOn - set while the wheel is spinning or a dialog blocks spinning
/// spinStartTime - time (based on Unity Time.time) wheel started spinning
/// spinDecelDistance - the number of positions (degrees) the wheel rotates while it first slows to coast speed
/// spinDecelTime - how long it takes in seconds for the wheel to slow from max speed to coast speed
/// spinCoastDecelDistance - number of degrees until wheel stops
/// spinCoastDecelTime - how long it takes for the wheel to stop moving
/// spinLastAudioTickDistance - distance at which the last ticking sound was played
/// spinDistance - total number of positions the wheel has spun in degrees
/// spinStopAngle - the angle at which the winning mWheelSlot of the wheel will stop
/// winningSlot- winning mWheelSlot  prize based on random number selection
/// 
/// ShowPrizeDialog - called when the spin animation has completed, awards the winning prize
/// RefreshLabels - displays the latest number of tokens, coins, bucks, gold bars and diamonds
/// OnClose - called when wheel is closed
///
/// TOKEN BUTTON- ShowBuyMoreTokensDialog
/// Opens the Token popup when the user has no spin tokens left
/// MoreTokensDialogClosed- called when the Token popup is closed
/// 
/// PRIZE BUTTON
/// PrizeDialogClosed- called when the Prize popup is closed
/// 
/// </summary>
public static class cWheel {
	public static pWheelSettings settings;
	public static pUIGrandWheelReferences refs;
	
	public static bool	spinOn;
	
	public static float	spinStartTime;
	public static Transform standardWheelTransform = null; 
	public static Transform	spinTransform;
	public static float	spinStopAngle;
	public static float 	spinDecelDistance;
	public static float 	spinDecelTime;
	
	public static float 	spinCoastDecelDistance;
	public static float 	spinCoastDecelTime;
	
	public static float 	spinLastAudioTickDistance;
	public static float 	spinDistance;

	public static mWheelSlot winningSlot;
	
	public static bool dialogOn;
	public static List<GameObject> dialogDeactivation;
	public static bool initialized;
	private static mPoolPrize winningPrize;
	private static GameObject box;

	public static void OnOpen(GameObject wheelKit) {
		// The wheel kit must have a direct child named UIGrandWheelReferences carrying both
		// components, or this throws.
		GameObject referencesObject = wheelKit.transform.FindChild("UIGrandWheelReferences").gameObject;
		cWheel.refs = referencesObject.GetComponent<pUIGrandWheelReferences>();
		cWheel.settings = referencesObject.GetComponent<pWheelSettings>();
		
		cUI.DeactivateList(refs.defaultDeactivationList);
		standardWheelTransform = refs.imgWheelSpinner.transform;

		RefreshLabels();
		initialized = true;

		Resources.UnloadUnusedAssets ();
		
		cLoadingView.Hide();
		generateCloud();
		// The tutorial starts its spin only after the labels, clouds and references are ready.
		if(cTutorial.isTutorialMode)
		    cTutorial.SpinIt();
	}

	private static void generateCloud(){
		for (int i = 0; i < refs.cloudSprites.Length; i++) {
			// Only the first cloud is started with true; all others with false.
			if (i == 0) {
				refs.runCloud (refs.cloudSprites [i].gameObject, true);
			} else {
				refs.runCloud (refs.cloudSprites [i].gameObject, false);
			}
		}
	}

	private static void RefreshLabels() {
		if(refs != null) {

			refs.lblSpinTokens.text = cMasterPrefs.Instance.SpinTokens.ToString();
			refs.lblCoins.text = cMasterPrefs.Instance.Coins.ToString();
			refs.lblBucks.text = cMasterPrefs.Instance.Dollars.ToString();
			refs.lblGoldBar.text = cMasterPrefs.Instance.GoldBars.ToString();
			refs.lblDiamond.text = cMasterPrefs.Instance.Diamonds.ToString();
		}

	}

	private static void UpdateHeaderFooterTextures(){

		switch(cMasterPrefs.Instance.TableId){
            case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:
				return;
            case ConstantInfo.PRIZE_CABINET_VODOO_TABLE:
				refs.jungleHeaderFooterParent.SetActive(true);
				refs.oceanHeaderFooterParent.SetActive(false);
				break;
		}
		
	}

	private static void UpdateTableSpecificTxtrs(){
		string buyMoreUia = String.Empty;
		string closeUia = String.Empty;
		string swipeToSpinMsg = String.Empty;
		string tokenUia = String.Empty;
		string getMoreInfoBg = String.Empty;
		bool isOceanTable = false;

		switch(cMasterPrefs.Instance.TableId){
			case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:
				refs.wheelJungle.SetActive(false);
				isOceanTable = true;
				return;
			case ConstantInfo.PRIZE_CABINET_VODOO_TABLE:
				refs.wheelJungle.SetActive(true);
				refs.wheelOcean.SetActive(false);
				buyMoreUia = "buy_more_btn_vodoo";
				closeUia = "back_button_jungle";
				swipeToSpinMsg = "swipe_to_spin_jungle";
				tokenUia = "spin_token_jungle";
				getMoreInfoBg = "getMoreInfoBaseJungle";
				break;
		}
		
		refs.btnBuyTokens.GetComponentInChildren<UISprite>().spriteName   = buyMoreUia;
		refs.btnBuyTokens.GetComponentInChildren<UISprite>().MakePixelPerfect();
		refs.CloseBtn.GetComponentsInChildren<UISprite>()[0].spriteName   = closeUia;
	    refs.UICamera.backgroundColor = new Color(0.0f, 0.4705882f, 0.1725490f);
		refs.swipeToSpin.spriteName       = swipeToSpinMsg;
		refs.tokenIcon.spriteName         = tokenUia;
		refs.getMoreInforBg.spriteName    = getMoreInfoBg;
		refs.oceanTableBgElements.SetActive(isOceanTable);
		refs.jungleTableBgElements.SetActive(!isOceanTable);
		refs.lblCoins.effectColor = new Color(0.2f, 0.72941f, 0.48235f);
		refs.lblBucks.effectColor = new Color(0.2f, 0.72941f, 0.48235f);
		refs.lblGoldBar.effectColor = new Color(0.2f, 0.72941f, 0.48235f);
		refs.lblDiamond.effectColor = new Color(0.2f, 0.72941f, 0.48235f);
		refs.lblSpinTokens.effectColor = new Color(0.2f, 0.72941f, 0.48235f);
	}
	
	public static void OnClose() {
		// Cleared so that the next OnOpen binds to its own wheel kit; SpinWheel checks initialized
		// first and will not use the null refs.
		refs = null;
		standardWheelTransform = null;
		initialized = false;
	}
	
	/// <summary>
	/// Called after the winning prize is picked, sets member variables to start wheel spin
	/// </summary>
	public static void StartSpin() {
		// disable buttons
		SetDuringSpinButtonsState(false);
		
		// disable spin
		(refs.btnSpin).enabled = false;
		
		spinOn = true;
		
		spinStartTime = Time.time;
		
		// spin distance for max speed
		spinDecelTime = (settings.spinCoastSpeed - settings.spinMaxSpeed) / settings.spinDecel;
		// Decel is expected to be negative, so (coast - max) / decel gives a positive time;
		// distance is s = v0*t + a*t^2/2. Example: max 720, coast 180, decel -540 gives 1 s and
		// 450 degrees.
		spinDecelDistance = settings.spinMaxSpeed * spinDecelTime + 0.5f * settings.spinDecel * spinDecelTime * spinDecelTime;
		// spin distance for coast speed
		spinCoastDecelTime = -1.0f * (settings.spinCoastSpeed / settings.spinCoastDecel);
		spinCoastDecelDistance = settings.spinCoastSpeed * spinCoastDecelTime + 0.5f * settings.spinCoastDecel * spinCoastDecelTime * spinCoastDecelTime;

		// calculate spin angle
		float angle = (-1.0f * ((spinTransform.rotation.eulerAngles.z) + spinDecelDistance + spinCoastDecelDistance)) % 360.0f;
		
			// Added after the modulo, so the final offset can reach beyond 360; Rotate accepts any
			// value.
			angle += spinStopAngle;
			
		spinTransform.Rotate(new Vector3(0, 0, angle));
	
	}
	
	public static void SpinWheel() {
		if (!initialized) {
			return; 
		}
		if(!spinOn || dialogOn) return;

		//keep trying until we get the reference
		if(spinTransform == null) {
			UpdateSpinWheelVariable();
		}
		
		//cant find the Wheel prefab?
		if(spinTransform == null) {
			return;
		}
		
		var spinElapsedTime = Time.time - spinStartTime;
		var spinSpeed = 0.0f;		
		
		// Speed follows the same two phases that StartSpin used for its distances, so the stop
		// angle holds only if frames cover the same area. Per-frame integration can drift a little
		// from the analytic distance.
		if(spinElapsedTime < spinDecelTime) {
			spinSpeed = settings.spinMaxSpeed + settings.spinDecel * spinElapsedTime;
		} else if (spinElapsedTime < (spinDecelTime + spinCoastDecelTime)) {
			spinSpeed = settings.spinCoastSpeed + settings.spinCoastDecel * (spinElapsedTime - spinDecelTime);
		} else {
			// The prize is shown on the first frame past the total time. ShowPrizeDialog sets
			// dialogOn, which stops further calls here until a close handler clears it.
			ShowPrizeDialog();
			return;
		}
		
		spinTransform.Rotate(new Vector3(0, 0, spinSpeed * Time.deltaTime));
		spinDistance += spinSpeed * Time.deltaTime;
		// play sound
		if(spinLastAudioTickDistance == 0.0f || spinDistance - spinLastAudioTickDistance > settings.spinAudioTickDistance) {
			cAudio.PlaySound(cAudio.Sound.slotTing);
			spinLastAudioTickDistance = spinDistance;
		}
	}
	
	public static void DoSpin() {
		// A token is spent only when one is available; with none, the buy dialog opens and no spin
		// starts.
		if(cMasterPrefs.Instance.SpinTokens == 0) {
			ShowBuyMoreTokensDialog();
			return;
		}

		cMasterPrefs.Instance.SpinTokens--;
		
		refs.lblSpinTokens.text = cMasterPrefs.Instance.SpinTokens.ToString();
		
		cLeaderboards.ValidateSpinWheelAchievement();
		
		Dictionary<int, mWheelSlot> slots = gEconomy.standardWheelSlots;
			
		UpdateSpinWheelVariable();
				
		// pick the wheel slot that wins
		
		float chance = UnityEngine.Random.value * 100.0f;
		winningSlot = new mWheelSlot();
				
		var accumProbability = 0.0f;
		// Slots are read by keys 1..Count, so the dictionary must hold every key in that range or
		// the indexer throws.
		for(int i = 1; i <= slots.Count; i++) {

			var slot = slots[i];
			accumProbability += slot.probability;

			if(chance <=  accumProbability) {
				winningSlot = slot;
				
				break;
			}
		}
		// did not win anything?
		if(winningSlot.probability == 0.0f) {
			winningSlot = slots[1];	
		}

				
		// winning wheel slot is given a random stop angle a few degrees inside the wedge
		var randomWheelBufferValue = 7.0f;
				
		// calculate wheel stop angle
		spinStopAngle = 8.0f + winningSlot.startAngle + randomWheelBufferValue + (UnityEngine.Random.value * (winningSlot.endAngle - randomWheelBufferValue - (randomWheelBufferValue + winningSlot.startAngle)));
				
		if(cTutorial.isTutorialMode) {
			//win 50 coins 
			winningSlot.rewardType = 1;
			winningSlot.quantity = 50;
			spinStopAngle = 173.0f;
		} 
		StartSpin();

		if(cTutorial.isTutorialMode)
			cTutorial.SpinStart();

	}
	
	private static void UpdateSpinWheelVariable() {
		spinTransform = standardWheelTransform; 
	}
	
	public static void ShowPrizeDialog() {
		// Reached once per spin, because the dialogOn set below stops SpinWheel from calling here
		// again.
		cMasterPrefs.Instance.SpinWheelUsedCount++;
		cAudio.PlaySound(cAudio.Sound.rewardUp);


		dialogDeactivation = new List<GameObject>();
		dialogOn = true;
		
		var winningType = winningSlot.rewardType;
		// Types 1, 2, 3 and 7 are currencies; every other type awards a collectible drawn from the
		// prize pools.
		if (winningType == 1) {
			refs.starAnimator.PlayTrailAnim(winningSlot.quantity.ToString(), eStarsTrailWheel.PrizeType.Coins, string.Empty);
			cData.AddCoins(winningSlot.quantity);
		} else if(winningType == 2) {
			cData.AddDollars(winningSlot.quantity);
			refs.starAnimator.PlayTrailAnim(winningSlot.quantity.ToString(), eStarsTrailWheel.PrizeType.Bucks, string.Empty);
		} else if(winningType == 3) {
			cData.AddGoldbars(winningSlot.quantity);
			refs.starAnimator.PlayTrailAnim(winningSlot.quantity.ToString(), eStarsTrailWheel.PrizeType.Goldbars, string.Empty);
		} else if(winningType == 7) {
			cData.AddDiamond(winningSlot.quantity);
			ShowDiamondDialog(winningSlot.quantity);
			refs.starAnimator.PlayTrailAnim(winningSlot.quantity.ToString(), eStarsTrailWheel.PrizeType.Diamonds, string.Empty);
		}
		else {
			winningPrize = cPool.GetPrizeFromAllThreePools();
			
			cPrizeData.AddPrize(cMasterPrefs.Instance.TableId, winningPrize.id, winningPrize.color);
			
			// The sprite name follows the table, as in AddPrize.
			string prizeString = cQuestCard.GetPrizeSpriteName(cMasterPrefs.Instance.TableId, winningPrize.id, winningPrize.color);
			
			refs.starAnimator.PlayTrailAnim(String.Empty, eStarsTrailWheel.PrizeType.Prize, prizeString);
		}
		
	}

	private static void ShowPrize(){
		NGUITools.SetActive(refs.dlg_lbl_item_title, false);
		NGUITools.SetActive(refs.dlg_won_caption, false);
		NGUITools.SetActive(refs.dlg_icon_token_left, false);
		NGUITools.SetActive(refs.prizeBox, true);
		winningPrize = cPool.GetPrizeFromAllThreePools();
		cPrizeData.AddPrize(cMasterPrefs.Instance.TableId, winningPrize.id, winningPrize.color);
		box = GameObject.Instantiate (refs.prizeBoXPrefab) as GameObject;
		box.transform.parent = refs.prizeBoxParent.transform;
		box.transform.localPosition = Vector3.zero;
		box.transform.localScale =  800f * Vector3.one;
		box.GetComponent<Animation> ().Play ();
		refs.StartCoroutine("AddPrize");
	}

	public static void AddPrize() {
		NGUITools.SetActive(refs.dlg_lbl_item_title, true);
		refs.dlg_lbl_item_title.transform.localPosition = new Vector3(0f, -130f, 0f);
		GameObject.Destroy(box);
		if (cMasterPrefs.Instance.TableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE) {
			refs.prizeSprite.spriteName = "prize_jungle_" + winningPrize.id + "_" + winningPrize.color;
			SetJunglePrizeText(winningPrize.id);
		} else {
			refs.prizeSprite.spriteName = "prize_" + winningPrize.id + "_" + winningPrize.color;
			SetOceanPrizeText(winningPrize.id);
		}
		refs.prizeSprite.MakePixelPerfect();
		NGUITools.SetActive(refs.Prize2D, true);
	}

    private static void SetOceanPrizeText(int prizeId)
    {
        // Prize ids start at 1 while PrizeNames is indexed from 0; an id of 0 or past the array
        // end throws.
        string txtToDisp = "A " + gConstants.PrizeNames[prizeId - 1];
        refs.dlg_lbl_item_title.GetComponent<UILabel>().text = txtToDisp;
    }

    private static void SetJunglePrizeText(int prizeId)
    {
        string txtToDisp = "A " + gConstants.PrizeNames[prizeId - 1];
        refs.dlg_lbl_item_title.GetComponent<UILabel>().text = txtToDisp;
    }
	
	public static void MoreTokensDialogClosed() {
		// Leaves the buttons that ShowBuyMoreTokensDialog never disabled alone; the shade and
		// caption are cleared through dialogDeactivation.
		spinOn = false;
		(refs.btnSpin).enabled = true;
		
		dialogOn = false;
		
		DeactivateDialog();

	}
	
	public static void AwardAnimComplete() {
		
		RefreshLabels();
		
		SetDuringSpinButtonsState(true);
		
		spinOn = false;
		
		(refs.btnSpin).enabled = true;

		dialogOn = false;
		
		if(cTutorial.isTutorialMode)
			cTutorial.SpinDone();
	}
	
	public static void PrizeDialogClosed() {
		
		SetDuringSpinButtonsState(true);
		
		spinOn = false;
		
		(refs.btnSpin).enabled = true;
		
		dialogOn = false;
		
		DeactivateDialog();
	}
	
	public static void ShowBuyMoreTokensDialog() {
		// Setting spinOn and dialogOn stops SpinWheel and the spin button while the token dialog
		// is up.
		spinOn = true;
		(refs.btnSpin).enabled = false;
		dialogOn = true;
		
		// A fresh list, so a later DeactivateDialog hides only items from this dialog.
		dialogDeactivation = new List<GameObject>();
   
		ResetScale(refs.dialogGroup);
		
		Activate(refs.dlg_shade);
			
		Activate(refs.dlg_tokens_ok);
		
		Activate(refs.dlg_btn_cancel);

		ActivateWithTween(refs.dlg_caption_tokens);
			
		ActivateWithTween(refs.dlg_icon_token_left);

		ActivateWithTween(refs.dlg_icon_token_right);
			
		ActivateWithTween(refs.dlg_tokens_ok_sprite);
				
		ActivateWithTween(refs.dlg_bg);	
	}
	
	private static void DeactivateDialog() {
		// Null until a dialog has been shown, so closing before that does nothing.
		if (dialogDeactivation == null) {
			return;
		}

		foreach (var dlgItem in dialogDeactivation) {
			if(dlgItem != null) {
				NGUITools.SetActive(dlgItem, false);
			}
		}
	}

	private static void Activate(GameObject dlgItem) {
		NGUITools.SetActive(dlgItem, true);
		dialogDeactivation.Add(dlgItem);
	}

	private static void ActivateWithTween(GameObject dlgItem) {
		NGUITools.SetActive(dlgItem, true);
		dialogDeactivation.Add(dlgItem);	

	}

	private static void ResetScale(GameObject item) {
		var tweenScale = item.GetComponent<TweenScale>();
		tweenScale.enabled = true;
		tweenScale.duration = 0.2f;
		tweenScale.ResetToBeginning();
		tweenScale.Play(true);
	}
	
	private static void SetDuringSpinButtonsState(bool state) {
		refs.btnBuyTokens.GetComponent<BoxCollider>().enabled = state;

		refs.btnClose.GetComponent<BoxCollider>().enabled = state;
	}
	
	public static void RefreshTokenDisplay() {
		if (refs != null) {
			refs.lblSpinTokens.text = cMasterPrefs.Instance.SpinTokens.ToString();
		}
	}
	
	public static void ChangeSpinBtnSprite(string spriteName) {
		if(refs == null || refs.btnSpin == null) {
			return;
		}
		
		refs.btnSpin.normalSprite = spriteName;
		refs.btnSpin.hoverSprite  = spriteName;
		refs.btnSpin.pressedSprite = spriteName;
		refs.btnSpin.gameObject.GetComponentInChildren<UISprite>().spriteName = spriteName;
		refs.btnSpin.gameObject.GetComponentInChildren<UISprite>().MakePixelPerfect();
		
	}
	
	public static void ShowDiamondDialog(int count) {
		if (count > 1) {
			refs.you_Win_description .text= "You Won     Diamonds.";
		} else {
			refs.you_Win_description.text = "You Won     Diamond.";
		}
		refs.diamondCount.text=count.ToString();
		NGUITools.SetActive(refs.dlg_shade, true);
		NGUITools.SetActive(refs.diamondDialog, true);
	}

	public static void HideDiamondDialog() {
		NGUITools.SetActive (refs.dlg_shade, false);
		NGUITools.SetActive (refs.diamondDialog, false);
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using DebugUtility;
using Debug = DebugUtility.Debug;

/// <summary>
/// Handles prize actions.
/// </summary>
public static class cPrizeCabinet
{
	public const string kSellDisableBtnSpriteName = "Sell_Button_Disable";
	
	public static pUIPrizeCabinetReferences pcRefs = null;
	
	private static float[] cameraPositions = new float[]{2000.0f, 1755.0f, 1505.0f, 1255.0f, 1005.0f, 755.0f, 505.0f, 255.0f, 195.0f, 195.0f};
	
	public static int currentPrizeId = 0;
	public static int currentPrizeColor = 0;
	public static int currentTableId = 0;
	
	public static Vector3 sellbuttonPos;
	
	private static int selectedPrizeId;
	private static int selectedColorId;
	private static int selectedTableId;
	
	/// <summary>
	/// Called when the prize cabinet scene becomes visible.
	/// </summary>
	/// <param name='activeKit'>
	/// switchboard kit prefab assigned in the inspector of cSceneManager
	/// </param>
	public static void OnOpen(GameObject activeKit)
	{
		pcRefs = activeKit.transform.FindChild("UIPrizeCabinetReferences").GetComponent<pUIPrizeCabinetReferences>();
		
		// updating the current prize cabinet counts.
		for(int counter = 0;counter< pcRefs.Vodooslots.Length;counter++)
		{
			UpdateCellPrizeCounts(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE,counter);
			UpdateCellPrizeCounts(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,counter);
		}

		pcRefs.scrollDetector.enabled = true;
		
		pcRefs.coinsLabel.text = cMasterPrefs.Instance.Coins.ToString();
		pcRefs.bucksLabel.text = cMasterPrefs.Instance.Dollars.ToString();
		
        // Cleared before the loading view is hidden so the UI layer stops treating the screen as
        // still opening.
        cUI.openingUI = false;
		Resources.UnloadUnusedAssets();
		
		cLoadingView.Hide();

	}
	
	public static void UpdateTableSpecificTxtrs(int tableId)
	{
		string hfTxtr = string.Empty;
		string topNotchTxtr = string.Empty;
		
		switch(tableId)
		{
		case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:
			pcRefs.carnivalHF.SetActive(true);
			pcRefs.vodoHF.SetActive(false);
			hfTxtr = "back_button";
			topNotchTxtr = "notch_top_ocean";
			break;
		case ConstantInfo.PRIZE_CABINET_VODOO_TABLE:
			pcRefs.vodoHF.SetActive(true);
			pcRefs.carnivalHF.SetActive(false);
			hfTxtr = "back_button_jungle";
			topNotchTxtr = "notch_top_jungle";
			break;
		}
		
		pcRefs.topNotchA.GetComponent<UISprite>().spriteName = topNotchTxtr;
		pcRefs.topNitchB.GetComponent<UISprite>().spriteName = topNotchTxtr;
		
		// Index 1 takes the second UISprite under the close button, so the button must keep at
		// least two sprite children in this order.
		pcRefs.closeBtn.GetComponentsInChildren<UISprite>()[1].spriteName = hfTxtr;
	}
	
	public static void UpdatePrizeNames(int tableId, int slotId)
	{
		if(tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			pcRefs.slots[slotId].GetComponent<pUIPrizeCabinetSlotReferences>().prizeNameLbl.text = gConstants.PrizeNames[slotId];
		}
		else if(tableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			pcRefs.Vodooslots[slotId].GetComponent<pUIPrizeCabinetSlotReferences>().prizeNameLbl.text = gConstants.PrizeNames[slotId];
		}
	}
	
	/// <summary>
	/// slotId is zero based and prizeId is one based; slot 0 reads prize 1 and the economy key "1".
	/// </summary>
	public static void UpdateCellPrizeCounts(int tableId, int slotId)
	{
		pUIPrizeCabinetSlotReferences refs = null;
		
		int prizeId = slotId +1;
		mPrizeSet set = cPrizeData.GetPrizeForTable(tableId,prizeId);
		
		if(tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			refs = pcRefs.slots[slotId].GetComponent<pUIPrizeCabinetSlotReferences>();
		}
		else if(tableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			refs = pcRefs.Vodooslots[slotId].GetComponent<pUIPrizeCabinetSlotReferences>();
		}
		
		string key = (slotId+1).ToString();
		mPrizeValues val = null;
			
		if(tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			val = gEconomy.prizeValuesOcean[key];
		}
		else if(tableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			val = gEconomy.prizeValuesJungle[key];
		}
		refs.coinsLabel.text = val.Coins.ToString();
		refs.bucksLabel.text = val.Bucks.ToString();
		
		// Buttons are only ever disabled here, never re-enabled, so a count going back above zero
		// leaves the button disabled until the screen is rebuilt.
		if(set.yellowCount <= 0)
		{
			refs.btnSellYellow.transform.GetChild(0).GetComponent<UISprite>().spriteName = kSellDisableBtnSpriteName;
			refs.btnSellYellow.GetComponent<BoxCollider>().enabled = false;
		}
		
		if(set.blueCount <= 0)
		{
			refs.btnSellBlue.transform.GetChild(0).GetComponent<UISprite>().spriteName = kSellDisableBtnSpriteName;
			refs.btnSellBlue.GetComponent<BoxCollider>().enabled = false;
		}
		
		if(set.redCount <= 0)
		{
			refs.btnSellRed.transform.GetChild(0).GetComponent<UISprite>().spriteName = kSellDisableBtnSpriteName;
			refs.btnSellRed.GetComponent<BoxCollider>().enabled = false;
		}
		
		refs.countYellow.text = "x " + set.yellowCount;
		refs.countBlue.text = "x " + set.blueCount;
		refs.countRed.text = "x " + set.redCount;
	}
	
	public static void SetSelectedPrizeInfo(int prizeId_, int colorId_, int table_)
	{
		selectedPrizeId = prizeId_;
		selectedColorId = colorId_;
		selectedTableId = table_;
	}
	
	/// <summary>
	/// Stores the selection first because SellSelectedPrize reads only the stored fields.
	/// </summary>
	public static void SellPrize(int prizeId_, int colorId_, int table_)
	{
		SetSelectedPrizeInfo(prizeId_, colorId_, table_);
		SellSelectedPrize();
	}
	
	public static void SellSelectedPrize()
	{
		cAnalyticsInterface.PrizeSold(selectedPrizeId);
		
		// One unit is consumed before the reward is added, so the refreshed counts below already
		// show the lower number.
		cPrizeData.ConsumePrizeWithAmount(selectedTableId,selectedPrizeId,selectedColorId,1);
		
		string key = selectedPrizeId.ToString();
		mPrizeValues val = null;
			
		// If the table id matches neither constant, val stays null and the coin lookup below
		// throws.
		if(selectedTableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			val = gEconomy.prizeValuesOcean[key];
		}
		else if(selectedTableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			val = gEconomy.prizeValuesJungle[key];
		}
		
		cData.AddCoins(val.Coins);
		cData.AddDollars(val.Bucks);
		
		// Converts the one based prize id back to the zero based slot index.
		UpdateCellPrizeCounts(selectedTableId,selectedPrizeId-1);
		cLeaderboards.ValidateSellPrizeAchievement();
	}
	
		
	/// <summary>
	/// Called when the prize cabinet scene leaves visibility.
	/// </summary>
	public static void OnClose()
	{
		// Any later call that reads pcRefs, including a pending RefreshLables coroutine, needs
		// OnOpen to run first.
		pcRefs = null;
	}
	
	public static void RefreshCountLables()
	{
		cAudio.PlaySound(cAudio.Sound.coinBuyComplete);
		pcRefs.coinsLabel.text = cMasterPrefs.Instance.Coins.ToString();
		pcRefs.bucksLabel.text = cMasterPrefs.Instance.Dollars.ToString();
		
		// The floating icons are hidden once the labels show the new totals, which ends the reward
		// animation.
		pcRefs.floatingBucks.SetActive(false);
		pcRefs.floatingCoins.SetActive(false);
	}
	
	/// <summary>
	/// The ids are kept in the current fields so the dialog's confirm action can sell the same
	/// prize later.
	/// </summary>
	public static void ShowSellConfirmationDialog(int prizeId, int colorId, int tableId)
	{
		Debug.Log("Show Dialog");
		NGUITools.SetActiveSelf(pcRefs.dialogBlocker, true);
		NGUITools.SetActiveSelf(pcRefs.sellDialog, true);
		
		currentPrizeId = prizeId;
		currentPrizeColor = colorId;
		currentTableId = tableId;
		
		// Colour 0 is yellow, 1 is blue and any other value falls back to red.
		if(colorId == 0)
		{
			pcRefs.glowTint.color = Color.yellow;
		}
		else if(colorId == 1)
		{
			pcRefs.glowTint.color = Color.blue;
		}
		else
		{
			pcRefs.glowTint.color = Color.red;
		}
		
		// Table 1 uses the jungle sprite set; for prize 3 in colour 1 the name is
		// "prize_jungle_3_1".
		if(currentTableId == 1)
		{
			pcRefs.dlgPrizeImg.spriteName = "prize_jungle_"+prizeId+"_"+colorId+"";
		}
		else
		{
			pcRefs.dlgPrizeImg.spriteName = "prize_"+prizeId+"_"+colorId+"";
		}
	}

	public static void HideDialog()
	{
		NGUITools.SetActiveSelf(pcRefs.dialogBlocker, false);
		NGUITools.SetActiveSelf(pcRefs.sellDialog, false);
	}
	
	public static void FloatCoinsAndBucks()
	{
		Debug.Log("Flaot away");
		pcRefs = pcRefs;
		// With no target, iTween.Stop halts every running tween in the scene so repeated sells
		// don't stack paths.
		iTween.Stop();
		pcRefs.floatingBucks.SetActive(true);
		pcRefs.floatingCoins.SetActive(true);
		pcRefs.floatingBucks.transform.localPosition = sellbuttonPos;
		pcRefs.floatingCoins.transform.localPosition = sellbuttonPos;
		
		Hashtable hash = new Hashtable();
		
		Vector3[] buckPath = new Vector3[2];
		buckPath[0] = pcRefs.floatingBucks.transform.position;
		buckPath[1] = new Vector3(1004.22f, pcRefs.dragCamera.transform.position.y + 1f, 0);
		
		Vector3[] coinsPath = new Vector3[2];
		// Both paths start at the bucks icon; this is the same spot because both icons were just
		// placed at sellbuttonPos.
		coinsPath[0] = pcRefs.floatingBucks.transform.position;
		coinsPath[1] = new Vector3(1004.1f, pcRefs.dragCamera.transform.position.y + 1f, 0);
		
		hash.Add("time", 0.75f);
		hash.Add("easetype", iTween.EaseType.easeOutCubic);
		hash.Add("looptype", iTween.LoopType.none);
		hash.Add("path",buckPath);
		iTween.MoveTo(pcRefs.floatingBucks, hash);
		
		// The same Hashtable is reused, so it is cleared before the coins settings are added.
		hash.Clear();
		
		hash.Add("time", 0.75f);
		hash.Add("easetype", iTween.EaseType.easeOutCubic);
		hash.Add("looptype", iTween.LoopType.none);
		hash.Add("path",coinsPath);
		iTween.MoveTo(pcRefs.floatingCoins, hash);
		
		// The labels refresh after 0.35 s, about halfway through the 0.75 s flight.
		pcRefs.StartCoroutine(RefreshLables());
	}
	
	public static IEnumerator RefreshLables()
	{
		yield return new WaitForSeconds(0.35f);
		RefreshCountLables();
	}
}

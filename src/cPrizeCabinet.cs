/*
 * Drives the prize cabinet screen. OnOpen caches the scene's reference component in pcRefs, which
 * every UI method reads afterwards, and fills each slot of both tables with sale values and
 * yellow, blue and red stock counts. A sale goes through SellPrize or the stored selection: it
 * records analytics, consumes one prize, credits coins and bucks from that table's economy
 * dictionary, and redraws the slot. ShowSellConfirmationDialog keeps the chosen prize in the
 * current* fields, and FloatCoinsAndBucks animates currency from sellbuttonPos before
 * RefreshLables updates the totals. OnClose nulls pcRefs, so OnOpen must run again before any UI
 * method.
 */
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
	/// <summary>
	/// Sprite put on a sell button's first child once that colour's count is zero or below.
	/// </summary>
	public const string kSellDisableBtnSpriteName = "Sell_Button_Disable";
	
	/// <summary>
	/// Assigned in OnOpen and nulled in OnClose; every method that touches the UI dereferences it.
	/// </summary>
	public static pUIPrizeCabinetReferences pcRefs = null;
	
	private static float[] cameraPositions = new float[]{2000.0f, 1755.0f, 1505.0f, 1255.0f, 1005.0f, 755.0f, 505.0f, 255.0f, 195.0f, 195.0f};
	
	/// <summary>
	/// Prize, colour and table shown in the sell dialog, written by ShowSellConfirmationDialog;
	/// kept apart from the selected* fields that SellSelectedPrize reads.
	/// </summary>
	public static int currentPrizeId = 0;
	public static int currentPrizeColor = 0;
	public static int currentTableId = 0;
	
	/// <summary>
	/// Local start position for both floating currency objects; this class reads it but never
	/// assigns it.
	/// </summary>
	public static Vector3 sellbuttonPos;
	
	/// <summary>
	/// Sale target read by SellSelectedPrize; prize ids are 1-based, unlike slot indexes.
	/// </summary>
	private static int selectedPrizeId;
	private static int selectedColorId;
	private static int selectedTableId;
	
	/// <summary>
	/// Called when the prize cabinet scene becomes visible.
	/// </summary>
	/// <param name='sceneRoot'>
	/// root object of the prize cabinet scene; its child UIPrizeCabinetReferences holds the references
	/// </param>
	public static void OnOpen(GameObject sceneRoot)
	{
		// The lookup is by exact name, so the scene root needs a direct child called
		// UIPrizeCabinetReferences carrying the component.
		pcRefs = sceneRoot.transform.FindChild("UIPrizeCabinetReferences").GetComponent<pUIPrizeCabinetReferences>();
		
		// updating the current prize cabinet counts.
		for(int counter = 0;counter< pcRefs.Vodooslots.Length;counter++)
		{
			// The loop runs to Vodooslots.Length but also indexes slots for the carnival table, so
			// slots must have at least as many entries.
			UpdateCellPrizeCounts(ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE,counter);
			UpdateCellPrizeCounts(ConstantInfo.PRIZE_CABINET_VODOO_TABLE,counter);
		}

		pcRefs.scrollDetector.enabled = true;
		
		pcRefs.coinsLabel.text = cMasterPrefs.Instance.Coins.ToString();
		pcRefs.bucksLabel.text = cMasterPrefs.Instance.Dollars.ToString();
		
        cUI.openingUI = false;
		Resources.UnloadUnusedAssets();
		
		cLoadingView.Hide();

	}
	
	/// <summary>
	/// For a table id matching neither case, neither header object is toggled and both sprite names
	/// are set to empty strings.
	/// </summary>
	public static void UpdateTableSpecificTxtrs(int tableId)
	{
		string backButtonSprite = string.Empty;
		string topNotchSprite = string.Empty;
		
		switch(tableId)
		{
		case ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE:
			pcRefs.carnivalHF.SetActive(true);
			pcRefs.vodoHF.SetActive(false);
			backButtonSprite = "back_button";
			topNotchSprite = "notch_top_ocean";
			break;
		case ConstantInfo.PRIZE_CABINET_VODOO_TABLE:
			pcRefs.vodoHF.SetActive(true);
			pcRefs.carnivalHF.SetActive(false);
			backButtonSprite = "back_button_jungle";
			topNotchSprite = "notch_top_jungle";
			break;
		}
		
		pcRefs.topNotchA.GetComponent<UISprite>().spriteName = topNotchSprite;
		pcRefs.topNitchB.GetComponent<UISprite>().spriteName = topNotchSprite;
		
		// Index 1 takes the second UISprite in the close button's hierarchy, so the button needs
		// at least two.
		pcRefs.closeBtn.GetComponentsInChildren<UISprite>()[1].spriteName = backButtonSprite;
	}
	
	/// <summary>
	/// Both tables share gConstants.PrizeNames indexed by slot; only the slot array differs, and
	/// other table ids change nothing.
	/// </summary>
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
	
	public static void UpdateCellPrizeCounts(int tableId, int slotId)
	{
		pUIPrizeCabinetSlotReferences slotRefs = null;
		
		// Slot 0 shows prize 1, so its economy key is the string "1".
		int prizeId = slotId +1;
		mPrizeSet prizeSet = cPrizeData.GetPrizeForTable(tableId,prizeId);
		
		if(tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			slotRefs = pcRefs.slots[slotId].GetComponent<pUIPrizeCabinetSlotReferences>();
		}
		else if(tableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			slotRefs = pcRefs.Vodooslots[slotId].GetComponent<pUIPrizeCabinetSlotReferences>();
		}
		
		string key = prizeId.ToString();
		mPrizeValues prizeValues = null;
			
		if(tableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			prizeValues = gEconomy.prizeValuesOcean[key];
		}
		else if(tableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			prizeValues = gEconomy.prizeValuesJungle[key];
		}
		slotRefs.coinsLabel.text = prizeValues.Coins.ToString();
		slotRefs.bucksLabel.text = prizeValues.Bucks.ToString();
		
		// Only the disabling direction is handled: a positive count leaves the button's sprite and
		// collider as they were.
		if(prizeSet.yellowCount <= 0)
		{
			slotRefs.btnSellYellow.transform.GetChild(0).GetComponent<UISprite>().spriteName = kSellDisableBtnSpriteName;
			slotRefs.btnSellYellow.GetComponent<BoxCollider>().enabled = false;
		}
		
		if(prizeSet.blueCount <= 0)
		{
			slotRefs.btnSellBlue.transform.GetChild(0).GetComponent<UISprite>().spriteName = kSellDisableBtnSpriteName;
			slotRefs.btnSellBlue.GetComponent<BoxCollider>().enabled = false;
		}
		
		if(prizeSet.redCount <= 0)
		{
			slotRefs.btnSellRed.transform.GetChild(0).GetComponent<UISprite>().spriteName = kSellDisableBtnSpriteName;
			slotRefs.btnSellRed.GetComponent<BoxCollider>().enabled = false;
		}
		
		slotRefs.countYellow.text = "x " + prizeSet.yellowCount;
		slotRefs.countBlue.text = "x " + prizeSet.blueCount;
		slotRefs.countRed.text = "x " + prizeSet.redCount;
	}
	
	public static void SetSelectedPrizeInfo(int prizeId, int colorId, int tableId)
	{
		selectedPrizeId = prizeId;
		selectedColorId = colorId;
		selectedTableId = tableId;
	}
	
	/// <summary>
	/// Stores the target and sells at once, without touching the dialog's current* fields.
	/// </summary>
	public static void SellPrize(int prizeId, int colorId, int tableId)
	{
		SetSelectedPrizeInfo(prizeId, colorId, tableId);
		SellSelectedPrize();
	}
	
	public static void SellSelectedPrize()
	{
		// The slot is redrawn after consumption, so its count and button state show the stock left
		// after this sale.
		cAnalyticsInterface.PrizeSold(selectedPrizeId);
		
		cPrizeData.ConsumePrizeWithAmount(selectedTableId,selectedPrizeId,selectedColorId,1);
		
		string key = selectedPrizeId.ToString();
		mPrizeValues prizeValues = null;
			
		// If the table id matches neither constant, prizeValues stays null and the coin lookup below
		// throws.
		if(selectedTableId == ConstantInfo.PRIZE_CABINET_CARNIVAL_TABLE)
		{
			prizeValues = gEconomy.prizeValuesOcean[key];
		}
		else if(selectedTableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			prizeValues = gEconomy.prizeValuesJungle[key];
		}
		
		cData.AddCoins(prizeValues.Coins);
		cData.AddDollars(prizeValues.Bucks);
		
		// Turns the 1-based prize id back into a slot index: prize 3 redraws slot 2.
		UpdateCellPrizeCounts(selectedTableId,selectedPrizeId-1);
		cLeaderboards.ValidateSellPrizeAchievement();
	}
	
		
	/// <summary>
	/// Called when the prize cabinet scene leaves visibility.
	/// </summary>
	public static void OnClose()
	{
		pcRefs = null;
	}
	
	public static void RefreshCountLables()
	{
		cAudio.PlaySound(cAudio.Sound.coinBuyComplete);
		pcRefs.coinsLabel.text = cMasterPrefs.Instance.Coins.ToString();
		pcRefs.bucksLabel.text = cMasterPrefs.Instance.Dollars.ToString();
		
		pcRefs.floatingBucks.SetActive(false);
		pcRefs.floatingCoins.SetActive(false);
	}
	
	public static void ShowSellConfirmationDialog(int prizeId, int colorId, int tableId)
	{
		Debug.Log("Show Dialog");
		NGUITools.SetActiveSelf(pcRefs.dialogBlocker, true);
		NGUITools.SetActiveSelf(pcRefs.sellDialog, true);
		
		currentPrizeId = prizeId;
		currentPrizeColor = colorId;
		currentTableId = tableId;
		
		// Colour 0 tints yellow, 1 blue, any other value red.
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
		
		if(currentTableId == ConstantInfo.PRIZE_CABINET_VODOO_TABLE)
		{
			// Prize 4, colour 1 gives "prize_jungle_4_1" here and "prize_4_1" for every other
			// table id.
			pcRefs.dlgPrizeImg.spriteName = "prize_jungle_"+prizeId+"_"+colorId;
		}
		else
		{
			pcRefs.dlgPrizeImg.spriteName = "prize_"+prizeId+"_"+colorId;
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
		// Stopping first makes a quick second sale restart from sellbuttonPos rather than continue
		// an earlier path.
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
		// Both paths start from floatingBucks' world position; the end points differ slightly in x
		// and sit one unit above the drag camera's y.
		coinsPath[0] = pcRefs.floatingBucks.transform.position;
		coinsPath[1] = new Vector3(1004.1f, pcRefs.dragCamera.transform.position.y + 1f, 0);
		
		hash.Add("time", 0.75f);
		hash.Add("easetype", iTween.EaseType.easeOutCubic);
		hash.Add("looptype", iTween.LoopType.none);
		hash.Add("path",buckPath);
		iTween.MoveTo(pcRefs.floatingBucks, hash);
		
		// Hashtable.Add throws on a duplicate key, so the table is emptied before the coin
		// settings go in.
		hash.Clear();
		
		hash.Add("time", 0.75f);
		hash.Add("easetype", iTween.EaseType.easeOutCubic);
		hash.Add("looptype", iTween.LoopType.none);
		hash.Add("path",coinsPath);
		iTween.MoveTo(pcRefs.floatingCoins, hash);
		
		// The coroutine runs on the references component, so it stops if that object is disabled
		// or destroyed.
		pcRefs.StartCoroutine(RefreshLables());
	}
	
	public static IEnumerator RefreshLables()
	{
		// The 0.35 s wait lands the label update partway through the 0.75 s flight.
		yield return new WaitForSeconds(0.35f);
		RefreshCountLables();
	}
}

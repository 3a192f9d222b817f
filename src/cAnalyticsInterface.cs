/*
 * Builds analytics events for bank purchases, play areas, quests, power-ups and currency changes,
 * and passes each one to cAnalytics, usually twice: once as a string-keyed parameter dictionary
 * through LogEventWithParameters and once through a LogGADesignEvent overload. Values come from
 * the call's arguments or from game state read at call time: cMasterPrefs.Instance for level and
 * currencies, cUI for the screen that led here, and gSimulation for the quest tier. The only state
 * kept in this class is the pair of coin counters, which PlayAreaEnd turns into a bank rate and
 * then clears. Successful purchases also go through LogGABusinessEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public static class cAnalyticsInterface
{
	/// <summary>
	/// Event names for the dictionary path; the design-event calls mostly pass their own literal
	/// names, which can differ from these (Bank_Open is sent to the design event as "Bank_Open").
	/// </summary>
	const string Bank_Open = "Bank:Open";
	const string Bank_IAP_Try = "Bank:IAP:Try";
	const string Bank_IAP_Success = "Bank:IAP:Success";
	const string Soft_Currency_Earned = "Currency:Earned";
	const string Soft_Currency_Consumed = "Currency:Consumed";

	/// <summary>
	/// Public counters of coins banked and guttered during a play area; within this class only
	/// PlayAreaEnd reads them, and it resets both to zero.
	/// </summary>
	public static float coinsGuttered;
	public static float coinsBanked = 0;

	/// <summary>
	/// The sender is read from cUI.sender at call time, so it has to be set before the bank is
	/// opened for the right screen to be recorded.
	/// </summary>
	public static void BankOpen()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Sender", 		cUI.sender.ToString());
		cAnalytics.LogEventWithParameters(Bank_Open, apsalarDict);
		cAnalytics.LogGADesignEvent("Bank_Open", cUI.sender.ToString());
	}

	public static void BankIAPTry(string producId)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("IAP_Item", producId);
		cAnalytics.LogEventWithParameters(Bank_IAP_Try, apsalarDict);
		cAnalytics.LogGADesignEvent("IAP_Item", producId);
	}

	/// <summary>
	/// Level goes into the dictionary as text but to the design event through the int overload.
	/// </summary>
	public static void UserPaid()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Level", cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEventWithParameters("User:Paid", apsalarDict);
		cAnalytics.LogGADesignEvent("User:Paid", "Level", cMasterPrefs.Instance.Level);
	}

	/// <summary>
	/// Casting price to int truncates, so 4.99 becomes 4 in the business event while the dictionary
	/// keeps the text "4.99". The sender here comes from cUI.redirectOnCloseUI, not cUI.sender.
	/// </summary>
	public static void BankIAPSuccess(string producId, float price, int quantity)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("IAP_Item", producId);
		apsalarDict.Add("IAP_Item_Price", price.ToString());
		
		apsalarDict.Add("Sender", cUI.redirectOnCloseUI.ToString());
		cAnalytics.LogEventWithParameters(Bank_IAP_Success, apsalarDict);
		cAnalytics.LogGABusinessEvent(Bank_IAP_Success, producId, (int)price, "CNY");
		cAnalytics.LogGADesignEvent("Bank:IAP:Success:Sender", cUI.redirectOnCloseUI.ToString());


	}

	public static void BankIAPCancel(string producId)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("IAP_Item", producId);
		cAnalytics.LogEventWithParameters("Bank:IAP:Cancel", apsalarDict);
		cAnalytics.LogGADesignEvent("Bank:IAP:Cancel", producId);
	}

	public static void BankIAPFailed(string producId)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("IAP_Item", producId);
		cAnalytics.LogEventWithParameters("Bank:IAP:Failed", apsalarDict);
		cAnalytics.LogGADesignEvent("Bank:IAP:Failed", producId);
	}

	public static void BankFree()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Sender", cUI.redirectOnCloseUI.ToString());
		cAnalytics.LogEventWithParameters("Bank:Free", apsalarDict);
		cAnalytics.LogGADesignEvent("Bank:Free", cUI.redirectOnCloseUI.ToString());
	}

	/// <summary>
	/// The dictionary sender is the fixed text "HUD_Special_Free", while the design event reads
	/// cUI.redirectOnCloseUI.
	/// </summary>
	public static void BankFreeHud()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Sender", "HUD_Special_Free");
		cAnalytics.LogEventWithParameters("Bank:Free", apsalarDict);
		cAnalytics.LogGADesignEvent("Bank:Free", cUI.redirectOnCloseUI.ToString());
	}

	/// <summary>
	/// count is sent as text in the dictionary and as an int to the design event, filed under the
	/// option name.
	/// </summary>
	public static void BankFreeEarned(string option,string CurrencyType, int count)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Free_Option", option);
		apsalarDict.Add("Currency_Type", CurrencyType);
		apsalarDict.Add("Coins_Earned", count.ToString());
		cAnalytics.LogEventWithParameters("Bank:Free:Earned", apsalarDict);
		cAnalytics.LogGADesignEvent("Bank:Free:Earned", option, count);
	}

	public static void PlayAreaStart()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Level", cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEvent("PlayArea:Start");
		cAnalytics.LogGADesignEvent("PlayArea:Start", "Level", cMasterPrefs.Instance.Level);
	}

	/// <summary>
	/// Bank rate is the share of all counted coins that were banked, as a percentage: 30 banked and
	/// 10 guttered give 30/40*100 = 75. When nothing was banked the rate stays 0, which also avoids
	/// dividing 0 by 0 when both counters are empty.
	/// </summary>
	public static void PlayAreaEnd()
	{
		float rate = 0;
		if(coinsBanked > 0)
		{
			rate = (coinsBanked/(coinsBanked+coinsGuttered))*100f;
		}

		// The counters are cleared before logging so the next play area starts from zero; the rate
		// has already been taken from them.
		coinsBanked = 0;
		coinsGuttered = 0;
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		// The key is the level itself, so level 4 with rate 75 adds "4" mapped to "75"; the design
		// event truncates the rate, so 66.7 is sent as 66.
		apsalarDict.Add(cMasterPrefs.Instance.Level.ToString(), rate.ToString());
		cAnalytics.LogEventWithParameters("PlayArea:End", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:End", cMasterPrefs.Instance.Level.ToString(),"Bank_Rate", (int)rate);
	}

	public static void PlayAreaPU(string karmaType, string karmaLevel)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("PU_ID", karmaType);
		apsalarDict.Add("PU_Stage", karmaLevel);
		cAnalytics.LogEventWithParameters("PlayArea:PU", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:PU", karmaType, karmaLevel);
	}

	/// <summary>
	/// Both the coin and karma try events report the coin stock at the moment of the attempt.
	/// </summary>
	public static void PlayAreaCoinTry()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("CoinStock", cMasterPrefs.Instance.Coins.ToString());
		cAnalytics.LogEventWithParameters("PlayArea:Coin:Try", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:Coin:Try", cMasterPrefs.Instance.Coins);
	}

	public static void PlayAreaKarmaTry()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("CoinStock", cMasterPrefs.Instance.Coins.ToString());
		cAnalytics.LogEventWithParameters("PlayArea:Karma:Try", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:Karma:Try", cMasterPrefs.Instance.Coins);
	}

	public static void PlayAreaKarmaSelected(string karmaType)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Karma_ID", karmaType);
		cAnalytics.LogEventWithParameters("PlayArea:Karma:Selected", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:Karma", karmaType);
	}

	public static void PlayAreaMenu()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("CoinStock", cMasterPrefs.Instance.Coins.ToString());
		cAnalytics.LogEventWithParameters("PlayArea:Menu", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:Menu", cMasterPrefs.Instance.Coins);
	}

	/// <summary>
	/// Sends two design events whose names embed the current level: at level 7,
	/// "PlayArea:LevelUp:7_GB" with the gold bar count and "PlayArea:LevelUp:7_Bucks" with the
	/// dollar count.
	/// </summary>
	public static void PlayAreaLevelUp()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Level", cMasterPrefs.Instance.Level.ToString());
		apsalarDict.Add("Gold_Bars", cMasterPrefs.Instance.GoldBars.ToString());
		apsalarDict.Add("Bucks", cMasterPrefs.Instance.Dollars.ToString());
		cAnalytics.LogEventWithParameters("PlayArea:LevelUp", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:LevelUp:"+cMasterPrefs.Instance.Level.ToString()+"_GB", cMasterPrefs.Instance.GoldBars);
		cAnalytics.LogGADesignEvent("PlayArea:LevelUp:"+cMasterPrefs.Instance.Level.ToString()+"_Bucks", cMasterPrefs.Instance.Dollars);
	}

	/// <summary>
	/// Prize id and colour are joined with an underscore, so prize 3 in colour 1 is reported as
	/// "3_1" on both paths.
	/// </summary>
	public static void PlayAreaPrize(int prizeId, int prizeColor)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Prize_Id", prizeId+"_"+prizeColor);
        apsalarDict.Add("Level", cMasterPrefs.Instance.Level.ToString());
        cAnalytics.LogEventWithParameters("PlayArea:Prize", apsalarDict);
		cAnalytics.LogGADesignEvent("PlayArea:Prize", prizeId+"_"+prizeColor);
	}

	public static void MenuSelected(string button)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Button", button);
		cAnalytics.LogEventWithParameters("Menu:Selected", apsalarDict);
		cAnalytics.LogGADesignEvent("Menu:Selected", button);
	}

	/// <summary>
	/// The dictionary uses the current tier's text as its key and the level as the value, so each
	/// completed card is filed under its tier.
	/// </summary>
	public static void QuestCardCompleted()
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add(gSimulation.currentTier.ToString(), cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEventWithParameters("Quest:Card:Completed", apsalarDict);
		cAnalytics.LogGADesignEvent("Quest:Card:Completed", gSimulation.currentTier.ToString(), cMasterPrefs.Instance.Level);
	}

	/// <summary>
	/// The dictionary key is the tier's text followed directly by the cell id with no separator,
	/// while the design event carries the cell id alone.
	/// </summary>
	public static void QuestCellunlocked(int cellId)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add(gSimulation.currentTier+cellId.ToString(), cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEventWithParameters("Quest:Cell:unlocked", apsalarDict);
		cAnalytics.LogGADesignEvent("Quest:Cell:unlocked", cellId.ToString(), cMasterPrefs.Instance.Level);
	}

	public static void QuestCellPurchaseTry(int cellId)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Cell_Id", cellId.ToString());
		apsalarDict.Add("Level", cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEventWithParameters("Quest:Cell:Purchase:Try", apsalarDict);
		cAnalytics.LogGADesignEvent("QQuest:Cell:Purchase:Try", cellId.ToString(), cMasterPrefs.Instance.Level);
	}

	/// <summary>
	/// The chip id is the dictionary key and the current level its value, matching the design
	/// event's chip id and level.
	/// </summary>
	public static void PUUpgrade(string chipId, int chipLevel)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add(chipId, cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEventWithParameters("PU:Upgrade", apsalarDict);
		cAnalytics.LogGADesignEvent("PU:Upgrade", chipId, cMasterPrefs.Instance.Level);
	}

	/// <summary>
	/// The four BucksCons methods send the same payload, item id and cost, and differ only in event
	/// name.
	/// </summary>
	public static void BucksConsTry(string chipId, int price)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("PU_Item", chipId);
		apsalarDict.Add("Cost", price.ToString());
		cAnalytics.LogEventWithParameters("BucksCons:Try", apsalarDict);
		cAnalytics.LogGADesignEvent("BucksCons:Try", chipId, price);
	}

	public static void BucksConsSuccess(string chipId, int price)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("PU_Item", chipId);
		apsalarDict.Add("Cost", price.ToString());
		cAnalytics.LogEventWithParameters("BucksCons:Success", apsalarDict);
		cAnalytics.LogGADesignEvent("BucksCons:Success", chipId, price);
	}

	public static void BucksConsSpeedTry(string chipId, int price)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("PU_Item", chipId);
		apsalarDict.Add("Cost", price.ToString());
		cAnalytics.LogEventWithParameters("BucksCons:Speed:Try", apsalarDict);
		cAnalytics.LogGADesignEvent("BucksCons:Speed:Try", chipId, price);
	}

	public static void BucksConsSpeedSuccess(string chipId, int price)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("PU_Item", chipId);
		apsalarDict.Add("Cost", price.ToString());
		cAnalytics.LogEventWithParameters("BucksCons:Speed:Success", apsalarDict);
		cAnalytics.LogGADesignEvent("BucksCons:Speed:Success", chipId, price);
	}

	public static void PrizeSold(int prizeId)
	{
		Dictionary<string,object> apsalarDict = new Dictionary<string, object>();
		apsalarDict.Add("Prize_Id", prizeId.ToString());
		apsalarDict.Add("Level", cMasterPrefs.Instance.Level.ToString());
		cAnalytics.LogEventWithParameters("Prize:Sold", apsalarDict);
		cAnalytics.LogGADesignEvent("Prize:Sold", prizeId.ToString(), cMasterPrefs.Instance.Level);
	}


	/// <summary>
	/// A positive delta is reported as Currency:Earned and a zero or negative delta as
	/// Currency:Consumed; the amount is then made positive. For example -15 gives
	/// "Currency:Consumed:" plus the type name, with 15. The dictionary holds the int itself, which
	/// LogEventWithParameters turns to text.
	/// </summary>
	public static void SoftCurrency(SoftCurrencyType currenctyType, int deltaAmount)
	{
		string eventName = deltaAmount > 0 ? Soft_Currency_Earned : Soft_Currency_Consumed;
		deltaAmount = Mathf.Abs(deltaAmount);
		Dictionary<string, object> apsalarDict = new Dictionary<string, object> ();
		apsalarDict.Add(currenctyType.ToString(), deltaAmount);
		cAnalytics.LogEventWithParameters(eventName, apsalarDict);
		cAnalytics.LogGADesignEvent (eventName + ":" + currenctyType.ToString (), deltaAmount);
	}

	/// <summary>
	/// The upcoming-prize dialog calls this from its Show each time it opens, and
	/// PlayAreaNextPrizeBuy records the price of a purchase made there.
	/// </summary>
	public static void PlayAreaNextPrizeOpen()
	{
		cAnalytics.LogEvent("PlayArea:NextPrize:Open");
		cAnalytics.LogGADesignEvent ("PlayArea:NextPrize:Open");
	}

	public static void PlayAreaNextPrizeBuy(int amount)
	{
		Dictionary<string, object> apsalarDict = new Dictionary<string, object> ();
		apsalarDict.Add ("GoldBars_Consumed", amount.ToString ());
		cAnalytics.LogEventWithParameters("PlayArea:NextPrize:Buy", apsalarDict);
		cAnalytics.LogGADesignEvent ("PlayArea:NextPrize:Buy", amount);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static entry points for analytics events; most log methods here have empty bodies and send
/// nothing.
/// </summary>
public static class cAnalytics
{

	// Event Names
	public const string kEvtLevelUp = "Level";

	public const string kEvtPowerUpReveal = "Powerup - reveal";
	public const string kEvtPowerUpRemove = "Powerup - remove";

	public const string kEvtMarketOpenDialog = "Market Open Dialog";
	public const string kEvtMarketOpenCancel = "Market Open Cancel";
	public const string kEvtMarketOpenHUD = "Market Open Hud";

	public const string kEvtFacebookAsk = "Facebook Ask";
	// Event Parameters/DataKeys

	public const string kDataKeyLevel = "Level";

	/// <summary>
	/// Starts empty; nothing in this class sets it.
	/// </summary>
	public static string flurryKey = string.Empty;

	/// <summary>
	/// Log Event
	/// </summary>
	/// <param name="evt">string event name.</param>
	public static void LogEvent(string evt)
	{
	}

	/// <summary>
	/// Log event with parameters.
	/// </summary>
	/// <param name="evt">string event name.</param>
	/// <param name="apsalarDict">Dictionary string,object param-value pair.</param>
	public static void LogEventWithParameters(string evt, Dictionary<string,object> apsalarDict)
	{
		
		// Each value is turned into a string with ToString, so a null value throws a
		// NullReferenceException.
		Dictionary<string,string> strDict = new Dictionary<string,string>();
		foreach(KeyValuePair<string,object> pair in apsalarDict)
		{
			strDict.Add(pair.Key, pair.Value.ToString());
		}
	}

	/// <summary>
	/// Log GA business event.
	/// </summary>
	/// <param name="evt">Event.</param>
	/// <param name="productId">Product identifier.</param>
	/// <param name="price">Price.</param>
	/// <param name="currency">Currency.</param>
	public static void LogGABusinessEvent(string evt, string productId, int price, string currency)
	{
		// The order id is read from the payment delegate at the time of the call, and price is
		// sent both as the amount and as the last argument, always in CNY.
		TalkingDataDelegate.getInstance().onOnlyChargeSuccess(mmSDKDelegate.getInstance().getOrderId(), productId, price.ToString(), "CNY", price.ToString());
	}

	/// <summary>
	/// Log GA design event.
	/// </summary>
	/// <param name="evt">Event.</param>
	public static void LogGADesignEvent(string evt)
	{
	}

	/// <summary>
	/// Log GA design event.
	/// </summary>
	/// <param name="evt">Event.</param>
	/// <param name="param">Parameter.</param>
	public static void LogGADesignEvent(string evt, string param)
	{
	}

	/// <summary>
	/// Log GA design event.
	/// </summary>
	/// <param name="evt">Event.</param>
	/// <param name="param1">Parameter name.</param>
	/// <param name="param2">Parameter value.</param>
	public static void LogGADesignEvent(string evt, string param1, string param2)
	{
	}

	/// <summary>
	/// Log GA design event.
	/// </summary>
	/// <param name="evt">Event.</param>
	/// <param name="param1">Parameter name.</param>
	/// <param name="param2">Parameter value.</param>
	public static void LogGADesignEvent(string evt, string param1, int param2)
	{
	}

	/// <summary>
	/// Log GA design event.
	/// </summary>
	/// <param name="evt">Event.</param>
	/// <param name="param">Parameter.</param>
	public static void LogGADesignEvent(string evt, int param)
	{
	}

	/// <summary>
	/// Log GA design event.
	/// </summary>
	/// <param name="evt">Evt.</param>
	/// <param name="param1">Param1.</param>
	/// <param name="param2">Param2.</param>
	/// <param name="param3">Param3.</param>
	public static void LogGADesignEvent(string evt, string param1,string param2, int param3)
	{
	}

	/// <summary>
	/// Starts the timer.
	/// </summary>
	/// <param name="evt">Evt.</param>
	public static void LogTimedEvent(string evt)
	{
	}
	
	/// <summary>
	/// Ends the timer.
	/// </summary>
	/// <param name="evt">Evt.</param>
	public static void EndTimedEvent(string evt)
	{
	}

	/// <summary>
	/// Custom event hook for cross load session tracking.
	/// </summary>
	/// <param name="customEventName">Event name.</param>
	/// <param name="eventData">Event data.</param>
	public static void SendUACustomEvent(string customEventName, IDictionary<string, object> eventData = null)
	{
	}



}

/*
 * Works out the active seasonal event from the local clock and keeps it in static fields that
 * other classes read. SetEventTypes tests the science reward window and then the concert reward
 * window and stores the result in eventType. SetEventPrefabTag derives the tag from that type, so
 * it must run second. InitializeEvents runs just these two, while UpdateEventTableOnResume also
 * refreshes the HUD and spawner. The two validity checks read eventType as last stored and do not
 * recompute it.
 */
using UnityEngine;
using System;

public static class cEventsManager 
{
	#region Prefab Tags
	public const string valentinePrefaTag = "valentineEventTag";
	public const string sPDayPrefaTag = "sPEventTag";
	public const string easterPrefaTag = "easterEventTag";
	public const string LabourDayPrefaTag = "labourEventTag";
	public const string July4thPrefaTag = "july4thEventTag";
	public const string ScoutPrefaTag = "scoutEventTag";
	public const string sciencePrefaTag = "scienceEventTag";
	public const string concertPrefaTag = "concertEventTag";
	#endregion Prefab Tags

	/// <summary>
	/// Holds the science or concert tag, or an empty string when neither event is active.
	/// </summary>
	public static string eventPrefabTag;
	/// <summary>
	/// Stored by SetEventTypes; the validity checks and SetEventPrefabTag depend on it being
	/// current.
	/// </summary>
	public static EventTypes eventType;

	#region Event Sale Dates
	static System.DateTime valentineSaleStart = new DateTime(2015, 5, 2);
	static System.DateTime valentineSaleEnd = new DateTime(2015, 5, 22, 23, 59, 59);
	static System.DateTime sPDaySaleStart = new DateTime(2015, 5, 10);
	static System.DateTime sPDaySaleEnd = new DateTime(2015, 5, 25, 23, 59, 59);
	static System.DateTime easterSaleStart = new DateTime(2015, 5, 25);
	static System.DateTime easterSaleEnd = new DateTime(2015, 5, 10, 23, 59, 59);
	static System.DateTime LabourDaySaleStart = new DateTime(2015, 5, 1);
	static System.DateTime LabourDaySaleEnd = new DateTime(2015, 6, 30, 23, 59, 59);
	static System.DateTime July4thSaleStart = new DateTime(2015, 6, 1);
	static System.DateTime July4thSaleEnd = new DateTime(2015, 7, 20, 23, 59, 59);
	static System.DateTime ScoutSaleStart = new DateTime(2015, 7, 25);
	static System.DateTime ScoutSaleEnd = new DateTime(2015, 8, 10, 23, 59, 59);
	static System.DateTime scienceSaleStart = new DateTime(2015, 10, 24);
	static System.DateTime scienceSaleEnd = new DateTime(2015, 11, 4, 23, 59, 59);
	static System.DateTime concertSaleStart = new DateTime(2015, 10, 1);
	static System.DateTime concertSaleEnd = new DateTime(2015, 10, 7, 23, 59, 59);
	#endregion Event Sale Dates

	#region Event Rewards Dates
	static System.DateTime valentineRewardStart = new DateTime(2015, 2, 2);
	static System.DateTime valentineRewardEnd = new DateTime(2015, 2, 22, 23, 59, 59);
	static System.DateTime sPDayRewardStart = new DateTime(2015, 3, 10);
	static System.DateTime sPDayRewardEnd = new DateTime(2015, 3, 25, 23, 59, 59);
	static System.DateTime easterRewardStart = new DateTime(2015, 3, 25);
	static System.DateTime easterDayRewardEnd = new DateTime(2015, 4, 10, 23, 59, 59);
	static System.DateTime LabourDayRewardStart = new DateTime(2015, 5, 1);
	static System.DateTime LabourDayRewardEnd = new DateTime(2015, 6, 30, 23, 59, 59);
	static System.DateTime July4thRewardStart = new DateTime(2015, 6, 1);
	static System.DateTime July4thRewardEnd = new DateTime(2015, 7, 20, 23, 59, 59);
	static System.DateTime ScoutRewardStart = new DateTime(2015, 7, 25);
	static System.DateTime ScoutRewardEnd = new DateTime(2015, 6, 15, 23, 59, 59);
	static System.DateTime scienceRewardStart = new DateTime(2015, 10, 16);
	static System.DateTime scienceRewardEnd = new DateTime(2015, 11, 10, 23, 59, 59);
	static System.DateTime concertRewardStart = new DateTime(2015, 9, 21);
	static System.DateTime concertRewardEnd = new DateTime(2015, 10, 15, 23, 59, 59);
	#endregion Event Rewards Dates

	/// <summary>
	/// The type and tag are updated before the HUD buttons and spawner are refreshed, so those
	/// calls run after both values are current. Particles are hidden only when no event is active.
	/// </summary>
	public static void UpdateEventTableOnResume()
	{
		SetEventTypes ();
		SetEventPrefabTag ();
		cHud.UpdateBottomRightBtns ();
		if(eventType == EventTypes.None)
		{
			cHud.HideEventParticlesInScene();
		}
		cSpawner.SetEventPrefab ();
	}

	public static void InitializeEvents()
	{
		SetEventTypes ();
		SetEventPrefabTag ();
	}

	public static void SetEventPrefabTag()
	{
		if(eventType ==  EventTypes.Science)
		{
			eventPrefabTag = sciencePrefaTag;
		}
		else if(eventType == EventTypes.Concert)
		{
			eventPrefabTag = concertPrefaTag;
		}
		else
		{
			eventPrefabTag = string.Empty;
		}
	}

	/// <summary>
	/// Returns false when no event is active. Otherwise it returns true if the clock falls in
	/// either the science sale window or the concert sale window, whichever event is active. For
	/// example, an active science event with the clock inside the concert sale window still returns
	/// true.
	/// </summary>
	public static bool IsEventSaleValid()
	{
		DateTime today = DateTime.Now;
		if(eventType == EventTypes.None)
		{
			return false;
		}
		// Both bounds are inclusive, and each end time is 23:59:59, so the whole final day counts.
		if (today >= scienceSaleStart && today <= scienceSaleEnd) {
			return true;
		}
		
		if (today >= concertSaleStart && today <= concertSaleEnd) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True whenever the last SetEventTypes call found a reward window; the clock is not checked
	/// again here.
	/// </summary>
	public static bool IsEventRewardValid()
	{
		if(eventType == EventTypes.None)
		{
			return false;
		}

		return true;
	}

	public static void SetEventTypes()
	{	
		DateTime today = DateTime.Now;
		// The windows are tested in order and the first match wins. Because every window is fixed
		// to one calendar year, any time outside them leaves eventType as None.
		if (today >= scienceRewardStart && today <= scienceRewardEnd) {
			eventType = EventTypes.Science;
		}
		else if (today >= concertRewardStart && today <= concertRewardEnd) {
			eventType = EventTypes.Concert;
		}
		else
		{
			eventType = EventTypes.None;
		}
	}
}

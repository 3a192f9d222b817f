// Stands in for the game's server, which received the bad-data reports of cServerController.
// The server is not here: each report is recorded in a static list and logged as a warning.
using System.Collections.Generic;
using UnityEngine;

public static class GameServer
{
	public class BadDataReport
	{
		public string errorCode;
		public string data;
	}

	public static readonly List<BadDataReport> badDataReports = new List<BadDataReport>();

	public static void SendBadData(string errorCode, string data)
	{
		badDataReports.Add(new BadDataReport { errorCode = errorCode, data = data });
		Debug.LogWarning("Bad data sent to the server: " + errorCode + ", " + data);
	}
}

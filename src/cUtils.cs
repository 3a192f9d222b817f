using System;

public static class cUtils {

	private static readonly DateTime kUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Whole seconds since 1970-01-01 UTC.
	/// </summary>
	public static int ConvertFromTimeToUnix(DateTime time) {
		return (int)(time.ToUniversalTime() - kUnixEpoch).TotalSeconds;
	}

	/// <summary>
	/// Local time of a unix time stamp, to compare with DateTime.Now.
	/// </summary>
	public static DateTime ConvertFromUnixToTime(int unixTime) {
		return kUnixEpoch.AddSeconds(unixTime).ToLocalTime();
	}
}

// Plain stand-in of the platform's game services SDK (achievements). The service is not here: an unlock is answered at
// once, as succeeded while the device has a connection and as failed without one, through the callbacks the game set.
using System;
using UnityEngine;

public static class GameServices
{
	public static Action<int> unlockAchievementSucceeded;
	public static Action unlockAchievementFailed;

	public static void UnlockAchievement(int id)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
			unlockAchievementFailed();
		else
			unlockAchievementSucceeded(id);
	}
}

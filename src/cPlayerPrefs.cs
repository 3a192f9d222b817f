/// <summary>
/// Player facts that are not saved. IsDefaultUser is true for a player whose progress was seeded
/// on this start (a first run); the HUD starts such a player's prize bar at 80% once and clears it.
/// </summary>
public static class cPlayerPrefs {

	public static bool IsDefaultUser = false;
}

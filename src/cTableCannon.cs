/// <summary>
/// The coin cannon's charge flares: one lights for each karma band the meter has reached (1 to
/// 3) while the cannon is the table's power.
/// </summary>
public static class cTableCannon {

	public static int flaresLit = 0;

	public static void UpdateFlares(int band) {
		flaresLit = band;
	}

	public static void DisableAllFlares() {
		flaresLit = 0;
	}
}

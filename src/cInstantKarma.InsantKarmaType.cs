public static partial class cInstantKarma {
	/// <summary>
	/// The powers an instant karma potion can start, numbered as KarmaType; LauchFever (11) is the
	/// pharaoh magic that, like GumBalls, leaves the pigmies alone.
	/// </summary>
	public enum InsantKarmaType {
		Shield = 1,
		MegaDozer = 3,
		Cannon = 4,
		Tornado = 5,
		CoinQuake = 6,
		GumBalls = 7,
		MonkeyMegaDozer = 8,
		CandyWalls = 9,
		Cocaine = 10,
		LauchFever = 11
	}

	/// <summary>
	/// Marks the power's one-time free try as used; CanTryFree reads these flags.
	/// </summary>
	private static void UseFreeTry(int karmaType){
		if(karmaType == (int)InsantKarmaType.GumBalls)
			cMasterPrefs.Instance.InstantKarmaFreeTryGumBall = true;
		else if(karmaType == (int)InsantKarmaType.CandyWalls)
			cMasterPrefs.Instance.InstantKarmaFreeTryCandyWalls = true;
		else if(karmaType == (int)InsantKarmaType.MonkeyMegaDozer)
			cMasterPrefs.Instance.InstantKarmaFreeTryMegaDozer = true;
		else if(karmaType == (int)InsantKarmaType.Cocaine)
			cMasterPrefs.Instance.InstantKarmaFreeTryCocaWind = true;
	}
}

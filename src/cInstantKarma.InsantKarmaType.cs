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
}

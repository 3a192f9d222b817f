/// <summary>
/// The player's data from before the master prefs. cMasterPrefs seeds a key from here only when
/// that key has never been saved, so these hold the values a new player starts with.
/// </summary>
public static class gPlayer {

	public class PlayerData {
		public bool soundOn = true;
		public bool notificationsOn = true;
		// A full coin bank at level 1 (regenMax of level 1).
		public int coins = 50;
		public int dollars = 10;
		public int spinTokens = 1;
		public int level = 1;
		public int xp = 0;
	}

	public class PlayerDataExt {
		// Gold bars.
		public int bonusCoins = 0;
		// Instant karma potions.
		public int instantKarmaCount = 0;
		public int coinScore = 0;
		// Stored as text; only "true" reads as on.
		public string musicState = "true";
		public float loginDailogShownTime = 0f;
		public int loginDailogCanceled = 0;
		public int prizeDropperCoins = 0;
		public int totalPrizesForOceanTable = 0;
		// Not reviewed.
		public string appReviewed = string.Empty;
		public bool paidUserEventSent = false;
	}

	public class PlayerDataExt2 {
		// Selected karma type and karma fill per table (0 ocean, 1 jungle); each table starts on
		// its first power with an empty meter.
		public int[] karmaTypes = new int[] { KarmaType.Shield, KarmaType.CoinQuake };
		public float[] karmaFills = new float[] { 0f, 0f };
		public bool userLikedUsOnFb = false;
	}

	public static PlayerData data = new PlayerData();
	public static PlayerDataExt dataExt = new PlayerDataExt();
	public static PlayerDataExt2 dataExt2 = new PlayerDataExt2();
}

/// <summary>
/// Currencies whose changes cMasterPrefs reports to analytics.
/// </summary>
public enum SoftCurrencyType {
	Bucks,
	GoldBars,
	InstantKarma,
	SpinTokens
}

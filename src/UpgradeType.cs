/// <summary>
/// The three coin lab tabs.
/// </summary>
public enum UpgradeType {
	Chip,
	Karma,
	Special
}

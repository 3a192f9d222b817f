/// <summary>
/// Game-wide settings of gEconomy. The karma meter runs from 0 to 100; the three thresholds mark
/// its bands, and maxKarma is a full meter.
/// </summary>
public class mGeneralSettings {
	public float minKarma;
	public float midKarma;
	public float maxKarma;
	public int maxLevel;
}

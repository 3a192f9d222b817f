/// <summary>
/// What selling one prize pays.
/// </summary>
public class mPrizeValues {
	public int Coins;
	public int Bucks;
}

/// <summary>
/// How many of one prize the player holds in each colour.
/// </summary>
public class mPrizeSet {
	public int yellowCount;
	public int blueCount;
	public int redCount;
}

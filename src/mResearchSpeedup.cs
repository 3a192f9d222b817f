/// <summary>
/// Coin lab prices for researching one upgrade level: researchTime in seconds, dollars to speed a
/// running research up, instantCost to get the level at once.
/// </summary>
public class mResearchSpeedup {
	public int researchTime;
	public int dollars;
	public int instantCost;
}

/// <summary>
/// Prizes an upgrade needs: prize1Count of prize1 in yellow, prize2Count of prize2 in blue and
/// prize3Count of prize3 in red.
/// </summary>
public class mRecipe {
	public int prize1;
	public int prize1Count;
	public int prize2;
	public int prize2Count;
	public int prize3;
	public int prize3Count;
}

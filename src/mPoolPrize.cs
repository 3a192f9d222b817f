/// <summary>
/// A prize drawn from the prize pools: prize id and colour.
/// </summary>
public class mPoolPrize {
	public int id;
	public int color;
}

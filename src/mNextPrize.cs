/// <summary>
/// The prize the next-prize bar drops when it fills: prize id 1 to 10, colour 0 yellow, 1 blue,
/// 2 red.
/// </summary>
public class mNextPrize {
	public int prizeId;
	public int prizeColor;
}

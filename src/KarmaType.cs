/// <summary>
/// Karma power type codes as the tables store them. 1 to 5 belong to the ocean table, 6 to 10 to
/// the jungle table (4 is the coin cannon).
/// </summary>
public class KarmaType {
	public const int Shield = 1;
	public const int Quake = 2;
	public const int MegaDozer = 3;
	public const int Tornado = 5;
	public const int CoinQuake = 6;
	public const int GumBalls = 7;
	public const int MonkeyMegaDozer = 8;
	public const int CandyWalls = 9;
	public const int Cocaine = 10;
}

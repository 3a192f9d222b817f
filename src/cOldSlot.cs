/// <summary>
/// Rarity's only value, star, is 1, so a default Rarity is an unnamed 0.
/// </summary>
public class cOldSlot {
	public enum Rarity {
		star = 1
	}
}

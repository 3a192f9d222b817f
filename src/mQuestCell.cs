/// <summary>
/// One cell of a quest card. type: 1 gold bars, 2 bucks, 3 prize (prizeId 1-10, prizeColor 0-2),
/// 4 coin chip upgrade, 5 karma upgrade, 6 special upgrade (prizeId is the upgrade id, quantity
/// the level needed), 7 coin score, 8 diamonds, 9 slot wins, 10 wheel spins, 11 potions used.
/// quantity is the amount needed.
/// </summary>
public class mQuestCell {
	public int type;
	public int prizeId;
	public int prizeColor;
	public int quantity;
	public int key;
}

/// <summary>
/// One wedge of the grand wheel, from startAngle to endAngle degrees. probability is a percent.
/// rewardType: 1 coins, 2 bucks, 3 gold bars, 7 diamonds, any other a prize from the pools.
/// A value type: cWheel's winning slot is a copy, so the fixed tutorial win leaves gEconomy's
/// table as it is.
/// </summary>
public struct mWheelSlot {
	public float startAngle;
	public float endAngle;
	public float probability;
	public int rewardType;
	public int quantity;
}

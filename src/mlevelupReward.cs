/// <summary>
/// One reward of the level-up dialog; chipId is set for chip rewards.
/// </summary>
public class mlevelupReward {
	public enum RewardType {
		token,
		coins25,
		potion,
		chips
	}

	public RewardType rewardType;
	public int chipId;
}

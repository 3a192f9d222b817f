/// <summary>
/// A HUD dialog waiting in the queue, with what it needs to open later.
/// </summary>
public class mHudDialogs {
	public enum DialogId {
		none,
		levelUp,
		needCoins,
		zombie,
		welcomeBack,
		exitGame,
		updateAvailable,
		offerDialog,
		bumperOfferDialog,
		EventOfferDialog,
		eventRewardsCollect,
		changeUpcomingPrize,
		intantKarmaDialog,
		karmaPowerLocked,
		needKarmaPotion,
		internetRequired,
		videoNotAvailable,
		rewardNotAvailable,
		leaderBoardNotAvailable,
		hallofFameLogin,
		fbError,
		fbRetrieve
	}

	public DialogId id;
	public int level;
	public string errorMessage;
	public mWelcomeBackDialogInfo welcomeDialogInfo;
}

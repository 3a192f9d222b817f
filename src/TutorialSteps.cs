/// <summary>
/// HUD tutorial steps that cTutorialData marks as done.
/// </summary>
public enum TutorialSteps {
	tStepMainMenu,
	tStepUpcomingPrizeChange,
	tStepKarmaPortion
}

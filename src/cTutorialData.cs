/// <summary>
/// HUD tutorial hints (TutorialSteps) that are shown until done once. cMasterPrefs.TutorialInfo
/// keeps the done ones, bit n for step n.
/// </summary>
public static class cTutorialData {

	/// <summary>
	/// The hint arrows belong to the guided tutorial.
	/// </summary>
	public static bool isTutorialMode {
		get { return cTutorial.isTutorialMode; }
	}

	public static bool ShouldShowTutorial(TutorialSteps tutorialStep) {
		return (cMasterPrefs.Instance.TutorialInfo & StepBit(tutorialStep)) == 0;
	}

	public static void MarkTutorialStepComplete(TutorialSteps tutorialStep) {
		if (ShouldShowTutorial(tutorialStep)) {
			cMasterPrefs.Instance.TutorialInfo = cMasterPrefs.Instance.TutorialInfo | StepBit(tutorialStep);
		}
	}

	/// <summary>
	/// The arrow at the karma button shows while the tutorial waits for the table's power to be
	/// used.
	/// </summary>
	public static bool ShouldShowKarmaUsedStep() {
		return cTutorial.isTutorialMode && cTutorial.tutorialStep == cTutorial.TutorialSteps.SelectPowerUp;
	}

	private static int StepBit(TutorialSteps tutorialStep) {
		return 1 << (int)tutorialStep;
	}
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The guided first-play tutorial. A new player starts at TapHere: drop coins until the
/// next-prize bar drops its prize, use the table's karma power, open the quest map and finish
/// quest card 1, then spin the wheel for quest card 2. Claiming card 2 ends the tutorial, which
/// cMasterPrefs.IsTutorialCompleted keeps. The step itself is not saved: a later session starts
/// at TapHere on card 1 and goes back to the quest on card 2.
/// </summary>
public static class cTutorial {

	public enum TutorialSteps {
		TapHere,
		TapHereAgain,
		SelectPowerUp,
		SelectQuest,
		QuestDialog,
		// The same step as QuestDialog: with card 1's or card 2's quest dialog up the map may close
		// (eQuestCloseClick), and back on the HUD on card 2 the quest button leads on (cHud.OnOpen).
		SpinQuestDialogClose = QuestDialog
	}

	// Seconds each scroll of the quest map intro takes.
	private const float kQuestMapScrollTime = 2f;

	private static TutorialSteps step = TutorialSteps.TapHere;
	private static bool prizeSpawned = false;
	// The prefs the step belongs to; a new cMasterPrefs (a new session) starts the step again.
	private static cMasterPrefs stepPrefs = null;

	/// <summary>
	/// The tutorial runs until it is marked complete; a player past quest card 2 (for example one
	/// restored from the server) is never in it.
	/// </summary>
	public static bool isTutorialMode {
		get {
			return !cMasterPrefs.Instance.IsTutorialCompleted && cMasterPrefs.Instance.CurrentQuestCard < 3;
		}
	}

	public static TutorialSteps tutorialStep {
		get {
			StartSessionIfNew();
			return step;
		}
		private set {
			StartSessionIfNew();
			step = value;
		}
	}

	/// <summary>
	/// Set by the HUD when the next-prize bar drops its prize during the tutorial.
	/// </summary>
	public static bool isPrizeSpawned {
		get {
			StartSessionIfNew();
			return prizeSpawned;
		}
		set {
			StartSessionIfNew();
			prizeSpawned = value;
		}
	}

	private static void StartSessionIfNew() {
		if (stepPrefs == cMasterPrefs.Instance) {
			return;
		}
		stepPrefs = cMasterPrefs.Instance;
		step = (cMasterPrefs.Instance.CurrentQuestCard >= 2) ? TutorialSteps.SpinQuestDialogClose : TutorialSteps.TapHere;
		prizeSpawned = false;
	}

	/// <summary>
	/// First coin dropped: the hands ask for more taps.
	/// </summary>
	public static void CoinDropped() {
		tutorialStep = TutorialSteps.TapHereAgain;
		cHud.EnableHands();
	}

	/// <summary>
	/// Tapping goes on until the next-prize bar has dropped its prize; then the karma button lights
	/// up for the power-up step.
	/// </summary>
	public static void CoinDroppedAgain() {
		if (!isPrizeSpawned) {
			return;
		}
		NGUITools.SetActive(cHud.refs.tutorialTapAgain, false);
		tutorialStep = TutorialSteps.SelectPowerUp;
		cHud.UpdateKarmaFill(false);
	}

	/// <summary>
	/// The table's karma power was used (its meter emptied): the quest button is next.
	/// </summary>
	public static void PowerUpUsed() {
		tutorialStep = TutorialSteps.SelectQuest;
		cHud.ShowQuestTutorial();
	}

	/// <summary>
	/// The quest map opened for the first time: it scrolls to the end and back before the first
	/// island can be opened.
	/// </summary>
	public static void QuestSelected() {
		cQuest.refs.StartCoroutine(PlayQuestMapIntro());
	}

	private static IEnumerator PlayQuestMapIntro() {
		cQuest.AnimateQuestMapFromStartToEnd();
		yield return new WaitForSeconds(kQuestMapScrollTime);
		cQuest.AnimateQuestMapFromEndToStart();
		yield return new WaitForSeconds(kQuestMapScrollTime);
		cQuest.EnableScroll();
		cQuest.isTutorialModeAnimationComplete = true;
		cQuest.SetTutorialArrow();
	}

	/// <summary>
	/// Quest card 1's reward was claimed: the quest dialog explains the next card, and the quest
	/// map may be closed.
	/// </summary>
	public static void ShowFirstQuestRewardDialog() {
		tutorialStep = TutorialSteps.QuestDialog;
		cQuest.ShowTutorialDialog();
	}

	/// <summary>
	/// Quest card 2 opened: the dialog asks for a wheel spin.
	/// </summary>
	public static void ShowSpinQuestDialog() {
		tutorialStep = TutorialSteps.SpinQuestDialogClose;
		cQuest.ShowTutorialDialog();
	}

	/// <summary>
	/// Back on the HUD with quest card 2 unfinished: point at the quest button again.
	/// </summary>
	public static void ContinueTutorial() {
		tutorialStep = TutorialSteps.SelectQuest;
		cHud.ShowQuestTutorial();
	}

	/// <summary>
	/// The wheel opened during the tutorial. Nothing is gated here; the spin result is fixed by
	/// cWheel.
	/// </summary>
	public static void SpinIt() {
	}

	/// <summary>
	/// The tutorial spin started; cWheel has already fixed its result.
	/// </summary>
	public static void SpinStart() {
	}

	/// <summary>
	/// The tutorial spin paid out; quest card 2's wheel cell counts it. The step stays: a spin
	/// before card 2 must not skip the steps before it.
	/// </summary>
	public static void SpinDone() {
	}

	/// <summary>
	/// Quest card 2 was claimed: the tutorial is over for good.
	/// </summary>
	public static void EndTutorial() {
		cMasterPrefs.Instance.IsTutorialCompleted = true;
		isPrizeSpawned = false;
	}
}

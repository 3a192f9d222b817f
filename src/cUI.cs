using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches between the game's screens. SetUI closes the active screen (its OnClose) and opens
/// the new one (its OnOpen). The HUD, coin lab, grand wheel and shop are objects of the main
/// scene that are shown and hidden; the quest map and the prize cabinet are scenes loaded
/// additively on open (their Awake runs the screen's OnOpen) and destroyed on close.
/// </summary>
public static class cUI {

	public enum UI {
		none,
		mainMenu,
		quest,
		questCard,
		coinLab,
		grandWheel,
		prizeCabinet,
		shop,
		slotMachine,
		outOfCoins
	}

	public const string kQuestScene = "SceneQuest";
	public const string kPrizeCabinetScene = "ScenePrizeCabinet";

	public static UI activeId = UI.none;
	// The screen that sent the player to the active one (analytics).
	public static UI sender = UI.none;
	// Where closing the active screen leads; none is the main menu.
	public static UI redirectOnCloseUI = UI.none;
	// True while a screen is being opened; queued HUD dialogs wait for it.
	public static bool openingUI = false;

	public static pUIReferences refs;

	/// <summary>
	/// Needs the object named UIReferences. Every screen but the HUD starts hidden.
	/// </summary>
	public static void Initialize() {
		refs = GameObject.Find("UIReferences").GetComponent<pUIReferences>();
		activeId = UI.none;
		sender = UI.none;
		redirectOnCloseUI = UI.none;
		openingUI = false;
		refs.uiCoinLab.SetActive(false);
		refs.uiGrandWheel.SetActive(false);
		refs.uiShop.gameObject.SetActive(false);
	}

	public static void SetUI(UI ui) {
		// The slot machine is not part of this game; the player stays where he is.
		if (ui == UI.slotMachine || ui == UI.outOfCoins || ui == UI.none) {
			Debug.Log("No screen for " + ui);
			return;
		}

		// A screen opened from the quest card returns to the quest map when it closes.
		if (ui == UI.mainMenu) {
			UI back = redirectOnCloseUI;
			redirectOnCloseUI = UI.none;
			if (back == UI.quest && activeId != UI.quest && activeId != UI.questCard) {
				ui = UI.quest;
			}
		}

		Close(activeId);
		activeId = ui;
		openingUI = true;
		Open(ui);
	}

	private static void Open(UI ui) {
		switch (ui) {
		case UI.mainMenu:
			refs.uiMainHud.SetActive(true);
			openingUI = false;
			cHud.OnOpen();
			cTable.OpenQuedDlgs();
			break;
		case UI.quest:
			cLoadingView.Show();
			openingUI = false;
			Application.LoadLevelAdditive(kQuestScene);
			break;
		case UI.coinLab:
			refs.uiCoinLab.SetActive(true);
			cCoinLab.OnOpen(refs.uiCoinLab);
			break;
		case UI.grandWheel:
			refs.uiGrandWheel.SetActive(true);
			cWheel.OnOpen(refs.uiGrandWheel);
			openingUI = false;
			break;
		case UI.prizeCabinet:
			// cPrizeCabinet.OnOpen clears openingUI once the scene has woken.
			cLoadingView.Show();
			Application.LoadLevelAdditive(kPrizeCabinetScene);
			break;
		case UI.shop:
			refs.uiShop.gameObject.SetActive(true);
			cShop.OnOpen(refs.uiShop);
			openingUI = false;
			break;
		}
	}

	private static void Close(UI ui) {
		switch (ui) {
		case UI.mainMenu:
			refs.uiMainHud.SetActive(false);
			break;
		case UI.questCard:
			cQuestCard.OnClose();
			CloseQuest();
			break;
		case UI.quest:
			CloseQuest();
			break;
		case UI.coinLab:
			cCoinLab.OnClose();
			refs.uiCoinLab.SetActive(false);
			break;
		case UI.grandWheel:
			cWheel.OnClose();
			refs.uiGrandWheel.SetActive(false);
			break;
		case UI.prizeCabinet:
			Object.Destroy(cPrizeCabinet.pcRefs.transform.root.gameObject);
			cPrizeCabinet.OnClose();
			break;
		case UI.shop:
			cShop.OnClose();
			refs.uiShop.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// The quest scene is destroyed as a whole, with any quest card open on it.
	/// </summary>
	private static void CloseQuest() {
		cQuest.OnClose();
		Object.Destroy(cQuest.refs.transform.root.gameObject);
	}

	public static void DeactivateList(List<GameObject> list) {
		foreach (GameObject item in list) {
			item.SetActive(false);
		}
	}
}

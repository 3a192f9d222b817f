using UnityEngine;

/// <summary>
/// The engine's part of the start: builds the scene objects that the game finds by name or loads by name, adds the game's
/// components to them, sets the few per-object values a scene file would hold, and hands control to the game's own start
/// class (gSimulation). Tests start the game through the same call.
/// </summary>
public static class Scene
{
	public static void Start(string prefsFile)
	{
		Engine.Reset(prefsFile);

		GameObject permanent = new GameObject("permanentUI");
		AppstateHelper appState = Engine.Add<AppstateHelper>(permanent);
		Engine.Add<pLabNotifications>(appState.uiLabNotification);
		appState.LoadingUI.SetActive(false);

		GameObject ui = new GameObject("UIReferences");
		pUIReferences uiRefs = Engine.Add<pUIReferences>(ui);
		pUIMainHudReferences hud = Engine.Add<pUIMainHudReferences>(Child(uiRefs.uiMainHud, "UIMainHudReferences"));
		Engine.Add<ePlusOneUpdate>(hud.plusOne);
		Engine.Add<ePlusOneUpdate>(hud.plusOneMax);
		hud.plusOne.SetActive(false);
		hud.plusOneMax.SetActive(false);
		Engine.Add<pUICoinLabReferences>(Child(uiRefs.uiCoinLab, "UICoinLabReferences"));
		GameObject wheel = Child(uiRefs.uiGrandWheel, "UIGrandWheelReferences");
		Engine.Add<pUIGrandWheelReferences>(wheel);
		Engine.Add<pWheelSettings>(wheel);
		Engine.Add<eWatchVideoClick>(Child(uiRefs.uiShop.gameObject, "watchVideo"));

		pUIHudDialogReferences dialogs = Engine.Add<pUIHudDialogReferences>(new GameObject("UIHudDialogReferences"));
		GameObject menu = Child(dialogs.gameObject, "MainMenuDialog");
		Engine.Add<pMenuRefs>(menu);
		menu.SetActive(false);
		Engine.Add<eSpecialOfferCloseClick>(Child(dialogs.specialOfferDlgGroup, "specialOfferClose"));

		Engine.Add<pInactiveReferences>(new GameObject("InactiveReferences"));
		Engine.Add<pFireworksReferences>(new GameObject("FireworksReferences"));
		Engine.Add<pAudioReferences>(new GameObject("AudioReferences"));
		Engine.Add<pSpawnerReferences>(new GameObject("SpawnerReferences"));

		// The table: taps reach cInput through NGUI's fall-through; the drop zone is a box on layer 10.
		cInput input = Engine.Add<cInput>(new GameObject("MainGameCamera"));
		input.inputCamera.transform.position = new Vector3(0, 10, 0);
		GameObject dropZone = new GameObject("dropZone");
		dropZone.tag = "dropZone";
		dropZone.layer = 10;
		BoxCollider zone = dropZone.AddComponent<BoxCollider>();
		zone.center = new Vector3(0, 0, 2);
		zone.size = new Vector3(4, 1, 2);

		Engine.RegisterScene("SceneQuest", BuildQuestScene);
		Engine.RegisterScene("ScenePrizeCabinet", BuildPrizeCabinetScene);
		BuildQuestCardPrefab();

		Engine.Add<cXTester>(new GameObject("XTester"));
		Engine.Add<gSimulation>(new GameObject("Main"));
	}

	static void BuildQuestScene()
	{
		GameObject root = new GameObject("SceneQuest");
		pQuestReferences quest = Engine.Add<pQuestReferences>(Child(root, "quest_references"));
		for (int i = 0; i < quest.questIslands.Length; i++)
			quest.questIslands[i].QuestID = i + 1;
		Engine.Add<pQuestDialogReferences>(Child(root, "quest_dialogs_references"));
		GameObject scroller = Child(root, "scroller");
		scroller.AddComponent<BoxCollider>();
		Engine.Add<cQuestScroller>(scroller);
		Engine.Add<eQuestCloseClick>(quest.backBtnQuest);
		root.AddComponent<eQuestSceneLoad>();
	}

	static void BuildPrizeCabinetScene()
	{
		GameObject root = new GameObject("ScenePrizeCabinet");
		pUIPrizeCabinetReferences cabinet = Engine.Add<pUIPrizeCabinetReferences>(Child(root, "UIPrizeCabinetReferences"));
		Engine.Add<ePCCloseClicked>(cabinet.closeBtn);
		root.AddComponent<ePCSceneLoad>();
	}

	static void BuildQuestCardPrefab()
	{
		GameObject card = Engine.NewPrefab("QuestCard");
		Engine.Add<cQuestCardBuilder>(card);
		pQuestCardReferences cardRefs = Engine.Add<pQuestCardReferences>(Child(card, "refs"));
		foreach (GameObject cell in cardRefs.cellsList)
			Engine.Add<pQuestCellReferences>(cell);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}

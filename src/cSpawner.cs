using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drops the player's coins and the prize bar's prizes on the current table, and collects what
/// the pusher moves into the pouch. The table is kept simple: everything on it moves toward the
/// player (-z) at pushSpeed, faster while a pushing power runs, and falls into the pouch once it
/// passes pouchZ. It moves only while the HUD is the active screen.
/// A coin in the pouch wins the coin back and gives one XP, one coin score and one coin on the
/// prize bar; every karmaCoinEvery-th coin is a karma coin that fills the karma meter. A prize in
/// the pouch goes to the player's prizes and floats away.
/// </summary>
public static class cSpawner {

	public const float pushSpeed = 1f;
	public const float pouchZ = -1f;
	public const int karmaCoinEvery = 5;
	public const float karmaPerCoin = 5f;

	public static pSpawnerReferences coinRefData;
	// Set once the zombie warning has been shown on the HUD.
	public static bool zombieWarningShown = false;
	// During an event the prize bar drops the event's prize, tagged with this; empty otherwise.
	public static string eventPrefabTag = string.Empty;

	private static int collectedCoins = 0;
	private static Dictionary<GameObject, mNextPrize> prizesOnTable = new Dictionary<GameObject, mNextPrize>();

	/// <summary>
	/// Needs the object named SpawnerReferences.
	/// </summary>
	public static void Initialize() {
		coinRefData = GameObject.Find("SpawnerReferences").GetComponent<pSpawnerReferences>();
		zombieWarningShown = false;
		eventPrefabTag = string.Empty;
		collectedCoins = 0;
		prizesOnTable = new Dictionary<GameObject, mNextPrize>();
		ShowCurrentTable();
		RestoreTableItems();
	}

	/// <summary>
	/// Puts the current table's items saved at the last quit back where they lay: a coin as a
	/// coin, a prize (named prize_id_colour) as that prize.
	/// </summary>
	private static void RestoreTableItems() {
		List<mTableItemState> saved = cTable.IsOceanTable() ? cMasterPrefs.Instance.OceanTableItems : cMasterPrefs.Instance.JungleTableItems;
		foreach (mTableItemState state in saved) {
			string[] parts = state.name.Split('_');
			GameObject item;
			if (parts[0] == "prize") {
				mNextPrize info = new mNextPrize();
				info.prizeId = int.Parse(parts[1]);
				info.prizeColor = int.Parse(parts[2]);
				item = NewPrize(info);
			}
			else {
				item = new GameObject(state.name);
			}
			PlaceOnTable(item, new Vector3(state.posX, state.posY, state.posZ));
			item.transform.eulerAngles = new Vector3(state.rotX, state.rotY, state.rotZ);
		}
	}

	public static void SetEventPrefab() {
		eventPrefabTag = cEventsManager.eventPrefabTag;
	}

	/// <summary>
	/// A drop costs a coin and a place in the limiter; cInput has already checked that both are
	/// there.
	/// </summary>
	public static void DropTapCoin(Vector3 pos) {
		cData.AddCoins(-1);
		cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());
		gSimulation.limiterCount--;
		cHud.UpdateLimiterIcons(gSimulation.limiterCount);

		PlaceOnTable(new GameObject("coin"), pos);
	}

	/// <summary>
	/// Drops the prize bar's next prize at the back of the table. The bar then draws a new next
	/// prize.
	/// </summary>
	public static void SpawnPrize() {
		int tableId = cMasterPrefs.Instance.TableId;
		mNextPrize info = cNextBarPrize.GetNextPrize();
		cMasterPrefs.Instance.SetNextPrize(tableId, null);
		PlaceOnTable(NewPrize(info), new Vector3(0f, gSimulation.dropY, gSimulation.dropMaxZ));
	}

	/// <summary>
	/// A prize object that the pouch collects as this prize.
	/// </summary>
	private static GameObject NewPrize(mNextPrize info) {
		GameObject prize = new GameObject("prize_" + info.prizeId + "_" + info.prizeColor);
		prize.tag = (eventPrefabTag != string.Empty) ? eventPrefabTag : "prize";
		prize.AddComponent<Rigidbody>().isKinematic = true;
		// PrizeFloatAway switches the collider off on collection: a concert prize carries a box
		// collider, every other prize a mesh collider.
		if (prize.tag == cEventsManager.concertPrefaTag) {
			prize.AddComponent<BoxCollider>();
		}
		else {
			prize.AddComponent<MeshCollider>();
		}
		prize.AddComponent<pOriginalPrizeState>();
		prizesOnTable[prize] = info;
		return prize;
	}

	/// <summary>
	/// Called every frame by gSimulation.
	/// </summary>
	public static void Tick() {
		ShowCurrentTable();
		if (cUI.activeId != cUI.UI.mainMenu) {
			return;
		}

		float step = pushSpeed * cTable.GetPushFactor() * Time.deltaTime;
		List<mTableInstance> items = CurrentTableItems();
		// Backwards, so collected items can be removed; a prize spawned meanwhile is added at the
		// end and waits for the next frame.
		for (int i = items.Count - 1; i >= 0; i--) {
			GameObject item = items[i].instance;
			if (item == null) {
				items.RemoveAt(i);
				continue;
			}
			item.transform.position += new Vector3(0f, 0f, -step);
			if (item.transform.position.z < pouchZ) {
				items.RemoveAt(i);
				if (prizesOnTable.ContainsKey(item)) {
					CollectPrize(item);
				}
				else {
					CollectCoin(item);
				}
			}
		}
	}

	private static void CollectCoin(GameObject coin) {
		Object.Destroy(coin);
		collectedCoins++;

		cData.AddCoins(1);
		cMasterPrefs.Instance.CoinScore++;
		cHud.SetCoinText(cMasterPrefs.Instance.Coins.ToString());
		cHud.UpdateCoinScore();

		AddXP(1);

		if (collectedCoins % karmaCoinEvery == 0) {
			cData.AddKarma(karmaPerCoin);
			cHud.GlowKarmaBar();
			cHud.UpdateKarmaFill();
		}

		cMasterPrefs.Instance.PrizeDropperCoins++;
		cHud.UpdatePrizeDropperBar();
	}

	private static void CollectPrize(GameObject prize) {
		mNextPrize info = prizesOnTable[prize];
		prizesOnTable.Remove(prize);
		cPrizeData.AddPrize(cMasterPrefs.Instance.TableId, info.prizeId, info.prizeColor);

		// An event prize earns the event reward, collected through the HUD's event button.
		if (eventPrefabTag != string.Empty && prize.tag == eventPrefabTag) {
			cMasterPrefs.Instance.ShouldShowEventRewardBtn = true;
			cHud.UpdateBottomRightBtns();
		}
		cHud.UpdateQuestBtnCounter();

		prize.AddComponent<PrizeFloatAway>();
	}

	/// <summary>
	/// XP over the level's need carries over into the next level.
	/// </summary>
	private static void AddXP(int amount) {
		cMasterPrefs.Instance.XP += amount;
		int needed = gEconomy.levels[cMasterPrefs.Instance.Level].xpToNextLevel;
		if (cMasterPrefs.Instance.XP >= needed && cMasterPrefs.Instance.Level < gEconomy.generalSettings.maxLevel) {
			cMasterPrefs.Instance.XP -= needed;
			cMasterPrefs.Instance.Level++;
			cHud.LevelUp(cMasterPrefs.Instance.Level.ToString());
		}
		cHud.UpdateXP();
	}

	private static void PlaceOnTable(GameObject item, Vector3 pos) {
		item.transform.parent = CurrentTableRoot().transform;
		item.transform.position = pos;
		mTableInstance tableInstance = new mTableInstance();
		tableInstance.instance = item;
		CurrentTableItems().Add(tableInstance);
	}

	private static void ShowCurrentTable() {
		coinRefData.oceanTable.SetActive(cTable.IsOceanTable());
		coinRefData.jungleTable.SetActive(cTable.IsJungleTable());
	}

	private static GameObject CurrentTableRoot() {
		return cTable.IsOceanTable() ? coinRefData.oceanTable : coinRefData.jungleTable;
	}

	private static List<mTableInstance> CurrentTableItems() {
		return cTable.IsOceanTable() ? gSimulation.tableItems_Ocean : gSimulation.tableItems_Jungle;
	}
}

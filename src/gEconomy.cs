using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The fixed economy tables of the game. They are read from the text asset Resources/economy
/// (JSON) the first time any table is used; Load reads them again.
/// </summary>
public static class gEconomy {
	public static mGeneralSettings generalSettings;
	// Keyed by player level, 1 to generalSettings.maxLevel.
	public static Dictionary<int, mLevel> levels;
	// Keyed by quest card id, 1 to 70.
	public static Dictionary<int, mQuestCard> questCardsList;
	// Keyed 1 to Count, as cWheel reads them.
	public static Dictionary<int, mWheelSlot> standardWheelSlots;
	// Keyed "karmaId_upgradeLevel", for example "7_3".
	public static Dictionary<string, mUpgradeKarma> upgradesKarma;
	// Keyed by the upgrade level being researched, 1 to 10.
	public static Dictionary<int, mResearchSpeedup> researchSpeedups;
	// Keyed "upgradeType_upgradeId_upgradeLevel", for example "Chip_1_0": the prizes that
	// researching the next level of a lab slot needs, from its current level (0 to 9).
	public static Dictionary<string, mRecipe> upgradeRecipes;
	// Keyed by prize id as a string, "1" to "10".
	public static Dictionary<string, mPrizeValues> prizeValuesOcean;
	public static Dictionary<string, mPrizeValues> prizeValuesJungle;

	static gEconomy() {
		Load();
	}

	public static void Load() {
		TextAsset asset = Resources.Load("economy") as TextAsset;
		JObject root = JObject.Parse(asset.text);

		generalSettings = root["generalSettings"].ToObject<mGeneralSettings>();
		levels = root["levels"].ToObject<Dictionary<int, mLevel>>();
		questCardsList = root["questCardsList"].ToObject<Dictionary<int, mQuestCard>>();
		standardWheelSlots = root["standardWheelSlots"].ToObject<Dictionary<int, mWheelSlot>>();
		upgradesKarma = root["upgradesKarma"].ToObject<Dictionary<string, mUpgradeKarma>>();
		researchSpeedups = root["researchSpeedups"].ToObject<Dictionary<int, mResearchSpeedup>>();
		upgradeRecipes = root["upgradeRecipes"].ToObject<Dictionary<string, mRecipe>>();
		prizeValuesOcean = root["prizeValuesOcean"].ToObject<Dictionary<string, mPrizeValues>>();
		prizeValuesJungle = root["prizeValuesJungle"].ToObject<Dictionary<string, mPrizeValues>>();

		// The file lists the early levels; every level after the last one listed keeps its values,
		// up to the level cap.
		int lastListed = levels.Count;
		for (int level = lastListed + 1; level <= generalSettings.maxLevel; level++) {
			levels[level] = levels[lastListed];
		}
	}
}

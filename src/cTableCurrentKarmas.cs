/// <summary>
/// The karma power selected on each table (0 ocean, 1 jungle) and its meter fill (0 to 100),
/// kept in cMasterPrefs. The current table is cMasterPrefs.Instance.TableId.
/// </summary>
public static class cTableCurrentKarmas {

	public static float GetKarmaFillForTable(int tableId) {
		return cMasterPrefs.Instance.TablesSelectedkarmaFills[tableId];
	}

	public static float GetKarmaFillForCurrentTable() {
		return GetKarmaFillForTable(cMasterPrefs.Instance.TableId);
	}

	/// <summary>
	/// An emptied meter means the table's power was just used, which is what the tutorial's
	/// select-power-up step waits for.
	/// </summary>
	public static void SetKarmaFillForCurrentTable(float fill) {
		float[] fills = cMasterPrefs.Instance.TablesSelectedkarmaFills;
		fills[cMasterPrefs.Instance.TableId] = fill;
		cMasterPrefs.Instance.TablesSelectedkarmaFills = fills;

		if (fill <= 0f && cTutorial.isTutorialMode && cTutorial.tutorialStep == cTutorial.TutorialSteps.SelectPowerUp) {
			cTutorial.PowerUpUsed();
		}
	}

	public static int GetKarmaTypeForTable(int tableId) {
		return cMasterPrefs.Instance.TablesSelectedkarmaTypes[tableId];
	}

	public static int GetKarmaTypeForCurrentTable() {
		return GetKarmaTypeForTable(cMasterPrefs.Instance.TableId);
	}

	public static void SetKarmaTypeForTable(int tableId, int karmaType) {
		int[] types = cMasterPrefs.Instance.TablesSelectedkarmaTypes;
		types[tableId] = karmaType;
		cMasterPrefs.Instance.TablesSelectedkarmaTypes = types;
	}

	public static void SetKarmaTypeForCurrentTable(int karmaType) {
		SetKarmaTypeForTable(cMasterPrefs.Instance.TableId, karmaType);
	}
}

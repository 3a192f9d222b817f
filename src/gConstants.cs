public static class gConstants {

	/// <summary>
	/// Kinds of bad player data reported to the server.
	/// </summary>
	public enum ErrorCodes {
		ErrorServerLoadStateNull,
		ErrorPrizeInvalidIdOrNull,
		ErrorPrizeInvalidTableId,
		ErrorPrizeNegativeComsume,
		ErrorPrizePrizeJsonNullOnSave,
		ErrorUpgradesInvalidId,
		ErrorUpgradesJsonNullOnSave,
		ErrorQuestCardInvalideState
	}

	/// <summary>
	/// Names of the ten prizes of a table; prize id n is PrizeNames[n - 1].
	/// </summary>
	public static string[] PrizeNames = new string[] {
		"Rubber Duck",
		"Toy Car",
		"Spinning Top",
		"Yo-Yo",
		"Kite",
		"Toy Robot",
		"Music Box",
		"Snow Globe",
		"Crystal Ball",
		"Golden Crown"
	};
}

// Stands in for NGUI (replacement): Localization. The project has no localisation files, so a key stands for itself.
public static class Localization
{
	public static string Get(string key) { return key; }
}

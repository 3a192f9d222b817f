/// <summary>
/// Sets a label to a localization key: its UILocalize keeps the key and the text is the key's
/// translation.
/// </summary>
public static class cLocalization {

	public static void SetLabelKey(UILabel label, string key) {
		label.GetComponent<UILocalize>().key = key;
		label.text = Localization.Get(key);
	}
}

/// <summary>
/// Shop camera snap targets; none is 0, so it is the default.
/// </summary>
public enum ShopCameraSnapTabs {
	none,
	snapBucks,
	snapGoldBar
}

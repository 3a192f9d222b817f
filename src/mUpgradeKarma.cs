/// <summary>
/// The strength of a karma power at one upgrade level (seconds it lasts, or how many balls or
/// umbrellas it fires).
/// </summary>
public class mUpgradeKarma {
	public float value1;
}

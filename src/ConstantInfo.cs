/// <summary>
/// Table ids of the prize cabinet (the same ids as cMasterPrefs.TableId).
/// </summary>
public class ConstantInfo {
	public const int PRIZE_CABINET_CARNIVAL_TABLE = 0;
	public const int PRIZE_CABINET_VODOO_TABLE = 1;
}

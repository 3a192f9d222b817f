using System;

/// <summary>
/// Saved state of one upgrade slot: its level (0 to 10), slotState 0 idle or 1 researching, and
/// the time research started as a unix time stamp (see cUtils).
/// </summary>
public class mUpgradeState {
	public int upgradelevel;
	public int slotState;
	public int researchStartTime;

	public DateTime GetResearchTime() {
		return cUtils.ConvertFromUnixToTime(researchStartTime);
	}
}

using System.Collections.Generic;

/// <summary>
/// One quest card: questCells cells, described in order by cellsList.
/// </summary>
public class mQuestCard {
	public int questCells;
	public List<mQuestCell> cellsList;
}

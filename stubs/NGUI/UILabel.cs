// Stands in for NGUI (replacement): UILabel. State only (the text that `dump` shows).
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = Color.black;
	public int lineWidth;
	public int maxLineCount;
}

// Stands in for NGUI (replacement): UIWidget, the base of labels and sprites. State only; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	// Nothing is drawn here, so there is no size to fit to the texture.
	public virtual void MakePixelPerfect() { }
}

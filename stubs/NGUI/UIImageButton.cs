// Stands in for NGUI (replacement): UIImageButton. State only: the sprite names it would show in each state.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

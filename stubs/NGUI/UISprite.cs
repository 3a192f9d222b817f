// Stands in for NGUI (replacement): UISprite. State only (the sprite name and fill that `dump` shows).
public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

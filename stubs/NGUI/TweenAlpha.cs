// Stands in for NGUI (replacement): TweenAlpha, tweening the alpha (color.a) of the label or sprite on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Awake()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null && from == to) from = to = w.color.a;
	}

	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		Color c = w.color;
		c.a = from + (to - from) * f;
		w.color = c;
	}
}

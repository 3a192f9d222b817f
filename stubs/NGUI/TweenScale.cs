// Stands in for NGUI (replacement): TweenScale, tweening transform.localScale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Awake() { if (from == to) from = to = transform.localScale; }
	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}

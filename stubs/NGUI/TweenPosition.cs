// Stands in for NGUI (replacement): TweenPosition, tweening transform.localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Awake() { if (from == to) from = to = transform.localPosition; }
	protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

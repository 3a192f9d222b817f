// Stands in for NGUI (replacement): TweenTransform, tweening position, rotation and scale between two Transforms.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float f)
	{
		if (from == null || to == null) return;
		transform.position = from.position + (to.position - from.position) * f;
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, f);
		transform.localScale = from.localScale + (to.localScale - from.localScale) * f;
	}
}

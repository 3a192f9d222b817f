// Stands in for NGUI (replacement): SpringPosition. Moves localPosition toward target each frame and disables itself
// when there. A spring that nobody aimed rests where its object is.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	protected void Awake() { target = transform.localPosition; }

	protected void Update()
	{
		Vector3 pos = transform.localPosition;
		pos = pos + (target - pos) * Mathf.Clamp01(strength * Time.deltaTime);
		if ((target - pos).magnitude < 0.001f) { pos = target; enabled = false; }
		transform.localPosition = pos;
	}
}

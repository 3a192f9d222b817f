// Stands in for NGUI (replacement): UITweener, the base of the tweens. A tween advances each frame while enabled
// (enabling it plays it from its start); a Once tween that reaches its end disables itself and sends
// callWhenFinished to eventReceiver, with the tweener as argument, as NGUI does.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;

	// The tweens take the current value as from and to when those are equal, so that a tween with nothing to do
	// holds its object where it is, as one set up in the editor would.
	protected virtual void Awake() { }

	protected void OnEnable()
	{
		if (style == Style.Once && (direction > 0f ? factor >= 1f : factor <= 0f)) ResetToBeginning();
	}

	protected void Update()
	{
		factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop)
		{
			if (factor > 1f) factor -= (float)Math.Floor(factor);
		}
		else if (style == Style.PingPong)
		{
			if (factor > 1f) { factor = 2f - factor; direction = -direction; }
			else if (factor < 0f) { factor = -factor; direction = -direction; }
		}
		else if (factor >= 1f || factor <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			Sample();
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		Sample();
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction < 0f ? 1f : 0f;
		Sample();
	}

	void Sample()
	{
		float f = factor;
		if (method == Method.EaseInOut) f -= (float)(Math.Sin(f * 2.0 * Math.PI) / (2.0 * Math.PI));
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float f);
}

using UnityEngine;

/// <summary>
/// The "+1" (or "max") that rises over the coin counter when a coin regenerates. FloatUp starts
/// it from its resting place; after floatTime seconds it hides itself.
/// </summary>
public class ePlusOneUpdate : MonoBehaviour {

	public float floatSpeed = 40f;
	public float floatTime = 1f;

	private Vector3 startPosition;
	private float startTime;
	private bool floating = false;

	void Awake() {
		startPosition = transform.localPosition;
	}

	public void FloatUp() {
		transform.localPosition = startPosition;
		startTime = Time.time;
		floating = true;
	}

	void Update() {
		if (!floating) {
			return;
		}
		transform.localPosition += new Vector3(0f, floatSpeed * Time.deltaTime, 0f);
		if (Time.time - startTime >= floatTime) {
			floating = false;
			transform.localPosition = startPosition;
			NGUITools.SetActive(gameObject, false);
		}
	}
}

using UnityEngine;

/// <summary>
/// Turns the prize box shown in the upcoming prize dialog.
/// </summary>
public class ePrizeAnimate : MonoBehaviour {

	public float rotSpeed = 90f;

	void Update() {
		transform.Rotate(new Vector3(0f, rotSpeed * Time.deltaTime, 0f));
	}
}

using UnityEngine;

/// <summary>
/// The quest map's scrolling camera, in the quest scene. Its BoxCollider takes the drags; the
/// tutorial switches it off while it scrolls the map to the end and back.
/// </summary>
public class cQuestScroller : MonoBehaviour {

	public static cQuestScroller Instance;

	// Local y of the camera at the first island and at the last page.
	public float startY = 0f;
	public float endY = 2000f;
	public float scrollTime = 2f;

	void Awake() {
		Instance = this;
	}

	public void ScrollCameraToEndForTutorial() {
		iTween.MoveTo(gameObject, iTween.Hash("y", endY, "islocal", true, "time", scrollTime));
	}

	public void ScrollCameraToStartForTutorial() {
		iTween.MoveTo(gameObject, iTween.Hash("y", startY, "islocal", true, "time", scrollTime));
	}
}

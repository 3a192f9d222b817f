// Stands in for NGUI (replacement): NGUITools (adding children, activating objects).
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent, at the parent's origin and on its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }
}
